// Stand-in for the host's help file topics of the soft panels.
namespace Agilent.SA.Application {
    /// <summary>
    /// Fixed help topic numbers of panels and keys, 28100 through 28110.
    /// </summary>
    public enum EnumHelpFileID {
        UncertaintyCalculatorNoiseSource_ENRUncertainty_Task = 28100,
        UncertaintyCalculatorNoiseSource_NSMatch_Task = 28101,
        UncertaintyCalculatorNoiseSource_Task = 28102,
        detector_AllTracesOn_Task = 28103,
        detector_DataTraceType_Task = 28104,
        detector_DetectorType_Task = 28105,
        detector_SelectReadout_Task = 28106,
        detector_SelectTrace_Task = 28107,
        detector_Task = 28108,
        measview_ViewBlank_Task = 28109,
        trigger_Task = 28110,
    }
}
