// Stand-in for the noise figure engine's help topics of the uncertainty calculator's match menus.
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum HK {
        UncertInstMatchHome = 28300,
        UncertInstMatchSpecStyle,
        UncertInstMatchDistribution,
        UncertInstMatchSpecification,
        UncertExtPAMatchHome,
        UncertExtPAMatchSpecStyle,
        UncertExtPAMatchDistribution,
        UncertExtPAMatchSpecification,
    }
}
