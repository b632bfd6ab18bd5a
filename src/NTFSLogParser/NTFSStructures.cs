namespace NTFSLogParser
{
    /// <summary>
    /// Redo and undo operation codes of $LogFile records, as LogParser names them.
    /// </summary>
    internal enum NTFS_LOG_OPERATION
    {
        CreateFileRecord = 2,
        AttributeNamesDump = 3,
        AttributeListDump = 4,
        CreateAttribute = 5,
        InMemoryAttributeInfo = 6,
        UpdateFileNameRoot = 12,
        InMemoryFileInfoRoot = 13,
        UpdateFileName = 14,
        DeleteAttribute = 15
    }

    /// <summary>
    /// One $LogFile record: its header and the operation header in front of its redo and undo data.
    /// </summary>
    internal struct WorkRecord
    {
        internal ulong ThisLsn;
        internal ulong PrevLsn;
        internal ulong ClientUndoLsn;
        internal uint ClientDataLen;
        internal int RecordType;
        internal int TransID;
        internal short Flags;
        internal short RedoOpcode;
        internal short UndoOpcode;
        internal ushort RedoOffset;
        internal ushort RedoLen;
        internal ushort UndoOffset;
        internal ushort UndoLen;
    }

    /// <summary>
    /// Header of an index entry: the file it names and the entry's size.
    /// </summary>
    internal struct IndexEntry
    {
        internal uint UniqueID;
        internal ushort usSeqReuseCnt;
        internal ushort usRecSize;
    }

    /// <summary>
    /// Header of an MFT (FILE) record.
    /// </summary>
    internal struct FILE_HEADER
    {
        internal uint uiSign;
        internal ushort usUpdateSeqOff;
        internal ushort usUpdateSeqSz;
        internal ulong ulLogFileSeqNo;
        internal ushort usSeqReuseCnt;
        internal ushort usHardlinkCnt;
        internal ushort usFirstAttribOff;
        internal ushort usFlags;
        internal uint uiRealFileRecSz;
        internal uint uiAllocatedRecSz;
        internal ulong ulBaseRecord;
        internal uint uinextAttribID;
        internal uint uiInodeNo;
        internal ushort usUpdateSeqNo;
    }

    /// <summary>
    /// Body of a $FILE_NAME attribute, with the byte offset of its parent's MFT record.
    /// </summary>
    internal struct ATTR_FILENAME
    {
        internal uint dwMftParentDir;
        internal ulong ParentFile0EntryOffset;
        internal ushort ParentReuseCnt;
        internal long n64Create;
        internal long n64Modify;
        internal long n64Modfil;
        internal long n64Access;
        internal long n64Allocated;
        internal ulong n64RealSize;
        internal uint dwFlags;
        internal uint dwEAsReparsTag;
        internal byte chFileNameLength;
        internal byte chFileNameType;
        internal byte[] wFilenameLong;
        internal string FileNameLong;
        internal byte[] wFilename;
        internal string FileName;
    }

    /// <summary>
    /// Body of a $STANDARD_INFORMATION attribute.
    /// </summary>
    internal struct ATTR_STAND_INFO
    {
        internal long n64Create;
        internal long n64Modify;
        internal long n64Modfil;
        internal long n64Access;
        internal uint dwAttributes;
    }

    /// <summary>
    /// Common header of an MFT attribute.
    /// </summary>
    internal struct NTFS_ATTRIBUTE
    {
        internal uint dwType;
        internal uint dwFullLength;
        internal byte uchNonResFlag;
    }

    /// <summary>
    /// One disk extent of a volume: its starting byte offset and length.
    /// </summary>
    internal class Extent
    {
        internal long m_StartingOffset;
        internal long m_ExtentLength;

        internal Extent(long p_StartingOffset, long p_ExtentLength)
        {
            m_StartingOffset = p_StartingOffset;
            m_ExtentLength = p_ExtentLength;
        }
    }
}
