// Stand-in for the host's switchable parameter: one of several parameters, the active one chosen by an index.
namespace Keysight.SA.Data {
    public interface ISwitchableParameter : IParameter {
        IParameter ActiveParameter { get; }
        /// <summary>Which of its parameters is shown (a marker's Y as power, frequency or plain number).</summary>
        int ActiveParameterIndex { get; set; }
        string FormattedValueSuffix { get; set; }
        new double Value { get; set; }
    }
}
