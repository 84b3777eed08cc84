// Stand-in for the host's label numbers of the 1xEV-DO reverse link code domain marker keys named by number.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum SoftkeyResources {
        MarkerNormal,
        MarkerDelta,
        MarkerOff,
    }
}
