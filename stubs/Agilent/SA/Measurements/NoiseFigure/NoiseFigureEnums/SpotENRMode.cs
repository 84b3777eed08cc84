// Stand-in for the noise figure engine's SpotENRMode enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum SpotENRMode {
        SpotENR,
        SpotTHot,
    }
}
