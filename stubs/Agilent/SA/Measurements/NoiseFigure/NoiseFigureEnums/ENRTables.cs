// Stand-in for the noise figure engine's ENRTables enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum ENRTables {
        Cal,
        CalENRTable,
        CalTable,
        Meas,
        MeasENRTable,
    }
}
