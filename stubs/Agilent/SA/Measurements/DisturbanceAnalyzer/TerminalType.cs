// Stand-in for the host's TerminalType choices of the DisturbanceAnalyzer measurement: the members its panels name.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum TerminalType {
        Load,
        Mains,
        MainsPower,
        MainsPower2,
        MainsPower3,
        MotorPower1,
        MotorPower2,
    }
}
