// Stand-in for the noise figure engine's TColdMode enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum TColdMode {
        DefaultHot,
        User,
    }
}
