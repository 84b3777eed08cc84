// Stand-in for the host's enumRadioBW: the channel bandwidths of the digital video mode's "Radio BW" setting.
namespace Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup {
    public enum enumRadioBW {
        Bandwidth_5MHz,
        Bandwidth_6MHz,
        Bandwidth_7MHz,
        Bandwidth_8MHz,
    }
}
