// Stand-in for the host's GSM time slot lengths: 156.25 symbols (even) or 157/156 symbols (uneven).
namespace Agilent.SA.Types {
    public enum GsmTimeSlotLength {
        Even,
        Odd,
        Tslot156_25 = Even,
        Tslot157 = Odd,
        UnevenSymbols = Odd,
    }
}
