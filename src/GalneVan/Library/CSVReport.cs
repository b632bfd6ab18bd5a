using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Logger;

namespace GalneVan.Library
{
    /// <summary>
    /// Writes a DataTable to a comma separated file, reporting progress as rows are written.
    /// </summary>
    public class CSVReport
    {
        #region DELEGATES
        public delegate void updateExportPercentage(int Percentage);
        public event updateExportPercentage updateExportPercent;
        #endregion

        #region PRIVATE MEMBERS
        private const string CLS_NAME = "CSVReport";
        private const string SEP = ",";
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        #endregion

        /// <summary>
        /// Writes p_dtblRecords to p_strFilePath, leaving out the columns named in p_arrFilterCols
        /// </summary>
        /// <param name="p_dtblRecords">Records to write</param>
        /// <param name="p_strFilePath">CSV file path</param>
        /// <param name="p_blnWithHeader">Whether the column names are written first</param>
        /// <param name="p_arrFilterCols">Names of the columns left out</param>
        /// <returns>True when the file is written; otherwise false</returns>
        public bool CreateCSVfile(DataTable p_dtblRecords, string p_strFilePath, bool p_blnWithHeader, ArrayList p_arrFilterCols)
        {
            bool bRetVal = false;
            try
            {
                List<DataColumn> lstCols = new List<DataColumn>();
                foreach (DataColumn column in p_dtblRecords.Columns)
                {
                    if (!p_arrFilterCols.Contains(column.ColumnName))
                        lstCols.Add(column);
                }

                using (StreamWriter writer = new StreamWriter(p_strFilePath, false, Encoding.UTF8))
                {
                    if (p_blnWithHeader)
                    {
                        List<string> lstHeader = new List<string>();
                        foreach (DataColumn column in lstCols)
                            lstHeader.Add(QuoteValue(column.ColumnName));
                        writer.WriteLine(String.Join(SEP, lstHeader.ToArray()));
                    }

                    int iTotalRows = p_dtblRecords.Rows.Count;
                    int iPrevPercentage = -1;
                    for (int i = 0; i < iTotalRows; i++)
                    {
                        DataRow row = p_dtblRecords.Rows[i];
                        List<string> lstValues = new List<string>();
                        foreach (DataColumn column in lstCols)
                            lstValues.Add(QuoteValue(Convert.ToString(row[column])));
                        writer.WriteLine(String.Join(SEP, lstValues.ToArray()));

                        int iPercentage = (i + 1) * 100 / iTotalRows;
                        if (iPercentage != iPrevPercentage)
                        {
                            RaisePercentage(iPercentage);
                            iPrevPercentage = iPercentage;
                        }
                    }
                    if (0 == iTotalRows)
                        RaisePercentage(100);
                }
                bRetVal = true;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "CreateCSVfile", exp);
            }
            return bRetVal;
        }

        /// <summary>
        /// Quotes a value holding a separator, a quote or a line break, doubling its quotes
        /// </summary>
        private string QuoteValue(string p_strValue)
        {
            if (p_strValue.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                return "\"" + p_strValue.Replace("\"", "\"\"") + "\"";
            return p_strValue;
        }

        private void RaisePercentage(int p_iPercentage)
        {
            if (null != updateExportPercent)
                updateExportPercent(p_iPercentage);
        }
    }
}
