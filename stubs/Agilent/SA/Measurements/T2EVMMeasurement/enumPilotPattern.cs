// Stand-in for the host's enumPilotPattern: the DVB-T2 pilot pattern, under the names the code gives them, numbered from 1 as the views read them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum enumPilotPattern {
        PP1 = 1,
        PP2,
        PP3,
        PP4,
        PP5,
        PP6,
        PP7,
        PP8,
    }
}
