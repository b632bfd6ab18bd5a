using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NTFSLogParser;
using Xunit;

namespace NTFSLogAnalyzer.Tests
{
    public class PartitionHandlerTests
    {
        private readonly TestVolume m_volume = Volumes.Scenario;

        /// <summary>Runs an analysis of E, copying each row found, and returns them with the progress seen</summary>
        private static List<Dictionary<string, object>> Analyze(List<int> percents)
        {
            PartitionHandler handler = new PartitionHandler();
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            handler.recordFound += row => rows.Add(row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c]));
            handler.updatePercent += p => percents.Add(p);
            handler.AnalyzeLogFile("E");
            return rows;
        }

        private static Dictionary<string, object> Single(List<Dictionary<string, object>> rows, string operation, string name)
        {
            return rows.Single(r => (string)r["Operation"] == operation && (string)r["Name"] == name);
        }

        [Fact]
        public void AnalyzeLogFile_ReportsCreatedRenamedAndDeletedFiles()
        {
            List<int> percents = new List<int>();
            List<Dictionary<string, object>> rows = Analyze(percents);

            Dictionary<string, object> report = Single(rows, "Created", "report.txt");
            Assert.Equal("65", report["ID"]);
            Assert.Equal(@"E:\Docs", report["Folder Path"]);
            Assert.Equal(true, report["IsFile"]);
            Assert.Equal(m_volume.Time(2), report["Created"]);
            Assert.Equal(TestVolume.READONLY_ARCHIVE, report["Attributes"]);
            Assert.Equal(true, Single(rows, "Created", "Docs")["IsDir"]);
            Assert.Equal(@"E:\", Single(rows, "Created", "Docs")["Folder Path"]);
            Assert.Equal(@"E:\", Single(rows, "Created", "notes.txt")["Folder Path"]);
            Assert.Equal("notes.txt", Single(rows, "Renamed", "todo.txt")["Old Name"]);
            Assert.Equal(m_volume.Time(4), Single(rows, "Deleted", "temp.dat")["Created"]);
            Assert.DoesNotContain(rows, r => (string)r["Name"] == "keep.txt");
            Assert.Equal(100, percents.Last());
        }

        [Fact]
        public void AnalyzeLogFile_TakesANameCutBySectorEndFromTheTransactionsAttributeRecord()
        {
            // One record a page: the create record's long name runs over the page's first sector
            // end, which the parser overwrites with 0xFF; the transaction's opcode-5 record holds
            // the $FILE_NAME attribute with the whole name.
            string name = new string('n', 76) + ".txt";
            TestVolume volume = new TestVolume(Path.Combine(Volumes.Dir, "cut"));
            byte[] fn = TestVolume.FileName(TestVolume.ROOT, name, volume.Minute(1), TestVolume.ARCHIVE);
            byte[] attribute = new byte[24 + fn.Length];
            BitConverter.GetBytes(0x30).CopyTo(attribute, 0);
            BitConverter.GetBytes(attribute.Length).CopyTo(attribute, 4);
            fn.CopyTo(attribute, 24);
            volume.Transaction(TestVolume.Op(2, TestVolume.FileRecord(70, TestVolume.ROOT, name, volume.Minute(1), TestVolume.ARCHIVE, TestVolume.ARCHIVE, false)),
                               TestVolume.Op(5, attribute));
            volume.WriteLog(1);
            string volumes = Environment.GetEnvironmentVariable("NTFS_VOLUMES");
            Environment.SetEnvironmentVariable("NTFS_VOLUMES", "G=" + volume.ImagePath);
            try
            {
                PartitionHandler handler = new PartitionHandler();
                string found = null;
                handler.recordFound += row => found = (string)row["Name"];
                handler.AnalyzeLogFile("G");
                Assert.Equal(name, found);
            }
            finally
            {
                Environment.SetEnvironmentVariable("NTFS_VOLUMES", volumes);
            }
        }
    }
}
