// Stand-in for the host's custom mask choice of GSM power vs time: one mask for all slots or for the first.
namespace Agilent.SA.Types {
    public enum GsmPvtCustomMaskType {
        All,
        First,
    }
}
