// Stand-in for the host framework's Agilent.SA.Application.IMeasurement (not part of this product's source).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public interface IMeasurement {
        IDataDictionary DataDictionary { get; }
    }
}
