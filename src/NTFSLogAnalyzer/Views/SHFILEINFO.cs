using System;
using System.Runtime.InteropServices;

namespace NTFSLogAnalyzer.Views
{
    /// <summary>
    /// What shell32's SHGetFileInfo returns about a file: its icon, icon index, attributes,
    /// display name and type name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
