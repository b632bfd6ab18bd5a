/*
 * Recovers file creations, renames and deletions from a transaction log read directly from a
 * device handle. ParseLogFile first indexes the log: it reads the first 512 bytes of each
 * 4096-byte page, keeps pages whose signature matches MAGIC_NO, and groups their device offsets by
 * the page's last LSN. GetPageSequence then orders those offsets by ascending LSN.
 * ReadLogFileRecords walks the pages in that order: SearchRecord finds record headers in the
 * current buffer, merging in the next page when a record crosses its end, and AddRecord decodes
 * each record into a row of m_dtblAllTrans through ReadRecDataByOpcode. When a new chain starts or
 * the pages run out, AnalyzeTransaction matches opcode patterns across the buffered rows, reports
 * results through the PartitionHandler and clears the table; the shared
 * PartitionHandler.STOP_ANALYSIS flag aborts both phases.
 */
namespace NTFSLogParser
{
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Runtime.InteropServices;
    using Logger;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// One instance serves one parse. GetPageSequence drops the page index, and ReadLogFileRecords
    /// nulls the transaction table, the helper and the partition handler when it finishes, so a
    /// second ParseLogFile call fails inside its own try and only logs. SetSelDriveLetter has to be
    /// called before ParseLogFile for folder paths to carry a drive letter.
    /// </summary>
    public class LogParser
    {
        private const string CLS_NAME = "LogParser";
        /// <summary>
        /// Compared with the first four bytes of a page, read as a little-endian Int32 and
        /// formatted as uppercase hex without leading zeros.
        /// </summary>
        internal const string MAGIC_NO = "44524352";
        /// <summary>
        /// Size of the operation header at the start of each record's client data. SearchRecord
        /// accepts a record only when its redo offset equals this value, and AddRecord uses it to
        /// derive a missing redo length.
        /// </summary>
        internal const short REC_DATA_HEADER_SZ = 40;
        private const string Sep = ",";
        /// <summary>
        /// Static, so every instance logs to the same logger. Most methods here catch their
        /// exceptions and log them instead of rethrowing.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        /// <summary>
        /// These are the column names and types of the transaction table; initTranTable adds any
        /// that are missing. The keys are the same strings used as row indexers throughout the
        /// class, so renaming one here means changing every row access. The dictionary is public
        /// and static, so a change affects all instances.
        /// </summary>
        public static Dictionary<string, Type> m_dictTransTblCols = new Dictionary<string, Type> { 
            { "IsFile", typeof(bool) }, 
            { "IsDir", typeof(bool) }, 
            { "ID", typeof(string) }, 
            { "Name", typeof(string) }, 
            { "ShortName", typeof(string) }, 
            { "Old Name", typeof(string) }, 
            { "Folder Path", typeof(string) }, 
            { "Operation", typeof(string) }, 
            { "Created", typeof(DateTime) }, 
            { "Modified", typeof(DateTime) }, 
            { "Last Access", typeof(DateTime) }, 
            { "RedoOpcode", typeof(short) }, 
            { "Target Attribute", typeof(short) }, 
            { "Seq No To Follow", typeof(short) }, 
            { "Record Offset", typeof(short) }, 
            { "AttributeOffset", typeof(short) }, 
            { "AttrFieldOffset", typeof(short) }, 
            { "Target Virtual Cluster No", typeof(int) }, 
            { "Target Logical Cluster No", typeof(int) }, 
            { "Attributes", typeof(uint) }, 
            { "RowIndex", typeof(int) }
        };
        private Helper m_objHelper = null;
        private PartitionHandler m_objPhandler = null;
        /// <summary>
        /// Bytes at the start of each page that getNextPgStream and MergeNxtPgStrmToCurrStrm skip.
        /// getFirstPgStream does not skip them.
        /// </summary>
        private long PageHeadSz = 0x40L;
        /// <summary>
        /// The indexing loop in ParseLogFile hard-codes 8192 and 3584, which only agree with this
        /// value while it stays 4096.
        /// </summary>
        private int PageSize = 0x1000;
        /// <summary>
        /// Distinct last LSNs in the order readPage found them. GetPageSequence sorts this list.
        /// </summary>
        private ArrayList m_arrPgLstSeqNos = new ArrayList();
        /// <summary>
        /// Device offsets of the log pages in ascending LSN order, with duplicates removed. This is
        /// the order in which the record phase reads the pages.
        /// </summary>
        private ArrayList m_arrPgOffsetsinSeq = new ArrayList();
        /// <summary>
        /// Index into m_arrPgOffsetsinSeq of the page currently loaded, or -1 before the first
        /// seek.
        /// </summary>
        private int m_iCurrPageIndx = -1;
        /// <summary>
        /// The value last computed by either phase.
        /// </summary>
        private int m_iPercentage = 0;
        /// <summary>
        /// Progress is raised only when it rises above this value.
        /// </summary>
        private int m_iPrevPercentage = 0;
        /// <summary>
        /// The reader's position is the shared parse cursor. SearchRecord leaves it at a record
        /// start, and AddRecord advances it past that record.
        /// </summary>
        private BinaryReader m_binaryReader = null;
        /// <summary>
        /// Holds either one page or a merged buffer made of a page tail plus the next page.
        /// </summary>
        private byte[] m_currPage = null;
        private MemoryStream m_memStrm = null;
        /// <summary>
        /// Buffers the rows of one record chain. AnalyzeTransaction empties it after each chain.
        /// </summary>
        private DataTable m_dtblAllTrans = new DataTable();
        /// <summary>
        /// Maps a page's last LSN to every device offset whose page header carries that LSN.
        /// </summary>
        private Dictionary<ulong, ArrayList> m_dictPgLstSeqNotoOffset = new Dictionary<ulong, ArrayList>();
        private string m_SelDriveLetter = string.Empty;
        private IntPtr m_deviceHandle = IntPtr.Zero;
        private ulong m_ulLogDataStartOffset = 0L;
        /// <summary>
        /// Bounds the indexing loop in ParseLogFile and serves as the divisor for its progress.
        /// </summary>
        private long m_lLogfileSize = 0L;

        [DllImport("kernel32", SetLastError=true)]
        public static extern bool CloseHandle(IntPtr hObject);
        /// <summary>
        /// Only stores its arguments; nothing is read until ParseLogFile. The device handle passed
        /// here is closed by ClearResources.
        /// </summary>
        public LogParser(IntPtr f_DeviceHandle, ulong actualDataOffset, long LogFileSz, ref Helper p_objHelper, PartitionHandler p_objPhandler)
        {
            this.m_deviceHandle = f_DeviceHandle;
            this.m_ulLogDataStartOffset = actualDataOffset;
            this.m_lLogfileSize = LogFileSz;
            this.m_objHelper = p_objHelper;
            this.m_objPhandler = p_objPhandler;
        }

        /// <summary>
        /// Decodes the record at the cursor into a new row. The row starts with RowIndex -1 and
        /// Attributes 0, takes header and operation fields, and then takes whatever
        /// ReadRecDataByOpcode extracts from the redo and undo bytes. Afterwards the cursor is
        /// moved to the end of the record's client data.
        /// </summary>
        private void AddRecord()
        {
            WorkRecord record;
            DataRow row = null;
            record = new WorkRecord();
            try
            {
                row = this.m_dtblAllTrans.NewRow();
                row["RowIndex"] = -1;
                row["Attributes"] = 0;
                if (this.m_memStrm.Position < this.m_memStrm.Length)
                {
                    // Reads follow the record layout from the position SearchRecord rewound to:
                    // three 8-byte LSNs, the client data length, and type, transaction and flag
                    // fields. Together these make 48 bytes before the client data.
                    record.ThisLsn = this.m_binaryReader.ReadUInt64();
                    record.PrevLsn = this.m_binaryReader.ReadUInt64();
                    // A zero previous LSN starts a new chain. The rows buffered for the earlier
                    // chain are therefore analysed and cleared before this record's row is added.
                    if (record.PrevLsn == 0)
                    {
                        if (this.m_dtblAllTrans.Rows.Count > 0)
                        {
                            this.AnalyzeTransaction();
                        }
                    }
                    record.ClientUndoLsn = this.m_binaryReader.ReadUInt64();
                    record.ClientDataLen = this.m_binaryReader.ReadUInt32();
                    this.m_memStrm.Position += 4L;
                    record.RecordType = this.m_binaryReader.ReadInt32();
                    record.TransID = this.m_binaryReader.ReadInt32();
                    record.Flags = this.m_binaryReader.ReadInt16();
                    this.m_memStrm.Position += 6L;
                    // The end of the client data, where the cursor must stand for the next
                    // SearchRecord.
                    long position = this.m_memStrm.Position + record.ClientDataLen;
                    long offset = this.m_memStrm.Position;
                    // From here on, ten 16-bit fields plus the two cluster numbers with their
                    // padding fill 40 bytes. The cursor therefore ends at offset + 40, which
                    // SearchRecord already required to equal RedoOffset, so the redo bytes are
                    // read without a seek.
                    record.RedoOpcode = this.m_binaryReader.ReadInt16();
                    row["RedoOpcode"] = record.RedoOpcode;
                    record.UndoOpcode = this.m_binaryReader.ReadInt16();
                    record.RedoOffset = this.m_binaryReader.ReadUInt16();
                    record.RedoLen = this.m_binaryReader.ReadUInt16();
                    record.UndoOffset = this.m_binaryReader.ReadUInt16();
                    record.UndoLen = this.m_binaryReader.ReadUInt16();
                    row["Target Attribute"] = this.m_binaryReader.ReadInt16();
                    row["Seq No To Follow"] = this.m_binaryReader.ReadInt16();
                    row["AttributeOffset"] = this.m_binaryReader.ReadInt16();
                    row["AttrFieldOffset"] = this.m_binaryReader.ReadInt16();
                    this.m_memStrm.Position += 4L;
                    row["Target Virtual Cluster No"] = this.m_binaryReader.ReadInt32();
                    this.m_memStrm.Position += 4L;
                    row["Target Logical Cluster No"] = this.m_binaryReader.ReadInt32();
                    this.m_memStrm.Position += 4L;
                    byte[] bt = null;
                    int redoLength = 0;
                    int undoLength = 0;
                    // A record with no declared lengths treats all data after the header as redo.
                    // For example, ClientDataLen 96 gives RedoLen 56.
                    if ((((record.RedoLen == 0) && (record.UndoLen == 0)) && (record.ClientDataLen > REC_DATA_HEADER_SZ)))
                    {
                        record.RedoLen = (ushort)(record.ClientDataLen - REC_DATA_HEADER_SZ);
                    }
                    if (record.RedoLen > 0)
                    {
                        redoLength = record.RedoLen;
                        // An oversized redo length is trimmed to what remains beside the undo
                        // data. For example, ClientDataLen 100, RedoOffset 40 and UndoLen 24 give
                        // 36.
                        if (redoLength > record.ClientDataLen)
                        {
                            redoLength = (int)(record.ClientDataLen - (record.RedoOffset + record.UndoLen));
                        }
                        if (redoLength > record.ClientDataLen)
                        {
                            this.m_memStrm.Position = offset + record.RedoOffset;
                        }
                        if (redoLength > 0)
                        {
                            bt = this.m_binaryReader.ReadBytes(redoLength);
                            if (((bt != null) && (bt.Length > 0)))
                            {
                                this.ReadRecDataByOpcode(record.RedoOpcode, ref row, bt);
                            }
                        }
                    }
                    bt = null;
                    if (record.UndoLen > 0)
                    {
                        undoLength = record.UndoLen;
                        // This uses the same trimming as for redo. For example, ClientDataLen 100,
                        // UndoOffset 64 and redoLength 24 give 12.
                        if (undoLength > record.ClientDataLen)
                        {
                            undoLength = (int)(record.ClientDataLen - (record.UndoOffset + redoLength));
                        }
                        // The undo data starts at its own offset, which is 8-byte aligned, so it
                        // need not follow the redo bytes directly.
                        this.m_memStrm.Position = offset + record.UndoOffset;
                        if (undoLength > 0)
                        {
                            bt = this.m_binaryReader.ReadBytes(undoLength);
                            if (((bt != null) && (bt.Length > 0)))
                            {
                                // The undo bytes are decoded under the record's redo opcode. They
                                // fill the same columns, so any value they parse replaces the one
                                // taken from the redo bytes.
                                this.ReadRecDataByOpcode(record.RedoOpcode, ref row, bt);
                            }
                        }
                    }
                    // Short reads or odd offsets can leave the cursor elsewhere, so it is set to
                    // the end of the client data.
                    if (position != this.m_memStrm.Position)
                    {
                        this.m_memStrm.Position = position;
                    }
                    // The row is added even when no data could be decoded. Its RedoOpcode alone
                    // still drives the pattern matching in AnalyzeTransaction.
                    this.m_dtblAllTrans.Rows.Add(row);
                }
            }
            catch (Exception exception)
            {
                // On failure no row is added, and the cursor stays wherever reading stopped.
                m_objLogFile.LogError(CLS_NAME, "AddRecord", exception.Message);
            }
        }

        /// <summary>
        /// Scans the buffered rows in log order and reports recognised operations through
        /// RaiseRecFoundEvent. A create record is reported at once. A delete is recognised when an
        /// opcode 13 or 15 row is followed by an opcode 3 row. A rename is recognised when a later
        /// 12 or 14 row shows the saved ID with a different name.
        /// </summary>
        private void AnalyzeTransaction()
        {
            if (this.m_dtblAllTrans != null)
            {
                try
                {
                    DataRow rowFileAttribDestroyed = null; //We find these valid row dues to 13 and 15 Opcodes and store it till we get the 3rd value in the cycle
                    string saveID = string.Empty;
                    string saveName = string.Empty;
                    try
                    {
                        for (int i = 0; i < m_dtblAllTrans.Rows.Count; i++)
                        {
                            DataRow currRow = m_dtblAllTrans.Rows[i];
                            // Rows reach the table only after AddRecord has set RedoOpcode, so
                            // this unboxing never meets DBNull.
                            short currOpcode = (short)currRow["RedoOpcode"];

                            switch (currOpcode)
                            {
                                #region start

                                // The return ends the scan at the first create record. Later rows
                                // of the chain are not examined, although the finally block still
                                // clears the table.
                                case (short)NTFS_LOG_OPERATION.CreateFileRecord:
                                    {
                                        currRow["Operation"] = "Created";
                                        currRow["RowIndex"] = 0;
                                        // Each string cast here is preceded by a DBNull test,
                                        // because casting DBNull to string throws.
                                        if (currRow["Name"] != System.DBNull.Value)
                                        {
                                            CheckForProperName(ref currRow, NTFS_LOG_OPERATION.CreateAttribute);
                                            this.m_objPhandler.RaiseRecFoundEvent(currRow);
                                        }  
                                        return;
                                    }

                                #endregion

                                #region Attrib Delete

                                case (short)NTFS_LOG_OPERATION.InMemoryFileInfoRoot://13
                                case (short)NTFS_LOG_OPERATION.DeleteAttribute://15
                                    // Only the first row with a non-empty name and ID is saved.
                                    // Later 13 or 15 rows in the same chain leave saveID and
                                    // saveName unchanged.
                                    if ((currRow["Name"] != System.DBNull.Value) && (currRow["ID"] != System.DBNull.Value))
                                    {
                                        if (!string.IsNullOrEmpty((string)currRow["Name"]) && !string.IsNullOrEmpty((string)currRow["ID"]))
                                            if (string.IsNullOrEmpty(saveID) && string.IsNullOrEmpty(saveName))
                                            {
                                                // remember these to check if rename is really for delete operation
                                                CheckForProperName(ref currRow, NTFS_LOG_OPERATION.DeleteAttribute);
                                                rowFileAttribDestroyed = currRow;
                                                saveID = (string)currRow["ID"];

                                                saveName = (string)currRow["Name"];
                                            }
                                    }
                                    break;
                                // Every opcode 3 row after a saved row marks it Deleted with
                                // RowIndex 2. This happens even when the event below is not
                                // raised.
                                case (short)NTFS_LOG_OPERATION.AttributeNamesDump://3
                                    if (null != rowFileAttribDestroyed)
                                    {
                                        rowFileAttribDestroyed["Operation"] = "Deleted";
                                        rowFileAttribDestroyed["RowIndex"] = 2;
                                        if ((rowFileAttribDestroyed["ID"] != System.DBNull.Value) && (rowFileAttribDestroyed["Created"] != System.DBNull.Value) && (rowFileAttribDestroyed["Name"] != System.DBNull.Value))
                                        {
                                            if (!string.IsNullOrEmpty((string)rowFileAttribDestroyed["ID"]) && !string.IsNullOrEmpty((string)rowFileAttribDestroyed["Name"]))
                                            {
                                                DateTime created = (DateTime)rowFileAttribDestroyed["Created"];
                                                string strID = (string)rowFileAttribDestroyed["ID"];
                                                string name = (string)rowFileAttribDestroyed["Name"];
                                                // The event is raised only when the helper reports
                                                // no existing entry with this ID, name and creation
                                                // time.
                                                if (!this.m_objHelper.Exists(strID, name, created))
                                                {
                                                    this.m_objPhandler.RaiseRecFoundEvent(rowFileAttribDestroyed);
                                                }
                                            }
                                        }
                                    }
                                    break;

                                #endregion

                                #region Rename

                                case (short)NTFS_LOG_OPERATION.UpdateFileNameRoot://12
                                case (short)NTFS_LOG_OPERATION.UpdateFileName://14
                                    if (  (null != rowFileAttribDestroyed)
                                            && (!string.IsNullOrEmpty(saveID))
                                            && (!string.IsNullOrEmpty(saveName))
                                            && (currRow["ID"] != System.DBNull.Value)
                                            && (currRow["Name"] != System.DBNull.Value)
                                        )
                                    {
                                        if (!string.IsNullOrEmpty((string)currRow["ID"]) 
                                            && !string.IsNullOrEmpty((string)currRow["Name"])
                                            )
                                        {
                                            // String.CompareTo is culture-sensitive, so equality
                                            // here follows the current culture rather than ordinal
                                            // bytes.
                                            if (0 == saveID.CompareTo((string)currRow["ID"]))
                                            {
                                                if (0 != saveName.CompareTo((string)currRow["Name"]))
                                                {
                                                    currRow["Old Name"] = saveName;
                                                    currRow["Operation"] = "Renamed";
                                                    currRow["RowIndex"] = 1;
                                                    CheckForProperName(ref currRow, NTFS_LOG_OPERATION.CreateAttribute);
                                                    this.m_objPhandler.RaiseRecFoundEvent(currRow);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                #endregion
                            }
                        }
                    }
                    catch (Exception objException)
                    {
                        m_objLogFile.LogError(CLS_NAME, "readIndexEntry", objException);
                    }
                }
                finally
                {
                    // The finally block also runs on the early return and after logged exceptions,
                    // so each chain starts with an empty table.
                    this.m_dtblAllTrans.Rows.Clear();
                }
            }
        }

        /// <summary>
        /// Looks up the buffered rows carrying firstOpcode and lets ReplaceNameValue use the first
        /// of them to repair currRow's name.
        /// </summary>
        private void CheckForProperName(ref DataRow currRow, NTFS_LOG_OPERATION firstOpcode)
        {
            try
            {
                DataRow[] result = null;
                if (getRow(firstOpcode, out result))
                {
                    ReplaceNameValue(currRow, result);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLS_NAME, "CheckForProperName", objException);
            }
        }

        /// <summary>
        /// Replaces the row's name when its UTF-16 bytes contain a unit of two 0xFF bytes. That is
        /// the pair addZeroTo512byteBoundary writes at each 512-byte boundary. Names without that
        /// pair are left unchanged.
        /// </summary>
        private void ReplaceNameValue(DataRow currRow, DataRow[] result)
        {
            try
            {
                if (null != result && result.Length > 0 && currRow["Name"] != System.DBNull.Value && !string.IsNullOrEmpty((string)currRow["Name"]))
                {
                    string currFLName = (string)currRow["Name"];
                    byte[] nameByteArr = Encoding.Unicode.GetBytes(currFLName);
                    bool bIsEmptyByte = false;
                    for (int i = 0; i < nameByteArr.Length; i += 2)
                    {
                        if (i + 1 < nameByteArr.Length)
                        {
                            if (nameByteArr[i] == 0xFF && nameByteArr[i + 1] == 0xFF)
                            {
                                bIsEmptyByte = true;
                                break;
                            }
                        }
                    }
                    // Only the first matching row is used, and only when its own name is
                    // non-empty.
                    if (bIsEmptyByte == true && result[0]["Name"] != System.DBNull.Value && !string.IsNullOrEmpty((string)result[0]["Name"]))
                        currRow["Name"] = (string)result[0]["Name"];
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLS_NAME, "ReplaceNameValue", objException);
            }
        }

        /// <summary>
        /// Uses a DataTable.Select filter on RedoOpcode. The result is true only when at least one
        /// buffered row has that opcode.
        /// </summary>
        private bool getRow(NTFS_LOG_OPERATION opcode, out DataRow[] result)
        {
            result = null;
            bool retVal = false;

            try
            {
                short iOpCode = (short)opcode;
                result = this.m_dtblAllTrans.Select("RedoOpcode = " + iOpCode.ToString());
                if (null != result && result.Length > 0)
                    retVal = true;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLS_NAME, "getRow", objException);
            }
            return retVal;
        }

        /// <summary>
        /// Parses an index entry. After a 4-byte unique ID, a skipped 2 bytes, two 16-bit counters
        /// and 6 more skipped bytes, the file-name data starts at byte 16.
        /// </summary>
        private void readIndexEntry(byte[] byteArrData, ref DataRow rowToAdd)
        {
            if ((byteArrData == null) || (byteArrData.Length == 0)) return;
            MemoryStream memStrm = null;
            BinaryReader br = null;
            IndexEntry indexEntry = new IndexEntry();
            ATTR_FILENAME attrFilename = new ATTR_FILENAME();
            try
            {
                memStrm = new MemoryStream(byteArrData);
                br = new BinaryReader(memStrm);
                indexEntry.UniqueID = br.ReadUInt32();
                memStrm.Position += 2L;
                indexEntry.usSeqReuseCnt = br.ReadUInt16();
                indexEntry.usRecSize = br.ReadUInt16();
                memStrm.Position += 6L;

                // The declared record size has to equal the whole buffer, and the buffer has to
                // exceed 72 bytes. A 90-byte buffer declaring 90 is parsed, while a 72-byte one is
                // skipped.
                if (((indexEntry.usRecSize == memStrm.Length) && (memStrm.Length > 72)))
                {
                    this.m_objHelper.readFileNameAttribute(memStrm, br, ref attrFilename);
                    // The entry's unique ID becomes the row's ID, which AnalyzeTransaction
                    // compares between the delete and rename rows.
                    this.AddValsFrmFileNameAttrib(ref rowToAdd, ref indexEntry.UniqueID, ref attrFilename);
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "readIndexEntry", exception.Message);
            }
            finally
            {
                br.Close();
                br = null;
                memStrm.Close();
                memStrm = null;
            }

        }

        /// <summary>
        /// Accepts attribute data only when its type field is 0x30 and its declared size fits in
        /// the buffer. The file-name fields are then read from byte 24.
        /// </summary>
        private void readAttributeByType(byte[] byteArrData, ref DataRow rowToAdd)
        {
            MemoryStream memStrm = null;
            BinaryReader br = null;
            try
            {
                memStrm = new MemoryStream(byteArrData);
                br = new BinaryReader(memStrm);
                uint unAttributeType = br.ReadUInt32();
                uint unRecSize = br.ReadUInt32();
                if (unAttributeType == 0x30 && unRecSize <= byteArrData.Length)
                {
                    ATTR_FILENAME attrFilename = new ATTR_FILENAME();
                    memStrm.Position += 16;
                    this.m_objHelper.readFileNameAttribute(memStrm, br, ref attrFilename);
                    // No ID is available here, so the row's ID becomes the string "0".
                    uint p_uiUniqueID = 0;
                    this.AddValsFrmFileNameAttrib(ref rowToAdd, ref p_uiUniqueID, ref attrFilename);
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "readAttributeByType", exception.Message);
            }
            finally
            {
                br.Close();
                br = null;
                memStrm.Close();
                memStrm = null;
            }
        }

        /// <summary>
        /// Chooses the decoder for a record's data bytes by opcode. AttributeNamesDump and
        /// AttributeListDump carry no decoded data, and opcodes not listed are ignored. Their rows
        /// still take part in AnalyzeTransaction.
        /// </summary>
        private void ReadRecDataByOpcode(short i16opcode, ref DataRow rowToAdd, byte[] byteArrData)
        {
            try
            {
                switch (i16opcode)
                {
                    case (short)NTFS_LOG_OPERATION.CreateFileRecord:
                        this.getFileInfo(byteArrData, ref rowToAdd);
                        break;
                    case (short)NTFS_LOG_OPERATION.CreateAttribute:
                    case (short)NTFS_LOG_OPERATION.InMemoryAttributeInfo:
                        this.readAttributeByType(byteArrData, ref rowToAdd);
                        break;
                    case (short)NTFS_LOG_OPERATION.UpdateFileName:
                    case (short)NTFS_LOG_OPERATION.DeleteAttribute:
                        this.readIndexEntry(byteArrData, ref rowToAdd);
                        break;
                    case (short)NTFS_LOG_OPERATION.UpdateFileNameRoot:
                    case (short)NTFS_LOG_OPERATION.InMemoryFileInfoRoot:
                        this.readIndexEntryRoot(byteArrData, ref rowToAdd);
                        break;
                    case (short)NTFS_LOG_OPERATION.AttributeNamesDump:
                            break;
                    case (short)NTFS_LOG_OPERATION.AttributeListDump:
                            break;
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "ReadRecDataByOpcode", exception.Message);
            }
        }

        /// <summary>
        /// Releases the device handle and the page index. The STOP_ANALYSIS checks call it, so
        /// after a stop the offset list may be null.
        /// </summary>
        internal void ClearResources()
        {
            try
            {
                if (IntPtr.Zero != this.m_deviceHandle)
                {
                    CloseHandle(this.m_deviceHandle);
                    // Zeroed so a later call does not close the handle again.
                    this.m_deviceHandle = IntPtr.Zero;
                }
                // A collection is nulled only when it holds items; an empty one stays allocated.
                if (this.m_dictPgLstSeqNotoOffset != null && this.m_dictPgLstSeqNotoOffset.Count > 0)
                {
                    this.m_dictPgLstSeqNotoOffset.Clear();
                    this.m_dictPgLstSeqNotoOffset = null;
                }
                if (this.m_arrPgLstSeqNos != null && this.m_arrPgLstSeqNos.Count > 0)
                {
                    this.m_arrPgLstSeqNos.Clear();
                    this.m_arrPgLstSeqNos = null;
                }
                if (this.m_arrPgOffsetsinSeq != null && this.m_arrPgOffsetsinSeq.Count > 0)
                {
                    this.m_arrPgOffsetsinSeq.Clear();
                    this.m_arrPgOffsetsinSeq = null;
                }
                
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "ClearResources", exception.Message);
            }
        }

        /// <summary>
        /// Turns the per-LSN groups into one read order. LSNs are sorted ascending, and each
        /// group's offsets are appended in discovery order, skipping offsets already present. Each
        /// group is removed once it has been consumed.
        /// </summary>
        private void GetPageSequence()
        {
            ArrayList arraylist;
            try
            {
                if (this.m_arrPgLstSeqNos != null && this.m_arrPgLstSeqNos.Count > 0)
                {
                    // ArrayList.Sort compares the boxed ulong values, so this gives ascending
                    // numeric LSN order.
                    this.m_arrPgLstSeqNos.Sort();
                    foreach (ulong usn in this.m_arrPgLstSeqNos)
                    {
                        arraylist = null;
                        if (PartitionHandler.STOP_ANALYSIS)
                        {
                            ClearResources();
                            break;
                        }
                        if (this.m_dictPgLstSeqNotoOffset.TryGetValue(usn, out arraylist))
                        {
                            foreach (ulong pageOffset in arraylist)
                            {
                                if (PartitionHandler.STOP_ANALYSIS)
                                {
                                    ClearResources();
                                    break;
                                }
                                // ArrayList.Contains is a linear search, so the cost of this check
                                // grows with the number of pages.
                                if (!this.m_arrPgOffsetsinSeq.Contains(pageOffset)) 
                                    this.m_arrPgOffsetsinSeq.Add(pageOffset);
                            }
                            arraylist.Clear();
                            arraylist = null;
                            this.m_dictPgLstSeqNotoOffset.Remove(usn);
                        }
                    }

                    // The LSN list and map are nulled here, so the index can be built only once
                    // per instance.
                    this.m_arrPgLstSeqNos.Clear();
                    this.m_arrPgLstSeqNos = null;
                    this.m_dictPgLstSeqNotoOffset.Clear();
                    this.m_dictPgLstSeqNotoOffset = null;
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "GetPageSequence", exception);
            }
        }

        /// <summary>
        /// Reads one page at the device pointer seektoPage last set and wraps it for the cursor. It
        /// returns false when the helper reports a failed read.
        /// </summary>
        private bool getStream()
        {
            this.m_currPage = new byte[this.PageSize];
            int numBytes = 0;
            bool retVal = false;
            try
            {
                if (this.m_objHelper.ReadFileWrapper(this.m_deviceHandle, this.m_currPage, out numBytes))
                {
                    this.addZeroTo512byteBoundary(ref this.m_currPage);
                    this.m_memStrm = new MemoryStream(this.m_currPage);
                    this.m_binaryReader = new BinaryReader(this.m_memStrm);
                    retVal = true;
                }
                
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLS_NAME, "getStream", Ex);
            }
            return retVal;
        }

        /// <summary>
        /// Writes 0xFF into the last two bytes of every 512-byte sector except the final one, and
        /// only for buffers whose length is a multiple of 512. For a 4096-byte page, k runs
        /// 512..3584 and bytes 510-511 through 3582-3583 are overwritten. ReplaceNameValue looks
        /// for this byte pair.
        /// </summary>
        private void addZeroTo512byteBoundary(ref byte[] Page)
        {
            int k = 512;
            try
            {
                if (null != Page && Page.Length % 512 == 0)
                {
                    while (k < Page.Length)
                    {
                        Page[k - 2] = 0xff;
                        Page[k - 1] = 0xff;
                        k += 512;
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "addZeroTo512byteBoundary", exception);
            }
        }

        /// <summary>
        /// Advances to the next page offset and moves the device pointer there absolutely. On the
        /// last page it returns false without moving, so m_iCurrPageIndx never reaches the list
        /// count.
        /// </summary>
        private bool seektoPage()
        {
            bool retVal = false;
            try
            {
                if (this.m_iCurrPageIndx + 1 < this.m_arrPgOffsetsinSeq.Count)
                {
                    this.m_iCurrPageIndx += 1;
                    ulong offsetInLogFile = (ulong)this.m_arrPgOffsetsinSeq[this.m_iCurrPageIndx];
                    ulong ulMove = 0;
                    this.m_objHelper.moveptr(this.m_deviceHandle, offsetInLogFile, 0, ref ulMove);
                    retVal = true;
                    // Record reading covers progress 10 to 100: 90*(index + 1) over the page
                    // count. For example, index 4 of 10 pages gives 10 + 450/10 = 55, and the
                    // last page gives 100.
                    this.m_iPercentage = 10 + ((90 * (this.m_iCurrPageIndx + 1)) / m_arrPgOffsetsinSeq.Count);
                    if (m_iPercentage > 0)
                    {
                        if (this.m_iPrevPercentage < this.m_iPercentage)
                        {
                            this.m_objPhandler.RaisePercentage(this.m_iPercentage);
                            this.m_iPrevPercentage = this.m_iPercentage;
                        }                        
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "seektoPage", exception.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Resets the page index so that seektoPage loads page 0. Unlike getNextPgStream, it leaves
        /// the cursor at the page start without skipping PageHeadSz.
        /// </summary>
        internal bool getFirstPgStream()
        {
            bool retVal = false;
            if (m_arrPgOffsetsinSeq != null && m_arrPgOffsetsinSeq.Count > 0)
            {
                this.m_iCurrPageIndx = -1;
                seektoPage();
                retVal = getStream();
            }
            return retVal;
        }

        /// <summary>
        /// The current stream is closed before seeking. After a false return m_binaryReader is
        /// null, and SearchRecord then returns false.
        /// </summary>
        private bool getNextPgStream()
        {
            bool retVal = false;
            closeCurrPgStream();
            try
            {
                if (this.m_arrPgOffsetsinSeq != null && this.m_arrPgOffsetsinSeq.Count > 0)
                {
                    if (seektoPage())
                    {
                        retVal = getStream();
                        if (retVal) this.m_memStrm.Position += this.PageHeadSz;
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "getNextPgStream", exception.Message);
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Runs both phases in a fixed order: it indexes page signatures and LSNs, orders the pages
        /// with GetPageSequence, and then decodes the records with ReadLogFileRecords.
        /// </summary>
        internal void ParseLogFile(ulong actualDataOffset)
        {
            ulong ulMove = 0;
            byte[] pByteLogFileData = new byte[512];
            try
            {
                int ipage = 2;

                // Indexing starts 8192 bytes (two 4096-byte pages) past the data start, which is
                // why ipage begins at 2.
                ulong pageoffset = (actualDataOffset + 8192);

                // Used only for the progress figure. For example, a 4 MiB log gives 1024 pages.
                int totalPgs = (int)(this.m_lLogfileSize / this.PageSize);

                this.m_objHelper.moveptr(this.m_deviceHandle, pageoffset, 0, ref ulMove);  

                ulong logSizeLimit = (actualDataOffset + (ulong)this.m_lLogfileSize); 

                int numBytes;
                
                // The bound is the absolute device offset of the log's end. ulMove advances by one
                // page per pass.
                while (ulMove < logSizeLimit)
                {
                    if (this.m_objHelper.ReadFileWrapper(this.m_deviceHandle, pByteLogFileData, out numBytes))
                    {
                        if (PartitionHandler.STOP_ANALYSIS)
                        {
                            this.ClearResources();
                            break;
                        }
                        MemoryStream msPageBlock = new MemoryStream(pByteLogFileData);
                        BinaryReader brPageBlock = new BinaryReader(msPageBlock);
                        ulong ulMoveRec = 0;
                        // The first page whose signature does not match stops indexing altogether.
                        if (!this.readPage(ipage, brPageBlock, ulMove))
                        {
                            break;
                        }
                        // ulMove is counted rather than read back: the page just indexed starts
                        // at ulMove, the next one a page further.
                        ulMove += (ulong)this.PageSize;
                        // The 512 bytes just read plus this relative move of 3584 equal one
                        // 4096-byte page, so the pointer lands on the next page header.
                        this.m_objHelper.moveptr(this.m_deviceHandle, 3584, 1, ref ulMoveRec);

                        brPageBlock.Close();
                        brPageBlock = null;
                        msPageBlock.Close();
                        msPageBlock = null;

                        ipage++;
                        // Indexing covers progress 0 to 10. For example, ipage 512 of 1024 pages
                        // gives 10*512/1024 = 5.
                        this.m_iPercentage = 10 * ipage / totalPgs;

                        if (m_iPercentage > 0)
                        {
                            if (this.m_iPrevPercentage < this.m_iPercentage)
                            {
                                this.m_objPhandler.RaisePercentage(this.m_iPercentage);
                                this.m_iPrevPercentage = this.m_iPercentage;
                            }
                        }
                    }
                    // A failed read ends indexing; the pages indexed so far are still read.
                    else
                        break;
                }
                pByteLogFileData = null;
                this.GetPageSequence();

                this.ReadLogFileRecords();
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "ParseLogFile", exception.Message);
            }
        }

        /// <summary>
        /// Closes and forgets the current page reader and stream. It is safe to call when neither
        /// exists.
        /// </summary>
        private void closeCurrPgStream()
        {
            if (null != this.m_binaryReader)
            {
                this.m_binaryReader.Close();
                this.m_binaryReader = null;
            }
            if (null != this.m_memStrm)
            {
                this.m_memStrm.Close();
                this.m_memStrm = null;
            }
        }

        /// <summary>
        /// Lets a record run across a page end. The unread tail of the current buffer is kept, and
        /// the next page without its header is appended after it. At the exact end of the buffer,
        /// the next page is simply opened.
        /// </summary>
        private bool MergeNxtPgStrmToCurrStrm()
        {
            bool retVal = false;
            try
            {
                if (this.m_memStrm.Position == this.m_memStrm.Length)
                {
                    retVal = getNextPgStream();
                }
                else if (null != this.m_binaryReader && this.m_memStrm.Position < this.m_memStrm.Length)
                {
                    int sizeofCurrPage = (int)(this.m_memStrm.Length - this.m_memStrm.Position);
                    // The buffer holds the tail plus one page minus its header. For example, a
                    // 300-byte tail gives 4096 + 300 - 64 = 4332 bytes: bytes 0-299 come from the
                    // old tail and 300-4331 from the page's bytes 64-4095.
                    this.m_currPage = new byte[this.PageSize + sizeofCurrPage - this.PageHeadSz];
                    this.m_memStrm.Read(this.m_currPage, 0, sizeofCurrPage);
                    this.closeCurrPgStream();

                    int numBytes = 0;
                    // This moves to the next offset in LSN order, which is the page whose body
                    // continues the tail.
                    this.seektoPage();
                    byte[] nextPage = new byte[this.PageSize];
                    if (this.m_objHelper.ReadFileWrapper(this.m_deviceHandle, nextPage, out numBytes))
                    {
                        this.addZeroTo512byteBoundary(ref nextPage);
                        System.Buffer.BlockCopy(nextPage, (int)this.PageHeadSz, this.m_currPage, sizeofCurrPage, nextPage.Length - (int)this.PageHeadSz);
                        // The new stream starts at position 0, so the carried tail, where the
                        // pending record begins, is read first.
                        this.m_memStrm = new MemoryStream(this.m_currPage);
                        this.m_binaryReader = new BinaryReader(this.m_memStrm);
                        retVal = true;
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "MergeNxtPgStrmToCurrStrm", exception.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Indexes one page from its first sector. A page matching MAGIC_NO has its last LSN read
        /// at byte 8, and its device offset is filed under that LSN. It returns false for any other
        /// signature, which ends indexing.
        /// </summary>
        private bool readPage(int PageNo, BinaryReader br, ulong ulPageHDDOffset)
        {
            bool retVal = false;
            try
            {
                string recordTags = br.ReadInt32().ToString("X");
                if (recordTags == MAGIC_NO)
                {
                    retVal = true;
                    br.BaseStream.Position += 4;
                    ulong lastLSN = br.ReadUInt64();
                    ArrayList offset = null;
                    // A nonzero LSN seen before adds the offset to the existing group. Any other
                    // LSN is recorded in m_arrPgLstSeqNos and starts a new group.
                    if (0 < lastLSN && this.m_dictPgLstSeqNotoOffset.TryGetValue(lastLSN, out offset))
                    {
                        offset.Add(ulPageHDDOffset);
                    }
                    else
                    {
                        this.m_arrPgLstSeqNos.Add(lastLSN);
                        offset = new ArrayList();
                        offset.Add(ulPageHDDOffset);
                        this.m_dictPgLstSeqNotoOffset.Add(lastLSN, offset);
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "readPage", exception);
            }
            return retVal;
        }

        /// <summary>
        /// Decodes records page by page until the pages run out or a stop is requested. Rows still
        /// buffered when the last page is done are analysed before exit. The finally block releases
        /// the table and both collaborators, whatever the outcome.
        /// </summary>
        private void ReadLogFileRecords()
        {
            try
            {
                this.initTranTable();
                if (getFirstPgStream())
                {
                    // The index never reaches the count, so the loop ends only through one of the
                    // breaks.
                    while (this.m_iCurrPageIndx < this.m_arrPgOffsetsinSeq.Count)
                    {
                        if (PartitionHandler.STOP_ANALYSIS)
                        {
                            ClearResources();
                            break;
                        }
                        if (this.SearchRecord())
                        {
                            this.AddRecord();
                        }
                        else if (!this.getNextPgStream())
                        {
                            if ((this.m_dtblAllTrans != null) && (this.m_dtblAllTrans.Rows.Count > 0))
                            {
                                this.AnalyzeTransaction();
                            }
                            break;
                        }
                    }
                    this.closeCurrPgStream();
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "ReadLogFileRecords", exception.Message);
            }
            finally
            {
                if (!(null == this.m_dtblAllTrans))
                {
                    this.m_dtblAllTrans.Rows.Clear();
                    this.m_dtblAllTrans = null;
                }
                this.m_objHelper = null;
                this.m_objPhandler = null;
            }
        }

        /// <summary>
        /// Scans the buffer in 8-byte steps for a plausible record header and leaves the cursor at
        /// its start for AddRecord. It returns false when the buffer runs out. When an accepted
        /// record extends past the buffer end, the next page is merged in first.
        /// </summary>
        private bool SearchRecord()
        {
            if (null == this.m_binaryReader) 
                return false;

            bool retVal = false;
            ulong lastLSN = 0L;
            ulong thisLSN = 0L;
            ulong prevLSN = 0L;
            int recSize = 0;
            long lPosToRecSzWrt = 0L;
            long seekStart = this.m_memStrm.Position;
            // The 48 header bytes AddRecord reads before the client data. Start + 48 + recSize is
            // the record's end.
            long seekDelta = 48L;

            try
            {
                while (this.m_memStrm.Position < this.m_memStrm.Length)
                {
                    lPosToRecSzWrt = 0L;
                    seekStart = this.m_memStrm.Position;
                    lastLSN = this.m_binaryReader.ReadUInt64();
                    thisLSN = this.m_binaryReader.ReadUInt64();
                    prevLSN = this.m_binaryReader.ReadUInt64();
                    recSize = this.m_binaryReader.ReadInt32();
                    // The first LSN must be nonzero, and the length field (read by AddRecord as
                    // ClientDataLen) must be large enough to hold the 40-byte operation header.
                    if (0 < lastLSN && thisLSN >= 0 && prevLSN >= 0 && recSize >= REC_DATA_HEADER_SZ)
                    {
                        this.m_memStrm.Position += 4L;
                        int unit = this.m_binaryReader.ReadInt32();
                        int ctx_undo_unit = this.m_binaryReader.ReadInt32();
                        // These are the fields AddRecord stores as RecordType and TransID. The
                        // first must be 1 and the second greater than 1.
                        if (1 == unit && ctx_undo_unit > unit)
                        {
                            this.m_memStrm.Position += 8L;
                            Int16 redo_op = this.m_binaryReader.ReadInt16();
                            Int16 undo_op = this.m_binaryReader.ReadInt16();
                            Int16 recHeadSz = this.m_binaryReader.ReadInt16();

                            // Both opcodes must lie in 0..34, and the field AddRecord reads as
                            // RedoOffset must equal REC_DATA_HEADER_SZ.
                            if (redo_op >= 0 && undo_op >= 0 && redo_op <= 34 && undo_op <= 34 && recHeadSz == REC_DATA_HEADER_SZ && seekStart + seekDelta + recHeadSz <= seekStart + seekDelta + recSize)
                            {
                                // The 54 bytes just read are undone, so the cursor returns to
                                // seekStart.
                                lPosToRecSzWrt = this.m_memStrm.Position - seekStart;
                                this.m_memStrm.Position -= lPosToRecSzWrt;
                                retVal = true;
                                // A record whose end lies beyond the buffer is merged before
                                // AddRecord runs. The merged buffer then starts at this record.
                                if (seekStart + seekDelta + recSize > this.m_memStrm.Length)
                                    this.MergeNxtPgStrmToCurrStrm();
                                break;
                            }                            
                        }
                    }
                    // A rejected candidate moves the scan 8 bytes on from where it started.
                    this.m_memStrm.Position = seekStart + 8L;
                }
            }
            catch (Exception)
            {
                this.MergeNxtPgStrmToCurrStrm();
                retVal = this.SearchRecord();
            }
            return retVal;
        }

        /// <summary>
        /// getPathRoot prefixes this value to every path it resolves, so it has to be set before
        /// parsing.
        /// </summary>
        internal void SetSelDriveLetter(string p_SelDriveLetter)
        {
            this.m_SelDriveLetter = p_SelDriveLetter;
        }

        /// <summary>
        /// Fills a row from a full file record found in the redo or undo bytes: file-name fields,
        /// the ID and the standard attribute flags.
        /// </summary>
        private void getFileInfo(byte[] byteArr, ref DataRow rowToAdd)
        {
            try
            {
                FILE_HEADER fileHeader;
                ATTR_STAND_INFO attrStdInfo;
                ATTR_FILENAME attrFileName;
                long nRecNum = 0L;
                long nParentFile = 0L;
                this.m_objHelper.readFile0Entry(byteArr, out nRecNum, out nParentFile, out attrFileName, out fileHeader, out attrStdInfo );
                byteArr = null;
                // When the helper rejects the parsed inode number, the ID of the first buffered
                // UpdateFileNameRoot row is used instead.
                if (!this.m_objHelper.isValidInodeNo(fileHeader.uiInodeNo))
                {
                    if (null != m_dtblAllTrans && m_dtblAllTrans.Rows.Count > 0)
                    {
                        ushort usTATarget = (ushort)NTFS_LOG_OPERATION.UpdateFileNameRoot;
                        DataRow[] result = m_dtblAllTrans.Select("RedoOpcode = " + usTATarget.ToString());
                        if (result != null && result.Length > 0)
                        {
                            // If that row lacks an ID or the ID is not numeric, the exception is
                            // logged and none of this record's values are set.
                            string name = (string)result[0]["ID"];
                            fileHeader.uiInodeNo = uint.Parse(name);
                        }
                    }
                }
                this.AddValsFrmFileNameAttrib(ref rowToAdd, ref fileHeader.uiInodeNo, ref attrFileName);
                this.AddValsFromStandInfo(ref rowToAdd, ref attrStdInfo);
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "getFileInfo", exception);
            }
        }

        /// <summary>
        /// Copies the attribute flags from the parsed standard-information fields into the row.
        /// </summary>
        private void AddValsFromStandInfo(ref DataRow rowToAdd, ref ATTR_STAND_INFO standinfo)
        {
            try
            {
                rowToAdd["Attributes"] = standinfo.dwAttributes;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "AddValsFromStandInfo", ex);
            }
        }

        /// <summary>
        /// Writes the name, ID, flags, timestamps and folder path into the row. Nothing is written
        /// unless at least one of the two names is present.
        /// </summary>
        private void AddValsFrmFileNameAttrib(ref DataRow rowToAdd, ref uint p_uiUniqueID, ref ATTR_FILENAME attrFilename)
        {
            try
            {
                if (attrFilename.FileNameLong != null || null != attrFilename.FileName)
                {
                    // Flag 0x10000000 marks a directory, and 0x20 (checked only when the first
                    // flag is absent) marks a file. With neither flag set, both columns stay
                    // DBNull.
                    if ((attrFilename.dwFlags & 0x10000000) == (uint)0x10000000)
                        rowToAdd["IsDir"] = true;
                    else if ((attrFilename.dwFlags & 0x20) == 0x20)
                        rowToAdd["IsFile"] = true;

                    DateTime creationTime = new DateTime();
                    Exception exception = null;

                    // Each timestamp has its own try block. A value DateTime.FromFileTime rejects
                    // leaves only that column unset, and the others are still filled.
                    try
                    {
                        creationTime = DateTime.FromFileTime(attrFilename.n64Create);
                        rowToAdd["Created"] = creationTime;
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                    }

                    try
                    {
                        rowToAdd["Modified"] = DateTime.FromFileTime(attrFilename.n64Modify);
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                    }

                    try
                    {
                        rowToAdd["Last Access"] = DateTime.FromFileTime(attrFilename.n64Access);
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                    }

                    // The ID is always written here, so the 0 passed by readAttributeByType
                    // becomes the string "0".
                    rowToAdd["ID"] = p_uiUniqueID.ToString();
                    if (null != attrFilename.FileNameLong)
                        rowToAdd["Name"] = attrFilename.FileNameLong;
                    if (null != attrFilename.FileName)
                        rowToAdd["ShortName"] = attrFilename.FileName;

                    string p_Path = string.Empty;
                    // A zero parent offset leaves Folder Path unset.
                    if (attrFilename.ParentFile0EntryOffset != 0)
                    {
                        this.getPathRoot(attrFilename.ParentFile0EntryOffset, ref p_Path, attrFilename.n64Create);
                        rowToAdd["Folder Path"] = p_Path;
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "AddValsFrmFileNameAttrib", exception);
                
            }
        }

        /// <summary>
        /// Builds the folder path upward by reading each parent record from the device and
        /// recursing. The entry named "." is treated as the root and adds the drive prefix. A
        /// parent created after its child marks the path as orphaned. A parent that is not a
        /// directory ends the walk without a drive prefix.
        /// </summary>
        private void getPathRoot(ulong parentFIle0EntryOffset, ref string p_Path, Int64 p_create)
        {
            string strDI = ".";
            string strDriveSeperator = @":\";
            byte[] byteData = new byte[Globals.FILE0_ENTRY_SIZE];
            int numBytes = 0;
            ulong ulMove = 0;
            try
            {
                this.m_objHelper.moveptr(this.m_deviceHandle, parentFIle0EntryOffset, 0, ref ulMove);
                if (this.m_objHelper.ReadFileWrapper(this.m_deviceHandle, byteData, out numBytes))
                {
                    long lRecNum = 0;
                    long lParentFile = 0;
                    FILE_HEADER fileHeader;
                    ATTR_FILENAME attrFilename;
                    ATTR_STAND_INFO attrStdInfo;
                    this.m_objHelper.readFile0Entry(byteData, out lRecNum, out lParentFile, out attrFilename, out fileHeader, out attrStdInfo );
                    byteData = null;

                    string name = string.Empty;
                    if (!string.IsNullOrEmpty(attrFilename.FileNameLong))
                        name = attrFilename.FileNameLong;
                    else
                        name = attrFilename.FileName;

                    // A parent is followed only when it is a directory created no later than the
                    // entry below it.
                    if (attrFilename.n64Create <= p_create && null != name && (attrFilename.dwFlags & 0x10000000) == 0x10000000)
                    {
                        if (name == strDI && string.Empty == p_Path)
                        {
                            p_Path = this.m_SelDriveLetter + strDriveSeperator;
                        }
                        else if (name == strDI && string.Empty != p_Path)
                        {
                            p_Path = this.m_SelDriveLetter + strDriveSeperator + p_Path;
                        }
                        else if(name != strDI)
                        {
                            // This builds the path from the leaf up. Starting from "", parent "b"
                            // gives "b" and parent "a" gives "a\b"; the root "." then turns it
                            // into drive letter + ":\a\b".
                            p_Path = Path.Combine(name,p_Path);
                            this.getPathRoot(attrFilename.ParentFile0EntryOffset, ref p_Path, attrFilename.n64Create);
                        }
                        byteData = null;
                    }
                    // A parent newer than its child gets the drive prefix and "orphan folder\" in
                    // front of the partial path.
                    if (attrFilename.n64Create > p_create)
                    {
                        p_Path = this.m_SelDriveLetter + strDriveSeperator + "orphan folder\\" + p_Path;
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "getPathRoot", exception);
            }
        }

        /// <summary>
        /// Recreates the table if a previous run nulled it, and adds any missing columns.
        /// DataColumn allows DBNull by default, so unset cells read as DBNull, which the rest of
        /// the class tests for.
        /// </summary>
        private void initTranTable()
        {
            try
            {
                if (null == m_dtblAllTrans) m_dtblAllTrans = new DataTable();
                foreach (KeyValuePair<string, Type> pair in m_dictTransTblCols)
                {
                    if (!m_dtblAllTrans.Columns.Contains(pair.Key))
                        m_dtblAllTrans.Columns.Add(pair.Key, pair.Value);
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "initTranTable", exception);
            }

        }

        /// <summary>
        /// Works like readIndexEntry, with the same size checks and ID, but reads the file name
        /// through the helper's readFileNameAttribRoot.
        /// </summary>
        private void readIndexEntryRoot(byte[] byteArrData, ref DataRow rowToAdd)
        {
            if ((byteArrData == null) || (byteArrData.Length == 0)) return;
            MemoryStream memStrm = null;
            BinaryReader br = null;
            IndexEntry indexEntry = new IndexEntry();
            ATTR_FILENAME attrFilename = new ATTR_FILENAME();
            try
            {
                memStrm = new MemoryStream(byteArrData);
                br = new BinaryReader(memStrm);
                indexEntry.UniqueID = br.ReadUInt32();
                memStrm.Position += 2L;
                indexEntry.usSeqReuseCnt = br.ReadUInt16();
                indexEntry.usRecSize = br.ReadUInt16();
                memStrm.Position += 6L;

                if (((indexEntry.usRecSize == memStrm.Length) && (memStrm.Length > 72)))
                {
                    attrFilename = this.m_objHelper.readFileNameAttribRoot(memStrm, br);
                    this.AddValsFrmFileNameAttrib(ref rowToAdd, ref indexEntry.UniqueID, ref attrFilename);
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLS_NAME, "readIndexEntryRoot", exception.Message);
            }
            finally
            {
                br.Close();
                br = null;
                memStrm.Close();
                memStrm = null;
            }
        }

        /// <summary>
        /// Reads three 64-bit time values and the 32-bit attribute flags in order. On a short
        /// buffer it returns the fields filled so far, and the rest keep their default values.
        /// </summary>
        private ATTR_STAND_INFO readstandInfo(BinaryReader br)
        {
            ATTR_STAND_INFO resAttr = new ATTR_STAND_INFO();
            try
            {
                resAttr.n64Modify = br.ReadInt64();
                resAttr.n64Modfil = br.ReadInt64();
                resAttr.n64Access = br.ReadInt64();
                resAttr.dwAttributes = br.ReadUInt32();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "readstandInfo", ex);
            }
            return resAttr;
        }
    }
}
