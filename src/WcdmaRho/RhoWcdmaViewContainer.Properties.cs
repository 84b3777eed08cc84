/*
 * Exposes the container's result controls and related references as plain read/write properties
 * over the private fields declared in the main partial class. AddDisplays creates each control
 * through these setters only while it is still null. SwitchView, SetSize, the event wiring and the
 * resource methods read the controls back through the same properties, so a null value means that
 * view has not been built yet.
 */
namespace Agilent.SA.Measurements.WcdmaRho
{
  //These classes are to encapsulate the views. They are the same as QpskEvm.cs
  //as WcdmaRho uses the same resultcontrols and result control containers for each view.
  partial class RhoWcdmaViewContainer
  {
    #region Properties
    /// <summary>
    /// Set together with PolarResultMetrics when the Polar view is first shown; the event wiring
    /// adds the Polar handlers only when both are non-null.
    /// </summary>
    public RhoWcdmaPolarResultControl PolarResultControl
    {
      get
      {
        return m_PolarResultControl;
      }
      set
      {
        m_PolarResultControl = value;
      }
    }
    public RhoWcdmaResultMetricsDigest PolarResultMetrics
    {
      get
      {
        return m_PolarResultMetrics;
      }
      set
      {
        m_PolarResultMetrics = value;
      }
    }

    public QpskEvm.IEvmMeasurement ParentMeasPolarView
    {
      get
      {
        return m_ParentMeasPolarView;
      }
      set
      {
        m_ParentMeasPolarView = value;
      }
    }

    /// <summary>
    /// AddDisplays assigns the container itself here before creating controls, and the IQ Error,
    /// Slot and Polar controls receive it as their parent display.
    /// </summary>
    public QpskEvm.IEvmViewContainer ParentDisplay
    {
      get
      {
        return m_ParentDisplay;
      }
      set
      {
        m_ParentDisplay = value;
      }
    }

    public MagErrorResultControl MagErrorResultControl
    {
      get
      {
        return m_MagErrorResultControl;
      }
      set
      {
        m_MagErrorResultControl = value;
      }
    }

    public PhaseErrorResultControl PhaseErrorResultControl
    {
      get
      {
        return m_PhaseErrorResultControl;
      }
      set
      {
        m_PhaseErrorResultControl = value;
      }
    }

    /// <summary>
    /// EVM, Mag Error and Phase Error are created as a group for the IQ Error view; UpdateLine and
    /// the event wiring act only when all three exist.
    /// </summary>
    public EvmResultControl EvmResultControl
    {
      get
      {
        return m_EvmResultControl;
      }
      set
      {
        m_EvmResultControl = value;
      }
    }

    public QpskEvm.IEvmMeasurement ParentMeasIqErrorView
    {
      get
      {
        return m_ParentMeasIQErrorView;
      }
      set
      {
        m_ParentMeasIQErrorView = value;
      }
    }
   
    /// <summary>
    /// The Slot EVM, CDE and Freq Error controls make up the Slot CDE/EVM view, and
    /// UpdateLine_SlotCdeView moves their offset line.
    /// </summary>
    public SlotEvmResultControl SlotEvmResultControl
    {
      get
      {
        return m_SlotEvmResultControl;
      }
      set
      {
        m_SlotEvmResultControl = value;
      }
    }
    public SlotFreqResultControl SlotFreqResultControl
    {
      get
      {
        return m_SlotFreqResultControl;
      }
      set
      {
        m_SlotFreqResultControl = value;
      }
    }
    public SlotCdeResultControl SlotCdeResultControl
    {
      get
      {
        return m_SlotCdeResultControl;
      }
      set
      {
        m_SlotCdeResultControl = value;
      }
    }
    public QpskEvm.IEvmMeasurement ParentMeasSlotCdeView
    {
      get
      {
        return m_ParentMeasSlotCdeView;
      }
      set
      {
        m_ParentMeasSlotCdeView = value;
      }
    }

 
    public SummaryResultControl SummaryResultControl
    {
      get
      {
        return m_SummaryResultControl;
      }
      set
      {
        m_SummaryResultControl = value;
      }
    }
    public ResultMetricsControl ResultMetricsControl
    {
      get
      {
        return m_ResultMetricsControl;
      }
      set
      {
        m_ResultMetricsControl = value;
      }
    }


    public CodeDomainBarGraph CodeDomainBarGraph
    {
      get
      {
        return m_CodeDomainBarGraph;
      }
      set
      {
        m_CodeDomainBarGraph = value;
      }
    }


    public ActiveChannelResultControlDL ActiveChannelResultControl
    {
      get
      {
        return m_ActiveChannelResultControl;
      }
      set
      {
        m_ActiveChannelResultControl = value;
      }
    }


    /// <summary>
    /// Uplink code domain graph, created only when IsBase is false; it is stored in
    /// m_CodeDomainBarGraphUplink.
    /// </summary>
    public CodeDomainBarGraphIqPhase CdpBarGraphUplink
    {
      get
      {
        return m_CodeDomainBarGraphUplink;
      }
      set
      {
        m_CodeDomainBarGraphUplink = value;
      }
    }


    public ActiveChannelResultControlUL ActiveChannelResultControlUplink
    {
      get
      {
        return m_ActiveChannelResultControlUplink;
      }
      set
      {
        m_ActiveChannelResultControlUplink = value;
      }
    }
   
    #endregion
  }
}
