// Stand-in for the host WLAN demodulation engine's MarkerTrace enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum MarkerTrace {
        Constellation,
        EVM,
        ErrVsSymbolAvg,
        ErrVsSymbolDouble,
        ErrVsSymbolSingle,
        ErrVsSymbolTotal,
        ErrorVsSubCarr,
        ErrorVsSymbol,
        FreqError,
        GainImb,
        IqGainImbalanceVsCarrier,
        IqQuadSkewVsCarrier,
        MagnitudeError,
        PhaseError,
        PolarTrace,
        PreambleErrorVsCarrier,
        PreambleFreqError,
        QuadSkew,
        ToneErrSubCarr,
        UnUsedToneError, Trace1, Trace2, Trace3, Trace4, }
}
