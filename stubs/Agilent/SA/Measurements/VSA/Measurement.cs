// Stand-in for the host's VSA acquisition engine behind a measurement: whether it runs (continuous
// or paused), is updating, and the average count reached. The VSA screens (namespace
// Agilent.SA.Measurements.VSA.*) name it here; the panels name Agilent.SA.UI.VSA.Common.Measurement.
namespace Agilent.SA.Measurements.VSA {
    public class Measurement {
        public bool IsRunning { get; set; } = true;
        public bool IsUpdating { get; set; }
        public int CurrentAvgNum { get; set; }
    }
}
