/*
 * Holds the shared constants Helper uses: the 1024-byte record size and the signature expected at
 * each record's start.
 */
using System.Windows.Forms;

namespace NTFSLogParser
{
    internal class ExceptionMessages
    {
       internal const string NOT_DEL = " not deleted" ;

    }

    class Globals
    {
        internal const short FILE0_ENTRY_SIZE = 1024;
        internal const uint FILE0_SIGN = 1162627398;
    }
}
