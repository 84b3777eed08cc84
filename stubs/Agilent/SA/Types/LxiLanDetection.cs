// Stand-in for the host's LXI LAN event detection (the "LXI LAN Detection" value of each event): edge or level.
namespace Agilent.SA.Types {
    public enum LxiLanDetection {
        Rise,
        Fall,
        High,
        Low,
        edgeRising = Rise,
        edgeFalling = Fall,
        levelHigh = High,
        levelLow = Low,
        Rising = Rise,
        Falling = Fall
    }
}
