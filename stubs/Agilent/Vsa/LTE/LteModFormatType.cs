// Stand-in for the VSA LTE library's modulation format enum: the choices the code names.
namespace Agilent.Vsa.LTE {
    public enum LteModFormatType {
        QPSK,
        QAM16,
        QAM64,
        QAM256,
    }
}
