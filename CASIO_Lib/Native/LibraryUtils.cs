namespace CASIO_Lib.Native
{
    /// <summary>Phone services the library uses: a notification to the user (logged; the host shows none).</summary>
    public class LibraryUtils
    {
        private static LibraryUtils sInstance;

        public static LibraryUtils Instance => sInstance ?? (sInstance = new LibraryUtils());

        private LibraryUtils()
        {
        }

        public void NotifyMessage(string aText, NotifyMessageType aType)
        {
            Log.Debug("LibraryUtils", "NotifyMessage({0}, {1})", aText, aType);
        }
    }
}
