// Stand-in for the noise figure engine's CommandSet enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum CommandSet {
        None,
    }
}
