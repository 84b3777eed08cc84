// Stand-in for the engine's iDEN power display presets: the standard view, ACP, OBW with ACP, ACP of a burst.
namespace Agilent.SA.Measurements.IdenPower {
    public enum IdenPowerPresetViewEnum {
        Standard,
        Acp,
        ObwAcp,
        AcpBurst,
        StdView = Standard,
        AcpView = Acp,
        ObwAcpView = ObwAcp,
        AcpBrstView = AcpBurst,
    }
}
