using System.Linq;

namespace CASIO_Lib
{
    /// <summary>Helpers for watch models.</summary>
    public static class WatchUtils
    {
        /// <summary>The model's name as one word, e.g. "QXMD1", for screen names and links.</summary>
        public static string GetShortModelName(WatchConstants.WatchModel aWatchModel)
        {
            return aWatchModel.ToString();
        }

        /// <summary>The model's name as it is written for people: an underscore in the enum name is a hyphen.</summary>
        public static string GetModelName(WatchConstants.WatchModel aWatchModel)
        {
            return aWatchModel.ToString().Replace('_', '-');
        }

        /// <summary>Whether the model keeps its link open; every model the library knows connects part time.</summary>
        public static bool IsAlwaysConnectWatchModel(WatchConstants.WatchModel aWatchModel)
        {
            return false;
        }

        /// <summary>The battery readings summed up: the latest and the mean of all, in hex like the readings.</summary>
        public static string GetBatteryLevel(uint aLatest, uint[] aHistories, WatchConstants.WatchModel aWatchModel)
        {
            uint[] all = (aHistories ?? new uint[0]).Concat(new[] { aLatest }).ToArray();
            uint mean = (uint)(all.Select(v => (ulong)v).Aggregate(0UL, (a, b) => a + b) / (ulong)all.Length);
            return GetModelName(aWatchModel) + " latest " + aLatest.ToString("x") + " mean " + mean.ToString("x");
        }
    }
}
