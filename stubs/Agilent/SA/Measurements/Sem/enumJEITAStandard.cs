// Stand-in for the engine's JEITA mask choice of the ISDB-T SEM (the JEITA standard setting): sensed from the power, or a fixed mask depth.
namespace Agilent.SA.Measurements.Sem {
    public enum enumJEITAStandard {
        Auto,
        Mask30dB,
        Mask40dB,
        Mask50dB,
        AutoSense = Auto,
        J30dB = Mask30dB,
        J40dB = Mask40dB,
        J50dB = Mask50dB,
    }
}
