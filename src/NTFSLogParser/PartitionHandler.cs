using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Logger;

namespace NTFSLogParser
{
    /// <summary>
    /// Lists the machine's logical drives and runs the $LogFile analysis of one of them, reporting
    /// each record found and the progress through events.
    /// </summary>
    public class PartitionHandler
    {
        #region DELEGATES
        public delegate void RecordFoundEvent(DataRow rowFound);
        public event RecordFoundEvent recordFound;

        public delegate void updatePercentage(int Percentage);
        public event updatePercentage updatePercent;
        #endregion

        #region PRIVATE MEMBERS
        private const string CLS_NAME = "PartitionHandler";
        private const string NTFS_OEM_ID = "NTFS    ";
        private const int BOOT_SECTOR_SIZE = 512;
        /// <summary>
        /// MFT record number of $LogFile
        /// </summary>
        private const int LOGFILE_RECORD_NO = 2;
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        /// <summary>
        /// Read by LogParser between pages; set by StopAnalysis, cleared when an analysis starts.
        /// </summary>
        internal static bool STOP_ANALYSIS = false;
        #endregion

        #region PUBLIC MEMBERS
        /// <summary>
        /// Returns a row per logical drive: its letter, the type its boot sector names and its
        /// size in GB
        /// </summary>
        public DataTable getAllDrivesInfo()
        {
            DataTable dtblDrives = new DataTable();
            dtblDrives.Columns.Add("DriveLetter", typeof(string));
            dtblDrives.Columns.Add("PartitionType", typeof(string));
            dtblDrives.Columns.Add("PartitionSize(GB)", typeof(ulong));
            try
            {
                char[] buffer = new char[1024];
                uint uiLength = DllImportClass.GetLogicalDriveStrings((uint)buffer.Length, buffer);
                foreach (string strDrive in new string(buffer, 0, (int)uiLength).Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string strLetter = strDrive.Substring(0, 1);
                    IntPtr deviceHandle = OpenVolume(strLetter);
                    if (DllImportClass.INVALID_HANDLE_VALUE == deviceHandle)
                        continue;
                    try
                    {
                        DataRow row = dtblDrives.NewRow();
                        row["DriveLetter"] = strLetter;
                        row["PartitionType"] = getPartitionType(deviceHandle);
                        row["PartitionSize(GB)"] = getVolumeSize(deviceHandle) / (1024UL * 1024UL * 1024UL);
                        dtblDrives.Rows.Add(row);
                    }
                    finally
                    {
                        DllImportClass.CloseHandle(deviceHandle);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "getAllDrivesInfo", ex);
            }
            return dtblDrives;
        }

        /// <summary>
        /// Reads the $LogFile of the drive and reports what it finds through recordFound and
        /// updatePercent, until it ends or StopAnalysis is called
        /// </summary>
        /// <param name="SelDriveLetter">Drive letter alone, e.g. "E"</param>
        public void AnalyzeLogFile(string SelDriveLetter)
        {
            STOP_ANALYSIS = false;
            IntPtr deviceHandle = IntPtr.Zero;
            try
            {
                deviceHandle = OpenVolume(SelDriveLetter);
                if (DllImportClass.INVALID_HANDLE_VALUE == deviceHandle)
                    return;

                Helper objHelper = new Helper(deviceHandle);
                byte[] bootSector = new byte[BOOT_SECTOR_SIZE];
                int iBytesRead = 0;
                if (!objHelper.ReadFileWrapper(deviceHandle, bootSector, out iBytesRead))
                    return;
                ulong ulBytesPerSector = BitConverter.ToUInt16(bootSector, 0x0B);
                ulong ulSectorsPerCluster = bootSector[0x0D];
                ulong ulMftCluster = BitConverter.ToUInt64(bootSector, 0x30);
                ulong ulMftOffset = ulMftCluster * ulSectorsPerCluster * ulBytesPerSector;
                objHelper.SetMFTOffset(ulMftOffset);

                // $LogFile's own MFT record gives where its data starts and how long it is.
                objHelper.moveptr(deviceHandle, ulMftOffset + LOGFILE_RECORD_NO * (ulong)Globals.FILE0_ENTRY_SIZE, 0, ref objHelper.m_ulCurrentHDDOffset);
                byte[] logFileRecord = new byte[Globals.FILE0_ENTRY_SIZE];
                if (!objHelper.ReadFileWrapper(deviceHandle, logFileRecord, out iBytesRead))
                    return;
                long lStartOffset, lFileSize;
                ATTR_FILENAME attrFileName;
                FILE_HEADER fileHeader;
                ATTR_STAND_INFO standInfo;
                objHelper.readFile0Entry(logFileRecord, out lStartOffset, out lFileSize, out attrFileName, out fileHeader, out standInfo);

                LogParser objLogParser = new LogParser(deviceHandle, (ulong)lStartOffset, lFileSize, ref objHelper, this);
                objLogParser.SetSelDriveLetter(SelDriveLetter);
                objLogParser.ParseLogFile((ulong)lStartOffset);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "AnalyzeLogFile", ex);
            }
            finally
            {
                // A stopped parser has already closed the handle in ClearResources.
                if (!STOP_ANALYSIS && IntPtr.Zero != deviceHandle && DllImportClass.INVALID_HANDLE_VALUE != deviceHandle)
                    DllImportClass.CloseHandle(deviceHandle);
            }
        }

        /// <summary>
        /// Asks a running analysis to stop at its next page
        /// </summary>
        /// <returns>True once the stop is requested</returns>
        public bool StopAnalysis()
        {
            STOP_ANALYSIS = true;
            return STOP_ANALYSIS;
        }
        #endregion

        #region INTERNAL MEMBERS
        internal void RaiseRecFoundEvent(DataRow rowFound)
        {
            if (null != recordFound)
                recordFound(rowFound);
        }

        internal void RaisePercentage(int Percentage)
        {
            if (null != updatePercent)
                updatePercent(Percentage);
        }
        #endregion

        #region PRIVATE MEMBERS
        private IntPtr OpenVolume(string p_strDriveLetter)
        {
            return DllImportClass.CreateFile(@"\\.\" + p_strDriveLetter + ":", DllImportClass.GENERIC_READ,
                DllImportClass.FILE_SHARE_READ | DllImportClass.FILE_SHARE_WRITE, IntPtr.Zero, DllImportClass.OPEN_EXISTING, 0, IntPtr.Zero);
        }

        /// <summary>
        /// "NTFS" when the boot sector holds the NTFS OEM id, else that id trimmed
        /// </summary>
        private string getPartitionType(IntPtr p_deviceHandle)
        {
            string strType = string.Empty;
            byte[] bootSector = new byte[BOOT_SECTOR_SIZE];
            int iBytesRead = 0;
            if (new Helper(p_deviceHandle).ReadFileWrapper(p_deviceHandle, bootSector, out iBytesRead))
            {
                string strOemID = Encoding.ASCII.GetString(bootSector, 3, 8);
                strType = (NTFS_OEM_ID == strOemID) ? "NTFS" : strOemID.Trim();
            }
            return strType;
        }

        private ulong getVolumeSize(IntPtr p_deviceHandle)
        {
            DllImportClass.VOLUME_DISK_EXTENTS volumeExtents;
            uint uiBytesReturned = 0;
            if (!DllImportClass.DeviceIoControl(p_deviceHandle, DllImportClass.IOCTL_VOLUME_GET_VOLUME_DISK_EXTENTS, IntPtr.Zero, 0,
                    out volumeExtents, (uint)Marshal.SizeOf(typeof(DllImportClass.VOLUME_DISK_EXTENTS)), out uiBytesReturned, IntPtr.Zero))
                return 0;
            return new ExtendedVolume(volumeExtents).m_totalVolumeSize;
        }
        #endregion
    }
}
