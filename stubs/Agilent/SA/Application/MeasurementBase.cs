// Stand-in for the host application's measurement base: what a panel holds a measurement as to preset it.
namespace Agilent.SA.Application {
    public abstract class MeasurementBase {
        /// <summary>Restore Meas Defaults.</summary>
        public abstract void Preset();
    }
}
