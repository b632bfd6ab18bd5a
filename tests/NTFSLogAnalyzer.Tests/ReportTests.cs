/*
 * Tests the report screen on a fresh scan of the scenario volume. OnReport deletes saved scans so
 * the scan actually runs, opens the report through ProgramTests.ScanToReport, passes the
 * LogReport_View to the test body and closes the form. The helpers read the Search tab's grid
 * through its m_dtCacheSource table and read the timeline from the Activity controls inside
 * TimeLineActivity. Raise calls a control's protected event method by reflection, which lets a
 * test fire clicks that have no public trigger. The expected names, order and dates come from the
 * file operations that TestVolume.WriteScenario logs, each one a minute apart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalneVan.Tools.SysDataGridView;
using NTFSLogAnalyzer.Model;
using NTFSLogAnalyzer.Views;
using Xunit;

namespace NTFSLogAnalyzer.Tests
{
    /// <summary>
    /// The report screen's jobs on a scan of the test volume: View tab, Search tab, timeline and
    /// CSV export.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Time(n) converts the FILETIME n minutes after the format time into local time, so the
        /// expected dates match what the report displays.
        /// </summary>
        private readonly TestVolume m_volume = Volumes.Scenario;

        /// <summary>Scans the test volume and runs p_test on the report screen</summary>
        private static void OnReport(Ui p_ui, Action<LogReport_View> p_test)
        {
            // Without this, an earlier saved scan would be offered and the scan would not run.
            ProgramTests.DeleteSavedScans();
            Ui.Run(() =>
            {
                FormMain form = ProgramTests.ScanToReport();
                p_test(Ui.Find<LogReport_View>(form));
                form.Close();
            });
        }

        /// <summary>Opens the Search tab and sets its dates to hold every file of the test volume</summary>
        private void SearchAllDates(LogReport_View p_view)
        {
            // Index 1 is the Search tab.
            Ui.Named<TabControl>(p_view, "tabControlMain").SelectedIndex = 1;
            Ui.Named<DateTimePicker>(p_view, "sysDateTimePickerTo").Value = m_volume.Time(6).Date.AddDays(1);
            // From is set to midnight of the day before Time(0) and To to midnight after Time(6)'s
            // day, so the range takes in every file's time even if the six minutes cross midnight.
            Ui.Named<DateTimePicker>(p_view, "sysDateTimePickerFrom").Value = m_volume.Time(0).Date.AddDays(-1);
        }

        /// <summary>Names listed by the Search tab's grid</summary>
        private static string[] Found(LogReport_View p_view)
        {
            SysDataGridView grid = Ui.Named<SysDataGridView>(p_view, "sysDataGridViewData");
            // The number of visible rows must equal the number of cached rows; the names are then
            // returned in the cache's order.
            Assert.Equal(grid.m_dtCacheSource.Rows.Count, grid.RowCount);
            return grid.m_dtCacheSource.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray();
        }

        private static string[] Search(LogReport_View p_view, string p_text)
        {
            Ui.Named<TextBox>(p_view, "sysTxtBxSearch").Text = p_text;
            Ui.Named<Button>(p_view, "sysButtonSearch").PerformClick();
            return Found(p_view);
        }

        /// <summary>The timeline entries under p_panel, in order</summary>
        private static Activity[] Entries(Control p_panel)
        {
            // A FlowLayoutPanel lays out its Controls in collection order, so this array follows
            // the order shown on screen.
            return Ui.Named<FlowLayoutPanel>(Ui.Find<TimeLineActivity>(p_panel), "FlowLayoutPanel1").Controls.OfType<Activity>().ToArray();
        }

        /// <summary>Operation and name of each timeline entry under p_panel, in order</summary>
        private static string[] Timeline(Control p_panel)
        {
            return Entries(p_panel).Select(a => Ui.Named<Label>(a, "labelOperation").Text + " " + Ui.Named<Label>(a, "labelName").Text).ToArray();
        }

        private static void Select(DataGridView p_grid, int p_row)
        {
            // Clearing first leaves p_row as the only selected row, so the timeline shows just
            // that row.
            p_grid.ClearSelection();
            p_grid.Rows[p_row].Selected = true;
        }

        private static void Raise(Control p_control, string p_method, EventArgs p_args)
        {
            // GetMethod needs a non-public instance method whose single parameter exactly matches
            // the runtime type of p_args; if none matches it returns null and Invoke throws
            // NullReferenceException.
            p_control.GetType().GetMethod(p_method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { p_args.GetType() }, null).Invoke(p_control, new object[] { p_args });
        }

        [Fact]
        public void ViewTab_FolderTreeListsItemsWithTheirTimeline()
        {
            using (Ui ui = new Ui())
                OnReport(ui, view =>
                {
                    TreeView tree = Ui.Named<TreeView>(view, "treeViewVolume");
                    DataGridView items = Ui.Named<DataGridView>(view, "sysDataGrid_ViewTab");
                    Control timeline = Ui.Named<Control>(view, "sysPanelFileInfo");
                    Assert.Equal("E:", tree.Nodes[0].Text);

                    // The string indexer looks a node up by its Name key, so the Docs node must
                    // have Name "Docs".
                    tree.SelectedNode = tree.Nodes[0].Nodes["Docs"];
                    Assert.Equal(new[] { "report.txt", "temp.dat" }, items.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value));
                    Assert.Equal(new[] { "Created report.txt" }, Timeline(timeline));
                    Activity report = Entries(timeline)[0];
                    // The label shows the long date of Minute(2), report.txt's creation time.
                    Assert.Equal(m_volume.Time(2).ToLongDateString(), report.Controls["labelDate"].Text);
                    Assert.Equal("ReadOnly", report.Controls["labelAttributes"].Text);

                    tree.SelectedNode = tree.Nodes[0];
                    // The root lists the renamed file under its first name, notes.txt, and
                    // keep.txt does not appear.
                    Assert.Equal(new[] { "Docs", "notes.txt", "O'Brien.txt" }, items.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value));
                    Select(items, 1);
                    // Row 1 is notes.txt; its timeline holds the creation and then the rename.
                    Assert.Equal(new[] { "Created notes.txt", "Renamed todo.txt" }, Timeline(timeline));
                    Assert.Equal("Old Name : notes.txt", Entries(timeline)[1].Controls["labelOldName"].Text);

                    // Clicking the sort picture reverses the order of the timeline.
                    Raise(Ui.Named<PictureBox>(timeline, "pictureBoxSort"), "OnClick", EventArgs.Empty);
                    Assert.Equal(new[] { "Renamed todo.txt", "Created notes.txt" }, Timeline(timeline));
                });
        }

        [Fact]
        public void SearchTab_TextFindsByNameOldNameOrFolderPath()
        {
            using (Ui ui = new Ui())
                OnReport(ui, view =>
                {
                    SearchAllDates(view);
                    // "Docs" matches the folder's own name and the folder path of both files
                    // inside it.
                    Assert.Equal(new[] { "Docs", "report.txt", "temp.dat" }, Search(view, "Docs"));
                    // The apostrophe in the search text has to match a name without failing the
                    // search.
                    Assert.Equal(new[] { "O'Brien.txt" }, Search(view, "O'Br"));
                    Assert.Empty(Search(view, "nothing like it"));

                    Ui.Named<CheckBox>(view, "sysCheckBoxRenamed").Checked = true;
                    Assert.Equal(new[] { "todo.txt" }, Search(view, "notes"));
                    Ui.Named<CheckBox>(view, "sysCheckBoxDeleted").Checked = true;
                    Assert.Equal(new[] { "todo.txt", "temp.dat" }, Search(view, string.Empty));
                });
        }

        [Fact]
        public void SearchTab_OneOperationWithoutTextFindsItsRowsInTheDateRange()
        {
            using (Ui ui = new Ui())
                OnReport(ui, view =>
                {
                    SearchAllDates(view);
                    Ui.Named<CheckBox>(view, "sysCheckBoxDeleted").Checked = true;
                    Assert.Equal(new[] { "temp.dat" }, Search(view, string.Empty));
                });
        }

        [Fact]
        public void SearchTab_OperationsAndDatesLimitTheGrid()
        {
            using (Ui ui = new Ui())
                OnReport(ui, view =>
                {
                    string[] all = { "Docs", "report.txt", "notes.txt", "temp.dat", "O'Brien.txt" };
                    // Before any dates are set, the grid is expected to be empty.
                    Assert.Empty(Found(view));
                    SearchAllDates(view);
                    Assert.Equal(all, Found(view));

                    CheckBox created = Ui.Named<CheckBox>(view, "sysCheckBoxCreated");
                    CheckBox deleted = Ui.Named<CheckBox>(view, "sysCheckBoxDeleted");
                    created.Checked = true;
                    Assert.Equal(all, Found(view));
                    deleted.Checked = true;
                    created.Checked = false;
                    // With only Deleted checked, only temp.dat remains.
                    Assert.Equal(new[] { "temp.dat" }, Found(view));
                    Ui.Named<CheckBox>(view, "sysCheckBoxRenamed").Checked = true;
                    deleted.Checked = false;
                    // With only Renamed checked, the grid lists the renamed row as notes.txt.
                    Assert.Equal(new[] { "notes.txt" }, Found(view));
                    Ui.Named<CheckBox>(view, "sysCheckBoxShowAll").Checked = true;
                    Assert.Equal(all, Found(view));

                    // From moves to midnight after Time(0)'s day, and the grid is then expected to
                    // be empty.
                    Ui.Named<DateTimePicker>(view, "sysDateTimePickerFrom").Value = m_volume.Time(0).Date.AddDays(1);
                    Assert.Empty(Found(view));
                });
        }

        [Fact]
        public void SearchTab_RowShowsItsTimelineAndHeaderClicksSort()
        {
            using (Ui ui = new Ui())
                OnReport(ui, view =>
                {
                    SearchAllDates(view);
                    SysDataGridView grid = Ui.Named<SysDataGridView>(view, "sysDataGridViewData");
                    // Row 3 of the date-ordered grid is temp.dat, whose timeline holds its
                    // creation and its deletion.
                    Select(grid, 3);
                    Assert.Equal(new[] { "Created temp.dat", "Deleted temp.dat" }, Timeline(Ui.Named<Control>(view, "panelSearchTabFileInfo")));

                    // Row index -1 marks a header click on the Name column.
                    DataGridViewCellMouseEventArgs header = new DataGridViewCellMouseEventArgs(grid.Columns["Name"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Raise(grid, "OnColumnHeaderMouseClick", header);
                    // The first click sorts names ascending and the second sorts them descending.
                    Assert.Equal(new[] { "Docs", "notes.txt", "O'Brien.txt", "report.txt", "temp.dat" }, Found(view));
                    Raise(grid, "OnColumnHeaderMouseClick", header);
                    Assert.Equal(new[] { "temp.dat", "report.txt", "O'Brien.txt", "notes.txt", "Docs" }, Found(view));
                });
        }

        [Fact]
        public void Export_WritesTheGridsVisibleColumnsWithProgress_OrNoCompletionOnFailure()
        {
            string path = Path.Combine(Volumes.Dir, "export.csv");
            using (Ui ui = new Ui())
                OnReport(ui, view =>
                {
                    SearchAllDates(view);
                    Control progress = Ui.Named<Control>(view, "sysProgressBarExportProgress");
                    bool shown = false;
                    // The |= keeps shown true once any progress callback has found the bar
                    // visible.
                    BussinessLogicManager.updateExportPercentage watch = p => shown |= progress.Visible;
                    BussinessLogicManager.updateExportPercent += watch;
                    ui.SavePath = path;
                    Ui.Named<Button>(view, "sysButtonExport").PerformClick();
                    BussinessLogicManager.updateExportPercent -= watch;

                    Assert.True(ui.Saw("Export to CSV"));
                    Assert.True(ui.Saw(SysMessageClass.EXPORT_COMPLETE));
                    Assert.True(shown);
                    Assert.False(progress.Visible);
                    string[] lines = File.ReadAllLines(path);
                    Assert.Equal("Name,Old Name,Folder Path,Created,Modified,Last Access", lines[0]);
                    // Six lines are one header line plus the five rows of the grid.
                    Assert.Equal(6, lines.Length);

                    ui.Dialogs.Clear();
                    // The first export.csv is a file, so a path under it cannot be created and the
                    // export fails.
                    ui.SavePath = Path.Combine(path, "export.csv");
                    // success starts as null, so .Value throws if exportComplete is never raised.
                    bool? success = null;
                    BussinessLogicManager.ExportCompleteEventHandler done = ok => success = ok;
                    BussinessLogicManager.exportComplete += done;
                    Ui.Named<Button>(view, "sysButtonExport").PerformClick();
                    BussinessLogicManager.exportComplete -= done;
                    Assert.True(ui.Saw("Export to CSV"));
                    Assert.False(success.Value);
                    Assert.False(ui.Saw(SysMessageClass.EXPORT_COMPLETE));
                });
        }
    }
}
