// Stand-in for the host's ISDB-T carriers of a segment at each FFT size.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum ISDBTCarrierNumEnum {
        CarrierNumsOnFFT2048 = 108, CarrierNumsOnFFT4096 = 216, CarrierNumsOnFFT8192 = 432,
    }
}
