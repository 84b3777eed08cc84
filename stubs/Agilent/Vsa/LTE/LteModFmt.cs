// Stand-in for the VSA LTE library's allocation modulation format enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteModFmt {
        QPSK,
        QAM16,
        QAM64,
        QAM256,
        HomQam16,
        UserHom,
    }
}
