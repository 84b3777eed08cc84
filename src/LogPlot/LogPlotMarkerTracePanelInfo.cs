/*
 * Builds a panel of three immediate-action keys that choose trace 1, 2 or 3 for the currently
 * selected marker. The keys form a one-of-N list bound to that marker's entry in the marker trace
 * array, so pressing one writes its enum value. After that, the panel returns to the previous one.
 * Which array entry is bound is decided once, at construction, from whichever marker is selected
 * then.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LogPlot {
  internal class LogPlotMarkerTracePanelInfo : SoftPanelInfo {
    private IOneOfNSelectionSoftKeyInfo m_trace1;
    private IOneOfNSelectionSoftKeyInfo m_trace2;
    private IOneOfNSelectionSoftKeyInfo m_trace3;

    public LogPlotMarkerTracePanelInfo(IDataDictionary dic) : this(dic, null)
    {
    }

    /// <summary>
    /// Help contexts are set after Initialize because the key objects exist only once Initialize
    /// has created them.
    /// </summary>
    public LogPlotMarkerTracePanelInfo(IDataDictionary dic, object[] args)
      : base(dic, args) {
      Initialize();
      m_trace1.HelpContext = 19054;
      m_trace2.HelpContext = 19054;
      m_trace3.HelpContext = 19054;
      HelpContext = 19054;
    }

    /// <summary>
    /// This method is virtual. Any override must still create m_trace1 to m_trace3, because the
    /// constructor sets their help contexts straight after this call.
    /// </summary>
    protected virtual void Initialize()
    {
      m_trace1 = SoftKeyInfoFactory.CreateInstance(m_trace1);
      m_trace2 = SoftKeyInfoFactory.CreateInstance(m_trace2);
      m_trace3 = SoftKeyInfoFactory.CreateInstance(m_trace3);

      m_trace1.ButtonData = MarkerTraceEnum.Trace1;
      m_trace1.ButtonStyle = ImmediateActionStyle.Normal;
      m_trace1.SetMultilineLabels(string.Format(SoftpanelResources.TraceFormat, 1));
      m_trace1.Name = "Trace1";
      m_trace1.Position = 0;
      m_trace1.BranchContext = SoftPanelInfo.ReturnToPrevious;

      m_trace2.ButtonData = MarkerTraceEnum.Trace2;
      m_trace2.ButtonStyle = ImmediateActionStyle.Normal;
      m_trace2.SetMultilineLabels(string.Format(SoftpanelResources.TraceFormat, 2));
      m_trace2.Name = "Trace2";
      m_trace2.Position = 1;
      m_trace2.BranchContext = SoftPanelInfo.ReturnToPrevious;

      m_trace3.ButtonData = MarkerTraceEnum.Trace3;
      m_trace3.ButtonStyle = ImmediateActionStyle.Normal;
      m_trace3.SetMultilineLabels(string.Format(SoftpanelResources.TraceFormat, 3));
      m_trace3.Name = "Trace3";
      m_trace3.Position = 2;
      m_trace3.BranchContext = SoftPanelInfo.ReturnToPrevious;

      Add(m_trace1);
      Add(m_trace2);
      Add(m_trace3);

      IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
      IEnumParameterArray markerTrace = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

      // SelectedMarker is 1-based, so its value minus one indexes the array. For example, with
      // marker 3 selected the list binds markerTrace[2].
      OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(m_trace1, m_trace2, m_trace3) {
        BindParameter = markerTrace[selectedMarker.Value - 1] };
      OneOfNInfoListCollection.Add(oneOfNInfoList);

      Title = SoftpanelResources.MarkerTraceTitle;
      Name = Title;
    }
  }
}
