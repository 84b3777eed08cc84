// Stand-in for the noise figure engine's NFNoiseSourceType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum NFNoiseSourceType {
        Auto,
        MMWENR,
        NoiseDiode,
        Normal,
        SNS,
    }
}
