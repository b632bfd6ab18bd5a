namespace NTFSLogAnalyzer
{
    /// <summary>
    /// This class is used to store a single transaction.
    /// </summary>
    public class ActivityParams
    {
        /// <summary>
        /// Used as the seperator character when converting to string.
        /// </summary>
        public const string SEP = ",";
        /// <summary>
        /// Attribute names used when listing file attributes as text.
        /// </summary>
        public const string HIDDEN = "Hidden";
        public const string READ_ONLY = "ReadOnly";
        public const string COMPRESSED = "Compressed";
        
        /// <summary>
        /// File and directory flags are separate fields and neither constructor sets them, so both
        /// start false.
        /// </summary>
        internal bool isFile;
        internal bool isDir;
        
        /// <summary>
        /// Date is the one string field neither constructor initialises, so it stays null until
        /// assigned.
        /// </summary>
        internal string m_Date;
        internal string m_Name;
        internal string m_OldName;
        internal string m_Operation;
        internal string m_User;
        internal string m_Attributes;
        public ActivityParams()
        {
            m_Name = string.Empty;
            m_Operation = string.Empty;
            m_OldName = string.Empty;
            m_User = string.Empty;
            m_Attributes = string.Empty;
        }

        public ActivityParams(string p_Name,string p_Operation,string p_User,string p_Attribute)
        {
            m_OldName = string.Empty;
            // Null arguments end up as null, not empty.
            m_Name = p_Name;
            m_Operation = p_Operation;
            m_User = p_User;
            m_Attributes = p_Attribute;

        }


    }
}
