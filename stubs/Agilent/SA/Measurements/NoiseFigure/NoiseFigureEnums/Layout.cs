// Stand-in for the noise figure engine's Layout enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum Layout {
        Geometry2,
        Graph,
        METER_VIEW,
        Meter,
        NoiseTable,
        Table,
        /// <summary>The graph layout, split or combined by the overlay setting: the Graph choice of the layout menu.</summary>
        Split = Graph,
    }
}
