/*
 * Reads raw bytes from a device handle through the kernel32 SetFilePointer and ReadFile calls and
 * parses 1024-byte records from those bytes. moveptr positions the handle and ReadFileWrapper
 * fills a buffer. Both keep m_ulCurrentHDDOffset in step with the handle's position.
 * readFile0Entry checks a record's signature, then walks its attributes by type code, using
 * readFileNameAttribute for name attributes. Exists chains a seek, a read and a parse to match a
 * record against a name and creation time. Positions are built from m_ulMftOffset, so it must be
 * set (constructor or SetMFTOffset) before seeking. Methods catch their exceptions, log them
 * through the shared static logger and return defaults.
 */
using System;
using System.IO;
using System.Text;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace NTFSLogParser
{
	public class Helper
	{
        /// <summary>
        /// Class name passed to every LogError call so log entries show where the failure happened.
        /// </summary>
        internal const string CName = "Helper";
        /// <summary>
        /// Static, so one logger is shared by every Helper instance; the static constructor creates
        /// it before any instance exists.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile;
        private IntPtr m_DeviceHandle;
        /// <summary>
        /// Byte position this object believes the handle is at: set by moveptr seeks and advanced
        /// by each successful ReadFileWrapper read.
        /// </summary>
        internal ulong m_ulCurrentHDDOffset;
        /// <summary>
        /// Base byte position that record positions are added to; zero means unset, and name
        /// parsing then leaves ParentFile0EntryOffset alone.
        /// </summary>
        private ulong m_ulMftOffset;

        /// <summary>
        /// Synchronous read (Overlapped is passed as 0) into a pinned buffer; the count actually
        /// read comes back through pNumberOfBytesRead.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
		unsafe public static extern bool ReadFile(
			IntPtr hFile,      // handle to file
			void* pBuffer,      // data buffer
			int NumberOfBytesToRead,  // number of bytes to read
			int* pNumberOfBytesRead, // number of bytes read
			int Overlapped          // overlapped buffer
			);

        /// <summary>
        /// Takes the low 32 bits of the distance directly and the high 32 bits through a pointer;
        /// callers keep only the low 32 bits of the result.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static unsafe extern ulong SetFilePointer
        (
            IntPtr hFile,                    // handle to file
            uint lDistanceToMove,             // bytes to move pointer
            int* lpDistanceToMoveHigh,     // bytes to move pointer
            uint dwMoveMethod                 // starting point

        );		

        /// <summary>
        /// Runs once per process, so the logger exists for every instance and for static use.
        /// </summary>
        static Helper()
        {
            m_objLogFile = new Logger.ExceptionLogger("");
        }

		public Helper()
		{
            m_DeviceHandle = IntPtr.Zero;
            m_ulCurrentHDDOffset = 0;
            m_ulMftOffset = 0;
		}

        public Helper(IntPtr p_deviceHandle)
        {
            m_ulCurrentHDDOffset = 0;
            m_ulMftOffset = 0;
            m_DeviceHandle = p_deviceHandle;
        }

        public Helper(ulong ulMftOffset)
        {
            m_DeviceHandle = IntPtr.Zero;
            m_ulCurrentHDDOffset = 0;
            m_ulMftOffset = ulMftOffset;
        }

        /// <summary>
        /// Moves the handle to a 64-bit position by splitting it into the two halves SetFilePointer
        /// expects. MoveFrom 0 counts from the start of the file and 1 from the current position.
        /// Failures are logged, not thrown.
        /// </summary>
        public unsafe void moveptr(
            IntPtr ptr,    // handle to file
            ulong amount,     // bytes to move pointer
            uint MoveFrom,  // starting point)
            ref ulong ulCurrentHDDOffset)
        {
            try
            {
                
                // Shifting left then right by 32 clears the high half: for amount 0x100000400 the
                // low part is 0x400 and the high part is 1.
                ulong ulLowPart = amount << 32;
                ulLowPart = ulLowPart >> 32;
                UInt32 uiLowPart = Convert.ToUInt32(ulLowPart);

                ulong ulHighPart = amount >> 32;                
                // Convert.ToInt32 throws if the high half exceeds int.MaxValue; the catch then
                // logs it and the pointer is not moved.
                Int32 iHighPart = Convert.ToInt32(ulHighPart);

                unchecked
                {
                    // The native call may write a new high half back into iHighPart; only the low
                    // 32 bits of the return are kept for the failure test.
                    UInt32 ret = (UInt32)SetFilePointer(ptr, uiLowPart, &iHighPart, MoveFrom);

                    // The tracked offset is only updated when this return value differs from
                    // 0xffffffff, the failure value. Any other MoveFrom value moves the pointer but
                    // leaves the tracked offset alone.
                    if (0xffffffff != ret)
                    {
                        if (0 == MoveFrom)
                            ulCurrentHDDOffset = amount;
                        else if (1 == MoveFrom)
                            ulCurrentHDDOffset += amount;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "moveptr", ex);
            }     
        }

        internal void SetMFTOffset(ulong mftOffset)
        {
            m_ulMftOffset = mftOffset;
        }

        /// <summary>
        /// Reads an attribute's 4-byte type and 4-byte length. Nothing is read unless at least 9
        /// bytes remain, so the caller's zeroed values survive and its loop stops on length 0.
        /// </summary>
        private void readAttribTypenLen(BinaryReader br, ref uint attribType, ref uint attribLength)
        {
            try
            {
                if (null != br && (br.BaseStream.Position + 8) < br.BaseStream.Length)
                {
                    unchecked
                    {
                        attribType = br.ReadUInt32();
                        // Only the low 16 bits of the length are kept: a raw 0x00010048 yields
                        // 0x48.
                        attribLength = (br.ReadUInt32() & 0xFFFF);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "readAttribTypenLen", ex);
            }
                        
        }

        /// <summary>
        /// Consumes 8 bytes even when conversion fails; an out-of-range value then returns the
        /// default DateTime instead of throwing.
        /// </summary>
        private DateTime readDate(BinaryReader br)
        {
            long lval = br.ReadInt64();
            DateTime dt = new DateTime();
            try
            {
                dt = DateTime.FromFileTime(lval);
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Copies source into the front of dest and leaves the rest zero, widening a short
        /// little-endian field to 8 bytes. Nothing is copied when source is empty or longer than
        /// dest.
        /// </summary>
        private void copyBytes(byte[] dest, byte[] source)
        {
            try
            {
                if (null != source && null != dest && source.Length > 0 && null != dest && dest.Length >= source.Length)
                {
                    for (int j = source.Length - 1; j >= 0; j--)
                        dest[j] = source[j];
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "copyBytes", ex);
            }
        }

        /// <summary>
        /// Parses one record buffer. Values from attribute type 0x10 go into p_standInfo, from 0x30
        /// into attrFileName, and from a non-resident 0x80 into startOffset. fileSize is the name
        /// attribute's real size. Missing or invalid data leaves zeros.
        /// </summary>
        internal void readFile0Entry(byte[] buffer, out
            long startOffset, 
            out long fileSize, 
            out ATTR_FILENAME attrFileName,
            out FILE_HEADER file_header,
            out ATTR_STAND_INFO p_standInfo)
        {
            // Out parameters must be assigned before any return path, so defaults are set before
            // validation or a thrown exception can exit.
            file_header = new FILE_HEADER();
            p_standInfo = new ATTR_STAND_INFO();
            attrFileName = new ATTR_FILENAME();
            fileSize = startOffset = 0;

            string sz1stFileName = string.Empty;
            
            MemoryStream ms ;
            BinaryReader br;
            uint dwType = 0, dwLen = 0;
            try
            {
                if (null != buffer && buffer.Length > 0)
                {
                    ms = new MemoryStream(buffer);
                    br = new BinaryReader(ms);
                    unchecked
                    {
                        file_header.uiSign = br.ReadUInt32();
                        // A wrong signature skips all parsing, and every output keeps its default.
                        if (Globals.FILE0_SIGN == file_header.uiSign)
                        {
                            file_header.usUpdateSeqOff = br.ReadUInt16();
                            file_header.usUpdateSeqSz = br.ReadUInt16();
                            file_header.ulLogFileSeqNo = br.ReadUInt64();
                            file_header.usSeqReuseCnt = br.ReadUInt16();
                            file_header.usHardlinkCnt = br.ReadUInt16();
                            file_header.usFirstAttribOff = br.ReadUInt16();
                            file_header.usFlags = br.ReadUInt16();
                            file_header.uiRealFileRecSz = br.ReadUInt32();
                            file_header.uiAllocatedRecSz = br.ReadUInt32();
                            file_header.ulBaseRecord = br.ReadUInt64();
                            file_header.uinextAttribID = br.ReadUInt32();
                            file_header.uiInodeNo = br.ReadUInt32();
                            file_header.usUpdateSeqNo = br.ReadUInt16();

                            // Moves past the rest of the fixed header; the attribute walk then
                            // jumps straight to usFirstAttribOff anyway.
                            ms.Position += 6;

                            // Attributes are only walked when the first one starts inside the
                            // buffer and the record claims exactly the 1024-byte allocation.
                            if (file_header.usFirstAttribOff < buffer.Length && 
                                file_header.uiAllocatedRecSz == Globals.FILE0_ENTRY_SIZE)
                            {
                                ms.Position = file_header.usFirstAttribOff;
                                int iCount = 0;
                                // Stops when fewer than 9 bytes of the record's used size remain,
                                // so a type and length can always be read.
                                while (ms.Position + 8 < file_header.uiRealFileRecSz)
                                {
                                    // Start of the current attribute; the next one is found from
                                    // here plus its length, however many bytes the branch below
                                    // consumed.
                                    long lastpos = ms.Position;
                                    dwType = 0;
                                    dwLen = 0;
                                    readAttribTypenLen(br, ref dwType, ref dwLen);
                                    if (dwType == 0x10)
                                    {
                                        // Skips the rest of the 24-byte attribute header (type and
                                        // length were 8 of it), landing on the four timestamps.
                                        ms.Position += 16;
                                        p_standInfo.n64Create = br.ReadInt64();
                                        p_standInfo.n64Modify = br.ReadInt64();
                                        p_standInfo.n64Modfil = br.ReadInt64();
                                        p_standInfo.n64Access = br.ReadInt64();
                                        p_standInfo.dwAttributes = br.ReadUInt32();
                                    }
                                    else if (dwType == 0x30)
                                    {
                                        //File attribute.
                                        ms.Position += 16;
                                        // attrFileName is reused across name attributes, so a
                                        // later one overwrites the earlier values except the
                                        // parent reference, which is read only once.
                                        readFileNameAttribute(ms, br, ref attrFileName);
                                        // Keeps the short name across name attributes; when none
                                        // has been read, FileName ends up as string.Empty, not
                                        // null.
                                        if (null != attrFileName.FileName)
                                            sz1stFileName = attrFileName.FileName;
                                        else
                                            attrFileName.FileName = sz1stFileName;
                                        
                                    }
                                    else if (dwType == 0x80)
                                    {
                                        //$DATA ATTRIB
                                        NTFS_ATTRIBUTE attribute = new NTFS_ATTRIBUTE();
                                        attribute.dwType = dwType;
                                        attribute.dwFullLength = dwLen;
                                        attribute.uchNonResFlag = br.ReadByte();
                                        byte fsSizeLength = 0;
                                        // Only non-resident data is decoded; resident data
                                        // attributes are skipped by length.
                                        if (1 == attribute.uchNonResFlag)
                                        {
                                            // Moves from just after the flag byte to offset 64 of
                                            // the attribute, where the first run header byte is
                                            // read.
                                            ms.Position += 55;
                                            fsSizeLength = br.ReadByte();
                                            // The low nibble gives the byte count of the first
                                            // field and the high nibble that of the second: header
                                            // 0x31 reads 1 byte, then 3 bytes.
                                            int iFirstnibble = fsSizeLength & 0x0f;
                                            int iSecondNibble = fsSizeLength & 0xf0;
                                            iSecondNibble = iSecondNibble >> 4;

                                            byte[] offset = new byte[8];
                                            // A nibble above 8 makes copyBytes refuse the copy,
                                            // leaving that value 0.
                                            byte[] temparray = br.ReadBytes(iFirstnibble);
                                            copyBytes(offset, temparray);
                                            
                                            // BitConverter uses machine byte order; on a
                                            // little-endian machine bytes {0x34,0x12} give 0x1234.
                                            ulong ulOffsetInClusters = BitConverter.ToUInt64(offset, 0);

                                            byte[] length = new byte[8];
                                            temparray = br.ReadBytes(iSecondNibble);
                                            copyBytes(length, temparray);

                                            // startOffset is set from this second value times
                                            // 0x1000, so a value of 0x10 gives 0x10000.
                                            ulong ulsizeInClusters = BitConverter.ToUInt64(length, 0);
                                            //https://technet.microsoft.com/en-us/library/cc976808.aspx
                                            
                                            startOffset = (long)ulsizeInClusters * 0x1000;
                                        }
                                    }
                                    // A zero length would loop in place forever. The count check
                                    // caps the walk at 13 attributes, since iCount 12 breaks after
                                    // being processed.
                                    if (0 == dwLen || iCount > 11)
                                        break;
                                    else
                                        ms.Position = lastpos + dwLen;

                                    iCount++;
                                }
                                // Name-attribute timestamps that fail isValidLongVal are replaced
                                // by the standard-information ones.
                                if (!isValidLongVal(attrFileName.n64Create))
                                    attrFileName.n64Create = p_standInfo.n64Create;
                                if (!isValidLongVal(attrFileName.n64Modify))
                                    attrFileName.n64Modify = p_standInfo.n64Modify;                                
                                if (!isValidLongVal(attrFileName.n64Access))
                                    attrFileName.n64Access = p_standInfo.n64Access;

                                // Taken from the name attribute; stays 0 when no name attribute
                                // was parsed.
                                fileSize = (long)attrFileName.n64RealSize;
                            }                            
                        }
                        br.Close();
                        ms.Close();
                        // Only clears the local parameter; the caller's array is untouched.
                        buffer = null;
                    }
                }
            }
            catch (Exception ex)
            {                
                m_objLogFile.LogError(CName , "readFile0Entry", ex);
            }            
        }

        /// <summary>
        /// Returns true only when the record for p_strInodeNo reads successfully, is not deleted,
        /// has an identical long name and has a creation time equal to p_dtCreateDtInLogFile. Any
        /// parse or read failure yields false.
        /// </summary>
        internal bool Exists(string p_strInodeNo, string p_FileNameLong, DateTime p_dtCreateDtInLogFile)
        {
            bool bFileExists = false;
            try
            {
                unchecked
                {
                    // A non-numeric or negative string throws here and ends in the catch,
                    // returning false.
                    ulong lcn = UInt64.Parse(p_strInodeNo);

                    // Records are 0x400 bytes apart: record 5 with a base of 0x0C000000 is at
                    // 0x0C001400.
                    ulong ulNewPos = m_ulMftOffset + (lcn * 0x400);

                    moveptr(m_DeviceHandle, ulNewPos, 0, ref m_ulCurrentHDDOffset);

                    byte[] p_byteArr = new byte[Globals.FILE0_ENTRY_SIZE];
                    int iBytesRead = 0;
                    // Reads one record's worth of bytes from wherever the seek left the handle,
                    // even if that seek failed and was only logged.
                    if (ReadFileWrapper(m_DeviceHandle, p_byteArr, out iBytesRead))
                    {
                        long startOffset = 0, fileSize = 0;
                        FILE_HEADER file_header;
                        ATTR_FILENAME attrFileName;
                        ATTR_STAND_INFO p_standInfo;

                        readFile0Entry(p_byteArr, out startOffset, out fileSize, out attrFileName, out file_header, out p_standInfo);
                        // Uses the standard-information creation time, converted to local time; a
                        // negative value throws and the result is false.
                        DateTime dtTemp = DateTime.FromFileTime(p_standInfo.n64Create);
                        bool bDeleted = false;

                        // Flag values above 0x4 are never treated as deleted; otherwise a clear in-use
                        // bit 0x1 marks the record deleted (0x2 marks a directory).
                        if (file_header.usFlags <= 0x4)
                        {
                            bDeleted = !Convert.ToBoolean((file_header.usFlags & 0x1));
                        }
                        if (!bDeleted)
                        {
                            // string.CompareTo is a culture-sensitive comparison under the current
                            // culture, not an ordinal one.
                            if (!string.IsNullOrEmpty(attrFileName.FileNameLong) && attrFileName.FileNameLong.CompareTo(p_FileNameLong) == 0)
                            {
                                if (0 == DateTime.Compare(dtTemp, p_dtCreateDtInLogFile))
                                    bFileExists = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "Exists", ex);
            }
            return bFileExists;
        }

        /// <summary>
        /// Expects the stream at the start of a name attribute's content and fills the fields it
        /// reads into attrFileName. Returns true whether or not parsing succeeded.
        /// </summary>
        internal bool readFileNameAttribute(MemoryStream ms, BinaryReader br, ref ATTR_FILENAME attrFileName)
        {
            
            try
            {

                // Only the first nonzero parent reference is kept; later calls skip its 4 bytes so
                // the following fields stay aligned.
                if (0 == attrFileName.dwMftParentDir)
                {
                    attrFileName.dwMftParentDir = br.ReadUInt32(); //8 bytes mft ref, then 2 bytes seq number
                    if (m_ulMftOffset != 0)
                    {
                        attrFileName.ParentFile0EntryOffset = m_ulMftOffset + (attrFileName.dwMftParentDir * 0x400);
                    }
                }else
                    ms.Position += 4;
                // Skips the remaining 2 bytes of the 6-byte reference before the 2-byte reuse
                // count.
                ms.Position += 2;

                attrFileName.ParentReuseCnt = br.ReadUInt16();
                attrFileName.n64Create = br.ReadInt64();

                attrFileName.n64Modify = br.ReadInt64();
                attrFileName.n64Modfil = br.ReadInt64();
                attrFileName.n64Access = br.ReadInt64();
                attrFileName.n64Allocated = br.ReadInt64();
                attrFileName.n64RealSize = br.ReadUInt64();

                attrFileName.dwFlags = br.ReadUInt32();
                attrFileName.dwEAsReparsTag = br.ReadUInt32();
                attrFileName.chFileNameLength = br.ReadByte();
                attrFileName.chFileNameType = br.ReadByte();
                // The length counts UTF-16 characters, so it is doubled into bytes: 12 characters
                // read 24 bytes.
                int iSz = attrFileName.chFileNameLength;
                Encoding encode = Encoding.Unicode;
                iSz *= 2;
                // Name types 0, 1 and 3 fill the long name and type 2 fills the short name. Other
                // types read no name bytes, and NUL characters become spaces.
                switch (attrFileName.chFileNameType)
                {
                    case 0x0:
                    case 0x1:
                    case 0x3:
                        attrFileName.wFilenameLong = br.ReadBytes(iSz);
                        attrFileName.FileNameLong = encode.GetString(attrFileName.wFilenameLong).Replace("\0", " ");
                        break;
                    case 0x2:
                        attrFileName.wFilename = br.ReadBytes(iSz);
                        attrFileName.FileName = encode.GetString(attrFileName.wFilename).Replace("\0", " ");
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "readFileNameAttribute", ex);
            }
            return true;
        }

        /// <summary>
        /// Reads up to buffer.Length bytes from the current handle position. Returns true only when
        /// the call succeeds and reads at least one byte.
        /// </summary>
        unsafe public bool ReadFileWrapper(IntPtr f_DeviceHandle, byte[] buffer, out int BytesRead)
        {
            bool bRet = false;
            BytesRead = 0;
            try
            {
                if (null != buffer && buffer.Length > 0)
                {
                    int bytesread = 0;
                    // Pinning keeps the garbage collector from moving the array while native code
                    // writes into it.
                    fixed (byte* array = buffer)
                    {
                        unchecked
                        {
                            if (ReadFile(f_DeviceHandle, array, buffer.Length, &bytesread, 0) && bytesread > 0)
                            {
                                BytesRead = bytesread;
                                // Advances this instance's offset even when f_DeviceHandle differs
                                // from m_DeviceHandle.
                                m_ulCurrentHDDOffset += (ulong) BytesRead;
                                bRet = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "ReadFileWrapper", ex);
            }
            return bRet;
        }

        /// <summary>
        /// Fills p_byteArr from a position derived from targetLcn and m_ulMftOffset. A failed read
        /// is ignored, so the buffer then keeps whatever it held before.
        /// </summary>
        internal void SeekToFile0Entry(long targetLcn, IntPtr deviceHandle, ref byte[] p_byteArr)
        {
            try
            {
                //1. Open the hdd at targetLcn

                unchecked
                {
                    ulong lcn = (ulong)targetLcn;
                    // Adds 0x800 to 0x1000 bytes per unit: targetLcn 3 gives 0x3800 past
                    // m_ulMftOffset.
                    ulong ulNewPos = (lcn * 0x1000) + (0x800);
                    ulong ulNewPos1 = m_ulMftOffset + ulNewPos;

                    // The seek sets m_ulCurrentHDDOffset, which the read below then advances.
                    moveptr(deviceHandle, ulNewPos1, 0, ref m_ulCurrentHDDOffset);

                    int iBytesRead = 0;
                    ReadFileWrapper(deviceHandle, p_byteArr, out iBytesRead);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "SeekToFile0Entry", ex);            
            }
        }

        /// <summary>
        /// Reads a differently laid out name structure into a fresh value. Unread fields, such as
        /// n64Modfil and the sizes, stay zero.
        /// </summary>
        internal ATTR_FILENAME readFileNameAttribRoot(MemoryStream ms, BinaryReader br)
        {
            ATTR_FILENAME attrFileName = new ATTR_FILENAME();
            try
            {
                attrFileName.dwMftParentDir = br.ReadUInt32(); //8 bytes mft ref, then 2 bytes seq number
                if (m_ulMftOffset != 0)
                {
                    attrFileName.ParentFile0EntryOffset = m_ulMftOffset + (attrFileName.dwMftParentDir * 0x400);
                }
                ms.Position += 2;
                attrFileName.ParentReuseCnt = br.ReadUInt16();
                // The fixed skips here and below step over bytes this layout does not store,
                // keeping later fields aligned.
                ms.Position += 8;
                attrFileName.n64Create = br.ReadInt64();
                attrFileName.n64Modify = br.ReadInt64();
                attrFileName.n64Access = br.ReadInt64();
                ms.Position += 1;
                attrFileName.dwFlags = br.ReadUInt32();
                attrFileName.dwEAsReparsTag = br.ReadUInt32();
                ms.Position += 15;
                attrFileName.chFileNameLength = br.ReadByte();
                attrFileName.chFileNameType = br.ReadByte();
                int iSz = attrFileName.chFileNameLength;
                Encoding encode = Encoding.Unicode;
                iSz *= 2;
                switch (attrFileName.chFileNameType)
                {
                    case 0x0:
                    case 0x1:
                    case 0x3:
                        attrFileName.wFilenameLong = br.ReadBytes(iSz);
                        attrFileName.FileNameLong = encode.GetString(attrFileName.wFilenameLong).Replace("\0" ," ");
                        break;
                    case 0x2:
                        attrFileName.wFilename = br.ReadBytes(iSz);
                        attrFileName.FileName = encode.GetString(attrFileName.wFilename).Replace("\0", " ");

                        break;
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "readFileNameAttribRoot", ex);  
            }
            // If an exception occurred, the value returned holds only the fields read before it.
            return attrFileName;
        }

        /// <summary>
        /// Returns false when bits 48 to 62 are all set, and true otherwise.
        /// </summary>
        internal bool isValidLongVal(long p_longVal)
        {
            bool bIsValid = true;
            try
            {
                // Equals 0x7FFF000000000000: 0x7FFF000000000001 is invalid, while
                // 0x01D0000000000000 is valid.
                long compVal = 9223090561878065152;
                if ((p_longVal & compVal) == compVal)
                    bIsValid = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "isValidLongVal", ex);
            }
            return bIsValid;
        }

        /// <summary>
        /// Returns false when the upper 16 bits are all set: 0xFFFF0001 is invalid and 0x0001FFFF
        /// is valid.
        /// </summary>
        internal bool isValidInodeNo(uint p_InodeNo)
        {
            bool bIsValid = true;
            try
            {
                unchecked
                {
                    uint compVal = 0xFFFF0000;
                    if ((p_InodeNo & compVal) == compVal)
                        bIsValid = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CName, "isValidInodeNo", ex);
            }
            return bIsValid;
        }
	}
}
