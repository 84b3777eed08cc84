// Stand-in for the VSA LTE library's orthogonal cover code enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteOCC {
        Off,
        On,
    }
}
