/*
 * Builds the log plot peak search panel. Three keys step to the next spur, the next spur to the
 * right and the next spur to the left, and a branch key opens the marker trace panel. The spur
 * keys call into a LogPlotMarkerDataHandler passed as the first constructor argument. They are
 * enabled only when that handler can search the trace assigned to the selected marker.
 * ConnectEvents subscribes to every marker's trace parameter and refreshes the keys at once, and
 * DisconnectEvents removes those subscriptions.
 */
using Agilent.SA.Application ;
using Agilent.SA.Application.ResourceCatalog ;
using Agilent.SA.AppCommon ;
using Keysight.SA.Data ;
using Agilent.SA.InstInterfaces ;
using Agilent.SA.Measurements.LogPlot;
using System;
using Agilent.SA.Measurements.PhaseNoiseUtils;

namespace Agilent.SA.Measurements.LogPlot {
  public class PeakSearchPanelInfo : SoftPanelInfo {
    private IImmediateActionSoftKeyInfo m_nextSpur;
    private IImmediateActionSoftKeyInfo m_spurRight;
    private IImmediateActionSoftKeyInfo m_spurLeft;
    private IOneOfNBranchSoftKeyInfo _markerTrace;
    protected Type _markerTracePanelInfo;
    
    private LogPlotMarkerDataHandler m_mkrDataHandler;

    /// <summary>
    /// args must hold a LogPlotMarkerDataHandler at index 0; any other type there makes the cast
    /// throw.
    /// </summary>
    public PeakSearchPanelInfo(IDataDictionary dic, object[] args):base(dic, args) {
      EventHandler disabledClick = OnDisabledClick;

      // Retrieve marker data handler from list arguments  
      // Enabled depend on marker trace (MKRatTrace1 and result length > 0), current scale type (in log plot), and also marker trace state
      m_mkrDataHandler = (LogPlotMarkerDataHandler) args[0];
      _markerTracePanelInfo = typeof(LogPlotMarkerTracePanelInfo);
      // Other keys
      m_nextSpur = SoftKeyInfoFactory.CreateInstance(m_nextSpur);
      m_spurRight = SoftKeyInfoFactory.CreateInstance(m_spurRight);
      m_spurLeft = SoftKeyInfoFactory.CreateInstance(m_spurLeft);

      m_nextSpur.ButtonStyle = ImmediateActionStyle.Normal;
      m_nextSpur.SetMultilineLabels(SoftpanelResources.NextSpur);
      m_nextSpur.Click = NextSpur;
      // All three spur keys share one disabled-click handler, which asks the data handler to show
      // a message about its current raw trace.
      m_nextSpur.DisabledClick = disabledClick;
      m_nextSpur.HelpContext = 19084;

      m_spurRight.ButtonStyle = ImmediateActionStyle.Normal;
      m_spurRight.SetMultilineLabels(SoftpanelResources.NextSpurRight);
      m_spurRight.Click = NextSpurRight;
      m_spurRight.DisabledClick = disabledClick;
      m_spurRight.HelpContext = 19085;

      m_spurLeft.ButtonStyle = ImmediateActionStyle.Normal;
      m_spurLeft.SetMultilineLabels(SoftpanelResources.NextSpurLeft);
      m_spurLeft.Click = NextSpurLeft;
      m_spurLeft.DisabledClick = disabledClick;
      m_spurLeft.HelpContext = 19086;

      _markerTrace = SoftKeyInfoFactory.CreateInstance(_markerTrace);
      _markerTrace.BranchContext = new SoftPanelActivationInfo(_markerTracePanelInfo);
      _markerTrace.ButtonStyle = OneOfNBranchStyle.EnabledOneOf3;
      _markerTrace.SetMultilineLabels(SoftpanelResources.MarkerTrace);
      _markerTrace.HelpContext = -1;

      // Only option AFP license to display keys
      // Otherwise, it won't show (in PN base measurement)
      if (PhaseNoiseLicenseUtils.IsOptionAFPLicensed)
      {
          Add(m_nextSpur);
          Add(m_spurRight);
          Add(m_spurLeft);
          AddBlankKey();
          Add(_markerTrace);
      }

      Title = SoftpanelResources.PeakSearchTitle;
      HelpContext = 19072;
    }
    
    #region Overrides of SoftModeProcessor

    protected override void ConnectEvents() {
      base.ConnectEvents();
      // Multi-trace supporting, add assignment on markertrace in here to avoid affecting single trace behavior
      var markerTraceEnum = _dataDictionary.SafeGet("MarkerTraceEnum") as IEnumParameterArray;
      var markerTraceChangedHandler = new EventHandler(OnMarkerTraceChanged);
      // The handler is attached to every marker's entry, not only the selected one, so a trace
      // change on any marker triggers a refresh.
      for (int i = 0; i < markerTraceEnum.Size; ++i)
      {
        markerTraceEnum[i].AfterValueChanged += markerTraceChangedHandler;
      }
      // Calling the handler once here makes the keys match the current state without waiting for a
      // value change.
      OnMarkerTraceChanged(this, null);
    }

    protected override void DisconnectEvents() {
      base.DisconnectEvents();
      var markerTraceEnum = _dataDictionary.SafeGet("MarkerTraceEnum") as IEnumParameterArray;
      // A new delegate for the same method and instance compares equal to the one added earlier,
      // so -= removes that subscription.
      var markerTraceChangedHandler = new EventHandler(OnMarkerTraceChanged);
      for (int i = 0; i < markerTraceEnum.Size; ++i)
      {
        markerTraceEnum[i].AfterValueChanged -= markerTraceChangedHandler;
      }
    }
    #endregion

    private void NextSpur(object sender, EventArgs args) {
      m_mkrDataHandler.NextSpurSearch();
    }

    private void NextSpurRight(object sender, EventArgs args) {
      m_mkrDataHandler.NextSpurRight();
    }

    private void NextSpurLeft(object sender, EventArgs args) {
      m_mkrDataHandler.NextSpurLeft();
    }

    // Multi-trace
    private void OnMarkerTraceChanged(object sender, EventArgs args) {
      // SelectedMarker is 1-based. For example, marker 2 reads element 1, and the branch key is
      // rebound to that element on every call.
      IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
      int selectedIndex = selectedMarker.Value - 1;
      int traceData;

      IEnumParameterArray markerTraceArray = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

      _markerTrace.SelectedEnumParameter = markerTraceArray[selectedIndex];

      traceData = (int)_markerTrace.SelectedEnumParameter.Value;

      // All three spur keys are enabled together when RawTraceSearch accepts the trace value, and
      // disabled together otherwise.
      if (m_mkrDataHandler.RawTraceSearch(traceData))
      {
          m_nextSpur.Enabled = true;
          m_spurRight.Enabled = true;
          m_spurLeft.Enabled = true;
      }
      else
      {
          m_nextSpur.Enabled = false;
          m_spurRight.Enabled = false;
          m_spurLeft.Enabled = false;
      }
    }

    private void OnDisabledClick(object sender, EventArgs args)
    {
        m_mkrDataHandler.ShowMessageToMarkerTrace(m_mkrDataHandler.RawTrace);
    }
  }
}
