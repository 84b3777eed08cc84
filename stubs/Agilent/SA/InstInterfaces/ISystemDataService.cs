// Stand-in for the host's ISystemDataService: the instrument-wide settings (input port, theme, remote analyzer entry, platform), looked up by name.
namespace Agilent.SA.InstInterfaces {
    public interface ISystemDataService {
        object this[string name] { get; }
        // The instrument-wide data (input port, themes, platform database ...).
        IDataDictionary DataDictionary { get; }
    }
}
