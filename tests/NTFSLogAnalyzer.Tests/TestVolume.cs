using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace NTFSLogAnalyzer.Tests
{
    /// <summary>
    /// Makes a real NTFS volume image with mkntfs, then writes into it the FILE records of its
    /// folders and files and RCRD pages of $LogFile that log what the tests expect to find:
    /// folder Docs in the root; report.txt created in Docs, notes.txt in the root and temp.dat in
    /// Docs; notes.txt renamed to todo.txt; temp.dat deleted; a logged delete of keep.txt,
    /// whose FILE record still holds that name and creation time; O'Brien.txt created in the root.
    /// </summary>
    public class TestVolume
    {
        public const uint DOCS = 64, REPORT = 65, NOTES = 66, TEMP = 67, KEEP = 68, OBRIEN = 69, ROOT = 5;
        public const uint READONLY_ARCHIVE = 0x21, ARCHIVE = 0x20;

        public readonly string ImagePath;
        /// <summary>Creation time (FILETIME) of the root folder: the format time</summary>
        public readonly long RootCreated;
        private readonly long m_mftOffset;
        /// <summary>Byte offset of $LogFile's data</summary>
        public readonly long LogStart;
        private readonly List<byte[]> m_records = new List<byte[]>();
        private ulong m_lsn = 0x1000;

        public TestVolume(string p_dir)
        {
            Directory.CreateDirectory(p_dir);
            ImagePath = Path.Combine(p_dir, "ntfs.img");
            using (FileStream fs = new FileStream(ImagePath, FileMode.Create))
                fs.SetLength(2L * 1024 * 1024 * 1024);
            Process mkntfs = Process.Start(new ProcessStartInfo("/sbin/mkntfs", "-F -Q -c 4096 -s 512 \"" + ImagePath + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            mkntfs.StandardOutput.ReadToEnd();
            mkntfs.WaitForExit();
            if (mkntfs.ExitCode != 0)
                throw new InvalidOperationException("mkntfs failed: " + mkntfs.StandardError.ReadToEnd());

            byte[] boot = Read(0, 512);
            m_mftOffset = BitConverter.ToInt64(boot, 0x30) * BitConverter.ToUInt16(boot, 0x0B) * boot[0x0D];
            byte[] root = Read(m_mftOffset + ROOT * 1024, 1024);
            RootCreated = BitConverter.ToInt64(root, BitConverter.ToUInt16(root, 20) + BitConverter.ToInt32(root, BitConverter.ToUInt16(root, 20) + 4) + 24 + 8);
            // $LogFile's data run: length then LCN, as mkntfs writes it (0x32 header).
            byte[] logFile = Read(m_mftOffset + 2 * 1024, 1024);
            int attr = BitConverter.ToUInt16(logFile, 20);
            while (BitConverter.ToUInt32(logFile, attr) != 0x80)
                attr += BitConverter.ToInt32(logFile, attr + 4);
            int run = attr + BitConverter.ToUInt16(logFile, attr + 32);
            int lenSize = logFile[run] & 0xF, offSize = logFile[run] >> 4;
            byte[] lcn = new byte[8];
            Array.Copy(logFile, run + 1 + lenSize, lcn, 0, offSize);
            LogStart = BitConverter.ToInt64(lcn, 0) * 4096;
        }

        /// <summary>FILETIME of the n-th minute after the format time</summary>
        public long Minute(int n) { return RootCreated + n * 600000000L; }

        public DateTime Time(int n) { return DateTime.FromFileTime(Minute(n)); }

        /// <summary>Writes the scenario of the class comment and returns this volume</summary>
        public TestVolume WriteScenario()
        {
            WriteFileRecord(DOCS, FileRecord(DOCS, ROOT, "Docs", Minute(1), 0x10000000, 0, true));
            WriteFileRecord(KEEP, FileRecord(KEEP, DOCS, "keep.txt", Minute(5), ARCHIVE, ARCHIVE, false));
            Transaction(Op(2, FileRecord(DOCS, ROOT, "Docs", Minute(1), 0x10000000, 0, true)));
            Transaction(Op(2, FileRecord(REPORT, DOCS, "report.txt", Minute(2), ARCHIVE, READONLY_ARCHIVE, false)));
            Transaction(Op(2, FileRecord(NOTES, ROOT, "notes.txt", Minute(3), ARCHIVE, ARCHIVE, false)));
            Transaction(Op(2, FileRecord(TEMP, DOCS, "temp.dat", Minute(4), ARCHIVE, ARCHIVE, false)));
            Transaction(Op(15, IndexEntry(NOTES, ROOT, "notes.txt", Minute(3))), Op(14, IndexEntry(NOTES, ROOT, "todo.txt", Minute(3))));
            Transaction(Op(15, IndexEntry(TEMP, DOCS, "temp.dat", Minute(4))), Op(3, new byte[0]));
            Transaction(Op(15, IndexEntry(KEEP, DOCS, "keep.txt", Minute(5))), Op(3, new byte[0]));
            Transaction(Op(2, FileRecord(OBRIEN, ROOT, "O'Brien.txt", Minute(6), ARCHIVE, ARCHIVE, false)));
            return this;
        }

        /// <summary>
        /// Adds a transaction: its first record has previous LSN 0, the others chain to it
        /// </summary>
        public void Transaction(params byte[][] p_ops)
        {
            ulong prev = 0;
            foreach (byte[] op in p_ops)
            {
                byte[] rec = new byte[48 + op.Length];
                m_lsn += 0x10;
                BitConverter.GetBytes(m_lsn).CopyTo(rec, 0);
                BitConverter.GetBytes(prev).CopyTo(rec, 8);
                BitConverter.GetBytes(op.Length).CopyTo(rec, 24);
                BitConverter.GetBytes(1).CopyTo(rec, 32);        // record type
                BitConverter.GetBytes(0x18).CopyTo(rec, 36);     // transaction id
                op.CopyTo(rec, 48);
                prev = m_lsn;
                m_records.Add(rec);
            }
        }

        /// <summary>
        /// Writes the records added so far into log pages from page 2 on, one record a 512-byte
        /// sector so that no field meets a sector's last two bytes; the pages' last LSNs rise in
        /// the order given by p_physicalOrder (page i is written at position p_physicalOrder[i])
        /// </summary>
        public void WriteLog(int p_recordsPerPage = 8, int[] p_physicalOrder = null)
        {
            int pages = (m_records.Count + p_recordsPerPage - 1) / p_recordsPerPage;
            for (int page = 0; page < pages; page++)
            {
                byte[] buf = new byte[4096];
                Encoding.ASCII.GetBytes("RCRD").CopyTo(buf, 0);
                for (int slot = 0; slot < p_recordsPerPage && page * p_recordsPerPage + slot < m_records.Count; slot++)
                    m_records[page * p_recordsPerPage + slot].CopyTo(buf, slot == 0 ? 64 : slot * 512);
                BitConverter.GetBytes((ulong)(0x100000 + page)).CopyTo(buf, 8);
                int position = null == p_physicalOrder ? page : p_physicalOrder[page];
                Write(LogStart + (2 + position) * 4096, buf);
            }
        }

        /// <summary>
        /// Client data of a record: the 40-byte operation header (redo offset 40) and the redo data
        /// </summary>
        public static byte[] Op(short p_redoOp, byte[] p_redo)
        {
            byte[] op = new byte[40 + ((p_redo.Length + 7) & ~7)];
            BitConverter.GetBytes(p_redoOp).CopyTo(op, 0);
            BitConverter.GetBytes((ushort)40).CopyTo(op, 4);
            BitConverter.GetBytes((ushort)p_redo.Length).CopyTo(op, 6);
            p_redo.CopyTo(op, 40);
            return op;
        }

        /// <summary>Value of a $FILE_NAME attribute (Win32 and DOS name)</summary>
        public static byte[] FileName(uint p_parent, string p_name, long p_created, uint p_flags)
        {
            byte[] fn = new byte[66 + 2 * p_name.Length];
            BitConverter.GetBytes((ulong)p_parent | (1UL << 48)).CopyTo(fn, 0);
            for (int i = 0; i < 4; i++)
                BitConverter.GetBytes(p_created).CopyTo(fn, 8 + 8 * i);
            BitConverter.GetBytes(p_flags).CopyTo(fn, 56);
            fn[64] = (byte)p_name.Length;
            fn[65] = 3;
            Encoding.Unicode.GetBytes(p_name).CopyTo(fn, 66);
            return fn;
        }

        /// <summary>An index entry for the name, as opcodes 14 and 15 log it</summary>
        public static byte[] IndexEntry(uint p_record, uint p_parent, string p_name, long p_created)
        {
            byte[] fn = FileName(p_parent, p_name, p_created, ARCHIVE);
            byte[] entry = new byte[(16 + fn.Length + 7) & ~7];
            BitConverter.GetBytes((ulong)p_record | (1UL << 48)).CopyTo(entry, 0);
            BitConverter.GetBytes((ushort)entry.Length).CopyTo(entry, 8);
            BitConverter.GetBytes((ushort)fn.Length).CopyTo(entry, 10);
            fn.CopyTo(entry, 16);
            return entry;
        }

        /// <summary>
        /// The used part of a FILE record: header, $STANDARD_INFORMATION, $FILE_NAME, end marker
        /// </summary>
        public static byte[] FileRecord(uint p_record, uint p_parent, string p_name, long p_created, uint p_fnFlags, uint p_attributes, bool p_isDir)
        {
            byte[] fn = FileName(p_parent, p_name, p_created, p_fnFlags);
            int fnLen = (24 + fn.Length + 7) & ~7;
            byte[] rec = new byte[56 + 72 + fnLen + 8];
            Encoding.ASCII.GetBytes("FILE").CopyTo(rec, 0);
            BitConverter.GetBytes((ushort)48).CopyTo(rec, 4);
            BitConverter.GetBytes((ushort)3).CopyTo(rec, 6);
            BitConverter.GetBytes((ushort)1).CopyTo(rec, 16);
            BitConverter.GetBytes((ushort)1).CopyTo(rec, 18);
            BitConverter.GetBytes((ushort)56).CopyTo(rec, 20);
            BitConverter.GetBytes((ushort)(p_isDir ? 3 : 1)).CopyTo(rec, 22);
            BitConverter.GetBytes(rec.Length).CopyTo(rec, 24);
            BitConverter.GetBytes(1024).CopyTo(rec, 28);
            BitConverter.GetBytes(p_record).CopyTo(rec, 44);
            // $STANDARD_INFORMATION, resident, value at 24
            BitConverter.GetBytes(0x10).CopyTo(rec, 56);
            BitConverter.GetBytes(72).CopyTo(rec, 60);
            BitConverter.GetBytes(48).CopyTo(rec, 56 + 16);
            BitConverter.GetBytes((ushort)24).CopyTo(rec, 56 + 20);
            for (int i = 0; i < 4; i++)
                BitConverter.GetBytes(p_created).CopyTo(rec, 56 + 24 + 8 * i);
            BitConverter.GetBytes(p_attributes).CopyTo(rec, 56 + 24 + 32);
            // $FILE_NAME, resident, value at 24
            BitConverter.GetBytes(0x30).CopyTo(rec, 128);
            BitConverter.GetBytes(fnLen).CopyTo(rec, 132);
            BitConverter.GetBytes(fn.Length).CopyTo(rec, 128 + 16);
            BitConverter.GetBytes((ushort)24).CopyTo(rec, 128 + 20);
            fn.CopyTo(rec, 128 + 24);
            BitConverter.GetBytes(0xFFFFFFFF).CopyTo(rec, 128 + fnLen);
            return rec;
        }

        public void WriteFileRecord(uint p_record, byte[] p_used)
        {
            byte[] rec = new byte[1024];
            p_used.CopyTo(rec, 0);
            Write(m_mftOffset + p_record * 1024L, rec);
        }

        private byte[] Read(long p_offset, int p_count)
        {
            byte[] buf = new byte[p_count];
            using (FileStream fs = File.OpenRead(ImagePath))
            {
                fs.Position = p_offset;
                fs.Read(buf, 0, p_count);
            }
            return buf;
        }

        private void Write(long p_offset, byte[] p_data)
        {
            using (FileStream fs = File.OpenWrite(ImagePath))
            {
                fs.Position = p_offset;
                fs.Write(p_data, 0, p_data.Length);
            }
        }
    }
}
