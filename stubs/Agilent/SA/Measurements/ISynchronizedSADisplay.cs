// Stand-in for the host's ISynchronizedSADisplay: the swept display that other result views (spectrogram) follow.
namespace Agilent.SA.Measurements {
    public interface ISynchronizedSADisplay {
    }
}
