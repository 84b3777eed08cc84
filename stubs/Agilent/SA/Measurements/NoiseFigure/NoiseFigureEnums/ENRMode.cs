// Stand-in for the noise figure engine's ENRMode enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum ENRMode {
        Spot,
        Table,
    }
}
