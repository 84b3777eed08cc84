// Stand-in for the VSA LTE library's PUSCH hopping mode enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteFreqHoppingMode {
        InterSubframe,
        IntraAndInterSubframe,
    }
}
