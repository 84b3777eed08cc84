// Stand-in for the host's reference power of a GSM power-vs-time mask.
namespace Agilent.SA.Types {
    public enum GsmMaskRefPowerType {
        UsefulPart,
        Midamble,
        TailBits,
        Estimated,
        EstimatedTurnoffCarrierPower,
        EstimatedCarrierPowerNSymbols,
        Tailbits = TailBits,
        TailbitsPower = TailBits,
    }
}
