// Stand-in for the host's type helpers as code names them by class (ExtensionMethods.SafeGet): the same typed read as HashtableExtensions; a frequency written with four digits.
using System.Collections;

namespace Agilent.SA.Types {
    public static class ExtensionMethods {
        public static T SafeGet<T>(Hashtable table, string key) {
            return HashtableExtensions.SafeGet<T>(table, key);
        }

        /// <summary>A frequency's number, four significant digits, in the unit its size takes.</summary>
        public static string ToFourDigitsString(this double hz) {
            return Agilent.SA.Measurements.NumericStringFormatter.ToFourDigitsString(hz);
        }
    }
}
