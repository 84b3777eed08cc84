// Stand-in for the engine's resolver of the noise figure settings that depend on each other (the
// RF, IF and LO frequencies of a frequency-converting DUT): marked pending, they are worked out
// again at the next measurement.
namespace Agilent.SA.Measurements.NoiseFigure {
    public class NFDependencyResolver {
        /// <summary>True from MarkAllPending until the next measurement resolves them.</summary>
        public bool AllPending { get; private set; }

        public void MarkAllPending() {
            AllPending = true;
        }

        public void Resolved() {
            AllPending = false;
        }
    }
}
