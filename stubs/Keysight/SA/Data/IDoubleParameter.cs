// Stand-in for the host's IDoubleParameter: a real-valued setting within limits.
namespace Keysight.SA.Data {
    public interface IDoubleParameter : IParameter<double>, INumericParameter {
        double MinValue { get; set; }
        double MaxValue { get; set; }
        string Unit { get; set; }
        IAccuracy Accuracy { get; set; }
    }
}
