// Stand-in for the host's XCoordType enum: what the x axis coordinates are.
namespace Agilent.SA.Graph.DrawEngine {
    public enum XCoordType {
        Frequency,
        ID,
        Linear,
        CoordAbsolute,
        LINEAR,
        Lin,
        Normal,
        RealData,
        UInt2,
        User,
        XCoordType_Linear,
        LinearAxis,
        MinMax,
        OneZero,
        Rectangular,
        STANDARD,
        Log,
        linear,
        BLeft,
        xLinear,
        syXCoordLinear,
        Log1,
    }
}
