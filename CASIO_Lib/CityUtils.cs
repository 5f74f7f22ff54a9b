namespace CASIO_Lib
{
    /// <summary>Helpers for city numbers.</summary>
    public static class CityUtils
    {
        /// <summary>Whether the city numbered aCityNo is a real place or stands for a time zone.</summary>
        public static CityConstants.CityType GetCityType(uint aCityNo)
        {
            City city = CityData.Instance.GetCity(aCityNo);
            return city == null ? CityConstants.CityType.Virtual : city.CityType;
        }
    }
}
