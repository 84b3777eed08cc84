// Stand-in for the host WiMAX OFDMA measurement's ViewType: the views its DispViewType parameter selects (the View/Display
// keys' order); the other names the menus and the container read are aliases of these.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum ViewType {
        IQMeasOverTimePolarConstDB,
        ZoneDataBurstInfoDB,
        SymbolErrorQuadDB,
        SymbolPowerQuadDB,
        PeakAverage,
        SpectralFlatness,
        SpectrumTx,
        Polar = IQMeasOverTimePolarConstDB,
        PolarView = IQMeasOverTimePolarConstDB,
        ModAccuracyPolarView = IQMeasOverTimePolarConstDB,
        ZoneMap = ZoneDataBurstInfoDB,
        ZoneBurstMap = ZoneDataBurstInfoDB,
        ModAccuracyZoneMapView = ZoneDataBurstInfoDB,
        SymbolError = SymbolErrorQuadDB,
        SymbolErrorQuad = SymbolErrorQuadDB,
        ModAccuracySymbolErrorView = SymbolErrorQuadDB,
        SymbolPower = SymbolPowerQuadDB,
        SymbolPowerQuad = SymbolPowerQuadDB,
        ModAccuracySymbolPowerView = SymbolPowerQuadDB,
        Peak2AvgView = PeakAverage,
        ModAccuracyPeakAverageView = PeakAverage,
        SpecFlatness = SpectralFlatness,
        ModAccuracySpectralFlatnessView = SpectralFlatness,
        Spectrum = SpectrumTx,
        SpectrumView = SpectrumTx,
        ModAccuracySpectrumView = SpectrumTx,
    }
}
