// Stand-in for the host's stored spectrogram type: which stored gram a spectrogram shows (the live one by default).
namespace Agilent.SA.Types {
    public enum StoredGramType {
        None
    }
}
