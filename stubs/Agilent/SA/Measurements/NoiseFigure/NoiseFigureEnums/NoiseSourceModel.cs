// Stand-in for the noise figure engine's NoiseSourceModel enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum NoiseSourceModel {
        Agilent346A,
        Agilent346B,
        Agilent346C,
        AgilentN4000A,
        AgilentN4001A,
        AgilentN4002A,
        UserDefined,
    }
}
