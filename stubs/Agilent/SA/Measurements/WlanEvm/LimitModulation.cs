// Stand-in for the host WLAN demodulation engine's LimitModulation enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum LimitModulation {
        Bpsk1_2,
        Bpsk3_4,
        Qpsk1_2,
        Qpsk3_4,
        Qam16_1_2,
        Qam16_3_4,
        Qam64_2_3,
        Qam64_3_4,
        Qam64_5_6,
        Qam256_3_4,
        Qam256_5_6,
        Qam1024_3_4,
        Qam1024_5_6,
        Qam4096_3_4,
        Qam4096_5_6,
        Dsss,
    }
}
