// Stand-in for the host's trace draw mode: how a graph reduces a trace's points to pixels.
namespace Agilent.SA.Graph {
    public enum TraceDrawMode {
        Normal,
        Average,
        Peak,
        WriteMode,
        VectorTraceDrawMode_DrawLinesandPoints,
        SpectrumTraceDrawMode_PointSpectrum,
        Variance = 900,
        Clear,
        PointMode,
        LineMode,
        IndividualPoints,
        DrawTrace,
        DrawPoints,
        Line,
        average,
        Ghost,
        OverWrite,
        Update,
        VIEW,
        BLANK,
        Accumulate,
        ClearWrite,
        TriangleListAxisAligned,
        WriteAndHold,
    }
}
