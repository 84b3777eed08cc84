// Stand-in for the host's LTE measurement resources: its assembly holds the LTE label catalog
// Agilent.SA.MeasCore.VxaMeas.LteMeasurement.LteResources (stubs/MeasCore/VxaMeas/LteMeasurement/LteResources.resx).
namespace Agilent.SA.Measurements.Lte {
    public static class LteResources {
    }
}
