// Stand-in for the noise figure engine's LossCompType enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum LossCompType {
        After,
        AfterDUT,
        Before,
        BeforeDUT,
        LossBeforeDUT,
    }
}
