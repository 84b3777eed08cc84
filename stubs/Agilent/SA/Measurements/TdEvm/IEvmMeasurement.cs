// Stand-in for the host's TD-SCDMA EVM measurement interface: what the EVM result controls and views read from a measurement.
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.TdEvm {
    public interface IEvmMeasurement : IMeasurement {
        /// <summary>Held while results are read, so a result set is not changed half read.</summary>
        object SyncRoot { get; }
    }
}
