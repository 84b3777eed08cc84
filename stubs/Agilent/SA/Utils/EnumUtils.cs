// Stand-in for the host's enum text helper: the words shown for an enum member, taken from its name ("FreeRun" reads "Free Run", "External1" reads "External 1").
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Agilent.SA.Utils {
    public static class EnumUtils {
        private static readonly Regex WordBreak = new Regex("(?<=[a-z])(?=[A-Z0-9])|(?<=[A-Z])(?=[A-Z][a-z])|(?<=[0-9])(?=[A-Za-z])");

        /// <summary>The member's name split into words; null reads as "".</summary>
        public static string GetGuiName(Enum value, CultureInfo culture = null) {
            if (value == null)
                return string.Empty;
            return WordBreak.Replace(Name(value).Replace('_', ' '), " ");
        }

        // The first member declared with the value (an alias written after it gives no other words).
        private static string Name(Enum value) {
            foreach (System.Reflection.FieldInfo field in value.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                if (Equals(field.GetValue(null), value))
                    return field.Name;
            return value.ToString();
        }

        public static string GetGuiName(object value, CultureInfo culture) {
            return GetGuiName(value as Enum, culture);
        }

        public static string GetGuiName(object value, string context) {
            return GetGuiName(value as Enum);
        }

        /// <summary>The short name: as the name here.</summary>
        public static string GetGuiShortName(Enum value, CultureInfo culture = null) {
            return GetGuiName(value, culture);
        }

        /// <summary>The abbreviation: the short name here.</summary>
        public static string GetGuiAbbreviation(this Enum value) {
            return GetGuiShortName(value);
        }

        public static string GetGuiShortName(object value, CultureInfo culture) {
            return GetGuiName(value as Enum, culture);
        }

        public static string GetSoftkeyLabel(Enum value) {
            return GetGuiName(value);
        }

        public static string GetSoftkeyReadback(Enum value) {
            return GetGuiName(value);
        }

        /// <summary>The member's SCPI name: its name in capitals, without underscores.</summary>
        public static string GetScpiName(Enum value) {
            return value == null ? string.Empty : value.ToString().Replace("_", "").ToUpperInvariant();
        }
    }
}
