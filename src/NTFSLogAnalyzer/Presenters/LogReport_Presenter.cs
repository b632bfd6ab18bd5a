/*
 * Relays export progress and completion from BussinessLogicManager's static events to this
 * instance's own events, and passes CSV export requests straight to the manager. The constructor
 * subscribes and nothing in the class removes the handlers, so every instance created keeps
 * relaying each later export.
 */
using System.Data;
using System.Collections;
using NTFSLogAnalyzer.Model;

namespace NTFSLogAnalyzer.Presenters
{
    public class LogReport_Presenter
    {
        public delegate void ExportCompleteEventHandler(bool Success);
        public event ExportCompleteEventHandler exportComplete;

        public delegate void updateExportPercentage(int Percentage);
        public event updateExportPercentage updateExportPercent;

        public LogReport_Presenter()
        {
            registerBusinessLogicMgrsEvents();
        }

        private void registerBusinessLogicMgrsEvents()
        {
            BussinessLogicManager.updateExportPercent += new BussinessLogicManager.updateExportPercentage(BussinessLogicManager_updateExportPercent);
            BussinessLogicManager.exportComplete += new BussinessLogicManager.ExportCompleteEventHandler(BussinessLogicManager_exportComplete);
        }

        private void BussinessLogicManager_exportComplete(bool Success)
        {
            if (null != exportComplete)
                exportComplete(Success);
        }

        private void BussinessLogicManager_updateExportPercent(int Percentage)
        {
            if (null != updateExportPercent)
                updateExportPercent(Percentage);
        }

        /// <summary>
        /// Progress and the success flag of this export reach callers through updateExportPercent
        /// and exportComplete.
        /// </summary>
        public void ExportToCSV(string pFilePath, DataTable pData, ArrayList arrFilterColList)
        {
            BussinessLogicManager.ExportDataToCSV(pFilePath, pData, arrFilterColList);
        }
    }
}
