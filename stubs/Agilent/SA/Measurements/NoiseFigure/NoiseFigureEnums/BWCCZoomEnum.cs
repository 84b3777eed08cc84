// Stand-in for the noise figure engine's BWCCZoomEnum enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum BWCCZoomEnum {
        Zoom2,
        Zoom4,
    }
}
