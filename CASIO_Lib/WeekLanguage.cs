namespace CASIO_Lib
{
    /// <summary>Language of the day of week on the watch display.</summary>
    public enum WeekLanguage
    {
        English,
        Spanish,
        French,
        German,
        Italian,
        Russian,
    }
}
