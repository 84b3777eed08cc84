// Stand-in for the host's enum extension methods: an enum member's shown name, as EnumUtils gives it.
using System;

namespace Agilent.SA.Utils {
    public static class EnumExtensions {
        public static string GetGuiName(this Enum value) {
            return EnumUtils.GetGuiName(value);
        }
    }
}
