/*
 * Declares the kernel32 calls and constants PartitionHandler uses to list the logical drives, open
 * a volume by its \\.\X: path, read the volume's disk extents and close it again. A handle from
 * CreateFile is passed to DeviceIoControl, which fills a VOLUME_DISK_EXTENTS, and each opened
 * handle is released with CloseHandle.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NTFSLogParser
{
    /// <summary>
    /// kernel32 declarations for raw volume access, and the structures they fill.
    /// </summary>
    public class DllImportClass
    {
        #region CONSTANTS
        /// <summary>
        /// Read-only access is enough because the volume is only read, never written.
        /// </summary>
        internal const uint GENERIC_READ = 0x80000000;
        /// <summary>
        /// Sharing both read and write lets the volume be opened while other processes are still
        /// using it.
        /// </summary>
        internal const uint FILE_SHARE_READ = 0x00000001;
        internal const uint FILE_SHARE_WRITE = 0x00000002;
        internal const uint OPEN_EXISTING = 3;
        internal const uint IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS = 0x00560000;
        /// <summary>
        /// CreateFile reports failure with -1 rather than zero, so callers compare handles against
        /// this value.
        /// </summary>
        internal static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        #endregion

        #region STRUCTURES
        /// <summary>
        /// One extent of a volume on a disk, laid out as Windows lays out DISK_EXTENT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DISK_EXTENT
        {
            /// <summary>
            /// Under sequential layout the int is padded to 8 bytes so that StartingOffset is
            /// 8-aligned, which gives each extent 24 bytes.
            /// </summary>
            public int DiskNumber;
            public long StartingOffset;
            public long ExtentLength;
        }

        /// <summary>
        /// The extents of a volume, room for 25 of them, laid out as Windows lays out
        /// VOLUME_DISK_EXTENTS.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VOLUME_DISK_EXTENTS
        {
            /// <summary>
            /// Only the first NumberOfDiskExtents of the 25 slots hold data; with padding the first
            /// extent starts at byte 8, making the struct 8 + 25 × 24 = 608 bytes.
            /// </summary>
            public int NumberOfDiskExtents;
            public DISK_EXTENT Extents0;
            public DISK_EXTENT Extents1;
            public DISK_EXTENT Extents2;
            public DISK_EXTENT Extents3;
            public DISK_EXTENT Extents4;
            public DISK_EXTENT Extents5;
            public DISK_EXTENT Extents6;
            public DISK_EXTENT Extents7;
            public DISK_EXTENT Extents8;
            public DISK_EXTENT Extents9;
            public DISK_EXTENT Extents10;
            public DISK_EXTENT Extents11;
            public DISK_EXTENT Extents12;
            public DISK_EXTENT Extents13;
            public DISK_EXTENT Extents14;
            public DISK_EXTENT Extents15;
            public DISK_EXTENT Extents16;
            public DISK_EXTENT Extents17;
            public DISK_EXTENT Extents18;
            public DISK_EXTENT Extents19;
            public DISK_EXTENT Extents20;
            public DISK_EXTENT Extents21;
            public DISK_EXTENT Extents22;
            public DISK_EXTENT Extents23;
            public DISK_EXTENT Extents24;
        }
        #endregion

        #region KERNEL32
        /// <summary>
        /// CharSet.Unicode binds the wide CreateFileW, and SetLastError keeps the Win32 error code
        /// readable after a failed call.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
            IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// The out struct is the output buffer, so nOutBufferSize must be its marshalled size for
        /// the call to fill it.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        internal static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize,
            out VOLUME_DISK_EXTENTS lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);

        /// <summary>
        /// Fills the buffer with null-terminated roots such as "C:\" followed by a final extra
        /// null; it returns the number of characters written, or the size needed if the buffer is
        /// too small.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetLogicalDriveStrings(uint nBufferLength, [Out] char[] lpBuffer);
        #endregion
    }
}
