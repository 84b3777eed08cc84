// Stand-in for the host's GSM burst synchronization choices (aliases are the other spellings the panels use).
namespace Agilent.SA.Types {
    public enum GsmBurstSyncType {
        TrainingSeq,
        RfAmptd,
        None,
        Polar,
        BurstMidamble,
        BurstTimeSlot,
        Pattern,
        TrainingSequence = TrainingSeq,
        Training = TrainingSeq,
        Tseq = TrainingSeq,
        TSequence = TrainingSeq,
        RFAmptd = RfAmptd,
        Amptd = RfAmptd,
        PolarMod = Polar,
        PolarModulation = Polar,
    }
}
