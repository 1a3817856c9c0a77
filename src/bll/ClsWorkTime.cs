/*
 * Keeps a list of work-time segments ordered by start, clips them to a start/end window and sums
 * their length in whole seconds. AddWorkTimePart places each segment where GetInsertIndex says, so
 * the order holds only while segments enter that way. AddStartAndEndTime relies on that order when
 * it trims, and CalcWorkTime totals whatever remains. Reset empties the list for reuse.
 */
namespace ralmevik.mes.bll
{
    using System;
    using System.Collections.Generic;

    public class ClsWorkTime
    {
        /// <summary>
        /// Sorted by PartStart; segments are trimmed in place, so clipping changes the stored parts
        /// for every later call.
        /// </summary>
        private List<clsWorkPart> _WorkPartList = new List<clsWorkPart>();

        /// <summary>
        /// Clips the stored segments to DtStart..DtEnd, start side first; with no segments it does
        /// nothing. Example: 08:00-12:00 and 13:00-17:00 clipped to 09:00-16:00 become 09:00-12:00
        /// and 13:00-16:00.
        /// </summary>
        public void AddStartAndEndTime(DateTime DtStart, DateTime DtEnd)
        {
            if (this._WorkPartList.Count != 0)
            {
                this.AddStartTime(DtStart);
                this.AddEndTime(DtEnd);
            }
        }

        private void AddStartTime(DateTime DtStart)
        {
            System.TimeSpan startOffset;
            // Trimming runs only when the first segment starts before DtStart; otherwise nothing
            // is removed or moved.
            if ((this._WorkPartList[0].PartStart - DtStart).TotalSeconds < 0f)
            {
                for (int i = 0; i < this._WorkPartList.Count; i++)
                {
                    if ((DtStart - this._WorkPartList[i].PartEnd).TotalSeconds >= 0f)
                    {
                        // Every segment ending at or before DtStart is dropped, not only leading
                        // ones; stepping i back keeps the segment that shifted into slot i from
                        // being skipped.
                        this._WorkPartList.RemoveAt(i);
                        i--;
                    }
                }
                if (this._WorkPartList.Count == 0)
                {
                    return;
                }
                startOffset = DtStart - this._WorkPartList[0].PartStart;
                if (startOffset.TotalSeconds > 0.0)
                {
                    this._WorkPartList[0].PartStart = DtStart;
                }
            }
        }

        private void AddEndTime(DateTime DtEnd)
        {
            for (int i = 0; i < this._WorkPartList.Count; i++)
            {
                if ((DtEnd - this._WorkPartList[i].PartStart).TotalSeconds < 0.0)
                {
                    // Because the list is sorted by start, every segment from the first one
                    // starting after DtEnd onward lies past the window.
                    this._WorkPartList.RemoveRange(i, this._WorkPartList.Count - i);
                    break;
                }
            }
            if (this._WorkPartList.Count == 0)
            {
                return;
            }
            int last = this._WorkPartList.Count - 1;
            if ((DtEnd - this._WorkPartList[last].PartEnd).TotalSeconds < 0.0)
            {
                this._WorkPartList[last].PartEnd = DtEnd;
            }
        }

        public void AddWorkTimePart(DateTime partStart, DateTime partEnd)
        {
            clsWorkPart item = new clsWorkPart();
            item.PartStart = partStart;
            item.PartEnd = partEnd;
            this._WorkPartList.Insert(this.GetInsertIndex(partStart), item);
        }

        public int CalcWorkTime()
        {
            int totalSeconds = 0;
            if (this._WorkPartList.Count == 0)
            {
                return 0;
            }
            for (int i = 0; i < this._WorkPartList.Count; i++)
            {
                TimeSpan ts = this._WorkPartList[i].PartEnd - this._WorkPartList[i].PartStart;
                // Each segment's seconds are truncated before summing, and overlapping segments
                // are not merged; the clipped example above gives 10800 + 10800 = 21600.
                totalSeconds += (int)ts.TotalSeconds;
            }
            return totalSeconds;
        }

        public int GetInsertIndex(DateTime partStart)
        {
            int index;
            if (this._WorkPartList.Count == 0)
            {
                return 0;
            }
            // Returns the index of the first segment starting strictly after partStart, so equal
            // starts go after existing ones; with no later start it returns Count and the item is
            // appended.
            for (index = 0; index < this._WorkPartList.Count; index++)
            {
                TimeSpan ts = this._WorkPartList[index].PartStart - partStart;
                if (ts.TotalSeconds > 0.0)
                {
                    return index;
                }
            }
            return index;
        }

        public void Reset()
        {
            this._WorkPartList.Clear();
        }

        private class clsWorkPart
        {
            public DateTime PartEnd;
            public DateTime PartStart;
        }
    }
}
