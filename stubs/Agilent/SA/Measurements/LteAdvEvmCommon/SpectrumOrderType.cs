// Stand-in for the host's LTE-Advanced spectrum order (mirror) enum: the choices the code names.
namespace Agilent.SA.Measurements.LteAdvEvmCommon {
    public enum SpectrumOrderType {
        Normal,
        Inverted,
    }
}
