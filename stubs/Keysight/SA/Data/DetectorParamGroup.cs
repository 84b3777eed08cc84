// Stand-in for the host framework's Keysight.SA.Data.DetectorParamGroup (not part of this product's source).
namespace Keysight.SA.Data {
    public class DetectorParamGroup {
    }
}
