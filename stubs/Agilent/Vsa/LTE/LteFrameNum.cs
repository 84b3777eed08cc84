// Stand-in for the VSA LTE library's frame index of an allocation enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteFrameNum {
        All,
        Even,
        Odd,
    }
}
