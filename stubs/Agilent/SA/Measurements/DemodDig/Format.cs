// Stand-in for the digital demodulation engine's Format enum: the modulation formats.
namespace Agilent.SA.Measurements.DemodDig {
    public enum Format {
        QPSK,
        BPSK,
        QAM16,
        QAM64,
        MSK,
        PSK8,
        CPMFM,
        FSK,
        FSK16,
        FSK2,
        FSK4,
        FSK8,
        FSKC4FM,
        FSKEDR,
        FSKFEC,
        HCPM,
        SOQPSK,
    }
}
