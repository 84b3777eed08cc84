// The window (by position, first = 0) that a results view of the measurement has selected, and the
// vector/constellation drawing choices; each file names the same positions in its own words.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum ChannelFreqResponseWindowTypeEnum
    {
        Amplitude = 0,
        Phase = 1,
        GrpDelay = 2,
        LeftAmplitude = 0,
        RightPhase = 1,
        LeftDelay = 2,
        AmpVsSubcarr = 0,
        PhaseVsSubcarr = 1,
        GDVsSubcarr = 2,
        AmpVsSubcarrier = 0,
        PhaseVsSubcarrier = 1,
        GDVsSubcarrier = 2
    }

    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum SpectralFlatnessWindowTypeEnum
    {
        Ripple = 0,
        SymbltableContainer = 1,
        AmpVsSubcarr = 0,
        AmpVsSubcarrier = 0,
        TextBlock = 1
    }

    /// <summary>A window of the view, in its order (first = 0).</summary>
    public enum QuadWindowTypeEnum
    {
        MER = 0,
        IQDiagram = 1,
        Constellation = 2,
        EVM = 3,
        PhaseTracking = 1,
        QuadWindowTop = 0,
        MERvsSubcarr = 0,
        MERVsSubcarrier = 0,
        EyeDiagram = 4,
        MERVsTime = 5,
        BitError = 6,
        FullScreenI = 7,
        FullScreenQ = 8
    }

    /// <summary>How the polar graph draws: vector (lines), constellation (dots), or both.</summary>
    public enum VecConstlnEnum
    {
        VecConstlnEnumLineAndDot = 2,
        VecConstlnEnumLineOnly = 0,
        VecConstlnEnumDotOnly = 1,
        Vector_Trace_Line_and_Symbol = 2,
        Vector_Trace_Line = 0,
        Vector_Trace_Symbol = 1
    }
}
