// Stand-in for the host's 1xEV-DO physical layer subtypes as the reverse link code domain numbers them (the order of the mode's subtype setting).
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum SubType {
        Subtype01,
        Subtype02,
        Subtype03,
        Traffic2,
    }
}
