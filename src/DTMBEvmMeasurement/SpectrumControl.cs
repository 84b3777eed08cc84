/*
 * Displays a measured spectrum trace on a graph, with frequency on the X axis and dBm on the Y
 * axis, and keeps both axes in step with scale parameters held in the measurement's data
 * dictionary. The constructor builds the graph and derives how many points to plot.
 * ControlActivate and ControlInactivate attach and detach the parameter-change handlers.
 * DrawResults reads the latest "Spectrum" list, plots it around the center frequency and then
 * rescales both axes. Scale handlers marshal their redraws onto the GUI thread. In auto mode the
 * control writes its computed reference and per-division values back to the parameters, detaching
 * its own handlers while it does so.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum.Core;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Result control that owns one IqErrorVsSymbolGraph and a resolution-bandwidth label docked
    /// beneath it; its parent measurement supplies the data dictionary it reads from.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SpectrumControl : Agilent.SA.Application.Controls.ResultControl
    {
        public delegate void AdjustScale();
        private System.ComponentModel.IContainer components;

        private Agilent.SA.Application.IMeasurement m_ParentMeas;

        /// <summary>
        /// Data dictionary of the parent measurement; every parameter this control reads or writes
        /// is looked up here by name on each use.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        private DTMBEvmViewContainer m_ParentDisplay;

        /// <summary>
        /// Latest spectrum list. DrawResults sets it, ControlInactivate and ReleaseResources clear
        /// it, and OnTraceUpdated and ScaleY do nothing with the trace while it is null.
        /// </summary>
        private Keysight.SA.Data.SAListParameter<float> m_SpectrumTrace;

        /// <summary>
        /// Handlers are stored in fields so every += and -= below uses the same delegate instance
        /// for a given handler.
        /// </summary>
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;

        // Define drawtype and linewidth for vector data
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[2] { GraphDrawType.Line, GraphDrawType.Line };
        /// <summary>
        /// Per-trace draw settings passed to the graph's draw engine in DrawResults; index 0 and
        /// index 1 are paired with the matching entries of m_LineWidth.
        /// </summary>
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[2] { SymbolDrawType.NoSymbols, SymbolDrawType.Shapes };

        private float[] m_LineWidth = new float[2] { 1, 1.5f };       // For Carrier Spec and average trace        

        private Agilent.SA.Graph.IqErrorVsSymbolGraph m_SpectrumGraph;
        /// <summary>
        /// Stays at 0 or 1; it makes ControlActivate subscribe the scale handlers only once and
        /// ControlInactivate unsubscribe them only after a subscribe.
        /// </summary>
        private int m_eventCount = 0;

        private EventHandler m_dirtyMarkerHandler;

        //For OFDM-subcarrier Spectrum
        protected Keysight.SA.Data.IBooleanParameter m_GraticuleOn;

        private System.Windows.Forms.Label m_RBW;
        /// <summary>
        /// Spacing between plotted points in Hz; together with numSubcarr it fixes the plotted
        /// span.
        /// </summary>
        private double CarrierSpacing_Hz;
        private int numSubcarr;

        /// <summary>
        /// InitializeComponent must run first because it creates m_SpectrumGraph and the label.
        /// m_ParentDisplay must be assigned before InitializeParameters, which registers through
        /// its connection manager.
        /// </summary>
        public SpectrumControl(Agilent.SA.Application.IMeasurement parent, DTMBEvmViewContainer display)
        {
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_data = m_ParentMeas.DataDictionary;

            m_SpectrumGraph.XAxisTitle.Text = "Frequency";
            m_SpectrumGraph.XAxisTitle.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_SpectrumGraph.XAxisTitle.Width = 150;
            m_SpectrumGraph.XAxisTitle.Height = 30;
            m_SpectrumGraph.XLeftText.FormatType = "F2";
            m_SpectrumGraph.XRightText.FormatType = "F2";
            // These values replace the designer settings from InitializeComponent, for example
            // cutting the trace count from 18 to 1.
            m_SpectrumGraph.YMin = -150;
            m_SpectrumGraph.YRange = 200;
            m_SpectrumGraph.NumOfTraces = 1;
            m_SpectrumGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_SpectrumGraph.Title = "Spectrum";

            m_XScale_ChangedHandler = XScale_Changed;
            m_YScale_ChangedHandler = YScale_Changed;
            m_XAutoScale_ChangedHandler = XAutoScale_Changed;
            m_YAutoScale_ChangedHandler = YAutoScale_Changed;

            m_dirtyMarkerHandler = dirtyMarker_ValueChanged;

            this.InitializeParameters();

            //Calculate number of subcarr
            CarrierSpacing_Hz = 1845.703125;

            // Integer truncation: 10000000 / 1845.703125 is about 5417.99, so numSubcarr is 5417.
            numSubcarr = (int)(10000000 / CarrierSpacing_Hz);

            // Makes the spectrum graph the default graph of the base control; UpdateColors reads
            // its background through DefaultGraph.
            this.DefaultGraph = m_SpectrumGraph;

        }

        /// <summary>
        /// Registers OnGraticuleUpdated for the "Evm Graticule On" parameter through the display's
        /// connection manager, so graticule changes reach the graph without a redraw cycle.
        /// </summary>
        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, this.OnGraticuleUpdated);
        }


        /// <summary>
        /// Exposes the graph so the container can reach it directly, for example to handle markers.
        /// </summary>
        public Agilent.SA.Graph.IqErrorVsSymbolGraph SpectrumGraph
        {
            get { return this.m_SpectrumGraph; }
        }

        /// <summary>
        /// Designer-style setup. Several values here, such as NumOfTraces and Title, are
        /// overwritten afterwards by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_SpectrumGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.m_RBW = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // _border
            //
            this._border.Size = new System.Drawing.Size(376, 256);
            //
            // m_SpectrumGraph
            //
            this.m_SpectrumGraph.AllowDrop = true;
            this.m_SpectrumGraph.AnnIsLinesTopAuto = true;
            this.m_SpectrumGraph.AnnotationOn = true;
            this.m_SpectrumGraph.AnnXColor = System.Drawing.Color.White;
            this.m_SpectrumGraph.AnnXNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Integer));
            this.m_SpectrumGraph.AnnXTitle = "";
            this.m_SpectrumGraph.AnnXVisible = false;
            this.m_SpectrumGraph.AnnXYIsForeColor = true;
            this.m_SpectrumGraph.AnnYColor = System.Drawing.Color.White;
            this.m_SpectrumGraph.AnnYNumberType = ((Agilent.SA.Graph.DrawEngine.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.Integer));
            this.m_SpectrumGraph.AnnYTitle = "";
            this.m_SpectrumGraph.AnnYVisible = false;
            this.m_SpectrumGraph.BackColor = System.Drawing.Color.Black;
            this.m_SpectrumGraph.BorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_SpectrumGraph.DataAsStrings = new string[] { "" };
            this.m_SpectrumGraph.DataCount = 18;
            this.m_SpectrumGraph.DataXUnit = "";
            this.m_SpectrumGraph.DataYUnit = "";
            this.m_SpectrumGraph.DebugMask = 0;
            this.m_SpectrumGraph.DebugName = "";
            this.m_SpectrumGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_SpectrumGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SpectrumGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_SpectrumGraph.DrawBarType = ((Agilent.SA.Graph.DrawEngine.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.Full));
            this.m_SpectrumGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_SpectrumGraph.DrawGraphType = ((Agilent.SA.Graph.DrawEngine.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.Line));
            this.m_SpectrumGraph.DrawLimit = ((Agilent.SA.Graph.DrawEngine.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.BothLimits));
            this.m_SpectrumGraph.DrawLineWidth = 0;
            this.m_SpectrumGraph.DrawPointType = ((Agilent.SA.Graph.DrawEngine.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.Dot));
            this.m_SpectrumGraph.DrawShapeSize = 180;
            this.m_SpectrumGraph.DrawShapeType = ((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.Diamond));
            this.m_SpectrumGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_SpectrumGraph.DrawSymPilotShape = ((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.S0));
            this.m_SpectrumGraph.DrawSymPilotSize = 15F;
            this.m_SpectrumGraph.DrawSymStateShape = ((Agilent.SA.Graph.DrawEngine.StateType)(Agilent.SA.Graph.DrawEngine.StateType.S0));
            this.m_SpectrumGraph.DrawSymStateSize = 15F;
            this.m_SpectrumGraph.DrawSymType = ((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.NoSymbols));
            this.m_SpectrumGraph.GraticuleOn = true;
            this.m_SpectrumGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_SpectrumGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_SpectrumGraph.GridBorderLineWidth = 2F;
            this.m_SpectrumGraph.GridBorderStyle = ((Agilent.SA.Graph.DrawEngine.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.None));
            this.m_SpectrumGraph.GridColor = System.Drawing.Color.Gray;
            this.m_SpectrumGraph.GridLineWidth = 1F;
            this.m_SpectrumGraph.GridText = new string[] { "" };
            this.m_SpectrumGraph.GridVisible = true;
            this.m_SpectrumGraph.GridXLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
            this.m_SpectrumGraph.GridXMaxDecades = 10;
            this.m_SpectrumGraph.GridXTicks = ((short)(10));
            this.m_SpectrumGraph.GridYLineType = ((Agilent.SA.Graph.DrawEngine.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid));
            this.m_SpectrumGraph.GridYTicks = ((short)(10));
            this.m_SpectrumGraph.IsChanged = false;
            this.m_SpectrumGraph.IsCustomerMarker = false;
            this.m_SpectrumGraph.IsKeyTranslateEnable = false;
            this.m_SpectrumGraph.IsRefreshOnChanged = true;
            this.m_SpectrumGraph.Location = new System.Drawing.Point(0, 0);
            this.m_SpectrumGraph.MkrColor = System.Drawing.Color.Red;
            this.m_SpectrumGraph.MkrIsOnDataPoint = true;
            this.m_SpectrumGraph.MkrsCount = 0;
            this.m_SpectrumGraph.MkrShape = ((Agilent.SA.Graph.DrawEngine.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.Shape));
            this.m_SpectrumGraph.MkrsIsCustom = true;
            this.m_SpectrumGraph.MkrVisible = false;
            this.m_SpectrumGraph.Name = "m_SpectrumGraph";
            this.m_SpectrumGraph.NumHDisplayLines = 2;
            this.m_SpectrumGraph.NumOfTraces = 18;
            this.m_SpectrumGraph.SclXCoordinate = ((Agilent.SA.Graph.DrawEngine.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.Linear));
            this.m_SpectrumGraph.SclXDataMax = 10000000;
            this.m_SpectrumGraph.SclXDataMin = 1000000;
            this.m_SpectrumGraph.SclXStyle = ((Agilent.SA.Graph.DrawEngine.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Standard));
            this.m_SpectrumGraph.SclYCoordinate = ((Agilent.SA.Graph.DrawEngine.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.Linear));
            this.m_SpectrumGraph.SclYMax = 0;
            this.m_SpectrumGraph.SclYMin = -120;
            this.m_SpectrumGraph.SclYStyle = ((Agilent.SA.Graph.DrawEngine.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Standard));
            this.m_SpectrumGraph.SelectedMarker = 1;
            this.m_SpectrumGraph.SelectedTrace = 1;
            this.m_SpectrumGraph.Size = new System.Drawing.Size(376, 256);
            this.m_SpectrumGraph.TabIndex = 2;
            this.m_SpectrumGraph.Title = "";
            this.m_SpectrumGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_SpectrumGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_SpectrumGraph.YCenter = null;
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
            this.m_SpectrumGraph.YUnitConversion = unitConversion1;
            //
            // m_RBW
            //
            this.m_RBW.BackColor = System.Drawing.Color.Transparent;
            this.m_RBW.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_RBW.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RBW.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_RBW.Location = new System.Drawing.Point(0, 231);
            this.m_RBW.Name = "m_RBW";
            this.m_RBW.Size = new System.Drawing.Size(376, 25);
            this.m_RBW.TabIndex = 8;
            this.m_RBW.Text = "Res BW ";
            //
            // SpectrumControl
            //
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_RBW);
            this.Controls.Add(m_SpectrumGraph);
            this.Name = "SpectrumControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(m_SpectrumGraph, 0);
            this.Controls.SetChildIndex(this.m_RBW, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the designer component container if one exists, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Drops the trace reference and has the graph free its trace buffers. The next DrawResults
        /// fetches a fresh list from the dictionary.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_SpectrumTrace = null;
            this.m_SpectrumGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Subscribes to the dirty-marker flag every time it runs. The scale handlers are
        /// subscribed only on the first activation after an inactivation, as guarded by
        /// m_eventCount.
        /// </summary>
        public void ControlActivate()
        {
            Keysight.SA.Data.IBooleanParameter dirtyMarkerParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged += this.m_dirtyMarkerHandler;

            // Applies the current dirty-marker state at once, because a handler added here only
            // sees later changes.
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);

            // Handle the Scaling
            if (m_eventCount == 0)
            {
                // Each scale parameter change calls XScale_Changed, which switches auto off when
                // the user edits a value; the auto flag gets its own handler, which reruns ScaleX.
                m_eventCount++;
                Keysight.SA.Data.IDoubleParameter XRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueSpectrum");
                Keysight.SA.Data.IDoubleParameter XScaleDivParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivSpectrum");
                Keysight.SA.Data.IEnumParameter XPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionSpectrum");
                Keysight.SA.Data.IBooleanParameter XAutoStatusParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingSpectrum");
                XRefValueParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                XScaleDivParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                XPositionParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                XAutoStatusParam.AfterValueChanged += this.m_XAutoScale_ChangedHandler;

                // Same wiring for the Y axis, using the logarithmic-scale parameter set.
                Keysight.SA.Data.IDoubleParameter YRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogSpectrum");
                Keysight.SA.Data.IDoubleParameter YScaleDivParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLogSpectrum");
                Keysight.SA.Data.IEnumParameter YPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLogSpectrum");
                Keysight.SA.Data.IBooleanParameter YAutoStatusParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLogSpectrum");
                YRefValueParam.AfterValueChanged += this.m_YScale_ChangedHandler;
                YScaleDivParam.AfterValueChanged += this.m_YScale_ChangedHandler;
                YPositionParam.AfterValueChanged += this.m_YScale_ChangedHandler;
                YAutoStatusParam.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Mirrors ControlActivate with the same parameter names, so each handler removed here is
        /// the one added there; clearing the trace stops later scaling from using stale data.
        /// </summary>
        public void ControlInactivate()
        {
            Keysight.SA.Data.IBooleanParameter dirtyMarkerParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged -= this.m_dirtyMarkerHandler;

            this.m_SpectrumTrace = null;

            // Handle the Scaling
            if (m_eventCount != 0)
            {
                // Runs only after a subscription, so inactivating twice never removes handlers
                // that were not added.
                m_eventCount--;
                Keysight.SA.Data.IDoubleParameter XRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueSpectrum");
                Keysight.SA.Data.IDoubleParameter XScaleDivParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivSpectrum");
                Keysight.SA.Data.IEnumParameter XPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionSpectrum");
                Keysight.SA.Data.IBooleanParameter XAutoStatusParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingSpectrum");
                XRefValueParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                XScaleDivParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                XPositionParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                XAutoStatusParam.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;

                Keysight.SA.Data.IDoubleParameter YRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogSpectrum");
                Keysight.SA.Data.IDoubleParameter YScaleDivParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLogSpectrum");
                Keysight.SA.Data.IEnumParameter YPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLogSpectrum");
                Keysight.SA.Data.IBooleanParameter YAutoStatusParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLogSpectrum");
                YRefValueParam.AfterValueChanged -= this.m_YScale_ChangedHandler;
                YScaleDivParam.AfterValueChanged -= this.m_YScale_ChangedHandler;
                YPositionParam.AfterValueChanged -= this.m_YScale_ChangedHandler;
                YAutoStatusParam.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Order matters: the trace must be fetched and plotted before ScaleX and ScaleY, because
        /// auto Y scaling reads m_SpectrumTrace and returns early when it is null.
        /// </summary>
        public void DrawResults()
        {
            this.UpdateColors();

            // The label shows the formatted bandwidth value followed by "Hz", so any unit prefix
            // comes from FormattedValue.
            m_RBW.Text = "Res BW " + this.m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("ResSpectrumRBW").FormattedValue + "Hz";

            //EVM SPECTRUM
            if (m_data.Contains("Spectrum"))
            {
                // When "Spectrum" is absent, the previous reference, possibly null, is kept.
                m_SpectrumTrace = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("Spectrum");
            }


            //Draw Results
            this.OnTraceUpdated();

            // Set draw symbol
            m_SpectrumGraph.CData[0].SegCount = numSubcarr;
            // The two-element draw, symbol and width arrays apply to the main trace and to the
            // average trace computed below.
            m_SpectrumGraph.CDraw.SetGraphType(m_GraphDrawType);

            m_SpectrumGraph.CDraw.ShapeSize = 30;
            m_SpectrumGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_SpectrumGraph.CDraw.LineWidth = m_LineWidth;

            //Turn On the Average Calc and draw
            m_SpectrumGraph.CScale.IsAvgCalc = true;
            // The average trace is drawn in the theme's annotation color at 1.5 width.
            m_SpectrumGraph.CDraw.AvgColor = m_SpectrumGraph.Themes.NormalAnnotColor;
            m_SpectrumGraph.CDraw.AvgLineWidth = 1.5f;

            // One value per symbol on both axes, so each list entry maps to exactly one X position
            // spaced CarrierSpacing_Hz apart.
            m_SpectrumGraph.CData.PointsPerSymbol = 1;
            m_SpectrumGraph.CData.XPointsPerSymbol = 1;

            if (m_SpectrumTrace != null)
            {
                // Limits drawing to the first numSubcarr points even if the graph buffer holds
                // more.
                m_SpectrumGraph.Traces[0].NumValidPoints = numSubcarr;
            }

            // The trace is shown only in Mode_TDS_3780; in any other mode it stays loaded but
            // hidden.
            if (m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Mode").Value.Equals(Measurements.DTMBModeParamStateFactory.enumMode.Mode_TDS_3780))
            {
                m_SpectrumGraph.Traces[0].On = true;
            }
            else
            {
                m_SpectrumGraph.Traces[0].On = false;
            }

            this.ScaleX();
            this.ScaleY();           
        }

        /// <summary>
        /// The RBW label is visible only when both annotation flags are true; its text color
        /// contrasts with the graph background, white on black and black otherwise.
        /// </summary>
        private void UpdateColors()
        {
            if (m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ScreenAnnotState").Value && m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SystemAnnotations").Value)
            {
                m_RBW.Visible = true;
            }
            else
            {
                m_RBW.Visible = false;
            }
            m_RBW.BackColor = DefaultGraph.BackColor;
            if (m_RBW.BackColor == System.Drawing.Color.Black)
            {
                m_RBW.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                m_RBW.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// Plots only when the list holds at least numSubcarr values and ignores any extra values.
        /// A shorter or null list leaves the previous trace on the graph.
        /// </summary>
        private void OnTraceUpdated()
        {
            if (m_SpectrumTrace != null && m_SpectrumTrace.Value.Length >= numSubcarr)
            {
                // Channel parameters
                double centerFreq = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency").Value;

                //New start point of plotting
                int temp = numSubcarr;
                // With numSubcarr 5417, temp / 2 is 2708, so the first point sits at center minus
                // 2708 × 1845.703125 = center − 4,998,164.0625 Hz.
                double plotStart = centerFreq - ((temp / 2) * CarrierSpacing_Hz);

                // Passes the start frequency, the step and the values, with numSubcarr as both
                // point counts, so the points run from plotStart in fixed frequency steps.
                m_SpectrumGraph.Traces[0].Update(plotStart, CarrierSpacing_Hz, m_SpectrumTrace.Value, temp, temp);
            }
        }

        /// <summary>
        /// Called for any X scale parameter change. If the sender's text contains "Hz" while auto
        /// scaling is on, auto is turned off so the user's value takes effect. The auto handler is
        /// detached around that write so it does not trigger ScaleX.
        /// </summary>
        public void XScale_Changed(Object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameter XAutoStatusParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingSpectrum");
            if (sender.ToString().Contains("Hz"))
            {
                if (XAutoStatusParam.Value)
                {
                    XAutoStatusParam.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
                    XAutoStatusParam.Value = false;
                    XAutoStatusParam.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
                }
            }

            // Parameter events may arrive off the GUI thread, so the redraw is posted to the
            // control's thread.
            ControlsHelper.SafeBeginInvoke(this, delegate 
            {
                this.AdjustXScale();
            });
        }

        public void XAutoScale_Changed(Object sender, EventArgs e)
        {
            // Note: Can't check for "Control is ReallyVisible" as it is not visible by 
            // default at first. Following call will properly redraw it when displayed.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.ScaleX();
            });
        }

        /// <summary>
        /// Y counterpart of XScale_Changed: a sender whose text contains "dBm" turns auto scaling
        /// off with its handler detached, and then the manual Y scale is applied on the GUI thread.
        /// </summary>
        public void YScale_Changed(Object sender, EventArgs e)
        {
            Keysight.SA.Data.IBooleanParameter YAutoStatusParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLogSpectrum");
            if (sender.ToString().Contains("dBm"))
            {
                if (YAutoStatusParam.Value)
                {
                    YAutoStatusParam.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
                    YAutoStatusParam.Value = false;
                    YAutoStatusParam.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
                }
            }

            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.AdjustYScale();
            });        
        }

        public void YAutoScale_Changed(Object sender, EventArgs e)
        {
            // Note: Can't check for "Control is ReallyVisible" as it is not visible by 
            // default at first. Following call will properly redraw it when displayed.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.ScaleY();
            });
        }

        /// <summary>
        /// Auto mode derives the span from the center frequency. Manual mode rebuilds it from the
        /// reference, per-division and position parameters through AdjustXScale.
        /// </summary>
        private void ScaleX()
        {
            Keysight.SA.Data.IBooleanParameter XAutoStatusParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("XAutoScalingSpectrum");
            if (XAutoStatusParam.Value)
            {
                //Work out XLeftPixel
                double centerFreq = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency").Value;
                double plotStart = centerFreq - ((this.numSubcarr / 2) * this.CarrierSpacing_Hz);
                // With 2708 as numSubcarr / 2, the axis runs from center − 2708 steps to center +
                // 2707 steps, so the span is 5415 × 1845.703125 = 9,994,482.421875 Hz.
                double plotEnd = centerFreq + ((this.numSubcarr / 2 - 1) * this.CarrierSpacing_Hz);

                m_SpectrumGraph.SetUpXRange(plotStart, plotEnd);

                double temp1 = plotStart;
                double temp2 = plotEnd;
                string unit1 = "Hz";
                string unit2 = "Hz";
                GetValue_Unit(ref temp1, ref unit1);
                GetValue_Unit(ref temp2, ref unit2);

                m_SpectrumGraph.XLeftText.Value = temp1;
                m_SpectrumGraph.XRightText.Value = temp2;
                m_SpectrumGraph.XLeftText.Unit = unit1;
                m_SpectrumGraph.XRightText.Unit = unit2;

                Keysight.SA.Data.IDoubleParameter XRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueSpectrum");
                Keysight.SA.Data.IDoubleParameter XScaleDivParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivSpectrum");
                Keysight.SA.Data.IEnumParameter XPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionSpectrum");
                int iPosition = (int)XPositionParam.Value;
                // Handlers are detached while the computed values are written back, because
                // XScale_Changed would otherwise run for these writes and switch auto scaling off.
                XRefValueParam.AfterValueChanged -= this.m_XScale_ChangedHandler;
                XScaleDivParam.AfterValueChanged -= this.m_XScale_ChangedHandler;

                // Ten divisions across the span: 9,994,482.421875 / 10 gives 999,448.2421875 Hz
                // per division.
                XScaleDivParam.Value = (plotEnd - (double)plotStart) / 10.0;
                // Position value 5 places the reference at center, since plotStart plus 2708 steps
                // equals centerFreq. Other positions place it iPosition divisions from plotStart.
                if (iPosition == 5)
                {
                    XRefValueParam.Value = plotStart + ((this.numSubcarr / 2) * this.CarrierSpacing_Hz);
                }
                else
                {
                    XRefValueParam.Value = plotStart + XScaleDivParam.Value * (double)iPosition;
                }
                
                XRefValueParam.AfterValueChanged += this.m_XScale_ChangedHandler;
                XScaleDivParam.AfterValueChanged += this.m_XScale_ChangedHandler;

                m_SpectrumGraph.Refresh(RefreshType.Axis);
                m_SpectrumGraph.Refresh(RefreshType.Graph);
            }
            else
            {
                this.AdjustXScale();
            }
        }

        /// <summary>
        /// Forces a linear Y axis with unit factor before either branch. In auto mode, if no trace
        /// has been read yet, it returns without changing the range or the parameters.
        /// </summary>
        private void ScaleY()
        {
            Keysight.SA.Data.IBooleanParameter YAutoStatusParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("YAutoScalingLogSpectrum");
            m_SpectrumGraph.CScale.YCoordinate = YCoordType.Linear;
            m_SpectrumGraph.CScale.YScaleFactor = 1;
            if (YAutoStatusParam.Value)
            {
                Keysight.SA.Data.IDoubleParameter YRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogSpectrum");
                Keysight.SA.Data.IDoubleParameter YScaleDivParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLogSpectrum");
                Keysight.SA.Data.IEnumParameter YPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLogSpectrum");
                if (m_SpectrumTrace == null)
                {
                    return;
                }
                Double YMax = 0, YMin = 0;
                int iPosition = (int)YPositionParam.Value;
                // Seeds the range from the current parameters. Example: reference 0, 10 per
                // division, position 2 gives YMax 20 and YMin −80. The seeds and the trace are
                // then passed to CalcYMaxMin.
                YMax = YRefValueParam.Value + (YScaleDivParam.Value * iPosition);
                YMin = YRefValueParam.Value - (YScaleDivParam.Value * (10 - iPosition));
                GraphScale.CalcYMaxMin(this.m_SpectrumTrace, ref YMax, ref YMin, 0);
                m_SpectrumGraph.SetUpYRange(YMin, YMax);
                YRefValueParam.AfterValueChanged -= this.m_YScale_ChangedHandler;
                YScaleDivParam.AfterValueChanged -= this.m_YScale_ChangedHandler;
                // Writes back a scale that matches the range: per division becomes a tenth of the
                // span, and the reference sits iPosition divisions below YMax. Handlers are
                // detached so YScale_Changed does not fire.
                YScaleDivParam.Value = (YMax - YMin) / 10.0;
                YRefValueParam.Value = YMax - YScaleDivParam.Value * (double)iPosition;
                YRefValueParam.AfterValueChanged += this.m_YScale_ChangedHandler;
                YScaleDivParam.AfterValueChanged += this.m_YScale_ChangedHandler;

                this.UpdateYrefAnnot();
                m_SpectrumGraph.Refresh(RefreshType.Axis);
                m_SpectrumGraph.Refresh(RefreshType.Graph);
            }
            else
            {
                this.m_SpectrumGraph.CScale.YStyle = YAxisType.Standard;
                this.AdjustYScale();
            }
        }

        /// <summary>
        /// Left puts the reference at the start of the span, Center puts it five divisions in, and
        /// Right puts it at the end. Example: center reference 600 MHz at 1 MHz per division gives
        /// 595 to 605 MHz. Any other position falls back to −420 to 420.
        /// </summary>
        private void AdjustXScale()
        {          
            Double plotStart, plotEnd;
            Keysight.SA.Data.IDoubleParameter XRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XRefValueSpectrum");
            Keysight.SA.Data.IDoubleParameter XScaleDivParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("XScaleDivSpectrum");
            Keysight.SA.Data.IEnumParameter XPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("XRefPositionSpectrum");
            switch ((XRefPosition)XPositionParam.Value)
            {
                case XRefPosition.Left:
                    plotStart = XRefValueParam.Value;
                    plotEnd = plotStart + 10 * XScaleDivParam.Value;
                    break;
                case XRefPosition.Center:
                    plotStart = XRefValueParam.Value - 5 * XScaleDivParam.Value;
                    plotEnd = plotStart + 10 * XScaleDivParam.Value;
                    break;
                case XRefPosition.Right:
                    plotStart = XRefValueParam.Value - 10 * XScaleDivParam.Value;
                    plotEnd = XRefValueParam.Value;
                    break;
                default:
                    plotStart = -420.0;
                    plotEnd = 420.0;
                    break;
            }
            // Edge labels are converted for display only; the graph range stays in Hz.
            m_SpectrumGraph.SetUpXRange(plotStart, plotEnd);

            double temp1 = plotStart;
            double temp2 = plotEnd;
            string unit1 = "Hz";
            string unit2 = "Hz";
            GetValue_Unit(ref temp1, ref unit1);
            GetValue_Unit(ref temp2, ref unit2);

            m_SpectrumGraph.XLeftText.Value = temp1;
            m_SpectrumGraph.XRightText.Value = temp2;
            m_SpectrumGraph.XLeftText.Unit = unit1;
            m_SpectrumGraph.XRightText.Unit = unit2;

            m_SpectrumGraph.Refresh(RefreshType.Axis);
            m_SpectrumGraph.Refresh(RefreshType.Graph);
        }

        /// <summary>
        /// Applies the manual Y scale by handing reference, per-division and position to
        /// GraphScale, then refreshes the reference annotation and redraws.
        /// </summary>
        private void AdjustYScale()
        {
            Keysight.SA.Data.IDoubleParameter YRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogSpectrum");
            Keysight.SA.Data.IDoubleParameter YScaleDivParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YScaleDivLogSpectrum");
            Keysight.SA.Data.IEnumParameter YPositionParam = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("YRefPositionLogSpectrum");
            m_SpectrumGraph.CScale.YCoordinate = YCoordType.Linear;
            m_SpectrumGraph.CScale.YScaleFactor = 1;
            GraphScale.AdjustYScale(m_SpectrumGraph, YRefValueParam.Value, YScaleDivParam.Value, (YRefPosition)YPositionParam.Value);
            this.UpdateYrefAnnot();
            m_SpectrumGraph.Refresh(RefreshType.Axis);
            m_SpectrumGraph.Refresh(RefreshType.Graph);
        }
        
        /// <summary>
        /// Shows the Y reference parameter on the graph annotation, always labelled dBm.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            Keysight.SA.Data.IDoubleParameter YRefValueParam = m_data.SafeGet<Keysight.SA.Data.IDoubleParameter>("YRefValueLogSpectrum");
            m_SpectrumGraph.YRef.Unit = "dBm";
            m_SpectrumGraph.YRef.Value = YRefValueParam.Value;
        }

        /// <summary>
        /// The parameter is read inside the posted delegate, so the graph gets the value current
        /// when the GUI thread runs it, not when the event fired.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // force into GUI thread
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                Keysight.SA.Data.IBooleanParameter dirtyParam = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
                m_SpectrumGraph.DirtyMarker.Visible = dirtyParam.Value;
                m_SpectrumGraph.Invalidate();
            });
        }

        //For OFDM-Subcarrier Spectrum
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_SpectrumGraph.GraticuleOn = this.m_GraticuleOn.Value;
            });
        }

        /// <summary>
        /// Rescales a Hz value for display by magnitude, using Math.Abs so negative values scale
        /// too. Example: 595,000,000 becomes 595 with "MHz". Values below 1000 in magnitude keep
        /// the value and the unit the caller passed in.
        /// </summary>
        private void GetValue_Unit(ref double val, ref string u)
        {
            if (Math.Abs(val) >= 1e9)
            {
                val *= 1e-9;
                u = "GHz";
            }
            else if (Math.Abs(val) >= 1e6)
            {
                val *= 1e-6;
                u = "MHz";
            }
            else if (Math.Abs(val) >= 1e3)
            {
                val *= 1e-3;
                u = "KHz";
            }
        }
    }
}
