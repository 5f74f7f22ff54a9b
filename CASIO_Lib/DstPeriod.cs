using System;

namespace CASIO_Lib
{
    /// <summary>The summer time of a city in the current year (local dates).</summary>
    public class DstPeriod
    {
        public CityConstants.DstPeriodType Type { get; }

        public DateTime Begin { get; }

        public DateTime End { get; }

        public DstPeriod(CityConstants.DstPeriodType aType, DateTime aBegin, DateTime aEnd)
        {
            Type = aType;
            Begin = aBegin;
            End = aEnd;
        }
    }
}
