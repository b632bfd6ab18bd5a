using System;
using System.Configuration;
using Logger;

namespace NTFSLogAnalyzer.Model.DataAccessLayer
{
    /// <summary>
    /// Reads the application's settings from the appSettings section of its configuration file.
    /// </summary>
    public static class Settings
    {
        private const string CLS_NAME = "Settings";
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        /// <summary>
        /// Returns the value stored under p_Key, or null when there is none
        /// </summary>
        public static string GetSettingValue(string p_Key)
        {
            string strValue = null;
            try
            {
                strValue = ConfigurationManager.AppSettings[p_Key];
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "GetSettingValue", exp);
            }
            return strValue;
        }
    }
}
