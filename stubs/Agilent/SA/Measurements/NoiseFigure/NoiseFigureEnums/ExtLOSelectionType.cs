// Stand-in for the noise figure engine's ExtLOSelectionType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum ExtLOSelectionType {
        DUTLO,
        SysLO,
    }
}
