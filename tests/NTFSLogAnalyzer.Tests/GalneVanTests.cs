/*
 * Tests two GalneVan pieces. The first is CSVReport's export of a DataTable to a file, checked
 * against the exact text written and the last progress value. The second is SysGroupBox's
 * painting, checked by calling its protected OnPaint on a bitmap with a clip rectangle smaller
 * than the box.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using GalneVan.Library;
using GalneVan.Tools.SysGroupBox;
using Xunit;

namespace NTFSLogAnalyzer.Tests
{
    public class GalneVanTests
    {
        /// <summary>
        /// The second row holds a comma, quotes and a newline so that every quoting rule is
        /// exercised.
        /// </summary>
        private static DataTable MakeTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("ID", typeof(string));
            table.Columns.Add("Note", typeof(string));
            table.Rows.Add("a.txt", "64", "plain");
            table.Rows.Add("b,c.txt", "65", "say \"hi\"\nbye");
            return table;
        }

        [Fact]
        public void CreateCSVfile_WritesHeaderRowsAndLeavesOutFilteredColumns()
        {
            string path = Path.GetTempFileName();
            CSVReport report = new CSVReport();
            List<int> percents = new List<int>();
            report.updateExportPercent += p => percents.Add(p);

            // The ArrayList names the columns to leave out, so dropping "ID" leaves the header
            // "Name,Note".
            Assert.True(report.CreateCSVfile(MakeTable(), path, true, new ArrayList { "ID" }));

            string nl = Environment.NewLine;
            // "b,c.txt" is quoted for its comma, each inner quote is doubled and the embedded \n
            // stays inside the quotes, while each row ends with Environment.NewLine.
            Assert.Equal("Name,Note" + nl + "a.txt,plain" + nl + "\"b,c.txt\",\"say \"\"hi\"\"\nbye\"" + nl, File.ReadAllText(path));
            Assert.Equal(100, percents[percents.Count - 1]);
        }

        [Fact]
        public void SysGroupBox_PartialRepaintDrawsTheBorderRoundTheWholeBox()
        {
            Ui.Run(() =>
            {
                SysGroupBox box = new SysGroupBox { Size = new Size(200, 100), GroupBoxBorderColor = Color.Red };
                using (Bitmap bitmap = new Bitmap(200, 100))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // OnPaint is protected, so it is invoked by reflection with a clip rectangle
                    // covering only x 50–149 and y 50–89.
                    typeof(SysGroupBox).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new PaintEventArgs(graphics, new Rectangle(50, 50, 100, 40)) });
                    // The bottom-left corner lies outside the clip rectangle yet must be red, so
                    // the border is drawn round the whole box.
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(0, 99).ToArgb());
                    Assert.NotEqual(Color.Red.ToArgb(), bitmap.GetPixel(50, 80).ToArgb());
                }
            });
        }
    }
}
