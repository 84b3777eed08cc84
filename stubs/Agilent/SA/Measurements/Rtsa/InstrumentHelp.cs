// Stand-in for the host's RTSA soft key help topic numbers.
namespace Agilent.SA.Measurements.Rtsa {
    public enum InstrumentHelp {
        RtsaSpanSoftkey = 52200, RtsaSpectrumTraceDataSoftkey, RtsaSpectrumTraceSaveSoftkey, RtsaTimeAutoScaleSoftkey,
        RtsaTimeScaleSoftkey, RtsaTimeXRefPositionSoftkey, RtsaTimeXRefValueSoftkey
    }
}
