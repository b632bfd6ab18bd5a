/*
 * Runs PartitionHandler.AnalyzeLogFile against test volume images and checks the rows it raises
 * through recordFound and the progress it raises through updatePercent. Analyze reads the shared
 * scenario volume as drive E. AnalyzeAsG runs an image built inside a test under Volumes.With,
 * pairing it with G, and analyzes it on a worker task with a time limit. The last test checks
 * ExtendedVolume's size sum directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NTFSLogParser;
using Xunit;

namespace NTFSLogAnalyzer.Tests
{
    public class PartitionHandlerTests
    {
        /// <summary>
        /// Expected timestamps come from this shared scenario volume, whose image Analyze reads as
        /// drive E.
        /// </summary>
        private readonly TestVolume m_volume = Volumes.Scenario;

        /// <summary>Runs an analysis of E, copying each row found, and returns them with the progress seen</summary>
        private static List<Dictionary<string, object>> Analyze(List<int> percents)
        {
            PartitionHandler handler = new PartitionHandler();
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            // Each row's values are copied by column name when it is raised, so the asserts read
            // plain dictionaries.
            handler.recordFound += row => rows.Add(row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c]));
            handler.updatePercent += p => percents.Add(p);
            // AnalyzeLogFile catches and logs its own exceptions, so a failure shows up as missing
            // rows rather than as a thrown error.
            handler.AnalyzeLogFile("E");
            return rows;
        }

        /// <summary>Analyzes p_volume as drive G and returns the operation and name of each row found</summary>
        private static List<string> AnalyzeAsG(TestVolume p_volume)
        {
            List<string> found = new List<string>();
            Volumes.With("G=" + p_volume.ImagePath, () =>
            {
                PartitionHandler handler = new PartitionHandler();
                handler.recordFound += row => found.Add(row["Operation"] + " " + row["Name"]);
                // Wait returns false if the analysis has not ended within 60 seconds, so a hang
                // fails the test instead of blocking it.
                Assert.True(Task.Run(() => handler.AnalyzeLogFile("G")).Wait(60000));
            });
            return found;
        }

        private static Dictionary<string, object> Single(List<Dictionary<string, object>> rows, string operation, string name)
        {
            // Single throws unless exactly one row matches, so a duplicated report also fails.
            return rows.Single(r => (string)r["Operation"] == operation && (string)r["Name"] == name);
        }

        [Fact]
        public void AnalyzeLogFile_ReportsCreatedRenamedAndDeletedFiles()
        {
            List<int> percents = new List<int>();
            List<Dictionary<string, object>> rows = Analyze(percents);

            Dictionary<string, object> report = Single(rows, "Created", "report.txt");
            Assert.Equal("65", report["ID"]);
            // The folder path "E:\Docs" can only be built by resolving the file's parent to the
            // Docs folder created in the same log.
            Assert.Equal(@"E:\Docs", report["Folder Path"]);
            Assert.Equal(true, report["IsFile"]);
            Assert.Equal(m_volume.Time(2), report["Created"]);
            Assert.Equal(TestVolume.READONLY_ARCHIVE, report["Attributes"]);
            Assert.Equal(true, Single(rows, "Created", "Docs")["IsDir"]);
            Assert.Equal(@"E:\", Single(rows, "Created", "Docs")["Folder Path"]);
            Assert.Equal(@"E:\", Single(rows, "Created", "notes.txt")["Folder Path"]);
            Assert.Equal("notes.txt", Single(rows, "Renamed", "todo.txt")["Old Name"]);
            Assert.Equal(m_volume.Time(4), Single(rows, "Deleted", "temp.dat")["Created"]);
            // keep.txt is in the scenario but must produce no row at all.
            Assert.DoesNotContain(rows, r => (string)r["Name"] == "keep.txt");
            // The last progress value has to reach 100 when the log ends normally.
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
            // The attribute is a 24-byte header followed by the $FILE_NAME body: type 0x30 sits at
            // offset 0 and the total length at offset 4.
            byte[] attribute = new byte[24 + fn.Length];
            BitConverter.GetBytes(0x30).CopyTo(attribute, 0);
            BitConverter.GetBytes(attribute.Length).CopyTo(attribute, 4);
            fn.CopyTo(attribute, 24);
            // Opcode 2 carries the FILE record for record 70, and opcode 5 in the same transaction
            // carries the attribute with the full 80-character name.
            volume.Transaction(TestVolume.Op(2, TestVolume.FileRecord(70, TestVolume.ROOT, name, volume.Minute(1), TestVolume.ARCHIVE, TestVolume.ARCHIVE, false)),
                               TestVolume.Op(5, attribute));
            volume.WriteLog(1);
            Assert.Equal(new[] { "Created " + name }, AnalyzeAsG(volume));
        }

        [Fact]
        public void AnalyzeLogFile_ReportsADeleteWhenTheRecordIsNoLongerInUse()
        {
            // Both FILE records still hold their names: the folder's is in use (flags 3), the
            // file's is not (flags 0).
            TestVolume volume = new TestVolume(Path.Combine(Volumes.Dir, "inuse"));
            volume.WriteFileRecord(70, TestVolume.FileRecord(70, TestVolume.ROOT, "Kept", volume.Minute(1), 0x10000000, 0, true));
            byte[] gone = TestVolume.FileRecord(71, TestVolume.ROOT, "gone.txt", volume.Minute(2), TestVolume.ARCHIVE, TestVolume.ARCHIVE, false);
            // Byte 22 is the flags field of the FILE header, so clearing it marks record 71 as not
            // in use.
            gone[22] = 0;
            volume.WriteFileRecord(71, gone);
            // Each transaction pairs opcode 15, with an index entry naming the file, and opcode 3
            // with empty data; only the record no longer in use should be reported as deleted.
            volume.Transaction(TestVolume.Op(15, TestVolume.IndexEntry(70, TestVolume.ROOT, "Kept", volume.Minute(1))), TestVolume.Op(3, new byte[0]));
            volume.Transaction(TestVolume.Op(15, TestVolume.IndexEntry(71, TestVolume.ROOT, "gone.txt", volume.Minute(2))), TestVolume.Op(3, new byte[0]));
            volume.WriteLog();
            Assert.Equal(new[] { "Deleted gone.txt" }, AnalyzeAsG(volume));
        }

        [Fact]
        public void AnalyzeLogFile_EndsWhenALogPageCannotBeRead()
        {
            // The image ends right after the one page written, so reading the next page fails.
            TestVolume volume = new TestVolume(Path.Combine(Volumes.Dir, "short"));
            volume.Transaction(TestVolume.Op(2, TestVolume.FileRecord(70, TestVolume.ROOT, "a.txt", volume.Minute(1), TestVolume.ARCHIVE, TestVolume.ARCHIVE, false)));
            volume.WriteLog(1);
            using (FileStream fs = new FileStream(volume.ImagePath, FileMode.Open))
                fs.SetLength(volume.LogStart + 3 * 4096);
            Assert.Equal(new[] { "Created a.txt" }, AnalyzeAsG(volume));
        }

        [Fact]
        public void ExtendedVolume_CountsExtentsOnTwoDisksThatStartAtTheSameOffset()
        {
            DllImportClass.VOLUME_DISK_EXTENTS extents = new DllImportClass.VOLUME_DISK_EXTENTS { NumberOfDiskExtents = 2 };
            // Both extents start at 1 MiB, one on disk 0 and one on disk 1; their lengths of 1 GiB
            // and 2 GiB must sum to 3 GiB even though the offsets are equal.
            extents.Extents0 = new DllImportClass.DISK_EXTENT { DiskNumber = 0, StartingOffset = 1048576, ExtentLength = 1L << 30 };
            extents.Extents1 = new DllImportClass.DISK_EXTENT { DiskNumber = 1, StartingOffset = 1048576, ExtentLength = 2L << 30 };
            ExtendedVolume volume = new ExtendedVolume(extents);
            // m_totalVolumeSize is not public, so it is read by reflection.
            Assert.Equal(3UL << 30, (ulong)typeof(ExtendedVolume).GetField("m_totalVolumeSize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(volume));
        }
    }
}
