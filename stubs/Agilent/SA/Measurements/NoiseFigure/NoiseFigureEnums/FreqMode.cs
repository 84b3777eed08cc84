// Stand-in for the noise figure engine's FreqMode enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum FreqMode {
        Fixed,
        FixedFrequency,
        FixedIF,
        LO2FP,
        List,
        ListFrequency,
        RF2FP,
        SPECIFIED,
        Swept,
        SweptFrequency,
    }
}
