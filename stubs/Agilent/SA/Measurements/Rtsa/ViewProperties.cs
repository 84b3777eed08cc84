// Stand-in for the host's RTSA view properties: the view type numbers of the RTSA windows.
namespace Agilent.SA.Measurements.Rtsa {
    public static class ViewProperties {
        public enum ViewType {
            Pvt = (int)Agilent.SA.Types.GpsaViewType.Pvt
        }
    }
}
