// Stand-in for the host's SEM view selection: which results the offset table shows.
namespace Agilent.SA.Measurements.Sem {
    public enum ViewSelectionEnum {
        Power,
        Ratio,
        Intergration,
        CarrierTable,
        GateOnly,
        GateSpectrum,
        AbsPwrFreq = Power,
        RelPwrFreq = Ratio,
        IntegratedPowerResults = Intergration,
        CarrierInfo = CarrierTable,
        LimitLineAndFailedBars = Power,
        Limitline = Ratio,
        SpectrumOnly = Intergration,
        Spectrum = Power,
        Carrier_All = CarrierTable,
        Carrier = CarrierTable,
    }
}
