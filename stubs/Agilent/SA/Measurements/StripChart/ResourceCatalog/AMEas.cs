// Stand-in for the host's strip chart help topic numbers of its panels.
namespace Agilent.SA.Measurements.StripChart.ResourceCatalog {
    public enum AMEas {
        Freq = 32400,
    }
}
