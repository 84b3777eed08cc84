// Stand-in for the host's 1xEV-DO reverse link physical layer subtypes (the order of the mode's subtype setting), with the simulated access channel.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLPhysicalLayerSubType {
        Subtype01,
        Subtype2,
        Subtype3,
        Traffic2,
        SimulatedAccessChannel,
    }
}
