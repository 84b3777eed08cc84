// Stand-in for the VSA LTE library's PRS subframe count enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LtePRSNumSF {
        One,
        Two,
        Four,
        Six,
    }
}
