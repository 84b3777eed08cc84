/*
 * Three result views for a frequency scan measurement, all built around one shared
 * ScanTraceResultControl. FreqScanResultView stacks that trace control above a signal list table
 * and redraws both. The amplitude correction and limits table editors lay the same trace control
 * out beside a two-column editor and redraw only the trace. The limits editor binds its grid to
 * the X and upper lists of the limit picked by the 1-based "SelectedLimit" parameter. It also
 * forwards start and stop frequency changes to the trace control and, after its first state
 * change, feeds grid edits into the graph's limit line editing.
 */
namespace Agilent.SA.Measurements.FrequencyScan
{
    using IDataObject = Keysight.SA.Data.IDataObject;
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Reflection;
  using System.Resources;
  using System.Windows.Forms;
  using Agilent.SA.Application;
  using Agilent.SA.Application.Controls;
  using Agilent.SA.Measurements;
  using Keysight.SA.Data;
  using Agilent.SA.InstInterfaces;
  using Agilent.SA.Utils;
  using System.Collections.Generic;

  [DesignerCategory("")]
  public class FreqScanResultView : DualHorzResultView
  {
    private ScanTraceResultControl m_scanTraceResultControl;
    private SignalListTableControl m_signalListResultContol;
    private IDataDictionary m_data;
    private FreqScanMeasurement m_parentMeas;

    /// <summary>
    /// For those who want to know we switched views
    /// </summary>
    public EventHandler ViewSwitched;
    /// <summary>
    /// Set by Activate and used by the next DrawResults, which passes it to the signal list once
    /// and then clears it, so the theme refresh runs once per activation.
    /// </summary>
    bool m_updateTheme;


    /// <summary>
    /// Both result controls are still null here, so InitializeComponent assigns null top and bottom
    /// results.
    /// </summary>
    public FreqScanResultView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The controls must exist before InitializeComponent, which places them as the top and bottom
    /// results. The signal list is built first because the trace control takes its annotation.
    /// theMeas must be a FreqScanMeasurement, or the null cast fails on the next use.
    /// </summary>
    public FreqScanResultView(IMeasurement theMeas, EventConnectionManager manager) 
    {
      ViewName = "FreqScanResultView";
      m_parentMeas = theMeas as FreqScanMeasurement;
      m_signalListResultContol = new SignalListTableControl(m_parentMeas.DataDictionary, m_parentMeas.SignalListDataHandler);
      m_scanTraceResultControl = new ScanTraceResultControl(m_parentMeas, m_signalListResultContol.SignalListAnnotation);

      InitializeComponent();
      IDataContainer measData = m_parentMeas as IDataContainer;
      m_data = measData.DataDictionary;
      CurrentWindow = m_scanTraceResultControl;
    }

    /// <summary>
    /// The docking manager is held in initialization while the trace control is docked on top and
    /// the signal list below it.
    /// </summary>
    private void InitializeComponent()
    {
      ResourceManager resources = new ResourceManager(typeof(FreqScanResultView));
      ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
      this.Name = "FreqScanResultView";
      this.Size = new System.Drawing.Size(856, 640);
      this.TopResult = m_scanTraceResultControl;
      this.BottomResult = m_signalListResultContol;
      ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
    }

    public FreqScanGraph FreqScanGraph
    {
      // Hands out the trace control's graph field itself, so callers act on the live graph.
      get { return m_scanTraceResultControl.m_graph; }
    }

    public ScanTraceResultControl ScanTraceGraphControl
    {
      get { return m_scanTraceResultControl; }
    }

    public SignalListTableControl SignalListTableControl
    {
      get { return m_signalListResultContol; }
    }

    protected override void Activate()
    {
      m_updateTheme = true;
      base.Activate();
    }


    public void RemoveDataDisplay()
    {

    }

    public void AddDataDisplay()
    {
      this.TopResult = m_scanTraceResultControl;
    }

    private delegate void SetActiveDelegate(IMeasurementViewContainer parent);
    /// <summary>
    /// Tells the container this view is active, then raises ViewSwitched with null event arguments.
    /// </summary>
    private void SetActive(IMeasurementViewContainer parent)
    {
      parent.ActiveView(this);

      //let them know we switched with he event
      if (ViewSwitched != null)
      {
        ViewSwitched(this, null);
      }
    }

    public void SetActiveView(IMeasurementViewContainer parent)
    {
      // Routes SetActive through ControlsHelper to run on this control's thread.
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate() { SetActive(parent); }));
    }

    /// <summary>
    /// Limit lines and the amplitude correction trace are refreshed before the trace is drawn.
    /// ResultsUpdated is cleared only after the trace has drawn.
    /// </summary>
    public void DrawResults()
    {
      m_scanTraceResultControl.UpdateLimitLinesAmpcorTrace();
      m_scanTraceResultControl.DrawResults();
      if (m_parentMeas.ResultsUpdated)
      {
        m_parentMeas.ResultsUpdated = false;
      }
      // m_updateTheme is true only on the first draw after Activate.
      m_signalListResultContol.DrawResults(m_updateTheme);
      if (m_updateTheme)
      {
        m_updateTheme = false;
      }
    }


    public void ReleaseResources()
    {
      m_scanTraceResultControl.ReleaseResources();
    }

    public override bool ScreenAnnotationVisible
    {
      set
      {
        m_scanTraceResultControl.ScreenAnnotationVisible = value;
      }
    }
  }

  [DesignerCategory("")]
  public class FreqScanAmpcorTableEditorView : CommonTableEditorView, IResultsView
  {

    private ScanTraceResultControl m_scanTraceResultControl;
    private IDataDictionary m_data;
    /// <summary>
    /// A two-column table with duplicate rows allowed, drawn beside the shared trace control.
    /// </summary>
    public FreqScanAmpcorTableEditorView(IMeasurement theMeas, ScanTraceResultControl scanTraceResultControl, EventConnectionManager ecm)
      : base(theMeas)
    {
      m_scanTraceResultControl = scanTraceResultControl;
      FreqScanMeasurement m = theMeas as FreqScanMeasurement;
      m_data = m.DataDictionary;
      LayoutView(scanTraceResultControl);
      TableEditorResult.NumberOfColumns = 2;
      TableEditorResult.AllowDuplicateEntries = true;
    }
    public void DrawResults()
    {
      m_scanTraceResultControl.DrawResults();
    }

    public void AddDataDisplay() { }

    public void SetupView()
    {
      AddDockedResults();
    }
  }

  [DesignerCategory("")]
  public class FreqScanLimitsTableEditorView : CommonTableEditorView, IResultsView
  {
    private ScanTraceResultControl m_scanTraceResultControl;
    private IDataDictionary m_data;
    private IFrequencyParameter m_startFreq;
    private IFrequencyParameter m_stopFreq;
    /// <summary>
    /// Zero means the next state change only arms the handler and raises this to one. Disabling the
    /// editor resets it to zero.
    /// </summary>
    private int counter;

    public FreqScanLimitsTableEditorView(IMeasurement theMeas, ScanTraceResultControl scanTraceResultControl, EventConnectionManager ecm)
      : base(theMeas)
    {
      m_scanTraceResultControl = scanTraceResultControl;
      FreqScanMeasurement m = theMeas as FreqScanMeasurement;
      m_data = m.DataDictionary;

      // One parameter drives both the editor's state binding and LimitsTableEditorStateChanged.
      IBooleanParameter p = m_data.SafeGet<IBooleanParameter>("LimitsTableEditorState");
      TableEditorResult.BindStateSource(p);

      LayoutView(scanTraceResultControl);
      TableEditorResult.NumberOfColumns = 2;
      TableEditorResult.AllowDuplicateEntries = true;

      m_startFreq = m_data.SafeGet<IFrequencyParameter>("Start Frequency");
      EventConnectionManager.Add(m_startFreq, StartFreq_ValueChanged);

      m_stopFreq = m_data.SafeGet<IFrequencyParameter>("Stop Frequency");
      EventConnectionManager.Add(m_stopFreq, StopFreq_ValueChanged);

      EventConnectionManager.Add(p, LimitsTableEditorStateChanged);
    }

    public void DrawResults()
    {
      m_scanTraceResultControl.DrawResults();
    }

    public void AddDataDisplay() { }

    public void SetupView()
    {
      AddDockedResults();
    }

    private void StartFreq_ValueChanged(object sender, EventArgs e)
    {
      m_scanTraceResultControl.StartFreq_ValueChanged(this, null);
    }

    private void StopFreq_ValueChanged(object sender, EventArgs e)
    {
      m_scanTraceResultControl.StopFreq_ValueChanged(this, null);
    }

    private void LimitsTableEditorStateChanged(object sender, EventArgs e)
    {
      bool toggle = false;
      lock (DataObject.SyncRoot)
      {
        IBooleanParameter state = m_data.SafeGet<IBooleanParameter>("LimitsTableEditorState");

        // When enabled, the grid is bound to the selected limit's X and upper lists and refreshed.
        // When disabled, that pair is unbound.
        if (state.Value)
        {
          IListParameter limitX, limitY;
          LimitsXY(m_data, out limitX, out limitY);

          TableEditorResult.NumberOfColumns = 2;
          TableEditorResult.AllowDuplicateEntries = true;

          TableEditorResult.BindDataSource(limitX, limitY);
          TableEditorResult.RefreshDataGrid();
        }
        else
        {
          IListParameter limitX, limitY;
          LimitsXY(m_data, out limitX, out limitY);
          TableEditorResult.UnbindDataSource(limitX, limitY);
        }

        //special case for limit lines enabled.
        var limitEnabled = m_data["LimitsTableEditorState"] as IBooleanParameter;
        var lv = m_data["LimitsTableEditorView"] as CommonTableEditorView;

        // Example: enable arms this and sets counter to 1. A later disable unhooks edits and
        // resets it to 0, so the next enable only arms it again.
        if (counter != 0)
        {
          if (limitEnabled.Value)
          {
            // Removing before adding keeps exactly one subscription, however many times the state
            // is enabled.
            lv.TableEditorResult.EditValueChanged -= LLEditParameter_ValueChanged;
            lv.TableEditorResult.EditValueChanged += LLEditParameter_ValueChanged;
          }
          else
          {
            lv.TableEditorResult.EditValueChanged -= LLEditParameter_ValueChanged;
            counter = 0;
            toggle = true;
          }
          // Pushes the current edit point to the graph right away, before any grid edit arrives.
          LLEditParameter_ValueChanged(null, null);
         //For Enable/Disable Limit Line
          m_scanTraceResultControl.FreqScanGraph.EditLimit = limitEnabled.Value;
        }
        if (counter == 0 && !toggle)
        {
          ++counter;
        }
      }
    }
    public void LLEditParameter_ValueChanged(object sender, EventArgs e)
    {
      CommonTableEditorView lv = m_data["LimitsTableEditorView"] as CommonTableEditorView;
      List<INumericParameter> editParam = lv.TableEditorResult.EditParameter;
      // Returns early when the grid has no parameter being edited.
      if (editParam == null)
      {
        return;
      }

      // SelectedLimit is 1-based. For example, limit 1 reads element 0 of the LimitYOffset array.
      int selectedLimit = (int)(m_data["SelectedLimit"] as IIntParameter).Value - 1;
      double relAmp = (double)(m_data["LimitYOffset"] as IRelativeAmplitudeParameterArray)[selectedLimit].Value;

      // The limit's Y offset is added to the edited amplitude. For example, an edit of (1e6, -20)
      // with an offset of 3 sends (1e6, -17) to the graph.
      m_scanTraceResultControl.FreqScanGraph.EditXY((double)((IDataObject)editParam[0]).Value, (double)(((IDataObject)editParam[1]).Value) + relAmp);
    }

    /// <summary>
    /// Maps the 1-based SelectedLimit to an array index, so limit 2 yields element 1 of both LimitX
    /// and LimitUpper. Only the upper limit list is returned as Y.
    /// </summary>
    public static void LimitsXY(IDataDictionary data, out IListParameter limitX, out IListParameter limitY)
    {
      IIntParameter selectedLimit = data.SafeGet<IIntParameter>("SelectedLimit");
      int limit = selectedLimit.Value - 1;
      limitX = data.SafeGet<IListParameterArray>("LimitX")[limit];
      limitY = data.SafeGet<IListParameterArray>("LimitUpper")[limit];
    }
  }

}
