// Stand-in for the host's yes/no choice of the ACP carrier settings.
namespace Agilent.SA.Measurements.Acpr {
    public enum YesNoType {
        No,
        Yes,
    }
}
