using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Collections.Generic;
using GalneVan.Library;
using Xunit;

namespace NTFSLogAnalyzer.Tests
{
    public class GalneVanTests
    {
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

            Assert.True(report.CreateCSVfile(MakeTable(), path, true, new ArrayList { "ID" }));

            string nl = Environment.NewLine;
            Assert.Equal("Name,Note" + nl + "a.txt,plain" + nl + "\"b,c.txt\",\"say \"\"hi\"\"\nbye\"" + nl, File.ReadAllText(path));
            Assert.Equal(100, percents[percents.Count - 1]);
        }
    }
}
