// Stand-in for the host's WimaxOfdmaPredefBW05: the predefined WiMAX OFDMA channel bandwidths.
namespace Agilent.SA.Measurements {
    public enum WimaxOfdmaPredefBW05 {
        PredefBW05_1_25, PredefBW05_3_5, PredefBW05_5, PredefBW05_7, PredefBW05_8_75, PredefBW05_10, PredefBW05_14, PredefBW05_15, PredefBW05_17_5, PredefBW05_20, PredefBW05_28,
        Y05_1_25MHz = PredefBW05_1_25,
        Y05_3_5MHz = PredefBW05_3_5,
        Y05_5MHz = PredefBW05_5,
        Y05_7MHz = PredefBW05_7,
        Y05_8_75MHz = PredefBW05_8_75,
        Y05_10MHz = PredefBW05_10,
        Y05_14MHz = PredefBW05_14,
        Y05_15MHz = PredefBW05_15,
        Y05_17_5MHz = PredefBW05_17_5,
        Y05_20MHz = PredefBW05_20,
        Y05_28MHz = PredefBW05_28,
    }
}
