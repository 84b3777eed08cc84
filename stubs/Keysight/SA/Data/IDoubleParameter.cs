// Stand-in for the host's IDoubleParameter: a real-valued setting within limits.
namespace Keysight.SA.Data {
    public interface IDoubleParameter : IParameter<double> {
        double MinValue { get; set; }
        double MaxValue { get; set; }
        string Unit { get; set; }
    }
}
