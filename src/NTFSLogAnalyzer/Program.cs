/*
 * Entry point. If another process with the same name is running it shows an alert and exits;
 * otherwise it starts the main form on an STA thread with visual styles.
 */
using System;
using System.Windows.Forms;
using PrinoVex.Gadgets;
using System.Diagnostics;

namespace NTFSLogAnalyzer
{
    static class Program
    {
        private static Logger.ExceptionLogger m_LogObj = new Logger.ExceptionLogger("");
        private static string CName = "Program";           

        [STAThread]
        static void Main()
        {            
            if (CheckIfAppRunning())
            {                
                Util.ShowAlert("PrinoVex", "PrinoVex NTFS Log Analyzer", "Another instance of the application is already running.", 
                               Choice.OK, IconType.INFORMATION);
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormMain());
            }
        }

        private static bool CheckIfAppRunning()
        {
            bool blnFlag = false;
            try
            {
                string ToolName = Process.GetCurrentProcess().ProcessName;
                Process[] pss = Process.GetProcessesByName(ToolName);
                // The list includes this process, so more than one entry means another is running;
                // any process sharing the name counts.
                if (pss.Length > 1)
                    blnFlag = true;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and false is returned, so the application still
                // starts.
                m_LogObj.LogError(CName, "CheckIfAppRunning", ex);
            }
            return blnFlag;
        }

    }
}
