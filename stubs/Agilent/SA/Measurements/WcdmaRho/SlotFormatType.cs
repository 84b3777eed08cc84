// Stand-in for the host's W-CDMA rho SlotFormatType choices.
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum SlotFormatType {
        AUTODETECT,
        Auto,
        SF0,
        SF1,
        SF2,
        SF3,
        SF4,
        SF5,
        SLOTFORMAT_0,
        SLOTFORMAT_1,
        SLOTFORMAT_2,
        SLOTFORMAT_3,
        SLOTFORMAT_4,
        SLOTFORMAT_5,
    }
}
