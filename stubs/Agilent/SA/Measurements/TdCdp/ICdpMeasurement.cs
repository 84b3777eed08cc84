// Stand-in for the host's TD-SCDMA code domain measurement interface: what the code domain result controls and views read from a measurement.
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.TdCdp {
    public interface ICdpMeasurement : IMeasurement {
        /// <summary>Held while results are read, so a result set is not changed half read.</summary>
        object SyncRoot { get; }
    }
}
