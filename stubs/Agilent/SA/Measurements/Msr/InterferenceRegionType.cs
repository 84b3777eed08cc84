// Stand-in for the engine's MSR intermodulation interference region: the gap between sub-blocks or the aggregated band.
namespace Agilent.SA.Measurements.Msr {
    public enum InterferenceRegionType {
        NonContiguous,
        Aggregated,
        Inner_Interference = NonContiguous,
    }
}
