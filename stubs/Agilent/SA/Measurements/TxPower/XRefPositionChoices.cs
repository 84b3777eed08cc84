// Stand-in for the engine's x reference positions of the RF envelope (as the X Scale panel's XRefPosition values).
namespace Agilent.SA.Measurements.TxPower {
    public enum XRefPositionChoices {
        Left,
        Center,
        Right,
    }
}
