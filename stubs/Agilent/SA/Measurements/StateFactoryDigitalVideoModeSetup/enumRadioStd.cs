// Stand-in for the host's enumRadioStd: the radio standards of the digital video mode's "Radio Std" setting that the code names.
namespace Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup {
    public enum enumRadioStd {
        ISDBT,
        IEEE80216,
        Wimax,
        LTE,
        // The DVB-T/H measurement's own standard.
        DVBT,
        DVBT2,
    }
}
