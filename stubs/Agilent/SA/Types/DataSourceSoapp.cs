// Stand-in for the host's data source choice of an IQ measurement: the inputs, or the capture buffer.
namespace Agilent.SA.Types {
    public enum DataSourceSoapp {
        Input,
        Capture,
    }
}
