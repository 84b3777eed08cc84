// Stand-in for the host's WlanMimoType: the WLAN MIMO configurations (streams by channels, 80+80 segments).
namespace Agilent.SA.Types {
    public enum WlanMimoType {
        Siso, Mimo2x1, Mimo2x2, Mimo3x3, Mimo4x4, Mimo6x6, Mimo8x8, Mimo_1x1_2seg, MIMO2x2, MIMO2x280, MIMO4x4, TwoXOne, TwoXTwo, FourXFour, Six, Eight, Segmented8080_2, Segmented8080_4, HighThroughputSegmented8080_1Stream, DualChannelLegacy, WLAN_MIMOTYPE_1X1, WlanMimoType160, CDD, Combo, DirectMap, Dl, MRC, Split,
        // One configuration, named as the MIMO Type keys, the Meas Setup label and the layouts name it.
        Mimo_2x2 = Mimo2x2, Mimo_3x3 = Mimo3x3, Mimo_4x4 = Mimo4x4, Mimo_6x6 = Mimo6x6, Mimo_8x8 = Mimo8x8,
        WLAN_MIMOTYPE_2X2 = Mimo2x2, WLAN_MIMOTYPE_3X3 = Mimo3x3, WLAN_MIMOTYPE_4X4 = Mimo4x4, WLAN_MIMOTYPE_6X6 = Mimo6x6, WLAN_MIMOTYPE_8X8 = Mimo8x8,
    }
}
