// Stand-in for the host's WimaxOfdmaPredefBW05: the predefined WiMAX OFDMA channel bandwidths.
namespace Agilent.SA.Measurements {
    public enum WimaxOfdmaPredefBW05 {
        PredefBW05_1_25, PredefBW05_3_5, PredefBW05_5, PredefBW05_7, PredefBW05_8_75, PredefBW05_10, PredefBW05_14, PredefBW05_15, PredefBW05_17_5, PredefBW05_20, PredefBW05_28,
    }
}
