/*
 * Plots WLAN unused tone error on a graph it builds itself: the power-versus-subcarrier array
 * becomes one line trace, and the per-RU error values become bars with limit values. The
 * constructor reads every parameter from the data dictionary once, then sets up the graph.
 * ControlActivate subscribes the scale and dirty-marker parameters to their handlers and runs each
 * handler once, and ControlInactivate unsubscribes them. Scale and marker updates are queued
 * through ControlsHelper.SafeBeginInvoke, while DrawResults pushes trace and bar data directly.
 * After Dispose, the disposed flag stops a second Dispose from doing work and makes Activate and
 * InActivate throw.
 */
using Agilent.SA.Application.Controls;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Physics;
using Agilent.SA.SAUI.Display;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using SAData = Keysight.SA.Data;

using Agilent.SA.PlatformDatabase;
using Keysight.SA.Data;
using Xsa.Measurements.Wlan;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Result control showing unused tone error vs. sub carrier
    /// </summary>
    [DesignerCategory("")]
    public class UnusedToneErrorGraphControl : ResultControl
    {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Set only at the end of Dispose, so a second Dispose returns at once, and Activate and
        /// InActivate throw ObjectDisposedException afterwards.
        /// </summary>
        private bool m_isDisposed;// default initialized to false
        public WlanAXUnusedToneErrorGraph m_UnusedToneErrorGraph;

        /// <summary>
        /// Kept after construction because DirtyMarkerValueChanged looks up the "DirtyMarker"
        /// parameter by name on every change.
        /// </summary>
        protected IDataDictionary m_data; // local reference to dd for subclasses
        private object m_lock = new object();
        private SAListParameter<float> _powerVsSubCarrierV;
        private SAListParameter<float> _unusedToneErrorVsRuV;
        private SAListParameter<float> _unusedToneErrorLimitMaskV;
        /// <summary>
        /// Flat float array holding one 20-float record per RU; UpdateBarResults reads entries 8
        /// and 9 of each record as that RU's first and last subcarrier positions.
        /// </summary>
        private SAListParameter<float> _UserInfoV;
        private IIntParameter _activeRuIndex;
        /// <summary>
        /// Half of this count becomes the negative x offset of the first trace point, so the trace
        /// is centred on subcarrier zero.
        /// </summary>
        protected IIntParameter _totalSubCarrierNum;
        private IDoubleParameter m_xRef;
        private IDoubleParameter m_xScaleDiv;
        private IEnumParameter m_xRefPos;
        private IDoubleParameter m_yRefLog;
        private IDoubleParameter m_yScaleDivLog;
        private IEnumParameter m_yRefPosLog;
        /// <summary>
        /// Delegates are stored in fields so ControlActivate registers the same instances each time
        /// it runs.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_dirtyMarkerHandler;
        private BooleanParameter m_dirtyMarker;

        /// <summary>
        /// UnusedToneErrorGraph Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="parent"></param>
        public UnusedToneErrorGraphControl(IDataDictionary data,
                                IMeasurement parent) : base(data)
        {
            // Must be assigned before InitializeData, which reads every parameter from it.
            m_data = data;
            // Required for Windows Form Designer support
            InitializeComponent();
            // InitializeComponent has to run first because it creates the graph that the lines
            // below configure.
            InitializeData();
            // mGraph property
            m_UnusedToneErrorGraph.XAxisTitle.Text = "Sub Carrier";
            m_UnusedToneErrorGraph.XAxisTitle.Width = 90;
            // One trace only, matching UpdateTrace, which writes Traces[0].
            m_UnusedToneErrorGraph.NumOfTraces = 1;
            // Handlers are created here but not attached to any parameter until ControlActivate.
            m_XScale_ChangedHandler = new EventHandler(XScaleChanged);
            m_YScale_ChangedHandler = new EventHandler(YScaleChanged);
            m_dirtyMarkerHandler = new EventHandler(DirtyMarkerValueChanged);
            m_UnusedToneErrorGraph.Title = "Unused Tone Error vs. Sub Carrier";

            // Gives the ResultControl base this graph as its default graph.
            this.DefaultGraph = m_UnusedToneErrorGraph;
        }
        /// <summary>
        /// Connects the event handlers and initializes the display
        /// </summary>
        public void ControlActivate()
        {
            // Connect up the event handlers
            EventConnectionManager.Add(m_xRef, m_XScale_ChangedHandler);
            // All three X parameters share one handler, so changing any of them reapplies the
            // whole X scale from the current values of all three.
            EventConnectionManager.Add(m_xScaleDiv, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_xRefPos, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_yRefLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_yScaleDivLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_yRefPosLog, m_YScale_ChangedHandler);
            // The dirty marker has its own handler, which only toggles the marker's visibility.
            EventConnectionManager.Add(m_dirtyMarker, m_dirtyMarkerHandler);

            //Call event handlers to initialize variables
            DirtyMarkerValueChanged(this, EventArgs.Empty);
            // Together with the call above, these calls bring the graph up to date with the
            // current parameter values without waiting for the first change event.
            YScaleChanged(this, EventArgs.Empty);
            XScaleChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Disconnects the event handlers
        /// </summary>
        public void ControlInactivate()
        {
            // Disconnect the event handlers
            EventConnectionManager.Remove(m_xRef);
            // Remove takes only the parameter, so ControlActivate must run again to restore the
            // handlers.
            EventConnectionManager.Remove(m_xScaleDiv);
            EventConnectionManager.Remove(m_xRefPos);
            EventConnectionManager.Remove(m_yRefLog);
            EventConnectionManager.Remove(m_yScaleDivLog);
            EventConnectionManager.Remove(m_yRefPosLog);
            EventConnectionManager.Remove(m_dirtyMarker);
        }

        /// <summary>
        /// Releases the resources of this class
        /// </summary>
        /// <param name="disposing">true for disposing the dependency resources</param>
        protected override void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls no-ops.
            if (m_isDisposed)
            {
                return;
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // dispose managed resources 
                if(m_UnusedToneErrorGraph != null)
                {
                    // The field is nulled after disposal, so the graph is not disposed twice.
                    m_UnusedToneErrorGraph.Dispose();
                    m_UnusedToneErrorGraph = null;
                }
            }

            // Cleared whether or not disposing is true.
            components = null;

            // The base is disposed before the flag is set, so a throw from base.Dispose leaves the
            // instance marked as not disposed.
            base.Dispose(disposing);

            // Indicate that the instance has been disposed.
            m_isDisposed = true;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_UnusedToneErrorGraph = new WlanAXUnusedToneErrorGraph();
            this.SuspendLayout();
            // 
            // m_UnusedToneErrorGraph
            // 
            this.m_UnusedToneErrorGraph.AllowDrop = true;
            this.m_UnusedToneErrorGraph.AnnIsLinesTopAuto = true;
            this.m_UnusedToneErrorGraph.AnnotationOn = true;
            this.m_UnusedToneErrorGraph.AnnXColor = System.Drawing.Color.White;
            this.m_UnusedToneErrorGraph.AnnXNumberType = NumberType.Number;
            this.m_UnusedToneErrorGraph.AnnXTitle = "";
            this.m_UnusedToneErrorGraph.AnnXVisible = false;
            this.m_UnusedToneErrorGraph.AnnXYIsForeColor = true;
            this.m_UnusedToneErrorGraph.AnnYColor = System.Drawing.Color.White;
            this.m_UnusedToneErrorGraph.AnnYNumberType = NumberType.Number;
            this.m_UnusedToneErrorGraph.AnnYTitle = "";
            this.m_UnusedToneErrorGraph.AnnYVisible = false;
            this.m_UnusedToneErrorGraph.BackColor = System.Drawing.Color.Black;
            this.m_UnusedToneErrorGraph.BorderStyle = BorderType.NoBorder;
            this.m_UnusedToneErrorGraph.DataAsStrings = new string[] {
        ""};
            this.m_UnusedToneErrorGraph.DataCount = 6;
            this.m_UnusedToneErrorGraph.DataXUnit = "";
            this.m_UnusedToneErrorGraph.DataYUnit = "";
            this.m_UnusedToneErrorGraph.DebugMask = ((short)(0));
            this.m_UnusedToneErrorGraph.DebugName = "";
            this.m_UnusedToneErrorGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_UnusedToneErrorGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_UnusedToneErrorGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_UnusedToneErrorGraph.DrawBarType = BarDrawType.Normal;
            this.m_UnusedToneErrorGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_UnusedToneErrorGraph.DrawGraphType = GraphDrawType.Line;
            this.m_UnusedToneErrorGraph.DrawLimit = DrawLimitType.Normal;
            this.m_UnusedToneErrorGraph.DrawLineWidth = ((float)(0));
            this.m_UnusedToneErrorGraph.DrawPointType = PointDrawType.Normal;
            this.m_UnusedToneErrorGraph.DrawShapeSize = 180;
            this.m_UnusedToneErrorGraph.DrawShapeType = ShapeDrawType.SolidCircle;
            this.m_UnusedToneErrorGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_UnusedToneErrorGraph.DrawSymPilotShape = StateType.SolidSquare;
            this.m_UnusedToneErrorGraph.DrawSymPilotSize = ((float)(15));
            this.m_UnusedToneErrorGraph.DrawSymStateShape = StateType.SolidSquare;
            this.m_UnusedToneErrorGraph.DrawSymStateSize = ((float)(15));
            this.m_UnusedToneErrorGraph.DrawSymType = SymbolDrawType.SolidCircle;
            this.m_UnusedToneErrorGraph.GraticuleOn = true;
            this.m_UnusedToneErrorGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_UnusedToneErrorGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_UnusedToneErrorGraph.GridBorderLineWidth = ((float)(2));
            this.m_UnusedToneErrorGraph.GridBorderStyle = BorderType.NoBorder;
            this.m_UnusedToneErrorGraph.GridColor = System.Drawing.Color.Gray;
            this.m_UnusedToneErrorGraph.GridLineWidth = ((float)(1));
            this.m_UnusedToneErrorGraph.GridText = new string[] {
        ""};
            this.m_UnusedToneErrorGraph.GridVisible = true;
            this.m_UnusedToneErrorGraph.GridXLineType = GridDrawType.Solid;
            this.m_UnusedToneErrorGraph.GridXMaxDecades = 10;
            this.m_UnusedToneErrorGraph.GridXTicks = ((short)(10));
            this.m_UnusedToneErrorGraph.GridYLineType = GridDrawType.Solid;
            this.m_UnusedToneErrorGraph.GridYTicks = ((short)(10));
            this.m_UnusedToneErrorGraph.IsChanged = false;
            this.m_UnusedToneErrorGraph.IsCustomerMarker = false;
            this.m_UnusedToneErrorGraph.IsKeyTranslateEnable = false;
            this.m_UnusedToneErrorGraph.IsRefreshOnChanged = true;
            this.m_UnusedToneErrorGraph.Location = new System.Drawing.Point(0, 0);
            this.m_UnusedToneErrorGraph.MkrColor = System.Drawing.Color.Red;
            this.m_UnusedToneErrorGraph.MkrIsOnDataPoint = true;
            this.m_UnusedToneErrorGraph.MkrsCount = ((ushort)(0));
            this.m_UnusedToneErrorGraph.MkrShape = MkrShapeType.UpTriangle;
            this.m_UnusedToneErrorGraph.MkrsIsAnnotVisible = true;
            this.m_UnusedToneErrorGraph.MkrsIsCustom = true;
            this.m_UnusedToneErrorGraph.MkrsIsKeyEnable = true;
            this.m_UnusedToneErrorGraph.MkrsIsMouseEnable = true;
            this.m_UnusedToneErrorGraph.MkrsLineWidth = ((float)(0));
            this.m_UnusedToneErrorGraph.MkrVisible = false;
            this.m_UnusedToneErrorGraph.Name = "m_UnusedToneErrorGraph";
            this.m_UnusedToneErrorGraph.NumHDisplayLines = 2;
            this.m_UnusedToneErrorGraph.SclXCoordinate = XCoordType.Linear;
            this.m_UnusedToneErrorGraph.SclXDataMax = 1E+07;
            this.m_UnusedToneErrorGraph.SclXDataMin = 1000000;
            this.m_UnusedToneErrorGraph.SclXStyle = XAxisType.CenterSpan;
            this.m_UnusedToneErrorGraph.SclYCoordinate = YCoordType.Linear;
            this.m_UnusedToneErrorGraph.SclYMax = 0;
            this.m_UnusedToneErrorGraph.SclYMin = -120;
            this.m_UnusedToneErrorGraph.SclYStyle = YAxisType.RefValue;
            this.m_UnusedToneErrorGraph.SelectedMarker = 1;
            this.m_UnusedToneErrorGraph.SelectedTrace = 1;
            this.m_UnusedToneErrorGraph.Size = new System.Drawing.Size(528, 408);
            this.m_UnusedToneErrorGraph.TabIndex = 1;
            this.m_UnusedToneErrorGraph.Text = "m_UnusedToneErrorGraph";
            this.m_UnusedToneErrorGraph.Title = "";
            this.m_UnusedToneErrorGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_UnusedToneErrorGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_UnusedToneErrorGraph.YCenter = null;
            this.Controls.Add(this.m_UnusedToneErrorGraph);
            this.Name = "UnusedToneErrorGraph";
            this.Size = new System.Drawing.Size(528, 408);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Activate overrides
        /// </summary>
        protected override void Activate()
        {
            // This only guards against use after disposal; handler wiring lives in
            // ControlActivate.
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("UnusedToneErrorGraph");
            }
        }
        /// <summary>
        /// InActivate overrides
        /// </summary>
        protected override void InActivate()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException("UnusedToneErrorGraph");
            }
        }

        /// <summary>
        /// Handles when the X Scale has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void XScaleChanged(object sender, EventArgs e)
        {
            // Parameter values are read when the queued delegate runs, not when the event fires,
            // so each queued update applies the values current at that moment.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                Utilities.AdjustXScale(
                           m_UnusedToneErrorGraph,
                           m_xRef.Value,
                           m_xScaleDiv.Value,
                           (XRefPositionIQ)m_xRefPos.Value,
                           true);
                m_UnusedToneErrorGraph.Refresh(RefreshType.NoCreate);
            }));
        }

        /// <summary>
        /// Handles when the Y Scale has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void YScaleChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                // The scale is adjusted before UpdateYrefAnnot, and the annotation and refresh
                // follow in the same delegate.
                Utilities.AdjustYScale(
                           m_UnusedToneErrorGraph,
                           m_yRefLog.Value,
                           m_yScaleDivLog.Value,
                           (YRefPosition)m_yRefPosLog.Value);
                this.UpdateYrefAnnot();
                m_UnusedToneErrorGraph.Refresh(RefreshType.NoCreate);
            }));
        }

        /// <summary>
        /// Updates the reference level 
        /// </summary>
        private void UpdateYrefAnnot()
        {
            // The unit type is set before the value, so the reference value is shown as log power.
            m_UnusedToneErrorGraph.YRef.UnitType = YUnitType.LogPwr;
            ((TextDisplay)m_UnusedToneErrorGraph.YRef).Value = m_yRefLog.Value;
        }

        /// <summary>
        /// Handles when the dirty marker has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                // Read by name on each change instead of through the m_dirtyMarker field; the
                // marker's visibility follows the parameter's boolean value.
                Keysight.SA.Data.IBooleanParameter dirtyParam =
                    m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");

                m_UnusedToneErrorGraph.DirtyMarker.Visible = dirtyParam.Value;
                // Invalidate(false) repaints the graph without invalidating its child controls.
                m_UnusedToneErrorGraph.Invalidate(false);
            }));
        }

        /// <summary>
        /// Draws unused tone error results
        /// </summary>
        public void DrawResults()
        {
            // Runs on the caller's thread; unlike the scale handlers, it does not go through
            // SafeBeginInvoke.
            this.UpdateGraphResultControl();

            m_UnusedToneErrorGraph.Refresh(RefreshType.NoCreate);
            // Otherwise Axis with scale label will not be drawn.
            m_UnusedToneErrorGraph.Refresh(RefreshType.Create);
            // Also invalidates this control, not just the graph.
            this.Invalidate();
        }

        /// <summary>
        /// Updates trace and bars for Unused Tone Error
        /// </summary>
        public void UpdateGraphResultControl()
        {
            // The trace is written first; UpdateBarResults refreshes the graph itself only when it
            // actually redraws bars.
            this.UpdateTrace();
            this.UpdateBarResults();
        }

        private void UpdateTrace()
        {
            // Example: 256 subcarriers give -128, so with an interval of 1 point i sits at x = i -
            // 128. For 243 subcarriers, integer division gives -121.
            int firstSubcarrierIndex = -(_totalSubCarrierNum.Value / 2);
            double interval = 1;
            // The array length is passed for both count arguments, so every element of the power
            // array is plotted.
            this.UnusedToneErrorGraph.Traces[0].Update(firstSubcarrierIndex, interval, _powerVsSubCarrierV.Value, _powerVsSubCarrierV.Value.Length, _powerVsSubCarrierV.Value.Length);
        }

        /// <summary>
        /// Update bar results
        /// </summary>
        private void UpdateBarResults()
        {
            // Offsets inside each 20-float user info record. Example: RU index 2 reads elements 48
            // and 49.
            const int ruBegin = 8;
            const int ruNum = 20;
            const int ruEnd = 9;

            
            // Bars are drawn only when there is more than one error value and one full 20-float
            // user info record per error value. Otherwise the previous bars are left as they were.
            if (_unusedToneErrorVsRuV != null && _unusedToneErrorVsRuV.Value.Length > 1 && _UserInfoV != null &&
                _UserInfoV.Value.Length >= ruNum * _unusedToneErrorVsRuV.Value.Length)
            {
                // One bar per error value; the bar count is reset on every update.
                m_UnusedToneErrorGraph.Bars.Count = _unusedToneErrorVsRuV.Value.Length;
                for (int index = 0; index < _unusedToneErrorVsRuV.Value.Length; index++)
                {
                    var ruFistIndex = (int)_UserInfoV.Value[(index * ruNum) + ruBegin];
                    var ruEndIndex = (int)_UserInfoV.Value[(index * ruNum) + ruEnd];
                    // Example: first position -122 and last -97 give a bar centred at -109.5 with
                    // width 26. Both ends are counted, hence the + 1.
                    m_UnusedToneErrorGraph.Bars[index].X = (ruFistIndex + (double)ruEndIndex) / 2;
                    m_UnusedToneErrorGraph.Bars[index].ReferenceBw = ruEndIndex - ruFistIndex + 1; // Bar Width

                    // The bar at the active RU index gets margin 1 and no limit; every other bar
                    // gets margin 12 with its limit enabled.
                    m_UnusedToneErrorGraph.Bars[index].ArrowMarginPercent =
                        _activeRuIndex.Value == index ? 1 : 12;
                    m_UnusedToneErrorGraph.Bars[index].LimitEnable = _activeRuIndex.Value == index ? 
                        false : true;
                    // The limit mask is indexed like the error vector, so it must hold at least as
                    // many entries; the condition above does not test its length.
                    m_UnusedToneErrorGraph.Bars[index].LimitValue = (double)_unusedToneErrorLimitMaskV.Value[index];
                    m_UnusedToneErrorGraph.Bars[index].Visible = true;
                    m_UnusedToneErrorGraph.Bars[index].ValueText.Unit = "dB";
                    m_UnusedToneErrorGraph.Bars[index].ValueText.Value = (double)_unusedToneErrorVsRuV.Value[index];
                }
                // The float error values are widened into a new double array for UpdateBars.
                double[] barResultData = convertToDouble(_unusedToneErrorVsRuV.Value.ToArray());
                m_UnusedToneErrorGraph.Bars.UpdateBars(barResultData);

                if (null != m_UnusedToneErrorGraph)
                {
                    m_UnusedToneErrorGraph.Refresh(RefreshType.Create);
                    m_UnusedToneErrorGraph.Invalidate(false); 
                }
            }
        }

        /// <summary>
        /// Returns null for null input; otherwise returns a new array of the same length with each
        /// float widened to double.
        /// </summary>
        double[] convertToDouble(float[] inputArray)
        {
            if (null == inputArray)
            {
                return null;
            }
            double[] outputArray = new double[inputArray.Length];
            for (int i = 0; i < inputArray.Length; i++)
            {
                outputArray[i] = (double)inputArray[i];
            }

            return outputArray;
        }

        /// <summary>
        /// Init data
        /// </summary>
        private void InitializeData()
        {
            // Every parameter is fetched once by name here, and all handlers and DrawResults
            // dereference these fields, so this must run before any of them.
            _activeRuIndex = m_data.SafeGet<Keysight.SA.Data.IIntParameter>("Ofdm11axActiveRuIndex");
            _powerVsSubCarrierV = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("Ofdm11axPowerVsSubCarrierV");
            _unusedToneErrorVsRuV = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("Ofdm11axUnusedToneErrorVsRuV");
            _unusedToneErrorLimitMaskV = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("UnusedToneErrorLimitMask");
            _UserInfoV = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>(NameStrings.OFDM11acUserInfoV);
            _totalSubCarrierNum = m_data.SafeGet<Keysight.SA.Data.IIntParameter>(NameStrings.TotalSubCarrierNum);
            // Fetched here as the concrete BooleanParameter so it can be passed to
            // EventConnectionManager, while the handler reads the same name through
            // IBooleanParameter.
            m_dirtyMarker = m_data.SafeGet<Keysight.SA.Data.BooleanParameter>("DirtyMarker");
            m_xRef = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XScaleRefUnusedToneError);
            m_xScaleDiv = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.XScaleDivUnusedToneError);
            m_xRefPos = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.XScaleRefPosUnusedToneError);
            m_yRefLog = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.YScaleRefUnusedToneError);
            m_yScaleDivLog = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>(NameStrings.YScaleDivUnusedToneError);
            m_yRefPosLog = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.YScaleRefPosUnusedToneError);
        }

        /// <summary>
        /// The unused tone error graph
        /// </summary>
        public WlanAXUnusedToneErrorGraph UnusedToneErrorGraph => m_UnusedToneErrorGraph;
    }
}
