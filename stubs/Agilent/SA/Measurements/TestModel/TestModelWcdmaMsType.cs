// Stand-in for the host's W-CDMA mobile test model: none, or four DPCH channels.
namespace Agilent.SA.Measurements.TestModel {
    public enum TestModelWcdmaMsType {
        None,
        WCDMA4DPCH,
    }
}
