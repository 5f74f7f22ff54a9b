using System;
using CASIO_Lib;
using CASIO_UI_Kit;

namespace EDIFICE
{
    /// <summary>
    /// The current time of a city, for a clock view.
    /// </summary>
    public class RawTimeProvider : ICasioTimeProvider
    {
        private readonly City mCity;

        public RawTimeProvider(City aCity)
        {
            mCity = aCity;
        }

        public DateTime GetTime()
        {
            return (mCity ?? CityData.Instance.HTCity).CityTimeInfo.DateTime;
        }
    }
}
