// Stand-in for the host's power step name of the acquisition length in the measurement's dictionary.
namespace Agilent.SA.Measurements.PowerStep {
    public static class NameStringDataAcq {
        public const string AcqPoints = "AcqPoints";
    }
}
