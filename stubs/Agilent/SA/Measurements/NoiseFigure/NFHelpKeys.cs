// Stand-in for the noise figure engine's help topics.
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum NFHelpKeys {
        NFHM1_5 = 28200,
    }
}
