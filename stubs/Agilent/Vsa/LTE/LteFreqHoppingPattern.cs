// Stand-in for the VSA LTE library's PUSCH hopping pattern enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteFreqHoppingPattern {
        Off,
        Subband,
        Symmetric2x2N0250,
        Symmetric2x2P0250,
    }
}
