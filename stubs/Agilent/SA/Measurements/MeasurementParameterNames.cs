// Stand-in for the host's MeasurementParameterNames: data-dictionary names shared by the measurements.
namespace Agilent.SA.Measurements {
    public static class MeasurementParameterNames {
        public const string NumOfCarriers = GsmInputParameterNames.NumOfCarriers;
    }
}
