/*
 * Drives FormMain the way a user would and checks the results in the program's static state:
 * selecting volume E, scanning, stopping, reloading a saved scan, exiting and error logging.
 * OpenMain, StartScan and ScanToReport are meant to be called in that order, and ReportTests
 * reuses them together with DeleteSavedScans. Tests that depend on how many *.dat files exist call
 * DeleteSavedScans first, because a scan saved earlier changes what Start Scan leads to. After a
 * scan, the tests read BussinessLogicManager's static tables directly. Every handler a test adds
 * to a BussinessLogicManager event is removed once the click it watches has run.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using NTFSLogAnalyzer.Model;
using NTFSLogAnalyzer.Views;
using Xunit;

namespace NTFSLogAnalyzer.Tests
{
    /// <summary>
    /// The program's jobs as a user runs them: FormMain, the Browse &amp; Scan screen, scan, stop,
    /// saved scans and exit.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Resolves SER_DIR_PATH against the folder of the assembly that holds FormMain. If
        /// SER_DIR_PATH is absolute, Path.Combine returns it unchanged.
        /// </summary>
        public static readonly string SavedScans = Path.Combine(Path.GetDirectoryName(typeof(FormMain).Assembly.Location), SysMessageClass.SER_DIR_PATH);

        public ProgramTests()
        {
            // xUnit creates a new instance for each Fact, so this check runs before every test in
            // the class and fails it early if no scenario volume exists.
            Assert.NotNull(Volumes.Scenario);
        }

        public static void DeleteSavedScans()
        {
            // The Exists guard is needed because Directory.Delete throws on a missing folder; the
            // true argument also removes every saved .dat file inside.
            if (Directory.Exists(SavedScans))
                Directory.Delete(SavedScans, true);
        }

        /// <summary>
        /// Opens FormMain and waits for its volume list, which is also listed after an earlier
        /// scan completed and released the manager's handler.
        /// </summary>
        public static FormMain OpenMain()
        {
            FormMain form = new FormMain();
            form.Show();
            // The form is returned only after listBoxVolumes holds at least one item, so callers
            // can select a drive at once.
            Assert.True(Ui.WaitFor(() => Ui.Named<ListBox>(form, "listBoxVolumes").Items.Count > 0));
            return form;
        }

        /// <summary>Selects volume E and presses Start Scan</summary>
        public static void StartScan(FormMain p_form)
        {
            // "E" has to equal an item already in the list for the selection to take.
            Ui.Named<ListBox>(p_form, "listBoxVolumes").SelectedItem = "E";
            // PerformClick raises Click synchronously, so the scan is started by the time this
            // returns.
            Ui.Named<Button>(p_form, "sysButtonScan").PerformClick();
        }

        /// <summary>Scans E to the end and returns the form showing the report</summary>
        public static FormMain ScanToReport()
        {
            FormMain form = OpenMain();
            StartScan(form);
            // The scan counts as finished once a LogReport_View appears anywhere under the form.
            Assert.True(Ui.WaitFor(() => null != Ui.Find<LogReport_View>(form)));
            return form;
        }

        [Fact]
        public void FormMain_OpensOnTheBrowseAndScanScreenListingNtfsVolumes()
        {
            using (Ui ui = new Ui())
                Ui.Run(() =>
                {
                    FormMain form = OpenMain();
                    Assert.NotNull(Ui.Find<BrowseAndScan_View>(form));
                    ListBox volumes = Ui.Named<ListBox>(form, "listBoxVolumes");
                    // Exactly one volume is expected, and it is listed as the bare letter "E".
                    Assert.Equal(new object[] { "E" }, volumes.Items.Cast<object>().ToArray());

                    volumes.SelectedItem = "E";
                    Assert.Equal("E:", Ui.Named<Label>(form, "sysLabelDriveValue").Text);
                    Assert.Equal("NTFS", Ui.Named<Label>(form, "sysLabelTypeValue").Text);
                    // TestVolume images are 2 × 1024 × 1024 × 1024 bytes long, which fits the "2
                    // GB" label.
                    Assert.Equal("2 GB", Ui.Named<Label>(form, "sysLabelSizeValue").Text);
                    form.Close();
                });
        }

        [Fact]
        public void StartScan_SavesTheScanAndOpensTheReport_OrAsksForADrive()
        {
            // A saved scan left behind would change the flow and the single *_E.dat count checked
            // below.
            DeleteSavedScans();
            using (Ui ui = new Ui())
                Ui.Run(() =>
                {
                    FormMain form = OpenMain();
                    // Nothing is selected yet, so this click must end at SELECT_DRIVE rather than
                    // a scan.
                    Ui.Named<Button>(form, "sysButtonScan").PerformClick();
                    Assert.True(ui.Saw(SysMessageClass.SELECT_DRIVE));

                    // Holding the Browse & Scan view here keeps its progress bar readable after
                    // the report has replaced it on screen.
                    BrowseAndScan_View browse = Ui.Find<BrowseAndScan_View>(form);
                    StartScan(form);
                    Assert.True(Ui.WaitFor(() => null != Ui.Find<LogReport_View>(form)));
                    Assert.Equal(100, Ui.Named<ProgressBar>(browse, "sysProgressBarScan").Value);
                    Assert.True(ui.Saw(SysMessageClass.SCAN_COMPLETE));
                    // A completed scan writes exactly one file whose name ends in _E.dat.
                    Assert.Single(Directory.GetFiles(SavedScans, "*_E.dat"));
                    Assert.Equal(7, BussinessLogicManager.m_dtblTransactions.Rows.Count);
                    // One group a file: the rename and the delete only mark their file's group.
                    Assert.Equal(5, BussinessLogicManager.m_DtblGrouped.Rows.Count);
                    form.Close();
                });
        }

        [Fact]
        public void StartScan_KeepsAGroupForEachFileCreatedAtTheSameTime()
        {
            TestVolume volume = new TestVolume(Path.Combine(Volumes.Dir, "sametime"));
            // Records 70 and 71 share the creation time Minute(1); they go into separate
            // transactions, and with the default eight records a page WriteLog fills one page.
            volume.Transaction(TestVolume.Op(2, TestVolume.FileRecord(70, TestVolume.ROOT, "a.txt", volume.Minute(1), TestVolume.ARCHIVE, TestVolume.ARCHIVE, false)));
            volume.Transaction(TestVolume.Op(2, TestVolume.FileRecord(71, TestVolume.ROOT, "b.txt", volume.Minute(1), TestVolume.ARCHIVE, TestVolume.ARCHIVE, false)));
            volume.WriteLog();
            // Deleting before and after keeps this volume's saved scan from being offered to any
            // other test.
            DeleteSavedScans();
            Volumes.With("E=" + volume.ImagePath, () =>
            {
                using (Ui ui = new Ui())
                    Ui.Run(() => ScanToReport().Close());
            });
            DeleteSavedScans();
            // Two transactions give two rows, and the matching creation times still yield one
            // group for each file.
            Assert.Equal(2, BussinessLogicManager.m_dtblTransactions.Rows.Count);
            Assert.Equal(2, BussinessLogicManager.m_DtblGrouped.Rows.Count);
        }

        [Fact]
        public void StopScan_EndsTheScanAndANewOneCanStart()
        {
            DeleteSavedScans();
            ManualResetEvent released = new ManualResetEvent(false);
            // Whichever thread raises updatePercent blocks here for up to 30 seconds, or until
            // released is set, so the scan cannot finish before Stop is pressed.
            BussinessLogicManager.updatePercentage hold = p => released.WaitOne(30000);
            using (Ui ui = new Ui())
                Ui.Run(() =>
                {
                    FormMain form = OpenMain();
                    Button scan = Ui.Named<Button>(form, "sysButtonScan");
                    // The handler is added before the scan starts so the very first progress
                    // report already holds the scan.
                    BussinessLogicManager.updatePercent += hold;
                    try
                    {
                        StartScan(form);
                        // While a scan runs, the same button reads STOP_SCAN, so clicking it again
                        // asks to stop.
                        Assert.Equal(SysMessageClass.STOP_SCAN, scan.Text);
                        scan.PerformClick();
                    }
                    finally
                    {
                        // The handler is removed before released is set, so the released scan does
                        // not block again on its next progress report; the finally block means a
                        // failed assertion cannot leave the scan thread waiting.
                        BussinessLogicManager.updatePercent -= hold;
                        released.Set();
                    }
                    Assert.True(ui.Saw(SysMessageClass.STOP_SCAN_CONFIRM));
                    Assert.True(ui.Saw(SysMessageClass.SCAN_STOPPED));
                    // After the stop, the button has to read START_SCAN again for the second scan
                    // to begin.
                    Assert.Equal(SysMessageClass.START_SCAN, scan.Text);
                    Ui.WaitFor(() => false, 1000);
                    Assert.Null(Ui.Find<LogReport_View>(form));
                    Assert.False(ui.Saw(SysMessageClass.SCAN_COMPLETE));

                    // E is still selected, so this click starts a full scan that must reach the
                    // report.
                    scan.PerformClick();
                    Assert.True(Ui.WaitFor(() => null != Ui.Find<LogReport_View>(form)));
                    Assert.True(ui.Saw(SysMessageClass.SCAN_COMPLETE));
                    form.Close();
                });
        }

        [Fact]
        public void SavedScan_IsOfferedAndLoaded_OrCancelScansAfresh()
        {
            DeleteSavedScans();
            // The lambda returns OK for the text "RecentCases" and Yes for any other text.
            using (Ui ui = new Ui(text => "RecentCases" == text ? DialogResult.OK : DialogResult.Yes))
                Ui.Run(() =>
                {
                    // The first scan runs and saves the *_E.dat file that the second run is
                    // expected to offer.
                    ScanToReport().Close();
                    string saved = Directory.GetFiles(SavedScans, "*_E.dat")[0];
                    // Emptying the table means the seven rows checked below can only come from
                    // loading the saved file.
                    BussinessLogicManager.m_dtblTransactions.Rows.Clear();
                    // Clearing lets GetRange(0, 2) see only the second run's first two entries.
                    ui.Dialogs.Clear();

                    FormMain form = ScanToReport();
                    Assert.Equal(new[] { SysMessageClass.LOAD_LOGS, "RecentCases" }, ui.Dialogs.GetRange(0, 2));
                    // Loading a saved scan replaces scanning, so no SCAN_COMPLETE should appear.
                    Assert.False(ui.Saw(SysMessageClass.SCAN_COMPLETE));
                    Assert.Equal(new[] { Path.GetFileName(saved) }, ui.Listed);
                    // SEL_LOG_PATH has to hold the saved file's full path, while the list shows
                    // only its file name.
                    Assert.Equal(saved, SysMessageClass.SEL_LOG_PATH);
                    Assert.Equal(7, BussinessLogicManager.m_dtblTransactions.Rows.Count);
                    form.Close();
                });
            using (Ui ui = new Ui(text => "RecentCases" == text ? DialogResult.Cancel : DialogResult.Yes))
                Ui.Run(() =>
                {
                    // The saved file from the first block is still there, so RecentCases is asked
                    // again; the Cancel answer makes this run scan afresh.
                    ScanToReport().Close();
                    Assert.True(ui.Saw("RecentCases"));
                    // Only this scan's screen answers its completion, not those of earlier scans.
                    Assert.Single(ui.Dialogs, SysMessageClass.SCAN_COMPLETE);
                });
        }

        [Fact]
        public void Exit_AnsweredNoKeepsTheFormOpen()
        {
            int asked = 0;
            // asked increases only for CLOSE_MSG, because && short-circuits; the first close makes
            // it 1 and gets No, the second makes it 2 and gets Yes.
            using (Ui ui = new Ui(text => SysMessageClass.CLOSE_MSG == text && 1 == ++asked ? DialogResult.No : DialogResult.Yes))
                Ui.Run(() =>
                {
                    FormMain form = OpenMain();
                    form.Close();
                    Assert.True(form.Visible);
                    form.Close();
                    Assert.False(form.Visible);
                });
        }

        [Fact]
        public void ErrorLog_IsWrittenAsAppConfigSetsItUp()
        {
            string bin = Path.GetDirectoryName(typeof(FormMain).Assembly.Location);
            string errorLog = Path.Combine(bin, "Error.log");
            long written = File.Exists(errorLog) ? new FileInfo(errorLog).Length : 0;
            // Loads the program's own App.config, found five folders above the test binaries, so
            // log4net writes with the program's appenders and layout.
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(bin, "../../../../../src/NTFSLogAnalyzer/App.config")));
            // The folder does not exist, so writing the CSV fails and the failure has to be logged
            // under CSVReport -> CreateCSVfile().
            BussinessLogicManager.ExportDataToCSV(Path.Combine(bin, "no such folder", "out.csv"), new System.Data.DataTable(), new System.Collections.ArrayList());
            // A SOAP fault without a detail element is logged with its message.
            SoapException soap = new SoapException("fault without detail", System.Xml.XmlQualifiedName.Empty);
            // The same exception goes through both LogError and LogFatal because the two are
            // expected to format it differently.
            BussinessLogicManager.m_objLogFile.LogError("Soap", "Error", soap);
            BussinessLogicManager.m_objLogFile.LogFatal("Soap", "Fatal", soap);

            // FileShare.ReadWrite allows reading while log4net may still hold Error.log open for
            // writing.
            using (FileStream log = new FileStream(errorLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Starting at the length recorded before the run means only lines written by this
                // test are checked.
                log.Position = written;
                string text = new StreamReader(log).ReadToEnd();
                Assert.Contains("CSVReport -> CreateCSVfile()", text);
                Assert.Contains("Soap -> Error() : ':Or:fault without detail'", text);
                Assert.Contains("Soap -> Fatal() : fault without detail", text);
            }
        }
    }
}
