// Stand-in for the host's enumEmiDataFileType enum: the kinds of EMI data file to import or export.
namespace Agilent.SA.Measurements {
    public enum enumEmiDataFileType {
        AmptdCorr,
        Trace,
        Limit,
        MeasResult,
        EmiSetupZip,
        MapAmptdCorr,
    }
}
