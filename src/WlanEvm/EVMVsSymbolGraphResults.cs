/*
 * Shows the measurement's smoothed EVM per symbol as a single symbol trace, with the symbol number
 * on the X axis. The constructor builds the graph, then looks up the offset, scale and
 * dirty-marker parameters in the parent measurement's data dictionary. ControlActivate subscribes
 * handlers to those parameters and applies their current values, and ControlInactivate
 * unsubscribes them. The scale and dirty-marker handlers queue their graph updates through
 * ControlsHelper.SafeBeginInvoke. DrawResults reads the latest smoothed EVM list into trace 0 and
 * refreshes the graph.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Utils;


namespace Agilent.SA.Measurements.WlanEvm
{
    [System.ComponentModel.DesignerCategory("")]
    public class EVMVsSymbolGraphResults : ResultControl    {
 
        #region members

        private System.ComponentModel.IContainer components;
        private Agilent.SA.Application.IMeasurement m_ParentMeas;
        private IqErrorVsSymbolGraph m_CurrentGraph;

        //Measurement data
        private IDataDictionary m_data;
        /// <summary>
        /// Gives the X position of the first plotted symbol, which is the start of trace 0 in
        /// OnTraceUpdated.
        /// </summary>
        private IIntParameter m_measOffset;

        private IDoubleParameter m_xRef;
        private IDoubleParameter m_xScaleDiv;
        private IEnumParameter m_xRefPos;
        private IDoubleParameter m_yRefLog;
        private IDoubleParameter m_yScaleDivLog;
        private IEnumParameter m_yRefPosLog;
        /// <summary>
        /// The handlers are built once in the constructor, so the same delegate instances are
        /// registered for every parameter they watch.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_dirtyMarkerHandler;
        private IBooleanParameter m_dirtyMarker;
        private object m_lock = new object();

        #endregion

        #region constructor/destructor

        //constructor
        public EVMVsSymbolGraphResults(Agilent.SA.Application.IMeasurement parent)
        {
            // Must run first: it creates m_CurrentGraph, which the rest of the constructor
            // configures.
            InitializeComponent();

            m_ParentMeas = parent; 
            // The cast throws InvalidCastException if the parent measurement does not implement
            // IDataContainer.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;
            // Fills the parameter fields that ControlActivate later subscribes to and that the
            // scale handlers read.
            InitializeObjects();

            m_CurrentGraph.XAxisTitle.Text = "Symbol";
            m_CurrentGraph.XAxisTitle.Width = 90;
            // Only one trace is used; OnTraceUpdated always writes to Traces[0].
            m_CurrentGraph.NumOfTraces = 1;

            m_XScale_ChangedHandler = new EventHandler(XScaleChanged);
            m_YScale_ChangedHandler = new EventHandler(YScaleChanged);
            m_dirtyMarkerHandler = new EventHandler(DirtyMarkerValueChanged);

            // Replaces the empty title that InitializeComponent sets.
            m_CurrentGraph.Title = "EVM vs. Symbol";
            DefaultGraph = m_CurrentGraph;

            // Set the default display options.
            m_CurrentGraph.CDraw.SymType = SymbolDrawType.Diamond;
            m_CurrentGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Do any cleanup needed at the end of a measurement.  This is called after the last results are drawn.
        public void ReleaseResources()
        {
            m_CurrentGraph.Traces.ReleaseResources();
        }

        #endregion

        #region properties/data changes

        //reference parameters
        private void InitializeObjects()
        {
            m_measOffset = m_data.SafeGet<IIntParameter>(NameStrings.MeasOffset);
            m_xRef = m_data.SafeGet<IDoubleParameter>(NameStrings.XScaleRefEvmSymbol);
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>(NameStrings.XScaleDivEvmSymbol);
            m_xRefPos = m_data.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmSymbol);

            m_yRefLog = m_data.SafeGet<IDoubleParameter>(NameStrings.YScaleRefEvmSymb);
            m_yScaleDivLog = m_data.SafeGet<IDoubleParameter>(NameStrings.YScaleDivEvmSymb);
            m_yRefPosLog = m_data.SafeGet<IEnumParameter>(NameStrings.YScaleRefPosEvmSymb);

            // Looked up by a literal key rather than a NameStrings constant;
            // DirtyMarkerValueChanged looks it up again by the same key.
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        public void ControlActivate()
        {
            EventConnectionManager.Add(m_xRef, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_xScaleDiv, m_XScale_ChangedHandler);
            EventConnectionManager.Add(m_xRefPos, m_XScale_ChangedHandler);

            EventConnectionManager.Add(m_yRefLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_yScaleDivLog, m_YScale_ChangedHandler);
            EventConnectionManager.Add(m_yRefPosLog, m_YScale_ChangedHandler);

            EventConnectionManager.Add(m_dirtyMarker, m_dirtyMarkerHandler);
            // The handlers are called directly so that the graph shows the current parameter
            // values at once, without waiting for the next change event.
            DirtyMarkerValueChanged(this, EventArgs.Empty);

            YScaleChanged(this, EventArgs.Empty);
            XScaleChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            // Remove takes only the parameter, so each one is fully disconnected whatever handler
            // was added for it.
            EventConnectionManager.Remove(m_xRef);
            EventConnectionManager.Remove(m_xScaleDiv);
            EventConnectionManager.Remove(m_xRefPos);

            EventConnectionManager.Remove(m_yRefLog);
            EventConnectionManager.Remove(m_yScaleDivLog);
            EventConnectionManager.Remove(m_yRefPosLog);

            EventConnectionManager.Remove(m_dirtyMarker);
        }
        
        public delegate void AdjustScale();

        public void XScaleChanged(object sender, EventArgs e)
        {
            // The delegate runs later through SafeBeginInvoke, so the parameter values are read
            // when it runs, not when the event fires.
            MethodInvoker ac = delegate
                {
                    Utilities.AdjustXScale(m_CurrentGraph,
                    m_xRef.Value, 
                    m_xScaleDiv.Value,
                    (XRefPositionIQ)m_xRefPos.Value, 
                    true);

                    m_CurrentGraph.Refresh(RefreshType.InvalidateGraphDataOnly); 
                };

            ControlsHelper.SafeBeginInvoke(this, ac);
        }

        public void YScaleChanged(object sender, EventArgs e)
        {
            MethodInvoker ac = delegate
            {
                Utilities.AdjustYScale(m_CurrentGraph,
                    m_yRefLog.Value,
                    m_yScaleDivLog.Value,
                    (YRefPosition)m_yRefPosLog.Value);

                // Sets the Y reference annotation to the new reference value, shown as a percent.
                this.UpdateYrefAnnot();

                m_CurrentGraph.Refresh(RefreshType.InvalidateGraphDataOnly);
            };

            ControlsHelper.SafeBeginInvoke(this, ac);
        }

        //OnTraceUpdate() updates the graph trace.  It dsiplays EVM vs. Symbol
        private void OnTraceUpdated()
        {
            // SafeGet can return null here; in that case the previous trace stays on screen.
            var smoothedEvm = m_data.SafeGet<SAListParameter<float>>(NameStrings.SmoothedEvmSymbolV);
            if (smoothedEvm == null)
                return;

            // An empty list also leaves the existing trace unchanged.
            if (smoothedEvm.Value.Length < 1) return;

            int recordCount = smoothedEvm.Value.Length;
            double offset = m_measOffset.Value;

            // A single point is drawn larger (100) than a series of points (80).
            if (recordCount == 1)
            {
                m_CurrentGraph.CDraw.ShapeSize = 100;
            }
            else
            {
                m_CurrentGraph.CDraw.ShapeSize = 80;
            }

            // X starts at the measurement offset and steps by 1.0 per record; for example, an
            // offset of 2 with 5 values plots symbols 2 through 6.
            m_CurrentGraph.Traces[0].Update(offset, 1.000, smoothedEvm.Value, recordCount, recordCount);
        }

        // This adjusts the prefix for the Y-Reference.
        private void UpdateYrefAnnot()
        {
            m_CurrentGraph.YRef.UnitType = YUnitType.Percent;
            ((TextDisplay)m_CurrentGraph.YRef).Value = m_yRefLog.Value;
        }

        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            MethodInvoker ac = delegate
            {
                // The parameter is fetched again from the dictionary instead of using
                // m_dirtyMarker. A null result here would throw on the next line.
                var dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

                m_CurrentGraph.DirtyMarker.Visible = dirtyMarker.Value;
                // Invalidate(false) repaints only the graph control, not its child controls.
                m_CurrentGraph.Invalidate(false);
            };

            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, ac);
        }

        // This method redraws the graph.
        public void DrawResults()
        {
            // Updates the trace data first, so the two refreshes below draw the new values and
            // recompute the metrics.
            OnTraceUpdated();

            m_CurrentGraph.Refresh(RefreshType.InvalidateGraphDataOnly);
            m_CurrentGraph.Refresh(RefreshType.Metrics);
        }

        public IqErrorVsSymbolGraph ErrorVsSymbolGraph
        {
            get { return m_CurrentGraph; }
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer defaults for the graph. The constructor later overrides the title, X-axis title
        /// and trace count, and ControlActivate overrides the axis scales.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CurrentGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.SuspendLayout();
            this._border.Name = "_border"; // This is the (private) name. It doesn't change the public name.

            this._border.Size = new System.Drawing.Size(376, 256);
            this.m_CurrentGraph.AllowDrop = true;
            this.m_CurrentGraph.AnnIsLinesTopAuto = true;
            this.m_CurrentGraph.AnnotationOn = true;
            this.m_CurrentGraph.AnnXColor = System.Drawing.Color.White;
            this.m_CurrentGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Numeric;
            this.m_CurrentGraph.AnnXTitle = "";
            this.m_CurrentGraph.AnnXVisible = false;
            this.m_CurrentGraph.AnnXYIsForeColor = true;
            this.m_CurrentGraph.AnnYColor = System.Drawing.Color.White;
            this.m_CurrentGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Numeric;
            this.m_CurrentGraph.AnnYTitle = "";
            this.m_CurrentGraph.AnnYVisible = false;
            this.m_CurrentGraph.BackColor = System.Drawing.Color.Black;
            this.m_CurrentGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Standard;
            this.m_CurrentGraph.DataAsStrings = new string[] {
        ""};
            this.m_CurrentGraph.DataCount = 6;
            this.m_CurrentGraph.DataXUnit = "";
            this.m_CurrentGraph.DataYUnit = "";
            this.m_CurrentGraph.DebugMask = 0;
            this.m_CurrentGraph.DebugName = "";
            this.m_CurrentGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_CurrentGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_CurrentGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_CurrentGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Bar;
            this.m_CurrentGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_CurrentGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Symbol;
            this.m_CurrentGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.Off;
            this.m_CurrentGraph.DrawLineWidth = 0F;
            this.m_CurrentGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.IQ;
            this.m_CurrentGraph.DrawShapeSize = 180;
            this.m_CurrentGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Plus;
            this.m_CurrentGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_CurrentGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.X;
            this.m_CurrentGraph.DrawSymPilotSize = 15F;
            this.m_CurrentGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.X;
            this.m_CurrentGraph.DrawSymStateSize = 15F;
            this.m_CurrentGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Normal;
            this.m_CurrentGraph.GraticuleOn = true;
            this.m_CurrentGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_CurrentGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_CurrentGraph.GridBorderLineWidth = 2F;
            this.m_CurrentGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Standard;
            this.m_CurrentGraph.GridColor = System.Drawing.Color.Gray;
            this.m_CurrentGraph.GridLineWidth = 1F;
            this.m_CurrentGraph.GridText = new string[] {
        ""};
            this.m_CurrentGraph.GridVisible = true;
            this.m_CurrentGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Fine;
            this.m_CurrentGraph.GridXMaxDecades = 10;
            this.m_CurrentGraph.GridXTicks = ((short)(10));
            this.m_CurrentGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Fine;
            this.m_CurrentGraph.GridYTicks = ((short)(10));
            this.m_CurrentGraph.IsChanged = false;
            this.m_CurrentGraph.IsCustomerMarker = false;
            this.m_CurrentGraph.IsKeyTranslateEnable = false;
            this.m_CurrentGraph.IsRefreshOnChanged = true;
            this.m_CurrentGraph.Location = new System.Drawing.Point(0, 0);
            this.m_CurrentGraph.MkrColor = System.Drawing.Color.Red;
            this.m_CurrentGraph.MkrIsOnDataPoint = true;
            this.m_CurrentGraph.MkrsCount = 0;
            this.m_CurrentGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.X;
            this.m_CurrentGraph.MkrsIsAnnotVisible = true;
            this.m_CurrentGraph.MkrsIsCustom = true;
            this.m_CurrentGraph.MkrsIsKeyEnable = true;
            this.m_CurrentGraph.MkrsIsMouseEnable = true;
            this.m_CurrentGraph.MkrsLineWidth = 0F;
            this.m_CurrentGraph.MkrVisible = false;
            this.m_CurrentGraph.Name = "m_CurrentGraph";
            this.m_CurrentGraph.NumHDisplayLines = 2;
            this.m_CurrentGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_CurrentGraph.SclXDataMax = 10000000D;
            this.m_CurrentGraph.SclXDataMin = 1000000D;
            this.m_CurrentGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Absolute;
            this.m_CurrentGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_CurrentGraph.SclYMax = 0D;
            this.m_CurrentGraph.SclYMin = -120D;
            this.m_CurrentGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Absolute;
            this.m_CurrentGraph.SelectedMarker = 1;
            this.m_CurrentGraph.SelectedTrace = 1;
            this.m_CurrentGraph.Size = new System.Drawing.Size(376, 256);
            this.m_CurrentGraph.TabIndex = 1;
            this.m_CurrentGraph.Text = "iqErrorVsSymbolGraph";
            this.m_CurrentGraph.Title = "";
            this.m_CurrentGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_CurrentGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            this.m_CurrentGraph.YCenter = null;
            this.Controls.Add(this.m_CurrentGraph);
            this.Name = "SubcarrierEvmControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this.m_CurrentGraph, 0);
            this.Controls.SetChildIndex(_border, 0); // put _border on top of m_CurrentGraph
            this.ResumeLayout(false);
        }
        #endregion
    }

}
