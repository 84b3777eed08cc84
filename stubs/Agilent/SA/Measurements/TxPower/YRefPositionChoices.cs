// Stand-in for the engine's y reference positions of the RF envelope (as the Y Scale panel's YRefPosition values).
namespace Agilent.SA.Measurements.TxPower {
    public enum YRefPositionChoices {
        Top,
        Center,
        Bottom,
    }
}
