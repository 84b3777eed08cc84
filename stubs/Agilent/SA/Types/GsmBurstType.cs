// Stand-in for the host's GSM burst types (aliases are the other spellings the panels use).
namespace Agilent.SA.Types {
    public enum GsmBurstType {
        Normal,
        Hsr,
        Mixed,
        Sync,
        Access,
        None,
        TwoReps,
        HigherSymbolRate = Hsr,
        Mix = Mixed,
        Synchronization = Sync,
        Sch = Sync,
        Rach = Access,
    }
}
