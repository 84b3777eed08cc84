// Stand-in for the host's common measurement math: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.MeasurementMath {
    public static class CommonMath {
    }
}
