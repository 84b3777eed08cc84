// Stand-in helper of the measurement engine: puts a parameter (or parameter array) into a data dictionary under its own name.
using System.Reflection;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    internal static class DictionaryRegistration {
        public static T Add<T>(IDataDictionary data, T p) where T : class {
            data[NameOf(p)] = p;
            return p;
        }

        public static string NameOf(object p) {
            PropertyInfo name = p.GetType().GetProperty("Name", typeof(string));
            return name != null ? (string)name.GetValue(p, null) : p.GetType().Name;
        }
    }
}
