namespace CASIO_Lib
{
    /// <summary>A watch: the one connected now, or one registered before.</summary>
    public interface IWatch
    {
        string Identifier { get; }

        string ModelName { get; }

        WatchConstants.WatchModel WatchModel { get; }
    }
}
