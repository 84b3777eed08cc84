// Stand-in for the noise figure engine's NoiseSourceState enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum NoiseSourceState {
        Normal,
        Off,
        On,
        Unknown,
    }
}
