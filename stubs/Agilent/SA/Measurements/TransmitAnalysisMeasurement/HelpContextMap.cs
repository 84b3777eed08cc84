// Stand-in for the host's transmit analysis help topics (numbers of the stand-in help).
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public enum HelpContextMap {
        SpanPanel = 36470,
        Span,
        XRefLevelKey,
        XScalePerDivKey,
        RefPosition,
        AutoScaling,
        SweepControlPanel,
        SweepTimeKey,
        PauseButton,
        SelectTracePanel,
    }
}
