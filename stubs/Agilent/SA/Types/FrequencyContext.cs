// Stand-in for the host's FrequencyContext: which frequency (RF, IF or LO) a noise figure frequency key sets.
namespace Agilent.SA.Types {
    public enum FrequencyContext {
        RF,
        IF,
        LO,
    }
}
