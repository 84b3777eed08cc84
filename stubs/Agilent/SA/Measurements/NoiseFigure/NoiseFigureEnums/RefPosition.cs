// Stand-in for the noise figure engine's RefPosition enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum RefPosition {
        Bottom,
        Center,
        Middle,
        Top,
    }
}
