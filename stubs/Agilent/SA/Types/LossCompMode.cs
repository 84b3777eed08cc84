// Stand-in for the noise figure engine's LossCompMode enum: how a loss is compensated.
namespace Agilent.SA.Types {
    public enum LossCompMode {
        Off,
        Fixed,
        Table,
        Spot = Fixed,
        Swept = Table,
    }
}
