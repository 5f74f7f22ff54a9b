using System;
using System.Collections.Generic;

namespace CASIO_Lib
{
    /// <summary>
    /// A stopwatch log sent by the watch: records, each with its start date and its laps. Bytes:
    /// [0] record count; per record: year (2 bytes, little endian), month, day, hour, minute,
    /// second, split count, then per split the lap time and the split time in milliseconds
    /// (4 bytes each, little endian).
    /// </summary>
    public class WatchDataForSplit
    {
        private const int RECORD_HEADER_LENGTH = 8;

        private const int SPLIT_LENGTH = 8;

        /// <summary>One run of the stopwatch.</summary>
        public class Record
        {
            /// <summary>One lap of a run.</summary>
            public class Split
            {
                public long LapTimeInMills { get; }

                public long SplitTimeInMills { get; }

                public Split(long aLapTimeInMills, long aSplitTimeInMills)
                {
                    LapTimeInMills = aLapTimeInMills;
                    SplitTimeInMills = aSplitTimeInMills;
                }
            }

            public DateTime StartDate { get; }

            public List<Split> SplitList { get; }

            public Record(DateTime aStartDate, List<Split> aSplitList)
            {
                StartDate = aStartDate;
                SplitList = aSplitList;
            }
        }

        /// <summary>Whether the bytes held a log with at least one record.</summary>
        public bool ValidData { get; }

        public List<Record> RecordList { get; } = new List<Record>();

        public WatchDataForSplit(List<Record> aRecordList)
        {
            RecordList = aRecordList;
            ValidData = aRecordList.Count > 0;
        }

        public WatchDataForSplit(byte[] aValue)
        {
            if (aValue == null || aValue.Length == 0)
            {
                return;
            }
            int at = 1;
            for (int r = 0; r < aValue[0]; r++)
            {
                if (at + RECORD_HEADER_LENGTH > aValue.Length)
                {
                    return;
                }
                var start = new DateTime(BitConverter.ToUInt16(aValue, at), aValue[at + 2], aValue[at + 3],
                    aValue[at + 4], aValue[at + 5], aValue[at + 6]);
                int splitCount = aValue[at + 7];
                at += RECORD_HEADER_LENGTH;
                if (at + splitCount * SPLIT_LENGTH > aValue.Length)
                {
                    return;
                }
                var splits = new List<Record.Split>();
                for (int s = 0; s < splitCount; s++)
                {
                    splits.Add(new Record.Split(BitConverter.ToUInt32(aValue, at), BitConverter.ToUInt32(aValue, at + 4)));
                    at += SPLIT_LENGTH;
                }
                RecordList.Add(new Record(start, splits));
            }
            ValidData = RecordList.Count > 0 && at == aValue.Length;
        }

        public byte[] ToBytes()
        {
            var value = new List<byte> { (byte)RecordList.Count };
            foreach (Record record in RecordList)
            {
                DateTime d = record.StartDate;
                value.AddRange(BitConverter.GetBytes((ushort)d.Year));
                value.AddRange(new byte[] { (byte)d.Month, (byte)d.Day, (byte)d.Hour, (byte)d.Minute, (byte)d.Second, (byte)record.SplitList.Count });
                foreach (Record.Split split in record.SplitList)
                {
                    value.AddRange(BitConverter.GetBytes((uint)split.LapTimeInMills));
                    value.AddRange(BitConverter.GetBytes((uint)split.SplitTimeInMills));
                }
            }
            return value.ToArray();
        }
    }
}
