// Stand-in for the host's enumT2TransMode: the digital video mode's DVB-T2 transmission settings, under the names the code gives them.
namespace Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup {
    public enum enumT2TransMode {
        MISO,
        TwoX,
        SISO,
        eT2LiteMode,
        DVBT2Mode,
        LITE,
        T2_Lite,
        FFT,
        GI,
        Normal,
        Mixed,
    }
}
