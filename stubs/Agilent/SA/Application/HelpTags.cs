// Stand-in for the host's help-context numbers of the peak table keys (HelpTags).
namespace Agilent.SA.Application {
    public enum HelpTags {
        POWER_PEAK_TABLE = 5200,
        POWER_PEAK_SORT = 5201,
        POWER_PEAK_READOUT = 5202,
        POWER_PEAK_READOUT_ALLPKS = 5203,
        POWER_PEAK_READOUT_ABOVE = 5204,
        POWER_PEAK_READOUT_BELOW = 5205
    }
}
