using CASIO_Lib;

namespace EDIFICE
{
    /// <summary>
    /// GetWatch の実装を分離
    /// </summary>
    public interface IWatchProvider
    {
        /// <summary>
        /// Kept as an interface so watch lookup can be swapped per platform.
        /// </summary>
        IWatch GetWatch();
    }
}
