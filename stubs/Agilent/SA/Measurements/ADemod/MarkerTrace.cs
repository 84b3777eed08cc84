// Stand-in for the engine's analog demod marker trace enum: the traces a marker can sit on, in the order of
// the marker trace menu (RF spectrum; the demod waveform's current, average, max hold and min hold traces;
// the AF spectrum; the RF envelope and the raw demod waveform of the attack view).
namespace Agilent.SA.Measurements.ADemod {
    public enum MarkerTrace {
        RF,
        AmAlog,
        PmAlog,
        RX_IRange,
        RX_QRange,
        ShortVideo,
        REF,
        AF,
        Avg = RF,
        Trace1 = RF,
        Trace2 = AmAlog,
        Trace3 = PmAlog,
        Trace4 = RX_IRange,
        Trace5 = RX_QRange,
        Trace6 = ShortVideo,
        Trace7 = REF,
        Trace8 = AF,
    }
}
