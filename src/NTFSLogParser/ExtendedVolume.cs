/*
 * Summarizes the disk extents of one volume from a VOLUME_DISK_EXTENTS structure: the reported
 * count, whether the volume spans more than one extent, their combined length, and each extent's
 * start, length and end. The constructor records the count and, only when it is positive, creates
 * the collections and calls fillInfo. fillInfo walks the fixed slots Extents0 through Extents24 in
 * order, and each accepted slot is added to all four accumulators together, so the hashtable, both
 * lists and the size total stay in step. Last, the end of the final accepted extent is stored in
 * m_ntfsBootSectorBackUpOffset. The fields are internal and have no accessors.
 */
using System;
namespace NTFSLogParser
{
    public class ExtendedVolume
    {
        /// <summary>
        /// True only when more than one extent is reported; a single-extent volume stays false.
        /// </summary>
        internal bool m_isExtended;
        /// <summary>
        /// The count as reported by the structure, not the number recorded; it can exceed
        /// m_extentArrayList.Count when slots are skipped or more than 25 are reported.
        /// </summary>
        internal int m_totalExtents;
        /// <summary>
        /// Running sum of ExtentLength over the recorded extents; lengths 100 and 200 give 300.
        /// </summary>
        internal ulong m_totalVolumeSize;
        /// <summary>
        /// Keyed by the slot's extent structure with its length as value; fillInfo uses it to
        /// detect a slot already recorded.
        /// </summary>
        internal System.Collections.Hashtable m_extentInfo;
        /// <summary>
        /// Extent objects built from start and length, in the order the slots were accepted.
        /// </summary>
        internal System.Collections.ArrayList m_extentArrayList;
        /// <summary>
        /// End offsets, each start plus length, stored as decimal strings in the same order as
        /// m_extentArrayList.
        /// </summary>
        internal System.Collections.ArrayList m_endOffset;
        /// <summary>
        /// End offset of the last recorded extent, parsed back from m_endOffset; stays 0 when
        /// nothing is recorded or fillInfo fails before its last step.
        /// </summary>
        internal long m_ntfsBootSectorBackUpOffset;
        /// <summary>
        /// Resets every field, then fills them from the structure. With a count of 0 or less the
        /// collections remain null and fillInfo is not called, so readers of these fields see null
        /// lists in that case.
        /// </summary>
        public ExtendedVolume(DllImportClass.VOLUME_DISK_EXTENTS p_volumeInfo)
        {
            m_isExtended = false;
            m_totalExtents = 0;
            m_totalVolumeSize = 0;
            m_extentInfo = null;
            m_extentArrayList = null;
            m_endOffset = null;
            m_ntfsBootSectorBackUpOffset = 0;

            m_totalExtents = p_volumeInfo.NumberOfDiskExtents;
            // The volume counts as extended only when it spans two or more extents.
            if (p_volumeInfo.NumberOfDiskExtents > 1)
                m_isExtended = true;
            // The collections are created before fillInfo because it adds to them without checking
            // for null.
            if (p_volumeInfo.NumberOfDiskExtents > 0)
            {
                m_extentInfo = new System.Collections.Hashtable();
                m_endOffset = new System.Collections.ArrayList();
                m_extentArrayList = new System.Collections.ArrayList();
                fillInfo(p_volumeInfo);
            }
        }
        /// <summary>
        /// Copies each distinct extent, up to the reported count, into the collections and the size
        /// total. The slots are separate struct fields, not an array, so each is handled by its own
        /// block of the same shape, and a change to one block has to be made to all 25. Any
        /// exception is swallowed, which leaves whatever was recorded so far.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void fillInfo(DllImportClass.VOLUME_DISK_EXTENTS p_volumeInfo)
        {
            // Number of slots accepted so far; it advances only on acceptance, so a skipped
            // duplicate lets a later slot take its place.
            int NumExtent = 0;
            try
            {
                // Each slot must pass two checks. The extent itself (disk, starting offset and
                // length) must not already be a key, or Hashtable.Add would throw; extents on two
                // disks may start at the same offset. The recorded count must still be below the
                // reported count, which stops the walk at unused trailing slots.
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents0) && NumExtent < m_totalExtents)
                {
                    // The slot's structure is boxed as the key, and the following blocks test
                    // their own slots against it.
                    m_extentInfo.Add(p_volumeInfo.Extents0, p_volumeInfo.Extents0.ExtentLength);
                    // Start and length only; the disk part of the slot is kept just in the
                    // hashtable key.
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents0.StartingOffset, p_volumeInfo.Extents0.ExtentLength));
                    // End offset is start plus length, stored as text: start 1048576 and length
                    // 104857600 give "105906176".
                    m_endOffset.Add((p_volumeInfo.Extents0.StartingOffset + p_volumeInfo.Extents0.ExtentLength).ToString());
                    // Length is cast to ulong before it is added to the running total.
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents0.ExtentLength));
                    // Advances only after all four collections are updated, keeping the lists the
                    // same length.
                    NumExtent++;
                }
                // With a reported count of 2: if slot 1 repeats slot 0 it is skipped, NumExtent
                // stays 1, and slot 2 is tried next; if slot 2 differs it becomes the second
                // recorded extent.
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents1) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents1, p_volumeInfo.Extents1.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents1.StartingOffset, p_volumeInfo.Extents1.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents1.StartingOffset + p_volumeInfo.Extents1.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents1.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents2) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents2, p_volumeInfo.Extents2.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents2.StartingOffset, p_volumeInfo.Extents2.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents2.StartingOffset + p_volumeInfo.Extents2.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents2.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents3) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents3, p_volumeInfo.Extents3.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents3.StartingOffset, p_volumeInfo.Extents3.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents3.StartingOffset + p_volumeInfo.Extents3.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents3.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents4) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents4, p_volumeInfo.Extents4.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents4.StartingOffset, p_volumeInfo.Extents4.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents4.StartingOffset + p_volumeInfo.Extents4.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents4.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents5) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents5, p_volumeInfo.Extents5.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents5.StartingOffset, p_volumeInfo.Extents5.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents5.StartingOffset + p_volumeInfo.Extents5.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents5.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents6) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents6, p_volumeInfo.Extents6.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents6.StartingOffset, p_volumeInfo.Extents6.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents6.StartingOffset + p_volumeInfo.Extents6.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents6.ExtentLength));
                    NumExtent++;
                }
                // ContainsKey is evaluated before the count test, so even after NumExtent reaches
                // the count every remaining slot is still looked up; the outcome is the same
                // either way.
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents7) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents7, p_volumeInfo.Extents7.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents7.StartingOffset, p_volumeInfo.Extents7.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents7.StartingOffset + p_volumeInfo.Extents7.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents7.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents8) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents8, p_volumeInfo.Extents8.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents8.StartingOffset, p_volumeInfo.Extents8.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents8.StartingOffset + p_volumeInfo.Extents8.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents8.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents9) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents9, p_volumeInfo.Extents9.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents9.StartingOffset, p_volumeInfo.Extents9.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents9.StartingOffset + p_volumeInfo.Extents9.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents9.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents10) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents10, p_volumeInfo.Extents10.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents10.StartingOffset, p_volumeInfo.Extents10.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents10.StartingOffset + p_volumeInfo.Extents10.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents10.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents11) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents11, p_volumeInfo.Extents11.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents11.StartingOffset, p_volumeInfo.Extents11.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents11.StartingOffset + p_volumeInfo.Extents11.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents11.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents12) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents12, p_volumeInfo.Extents12.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents12.StartingOffset, p_volumeInfo.Extents12.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents12.StartingOffset + p_volumeInfo.Extents12.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents12.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents13) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents13, p_volumeInfo.Extents13.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents13.StartingOffset, p_volumeInfo.Extents13.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents13.StartingOffset + p_volumeInfo.Extents13.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents13.ExtentLength));
                    NumExtent++;
                }
                // The checks never end the walk early; each of the 25 blocks is reached unless an
                // exception is thrown.
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents14) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents14, p_volumeInfo.Extents14.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents14.StartingOffset, p_volumeInfo.Extents14.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents14.StartingOffset + p_volumeInfo.Extents14.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents14.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents15) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents15, p_volumeInfo.Extents15.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents15.StartingOffset, p_volumeInfo.Extents15.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents15.StartingOffset + p_volumeInfo.Extents15.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents15.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents16) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents16, p_volumeInfo.Extents16.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents16.StartingOffset, p_volumeInfo.Extents16.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents16.StartingOffset + p_volumeInfo.Extents16.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents16.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents17) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents17, p_volumeInfo.Extents17.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents17.StartingOffset, p_volumeInfo.Extents17.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents17.StartingOffset + p_volumeInfo.Extents17.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents17.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents18) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents18, p_volumeInfo.Extents18.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents18.StartingOffset, p_volumeInfo.Extents18.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents18.StartingOffset + p_volumeInfo.Extents18.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents18.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents19) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents19, p_volumeInfo.Extents19.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents19.StartingOffset, p_volumeInfo.Extents19.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents19.StartingOffset + p_volumeInfo.Extents19.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents19.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents20) && NumExtent < m_totalExtents)
                {
                    // If an Add throws, the catch ends fillInfo at that point: earlier extents
                    // stay recorded but m_ntfsBootSectorBackUpOffset keeps 0.
                    m_extentInfo.Add(p_volumeInfo.Extents20, p_volumeInfo.Extents20.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents20.StartingOffset, p_volumeInfo.Extents20.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents20.StartingOffset + p_volumeInfo.Extents20.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents20.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents21) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents21, p_volumeInfo.Extents21.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents21.StartingOffset, p_volumeInfo.Extents21.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents21.StartingOffset + p_volumeInfo.Extents21.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents21.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents22) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents22, p_volumeInfo.Extents22.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents22.StartingOffset, p_volumeInfo.Extents22.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents22.StartingOffset + p_volumeInfo.Extents22.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents22.ExtentLength));
                    NumExtent++;
                }
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents23) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents23, p_volumeInfo.Extents23.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents23.StartingOffset, p_volumeInfo.Extents23.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents23.StartingOffset + p_volumeInfo.Extents23.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents23.ExtentLength));
                    NumExtent++;
                }
                // Last slot; with a reported count above 25 only these 25 can be recorded, so
                // m_totalExtents stays larger than the lists.
                if (!m_extentInfo.ContainsKey(p_volumeInfo.Extents24) && NumExtent < m_totalExtents)
                {
                    m_extentInfo.Add(p_volumeInfo.Extents24, p_volumeInfo.Extents24.ExtentLength);
                    m_extentArrayList.Add(new Extent(p_volumeInfo.Extents24.StartingOffset, p_volumeInfo.Extents24.ExtentLength));
                    m_endOffset.Add((p_volumeInfo.Extents24.StartingOffset + p_volumeInfo.Extents24.ExtentLength).ToString());
                    m_totalVolumeSize = m_totalVolumeSize + ((ulong)(p_volumeInfo.Extents24.ExtentLength));
                    NumExtent++;
                }

                // Takes the end of the last recorded extent in acceptance order, not the largest
                // end: one extent at 1048576 of length 104857600 gives 105906176. The list is not
                // empty here, because when the count is positive slot 0 meets an empty table and
                // is always accepted.
                m_ntfsBootSectorBackUpOffset = Convert.ToInt64(m_endOffset[m_endOffset.Count - 1]);
            }
            catch (Exception)
            {
            }
        }
    }
}
