// Stand-in for the host's ISDB-T layer modulation, numbered as the layers' modulation (ISDBTModeParamStateFactory.enumModType).
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum MODEnum {
        QPSK = 1, QAM16, QAM64,
    }
}
