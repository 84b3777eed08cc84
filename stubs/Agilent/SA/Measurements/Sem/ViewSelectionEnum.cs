// Stand-in for the host's SEM view selection: which results the offset table shows.
namespace Agilent.SA.Measurements.Sem {
    public enum ViewSelectionEnum {
        Power,
        Ratio,
        Intergration,
        AbsPwrFreq = Power,
        RelPwrFreq = Ratio,
        IntegratedPowerResults = Intergration,
    }
}
