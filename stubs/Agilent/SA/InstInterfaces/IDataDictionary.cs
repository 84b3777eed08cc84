// Stand-in for the host's IDataDictionary: the measurement's named parameters and data, looked up by name.
namespace Agilent.SA.InstInterfaces {
    public interface IDataDictionary {
        object this[string name] { get; set; }
        bool Contains(string name);
        T SafeGet<T>(string name);
        T SafeGetIfExists<T>(string name);
        T SafeGetValue<T>(string name);
    }
}
