// Stand-in for the host's power step slot format: automatic, or one of the uplink DPCCH slot formats 0 to 5.
namespace Agilent.SA.MAC.PowerStep {
    public enum SlotFormatEnum {
        AUTO,
        SF_0,
        SF_1,
        SF_2,
        SF_3,
        SF_4,
        SF_5,
        Auto = AUTO,
        SF0 = SF_0,
        SF1 = SF_1,
        SF2 = SF_2,
        SF3 = SF_3,
        SF4 = SF_4,
        SF5 = SF_5,
    }
}
