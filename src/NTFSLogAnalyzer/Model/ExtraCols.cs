/*
 * Holds two internal string constants, grouped as extra unique column names, with no logic.
 */
namespace NTFSLogAnalyzer.Model
{
    internal class ExtraCols
    {
        #region Extra unique columns

        internal const string SUBSEQ_RENAME_OPER = "SubsqRenameOper";
        internal const string SUBSEQ_DELETE_OPER = "SubsqDeleteOper";

        #endregion
    }
}
