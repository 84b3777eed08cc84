// Stand-in for the noise figure engine's FreqMode enum: the choices its parameter holds. The code names the swept,
// fixed and list modes in two spellings (Fixed, FixedFrequency), which are one value each.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum FreqMode {
        Swept,
        Fixed,
        List,
        FixedIF,
        LO2FP,
        RF2FP,
        SPECIFIED,
        SweptFrequency = Swept,
        FixedFrequency = Fixed,
        ListFrequency = List,
    }
}
