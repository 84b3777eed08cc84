// Stand-in for the noise figure engine's Layout enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum Layout {
        Geometry2,
        Graph,
        METER_VIEW,
        Meter,
        NoiseTable,
        Split,
        Table,
    }
}
