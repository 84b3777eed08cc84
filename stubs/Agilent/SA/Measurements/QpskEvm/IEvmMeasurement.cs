// Stand-in for the host's EVM measurement interface: what the EVM result controls and views read from a measurement.
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.QpskEvm {
    public interface IEvmMeasurement : IMeasurement {
    }
}
