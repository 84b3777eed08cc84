// Stand-in for the host's LTE user mapping of one component carrier: which users the description holds, by link direction.
namespace Agilent.SA.Measurements.LteAdvCommon {
    public class LteCevmUserMapping {
        public int DownlinkUsers { get; set; } = 1;
        public int UplinkUsers { get; set; } = 1;
    }
}
