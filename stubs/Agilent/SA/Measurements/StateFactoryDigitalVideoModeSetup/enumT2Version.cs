// Stand-in for the host's enumT2Version: the digital video mode's DVB-T2 version, under the names the code gives them.
namespace Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup {
    public enum enumT2Version {
        Release111,
        ATSC3,
        T2Next,
    }
}
