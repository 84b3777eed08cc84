// Stand-in for the host's GsmRadioBand: the GSM radio bands.
namespace Agilent.SA.Types {
    public enum GsmRadioBand {
        Pgsm, Egsm, Rgsm, Dcs1800, Pcs1900, Gsm450, Gsm480, Gsm700, Gsm850, Tgsm810, RGsm810, Ergsm, Band380Mhz, Band410MHz, Band450MHz, Band485MHz, Band750MHz, Band850MHz, Band900MHz, Band1500MHz, Band1800MHz, Band1900MHz, BandEnhancedCMHz,
    }
}
