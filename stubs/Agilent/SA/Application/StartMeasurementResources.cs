// Stand-in for the host's measurement start resources: the help topics of its internal menus (kept only).
namespace Agilent.SA.Application {
    public static class StartMeasurementResources {
        public enum InternalHelpID {
            AmptdCorr = 33090,
        }
    }
}
