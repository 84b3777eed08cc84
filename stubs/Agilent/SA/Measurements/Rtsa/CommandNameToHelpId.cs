// Stand-in for the host's RTSA help topic numbers, by SCPI command name.
namespace Agilent.SA.Measurements.Rtsa {
    public enum CommandNameToHelpId {
        DETAUTO = 52100, DETECT, FUPD, SAR, SARHBLAU, SARHBLV, SARHUAU, SARHUE, SARTCML, SARTST, SGLU,
        TRAC_DET, TRAC_DET_BLANK, TRAC_DET_CLR, TRAC_DET_DETAUTO, TRAC_DET_DETTYPE, TRAC_DET_SEL, TRAC_PRESET
    }
}
