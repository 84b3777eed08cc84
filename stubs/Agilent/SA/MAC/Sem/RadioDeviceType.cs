// Stand-in for the host's SEM radio device: the offset table of a base station or of a mobile (RadioDeviceIndex).
namespace Agilent.SA.MAC.Sem {
    public enum RadioDeviceType {
        BTS,
        MS,
    }
}
