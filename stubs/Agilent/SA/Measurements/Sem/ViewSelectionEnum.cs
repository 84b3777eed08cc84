// Stand-in for the host's SEM view selection: which results the offset table shows.
namespace Agilent.SA.Measurements.Sem {
    public enum ViewSelectionEnum {
        Power,
        Ratio,
        Intergration,
        CarrierTable,
        AbsPwrFreq = Power,
        RelPwrFreq = Ratio,
        IntegratedPowerResults = Intergration,
        CarrierInfo = CarrierTable,
        LimitLineAndFailedBars = Power,
        Limitline = Ratio,
        SpectrumOnly = Intergration,
    }
}
