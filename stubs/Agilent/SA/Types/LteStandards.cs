// Stand-in for the host's LteStandards enum: the LTE channel bandwidths; the code names each in three spellings, which are one value each.
namespace Agilent.SA.Types {
    public enum LteStandards {
        LTE14MHz,
        LTE3MHz,
        LTE5MHz,
        LTE10MHz,
        LTE15MHz,
        LTE20MHz,
        LTE200kHz,
        E_UTRA_1_4 = LTE14MHz,
        E_UTRA_3 = LTE3MHz,
        E_UTRA_5 = LTE5MHz,
        E_UTRA_10 = LTE10MHz,
        E_UTRA_15 = LTE15MHz,
        E_UTRA_20 = LTE20MHz,
        E_UTRA_200K = LTE200kHz,
        LTEfidelityBw1_4MHz = LTE14MHz,
        LTEfidelityBw3MHz = LTE3MHz,
        LTEfidelityBw5MHz = LTE5MHz,
        LTEfidelityBw10MHz = LTE10MHz,
        LTEfidelityBw15MHz = LTE15MHz,
        LTEfidelityBw20MHz = LTE20MHz,
        LTEfidelityBw200kHz = LTE200kHz,
    }
}
