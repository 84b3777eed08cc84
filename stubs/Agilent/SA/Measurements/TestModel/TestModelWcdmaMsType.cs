// Stand-in for the host's W-CDMA mobile test models: none, the release 8 and release 10 models, and the four DPCH one.
namespace Agilent.SA.Measurements.TestModel {
    public enum TestModelWcdmaMsType {
        None,
        eTestModelWcdmaMsRelease8,
        eTestModelWcdmaMsRelease10,
        WCDMA4DPCH,
    }
}
