using System;
using System.IO;

namespace NTFSLogAnalyzer.Tests
{
    /// <summary>
    /// The volumes the tests share, made once: E is the NTFS test volume, F a volume whose boot
    /// sector names another file system. NTFS_VOLUMES points the kernel32 stand-in at them.
    /// </summary>
    public static class Volumes
    {
        public static readonly string Dir = Environment.GetEnvironmentVariable("NTFS_TEST_DIR") ?? Path.Combine(Path.GetTempPath(), "ntfslog-tests-" + Guid.NewGuid().ToString("N"));
        private static TestVolume m_scenario;

        public static TestVolume Scenario
        {
            get
            {
                if (null == m_scenario)
                {
                    m_scenario = new TestVolume(Dir).WriteScenario();
                    // Two pages, written in the opposite order of their LSNs.
                    m_scenario.WriteLog(8, new int[] { 1, 0 });
                    string other = Path.Combine(Dir, "fat.img");
                    byte[] boot = new byte[1024 * 1024];
                    System.Text.Encoding.ASCII.GetBytes("MSDOS5.0").CopyTo(boot, 3);
                    File.WriteAllBytes(other, boot);
                    Environment.SetEnvironmentVariable("NTFS_VOLUMES", "E=" + m_scenario.ImagePath + ";F=" + other);
                }
                return m_scenario;
            }
        }

        /// <summary>Runs p_body with NTFS_VOLUMES set to p_volumes, then sets it back</summary>
        public static void With(string p_volumes, Action p_body)
        {
            string volumes = Environment.GetEnvironmentVariable("NTFS_VOLUMES");
            Environment.SetEnvironmentVariable("NTFS_VOLUMES", p_volumes);
            try
            {
                p_body();
            }
            finally
            {
                Environment.SetEnvironmentVariable("NTFS_VOLUMES", volumes);
            }
        }
    }
}
