// Stand-in for the host WLAN demodulation engine's AcFreqSync enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum AcFreqSync {
        OneSubCarrierEverySymbolsPreamble,
        PreambleAndPilot,
        PreambleOnly,
        PreamblePilot,
        PreamblePilotData
    }
}
