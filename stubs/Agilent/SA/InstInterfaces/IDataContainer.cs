// Stand-in for the host's data container: anything that holds a data dictionary (a measurement does).
namespace Agilent.SA.InstInterfaces {
    public interface IDataContainer {
        IDataDictionary DataDictionary { get; }
    }
}
