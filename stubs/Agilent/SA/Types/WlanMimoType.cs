// Stand-in for the host's WlanMimoType: the WLAN MIMO configurations (streams by channels, 80+80 segments).
namespace Agilent.SA.Types {
    public enum WlanMimoType {
        Siso, Mimo2x1, Mimo2x2, Mimo3x3, Mimo4x4, Mimo6x6, Mimo8x8, Mimo_1x1_2seg, Mimo_2x2, Mimo_3x3, Mimo_4x4, Mimo_6x6, Mimo_8x8, MIMO2x2, MIMO2x280, MIMO4x4, TwoXOne, TwoXTwo, FourXFour, Six, Eight, Segmented8080_2, Segmented8080_4, HighThroughputSegmented8080_1Stream, DualChannelLegacy, WLAN_MIMOTYPE_1X1, WLAN_MIMOTYPE_2X2, WLAN_MIMOTYPE_3X3, WLAN_MIMOTYPE_4X4, WLAN_MIMOTYPE_6X6, WLAN_MIMOTYPE_8X8, WlanMimoType160, CDD, Combo, DirectMap, Dl, MRC, Split,
    }
}
