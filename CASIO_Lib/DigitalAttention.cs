/*
 * Stores six yes/no diagnostic flags for one watch in the library's preferences file. Each
 * property is a thin wrapper around Get and Set, which build a key from the watch identifier and
 * the property name. No value is cached in the object, so two instances made with the same
 * identifier read and write the same entries. A flag that was never stored reads as false.
 */
using CASIO_Lib.Internal;

namespace CASIO_Lib
{
    /// <summary>Diagnostic flags of one watch, kept in the library's preferences.</summary>
    public class DigitalAttention
    {
        /// <summary>
        /// Keeps flags of different watches apart, because it is part of every key; it is set once
        /// in the constructor.
        /// </summary>
        private readonly string mIdentifier;

        public bool UnderBatteryLevel5Force
        {
            get { return Get(nameof(UnderBatteryLevel5Force)); }
            set { Set(nameof(UnderBatteryLevel5Force), value); }
        }

        public bool Algorithm1FlagIsA
        {
            get { return Get(nameof(Algorithm1FlagIsA)); }
            set { Set(nameof(Algorithm1FlagIsA), value); }
        }

        public bool Algorithm1JudgeDateIsOver30Days
        {
            get { return Get(nameof(Algorithm1JudgeDateIsOver30Days)); }
            set { Set(nameof(Algorithm1JudgeDateIsOver30Days), value); }
        }

        public bool Algorithm2FlagIsA
        {
            get { return Get(nameof(Algorithm2FlagIsA)); }
            set { Set(nameof(Algorithm2FlagIsA), value); }
        }

        public bool Algorithm2JudgeDateIsOver30Days
        {
            get { return Get(nameof(Algorithm2JudgeDateIsOver30Days)); }
            set { Set(nameof(Algorithm2JudgeDateIsOver30Days), value); }
        }

        public bool EnableUpdateData
        {
            get { return Get(nameof(EnableUpdateData)); }
            set { Set(nameof(EnableUpdateData), value); }
        }

        public DigitalAttention(string aIdentifier)
        {
            mIdentifier = aIdentifier;
        }

        /// <summary>Stores the flags shown now as the watch's test data; true once stored.</summary>
        public bool ReplaceTestData()
        {
            // Each line reads the stored flag (false when absent) and writes it back. Afterwards
            // all six keys exist in the file with explicit values, and the method returns true
            // without checking anything.
            UnderBatteryLevel5Force = UnderBatteryLevel5Force;
            Algorithm1FlagIsA = Algorithm1FlagIsA;
            Algorithm1JudgeDateIsOver30Days = Algorithm1JudgeDateIsOver30Days;
            Algorithm2FlagIsA = Algorithm2FlagIsA;
            Algorithm2JudgeDateIsOver30Days = Algorithm2JudgeDateIsOver30Days;
            EnableUpdateData = EnableUpdateData;
            return true;
        }

        private bool Get(string aName)
        {
            // A missing key or a value that does not parse as a bool both come back as false.
            return LibraryPreferences.GetBool(Key(aName), false);
        }

        private void Set(string aName, bool aValue)
        {
            // Each call rewrites the whole preferences file, so ReplaceTestData performs six full
            // rewrites.
            LibraryPreferences.Set(Key(aName), aValue);
        }

        private string Key(string aName)
        {
            // For example, identifier "AB" and name "EnableUpdateData" give the key
            // "DigitalAttention.AB.EnableUpdateData".
            return "DigitalAttention." + mIdentifier + "." + aName;
        }
    }
}
