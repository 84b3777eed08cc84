// Stand-in for the host's YCoordType enum: what the y axis coordinates are.
namespace Agilent.SA.Graph.DrawEngine {
    public enum YCoordType {
        Absolute,
        Linear,
        CoordUnits,
        Default,
        Float,
        Generic,
        LINEAR,
        LOG,
        Lin,
        LinearLeft,
        Normal,
        Proportional,
        Volt,
        YCoordType_Linear,
        Dbm,
        Grids,
        LinearAxis,
        STANDARD,
        dBm,
        linear,
        BLeft,
        yLinear,
        syYCoordLog,
        Lin1,
    }
}
