// Stand-in for the noise figure engine's NFManualMode enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum NFManualMode {
        ColdSource,
        ManualCalMeas,
        ManualNoCalMeas,
        NoManual,
    }
}
