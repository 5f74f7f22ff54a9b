using System;
using System.Net.Http;
using System.Threading.Tasks;
using CASIO_Lib.Internal;

namespace CASIO_Lib
{
    /// <summary>
    /// Which air data (ROM, time zones, display items) may be updated and written, per model, and
    /// the data server that publishes it: "MODEL/" lists the files it holds for a model, one
    /// "KIND.VERSION" a line, and "MODEL/KIND.VERSION" is that data. The server's address is the
    /// environment variable AIRDATA_SERVER; without it no update is offered.
    /// </summary>
    public class AirDataManager
    {
        private const string SERVER_VARIABLE = "AIRDATA_SERVER";

        private static readonly HttpClient sHttp = new HttpClient();

        private static AirDataManager sInstance;

        public static AirDataManager Instance => sInstance ?? (sInstance = new AirDataManager());

        private AirDataManager()
        {
        }

        public void SetEnabledUpdateAndWrite(AirData aAirData, WatchConstants.WatchModel aWatchModel, bool aEnabled)
        {
            LibraryPreferences.Set(Key(aAirData, aWatchModel), aEnabled);
        }

        /// <summary>A kind the server holds newer than the watch (aVersions: int32 per AirData), or null.</summary>
        internal async Task<(AirData Kind, int Version)?> FindNewer(WatchConstants.WatchModel aWatchModel, byte[] aVersions)
        {
            string list = await Get(aWatchModel + "/", c => c.ReadAsStringAsync());
            foreach (string file in (list ?? string.Empty).Split('\n'))
            {
                string[] name = file.Trim().Split('.');
                if (name.Length == 2 && Enum.TryParse(name[0], out AirData kind) && int.TryParse(name[1], out int version)
                    && version > BitConverter.ToInt32(aVersions, 4 * (int)kind) && LibraryPreferences.GetBool(Key(kind, aWatchModel), true))
                {
                    return (kind, version);
                }
            }
            return null;
        }

        /// <summary>The data of a version, or null if the server can't give it.</summary>
        internal Task<byte[]> Download(WatchConstants.WatchModel aWatchModel, AirData aAirData, int aVersion)
        {
            return Get(aWatchModel + "/" + aAirData + "." + aVersion, c => c.ReadAsByteArrayAsync());
        }

        private static async Task<T> Get<T>(string aPath, Func<HttpContent, Task<T>> aRead) where T : class
        {
            string server = Environment.GetEnvironmentVariable(SERVER_VARIABLE);
            if (string.IsNullOrEmpty(server))
            {
                return null;
            }
            try
            {
                using (var response = await sHttp.GetAsync(server.TrimEnd('/') + "/" + aPath))
                {
                    return response.IsSuccessStatusCode ? await aRead(response.Content) : null;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
            {
                return null;
            }
        }

        private static string Key(AirData aAirData, WatchConstants.WatchModel aWatchModel)
        {
            return "airdata." + aWatchModel + "." + aAirData;
        }
    }
}
