// Stand-in for the host's 1xEV-DO reverse link active code channel detection: automatic, predefined or a combination.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLActiveCodeChan {
        Auto,
        Predefined,
        Combination,
        ACTIVE_CODE_CHANNEL_AUTO = Auto,
        ACTIVE_CODE_CHANNEL_PREDEFINED = Predefined,
        ACTIVE_CODE_CHANNEL_COMBINATION = Combination,
    }
}
