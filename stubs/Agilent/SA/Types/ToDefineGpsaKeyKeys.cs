// Stand-in for the host's GPSA key constants: the SCPI error number a refused export posts (-100, command error).
namespace Agilent.SA.Types {
    public static class ToDefineGpsaKeyKeys {
        public const int SCPI_ERROR_CMDERRWITHPARAM = -100;
    }
}
