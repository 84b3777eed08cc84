/*
 * Shows phase per subcarrier as up to two line traces on one graph, with a peak-to-peak readout,
 * for a measurement whose results and settings live in a shared data dictionary. ControlActivate
 * subscribes to the dictionary's X and Y scale parameters and to the dirty-marker flag, and
 * ControlInactivate removes those subscriptions. DrawResults pulls the latest traces, works out
 * the trace length from the FFT size and carrier mode, chooses which traces show, and then
 * rescales both axes. Scale changes arrive as parameter events and are applied to the graph
 * through SafeBeginInvoke on this control. Automatic scaling writes computed reference and
 * per-division values back into the same parameters with its own change handlers detached, so
 * those writes do not re-enter the handlers and switch auto scaling off.
 */
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Keysight.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Instrument.Shared;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using YRefPosition = Agilent.SA.Measurements.YRefPosition;

    /// <summary>
    /// Result control wrapping a single DigitalVideoIqErrorVsSymbolGraph, which is also registered
    /// as the base class's default graph.
    /// </summary>
    [DesignerCategory("")]
    public class PhasevsFreqControl : ResultControl
    {
        /// <summary>
        /// FFT sizes that the switches in DrawResults and ScaleX recognise in Extended carrier
        /// mode; any other size falls to the 8192 entry.
        /// </summary>
        private const int c_FftSizeType8192 = 8192;
        private const int c_FftSizeType16384 = 0x4000;
        private const int c_FftSizeType32768 = 0x8000;
        /// <summary>
        /// Trace lengths used in Extended carrier mode, one per FFT size above. They differ from
        /// the normal-mode formula: for 8192 that formula yields 6817 points, while this constant
        /// is 6913.
        /// </summary>
        private const int c_traceLength_for_FFT_Size8k_CarMode_Ext = 0x1b01;
        private const int c_traceLength_for_FFT_Size16k_CarMode_Ext = 0x3661;
        private const int c_traceLength_for_FFT_Size32k_CarMode_Ext = 0x6cc1;
        private IContainer components;
        private IMeasurement m_ParentMeas;
        private T2EVMViewContainer m_ParentDisplay;
        /// <summary>
        /// Data dictionary of the parent measurement. Apart from the graticule flag and the two
        /// traces, every parameter used here is looked up in it by string key on each use.
        /// </summary>
        private IDataDictionary m_data;
        private DigitalVideoIqErrorVsSymbolGraph m_PhaseVsCarrierGraph;
        /// <summary>
        /// Last-fetched phase lists for trace 0 and trace 1. DrawResults replaces one only when its
        /// key exists, and ControlInactivate and ReleaseResources set both to null. ScaleY picks
        /// one of them for auto Y scaling.
        /// </summary>
        private Keysight.SA.Data.SAListParameter<float> m_PhaseTrace;
        private Keysight.SA.Data.SAListParameter<float> m_PhaseTrace2;
        protected IBooleanParameter m_GraticuleOn;
        private EventHandler m_dirtyMarkerHandler;
        /// <summary>
        /// Guards the scale subscriptions. ControlActivate adds them only when this is 0 and raises
        /// it to 1, and ControlInactivate removes them only when it is non-zero. A second activate
        /// without an inactivate therefore does not add the scale handlers twice.
        /// </summary>
        private int m_eventCount;
        /// <summary>
        /// Draw style for the two traces, passed to SetGraphType in DrawResults; both traces are
        /// drawn as lines.
        /// </summary>
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[] { GraphDrawType.Lines, GraphDrawType.Lines };
        /// <summary>
        /// Number of points drawn per trace. DrawResults sets it before OnTraceUpdated, SegCount
        /// and NumValidPoints use it. It is zero until the first DrawResults.
        /// </summary>
        private int m_traceLength;
        /// <summary>
        /// Handler delegates are built once in the constructor and kept. The same instances are
        /// added in ControlActivate and the auto-scale paths, and removed in ControlInactivate and
        /// the auto-scale paths.
        /// </summary>
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_XScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;
        private EventHandler m_YScale_ChangedHandler;

        /// <summary>
        /// InitializeComponent must run first because it creates the graph that every later line
        /// configures. Settings made here come after it and replace some of its values; for
        /// example, NumOfTraces goes from 18 to 2 and the empty title becomes Phase.
        /// </summary>
        public PhasevsFreqControl(IMeasurement parent, T2EVMViewContainer display)
        {
            this.InitializeComponent();
            this.m_ParentMeas = parent;
            this.m_ParentDisplay = display;
            this.m_data = ((IDataContainer) this.m_ParentMeas).DataDictionary;
            this.m_PhaseVsCarrierGraph.XAxisTitle.Text = "Subcarrier";
            this.m_PhaseVsCarrierGraph.XAxisTitle.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_PhaseVsCarrierGraph.XAxisTitle.Width = 120;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).YMin = 0.0;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).YRange = 5.0;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).NumOfTraces = 2;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            ((DisplayBase) this.m_PhaseVsCarrierGraph).Title = "Phase";
            // Gives every Y-side annotation three decimals. The loop runs once per Y division of
            // the graticule as it stands at this point.
            for (int i = 0; i < ((DisplayBase) this.m_PhaseVsCarrierGraph).Graticule.YDivision; i++)
            {
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Graticule.YSideAnnotation[i].FormatType = "F3";
            }
            this.m_XScale_ChangedHandler = new EventHandler(this.XScale_Changed);
            this.m_YScale_ChangedHandler = new EventHandler(this.YScale_Changed);
            this.m_XAutoScale_ChangedHandler = new EventHandler(this.XAutoScale_Changed);
            this.m_YAutoScale_ChangedHandler = new EventHandler(this.YAutoScale_Changed);
            this.m_dirtyMarkerHandler = new EventHandler(this.dirtyMarker_ValueChanged);
            // InitializeParameters needs m_data, so it must follow the assignment above. It
            // subscribes the graticule handler through the parent display's connection manager,
            // unlike the other handlers, which this class adds and removes itself.
            this.InitializeParameters();
            // The MER label, value and unit are made visible here. DrawResults reuses them to show
            // the peak-to-peak phase, and it also moves the unit and resizes the value box.
            this.m_PhaseVsCarrierGraph.MerLabel.Location = new Point(0x169, 20);
            this.m_PhaseVsCarrierGraph.MerValue.Location = new Point(0x193, 0x12);
            this.m_PhaseVsCarrierGraph.MerUnit.Location = new Point(0x1c8, 0x16);
            this.m_PhaseVsCarrierGraph.MerLabel.Visible = true;
            this.m_PhaseVsCarrierGraph.MerValue.Visible = true;
            this.m_PhaseVsCarrierGraph.MerUnit.Visible = true;
            base.DefaultGraph = this.m_PhaseVsCarrierGraph;
        }

        public DigitalVideoIqErrorVsSymbolGraph PhaseVsCarrierGraph
        {
            get
            {
                return this.m_PhaseVsCarrierGraph;
            }
        }

        /// <summary>
        /// Caches the graticule flag and ties OnGraticuleUpdated to it. The scale parameters, by
        /// contrast, are looked up again on each use.
        /// </summary>
        private void InitializeParameters()
        {
            this.m_GraticuleOn = this.m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            this.m_ParentDisplay.EventConnectionManager.Add(this.m_GraticuleOn, new EventHandler(this.OnGraticuleUpdated));
        }

        /// <summary>
        /// Disposes the component container if one exists, then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Manual X scaling: passes the stored reference value, per-division width and reference
        /// position to GraphScale.AdjustXScale, then redraws. This path is used when X auto scaling
        /// is off and after an X scale parameter changes.
        /// </summary>
        private void AdjustXScale()
        {
            IDoubleParameter xRefValue = this.m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
            IDoubleParameter xScaleDiv = this.m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
            IEnumParameter xRefPosition = this.m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
            GraphScale.AdjustXScale(this.m_PhaseVsCarrierGraph, xRefValue.Value, xScaleDiv.Value, (XRefPosition) xRefPosition.Value);
            ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.DrawOnly);
            ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.Display);
        }

        /// <summary>
        /// Manual Y scaling, the counterpart of AdjustXScale, using the linear Y keys. The axis is
        /// forced to linear before scaling, and the reference annotation is refreshed from
        /// YRefValueLinPhaseVsSubcarr afterwards.
        /// </summary>
        private void AdjustYScale()
        {
            IDoubleParameter yRefValue = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
            IDoubleParameter yScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
            IEnumParameter yRefPosition = this.m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
            this.m_PhaseVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
            GraphScale.AdjustYScale(this.m_PhaseVsCarrierGraph, yRefValue.Value, yScaleDiv.Value, (YRefPosition) yRefPosition.Value);
            this.UpdateYrefAnnot();
            ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.DrawOnly);
            ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.Display);
        }

        /// <summary>
        /// Called when the view becomes active. The dirty-marker handler is attached on every call
        /// and run once right away, so the marker reflects the current flag without waiting for a
        /// change.
        /// </summary>
        public void ControlActivate()
        {
            IBooleanParameter dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged += this.m_dirtyMarkerHandler;
            this.dirtyMarker_ValueChanged(this, EventArgs.Empty);
            // The X reference value, per-division width and position all feed XScale_Changed, and
            // the X auto flag feeds XAutoScale_Changed. The Y block mirrors this with the linear Y
            // keys.
            if (this.m_eventCount == 0)
            {
                this.m_eventCount++;
                IDoubleParameter xRefValue = this.m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                IDoubleParameter xScaleDiv = this.m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                IEnumParameter xRefPosition = this.m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                IBooleanParameter xAutoScaling = this.m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
                xRefValue.AfterValueChanged += this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;
                xRefPosition.AfterValueChanged += this.m_XScale_ChangedHandler;
                xAutoScaling.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
                IDoubleParameter yRefValue = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                IDoubleParameter yScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                IEnumParameter yRefPosition = this.m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                IBooleanParameter yAutoScaling = this.m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
                yRefValue.AfterValueChanged += this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged += this.m_YScale_ChangedHandler;
                yAutoScaling.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Reverses ControlActivate. Dropping the trace references means the next DrawResults must
        /// fetch them again. Until then, ScaleY's auto path finds no trace and leaves the Y range
        /// as it is.
        /// </summary>
        public void ControlInactivate()
        {
            IBooleanParameter dirtyMarker = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= this.m_dirtyMarkerHandler;
            this.m_PhaseTrace = null;
            this.m_PhaseTrace2 = null;
            if (this.m_eventCount != 0)
            {
                this.m_eventCount--;
                IDoubleParameter xRefValue = this.m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                IDoubleParameter xScaleDiv = this.m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                IEnumParameter xRefPosition = this.m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                IBooleanParameter xAutoScaling = this.m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
                xRefValue.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xRefPosition.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xAutoScaling.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
                IDoubleParameter yRefValue = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                IDoubleParameter yScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                IEnumParameter yRefPosition = this.m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                IBooleanParameter yAutoScaling = this.m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
                yRefValue.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yRefPosition.AfterValueChanged -= this.m_YScale_ChangedHandler;
                yAutoScaling.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
            }
        }

        /// <summary>
        /// Reads the DirtyMarker flag inside the posted delegate rather than at event time, so the
        /// value shown is the one current when the delegate runs. Invalidate(false) then asks the
        /// graph to repaint.
        /// </summary>
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate {
                IBooleanParameter parameter = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                ((DisplayBase) this.m_PhaseVsCarrierGraph).DirtyMarker.Visible = parameter.Value;
                this.m_PhaseVsCarrierGraph.Invalidate(false);
            }));
        }

        /// <summary>
        /// Main refresh after new results. The order matters: trace references first, then
        /// m_traceLength, then OnTraceUpdated, which needs both. Next come the readout and draw
        /// settings, and last ScaleX and ScaleY, which read what was just set.
        /// </summary>
        public void DrawResults()
        {
            // If a key is missing, the reference from an earlier call is kept, or stays null after
            // ControlInactivate or ReleaseResources.
            if (this.m_data.Contains("PhasevsCarrier"))
            {
                this.m_PhaseTrace = this.m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("PhasevsCarrier");
            }
            if (this.m_data.Contains("PhasevsCarrier2"))
            {
                this.m_PhaseTrace2 = this.m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("PhasevsCarrier2");
            }
            // The enum's integer value is matched directly against the size constants below, and
            // is also used in the normal-mode formula.
            int fftSize = (int) this.m_data.SafeGet<IEnumParameter>("FFTSize").Value;
            if (this.m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
            {
                switch (fftSize)
                {
                    // The same constants as the switch in ScaleX. Both switches must agree, or
                    // the trace length and the auto X range drift apart.
                    case c_FftSizeType8192:
                        this.m_traceLength = c_traceLength_for_FFT_Size8k_CarMode_Ext;
                        break;

                    case c_FftSizeType16384:
                        this.m_traceLength = c_traceLength_for_FFT_Size16k_CarMode_Ext;
                        break;

                    case c_FftSizeType32768:
                        this.m_traceLength = c_traceLength_for_FFT_Size32k_CarMode_Ext;
                        break;

                    default:
                        this.m_traceLength = c_traceLength_for_FFT_Size8k_CarMode_Ext;
                        break;
                }
            }
            else
            {
                // Normal carrier mode multiplies the FFT size by 213, divides by 256 with integer
                // division, and adds one. For example, 8192 times 213 is 1744896, divided by 256
                // is 6816, plus 1 gives 6817. Likewise, 16384 gives 13633 and 32768 gives 27265.
                this.m_traceLength = ((fftSize * 0xd5) / 0x100) + 1;
            }
            this.OnTraceUpdated();
            // The MER widgets are repurposed as a peak-to-peak phase readout in degrees, formatted
            // to two decimals.
            this.m_PhaseVsCarrierGraph.MerValue.Size = new Size(0x87, 0x1c);
            this.m_PhaseVsCarrierGraph.MerUnit.Location = new Point(0x218, 0x18);
            this.m_PhaseVsCarrierGraph.MerLabel.Text = "Pk-Pk: ";
            // In MISO with MISOMode BOTH, the display type picks the readout. SFN shows
            // PkToPkPhaseVsFreq, PARALLEL shows PkToPkPhaseVsFreq2, and any other type shows both
            // as first / second. Outside that case only PkToPkPhaseVsFreq is shown.
            if (this.m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO) && this.m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.BOTH))
            {
                if (this.m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.SFN))
                {
                    this.m_PhaseVsCarrierGraph.MerValue.Text = this.m_data.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value.ToString("F2");
                }
                else if (this.m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.PARALLEL))
                {
                    this.m_PhaseVsCarrierGraph.MerValue.Text = this.m_data.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq2").Value.ToString("F2");
                }
                else
                {
                    this.m_PhaseVsCarrierGraph.MerValue.Text = this.m_data.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value.ToString("F2") + " / " + this.m_data.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq2").Value.ToString("F2");
                }
            }
            else
            {
                this.m_PhaseVsCarrierGraph.MerValue.Text = this.m_data.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value.ToString("F2");
            }
            this.m_PhaseVsCarrierGraph.MerUnit.Text = "deg";
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter) this.m_PhaseVsCarrierGraph).CData[0].SegCount = this.m_traceLength;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter) this.m_PhaseVsCarrierGraph).CDraw.SetGraphType(this.m_GraphDrawType);
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter) this.m_PhaseVsCarrierGraph).CDraw.ShapeSize = 30;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter) this.m_PhaseVsCarrierGraph).CScale.IsAvgCalc = true;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter) this.m_PhaseVsCarrierGraph).CDraw.AvgColor = ((DisplayBase) this.m_PhaseVsCarrierGraph).Themes.NormalAnnotColor;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter) this.m_PhaseVsCarrierGraph).CDraw.AvgLineWidth = 1.5f;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter) this.m_PhaseVsCarrierGraph).CData.PointsPerSymbol = 1;
            ((Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter) this.m_PhaseVsCarrierGraph).CData.XPointsPerSymbol = 1;
            // NumValidPoints is set only for traces that have been fetched; a trace never fetched
            // keeps whatever count it had.
            if (this.m_PhaseTrace != null)
            {
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[0].NumValidPoints = this.m_traceLength;
            }
            if (this.m_PhaseTrace2 != null)
            {
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[1].NumValidPoints = this.m_traceLength;
            }
            // Both traces are hidden when auto tune is on and L1 decoding failed. This check comes
            // first, so it overrides the MISO choices. Otherwise trace 0 alone is shown, unless
            // MISO BOTH mode selects trace 1 only (PARALLEL) or both traces (any type other than
            // SFN and PARALLEL).
            if (this.m_data.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value && this.m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value)
            {
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[0].On = false;
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[1].On = false;
            }
            else if (this.m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO) && this.m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.BOTH))
            {
                if (this.m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.SFN))
                {
                    ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[0].On = true;
                    ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[1].On = false;
                }
                else if (this.m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.PARALLEL))
                {
                    ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[0].On = false;
                    ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[1].On = true;
                }
                else
                {
                    ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[0].On = true;
                    ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[1].On = true;
                }
            }
            else
            {
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[0].On = true;
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[1].On = false;
            }
            // Scaling runs last so that ScaleY's auto path sees the traces just fetched and the
            // visibility just chosen.
            this.ScaleX();
            this.ScaleY();
        }

        /// <summary>
        /// Designer-style setup: creates the graph, sets its initial look and docks it to fill the
        /// control. Several values set here, such as the Y range, trace count and title, are
        /// replaced afterwards by the constructor and the scaling methods.
        /// </summary>
        private void InitializeComponent()
        {
            UnitConversion unitConversion = new UnitConversion();
            this.m_PhaseVsCarrierGraph = new DigitalVideoIqErrorVsSymbolGraph();
            base.SuspendLayout();
            this._border.Size = new Size(0x178, 0x100);
            this.m_PhaseVsCarrierGraph.AllowDrop = true;
            this.m_PhaseVsCarrierGraph.AnnIsLinesTopAuto = true;
            this.m_PhaseVsCarrierGraph.AnnotationOn = true;
            this.m_PhaseVsCarrierGraph.AnnXColor = Color.White;
            this.m_PhaseVsCarrierGraph.AnnXNumberType = (Xsa.Presentation.DrawEngineBase.NumberType) 0;
            this.m_PhaseVsCarrierGraph.AnnXTitle = "";
            this.m_PhaseVsCarrierGraph.AnnXVisible = false;
            this.m_PhaseVsCarrierGraph.AnnXYIsForeColor = true;
            this.m_PhaseVsCarrierGraph.AnnYColor = Color.White;
            this.m_PhaseVsCarrierGraph.AnnYNumberType = (Xsa.Presentation.DrawEngineBase.NumberType) 0;
            this.m_PhaseVsCarrierGraph.AnnYTitle = "";
            this.m_PhaseVsCarrierGraph.AnnYVisible = false;
            this.m_PhaseVsCarrierGraph.BackColor = Color.Black;
            this.m_PhaseVsCarrierGraph.BorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType) 0;
            this.m_PhaseVsCarrierGraph.DataAsStrings = new string[] { "" };
            this.m_PhaseVsCarrierGraph.DataCount = 0x12;
            this.m_PhaseVsCarrierGraph.DataXUnit = "";
            this.m_PhaseVsCarrierGraph.DataYUnit = "";
            this.m_PhaseVsCarrierGraph.DebugMask = 0;
            this.m_PhaseVsCarrierGraph.DebugName = "";
            ((DisplayBase) this.m_PhaseVsCarrierGraph).DirtyMarkerFont = new Font("Arial", 30f);
            this.m_PhaseVsCarrierGraph.Dock = DockStyle.Fill;
            this.m_PhaseVsCarrierGraph.DrawAltColor = Color.Red;
            this.m_PhaseVsCarrierGraph.DrawBarType = (Xsa.Presentation.DrawEngineBase.BarDrawType) 0;
            this.m_PhaseVsCarrierGraph.DrawColor = Color.FromArgb(0xff, 0xff, 0);
            this.m_PhaseVsCarrierGraph.DrawGraphType = GraphDrawType.Lines;
            this.m_PhaseVsCarrierGraph.DrawLimit = (Xsa.Presentation.DrawEngineBase.DrawLimitType) 0;
            this.m_PhaseVsCarrierGraph.DrawLineWidth = 0f;
            this.m_PhaseVsCarrierGraph.DrawPointType = (Xsa.Presentation.DrawEngineBase.PointDrawType) 0;
            this.m_PhaseVsCarrierGraph.DrawShapeSize = 180;
            this.m_PhaseVsCarrierGraph.DrawShapeType = (Xsa.Presentation.DrawEngineBase.ShapeDrawType) 0;
            this.m_PhaseVsCarrierGraph.DrawSymColor = Color.Lime;
            this.m_PhaseVsCarrierGraph.DrawSymPilotShape = (Xsa.Presentation.DrawEngineBase.StateType) 0;
            this.m_PhaseVsCarrierGraph.DrawSymPilotSize = 15f;
            this.m_PhaseVsCarrierGraph.DrawSymStateShape = (Xsa.Presentation.DrawEngineBase.StateType) 0;
            this.m_PhaseVsCarrierGraph.DrawSymStateSize = 15f;
            this.m_PhaseVsCarrierGraph.DrawSymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType) 0;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).GraticuleOn = true;
            this.m_PhaseVsCarrierGraph.GridBackColor = Color.Black;
            this.m_PhaseVsCarrierGraph.GridBorderColor = Color.Gray;
            this.m_PhaseVsCarrierGraph.GridBorderLineWidth = 2f;
            this.m_PhaseVsCarrierGraph.GridBorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType) 0;
            this.m_PhaseVsCarrierGraph.GridColor = Color.Gray;
            this.m_PhaseVsCarrierGraph.GridLineWidth = 1f;
            this.m_PhaseVsCarrierGraph.GridText = new string[] { "" };
            this.m_PhaseVsCarrierGraph.GridVisible = true;
            this.m_PhaseVsCarrierGraph.GridXLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType) 1;
            this.m_PhaseVsCarrierGraph.GridXMaxDecades = 10.0;
            this.m_PhaseVsCarrierGraph.GridXTicks = 10;
            this.m_PhaseVsCarrierGraph.GridYLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType) 1;
            this.m_PhaseVsCarrierGraph.GridYTicks = 10;
            this.m_PhaseVsCarrierGraph.IsChanged = false;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).IsCustomerMarker = false;
            this.m_PhaseVsCarrierGraph.IsKeyTranslateEnable = false;
            this.m_PhaseVsCarrierGraph.IsRefreshOnChanged = true;
            this.m_PhaseVsCarrierGraph.Location = new Point(0, 0);
            this.m_PhaseVsCarrierGraph.MkrColor = Color.Red;
            this.m_PhaseVsCarrierGraph.MkrIsOnDataPoint = true;
            this.m_PhaseVsCarrierGraph.MkrsCount = 0;
            this.m_PhaseVsCarrierGraph.MkrShape = (Xsa.Presentation.DrawEngineBase.MkrShapeType) 0;
            this.m_PhaseVsCarrierGraph.MkrsIsCustom = true;
            this.m_PhaseVsCarrierGraph.MkrVisible = false;
            this.m_PhaseVsCarrierGraph.Name = "m_PhaseVsCarrierGraph";
            ((DisplayBase) this.m_PhaseVsCarrierGraph).NumHDisplayLines = 2;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).NumOfTraces = 0x12;
            this.m_PhaseVsCarrierGraph.SclXCoordinate = XCoordType.Linear;
            this.m_PhaseVsCarrierGraph.SclXDataMax = 10000000.0;
            this.m_PhaseVsCarrierGraph.SclXDataMin = 1000000.0;
            this.m_PhaseVsCarrierGraph.SclXStyle = XAxisType.LeftZero;
            this.m_PhaseVsCarrierGraph.SclYCoordinate = YCoordType.Linear;
            this.m_PhaseVsCarrierGraph.SclYMax = 0.0;
            this.m_PhaseVsCarrierGraph.SclYMin = -120.0;
            this.m_PhaseVsCarrierGraph.SclYStyle = YAxisType.LeftBottom;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).SelectedMarker = 1;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).SelectedTrace = 1;
            this.m_PhaseVsCarrierGraph.Size = new Size(0x178, 0x100);
            this.m_PhaseVsCarrierGraph.TabIndex = 2;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).Title = "";
            ((DisplayBase) this.m_PhaseVsCarrierGraph).TitleFont = new Font("Arial", 11f, FontStyle.Bold);
            ((DisplayBase) this.m_PhaseVsCarrierGraph).ValueFont = new Font("Arial", 11f);
            ((DisplayBase) this.m_PhaseVsCarrierGraph).YCenter = null;
            unitConversion.CurrentUnit = YUnitType.RAD;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).YUnitConversion = unitConversion;
            base.Controls.Add(this.m_PhaseVsCarrierGraph);
            base.Name = "PhasevsFreqControl";
            base.Size = new Size(0x178, 0x100);
            base.Controls.SetChildIndex(this._border, 0);
            base.Controls.SetChildIndex(this.m_PhaseVsCarrierGraph, 0);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Copies the cached graticule flag onto the graph through SafeBeginInvoke. The flag is
        /// read when the delegate runs, not when the event fires.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate {
                ((DisplayBase) this.m_PhaseVsCarrierGraph).GraticuleOn = this.m_GraticuleOn.Value;
            }));
        }

        /// <summary>
        /// Pushes each fetched trace into its graph slot, starting at x 0 with a step of 1, so
        /// point i lands on subcarrier i. A trace shorter than m_traceLength is skipped, and its
        /// slot keeps its previous data. The count passed is m_traceLength even when the list is
        /// longer.
        /// </summary>
        private void OnTraceUpdated()
        {
            if ((this.m_PhaseTrace != null) && (this.m_PhaseTrace.Value.Length >= this.m_traceLength))
            {
                int startX = 0;
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[0].Update((double) startX, 1.0, this.m_PhaseTrace.Value, this.m_traceLength, this.m_traceLength);
            }
            if ((this.m_PhaseTrace2 != null) && (this.m_PhaseTrace2.Value.Length >= this.m_traceLength))
            {
                int startX = 0;
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces[1].Update((double) startX, 1.0, this.m_PhaseTrace2.Value, this.m_traceLength, this.m_traceLength);
            }
        }

        /// <summary>
        /// When the sender's string form contains subcarr and X auto scaling is on, auto scaling is
        /// switched off, so the change takes the manual path. The auto handler is detached around
        /// that write so XAutoScale_Changed does not also run. AdjustXScale then applies the stored
        /// values.
        /// </summary>
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter parameter = this.m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
            if (sender.ToString().Contains("subcarr") && parameter.Value)
            {
                parameter.AfterValueChanged -= this.m_XAutoScale_ChangedHandler;
                parameter.Value = false;
                parameter.AfterValueChanged += this.m_XAutoScale_ChangedHandler;
            }
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate {
                this.AdjustXScale();
            }));
        }

        /// <summary>
        /// Runs ScaleX, which takes the auto or manual path from the flag's value at that time.
        /// </summary>
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate {
                this.ScaleX();
            }));
        }

        /// <summary>
        /// Y counterpart of XScale_Changed; here the sender test is whether its string form
        /// contains a space. Detaching the auto handler during the write keeps YAutoScale_Changed
        /// from running, and AdjustYScale then applies the stored linear values.
        /// </summary>
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter parameter = this.m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
            if (sender.ToString().Contains(" ") && parameter.Value)
            {
                parameter.AfterValueChanged -= this.m_YAutoScale_ChangedHandler;
                parameter.Value = false;
                parameter.AfterValueChanged += this.m_YAutoScale_ChangedHandler;
            }
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate {
                this.AdjustYScale();
            }));
        }

        /// <summary>
        /// Runs ScaleY, which chooses its path from the flag's value at that time.
        /// </summary>
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate {
                this.ScaleY();
            }));
        }

        /// <summary>
        /// Drops the trace references and asks the graph's trace collection to release its own
        /// resources. The next DrawResults fetches the traces again.
        /// </summary>
        public void ReleaseResources()
        {
            this.m_PhaseTrace = null;
            this.m_PhaseTrace2 = null;
            ((DisplayBase) this.m_PhaseVsCarrierGraph).Traces.ReleaseResources();
        }

        /// <summary>
        /// With auto scaling on, X spans subcarrier 0 to traceLength - 1, with traceLength worked
        /// out again here using the same rules as DrawResults. With auto scaling off, the stored
        /// manual values are applied.
        /// </summary>
        private void ScaleX()
        {
            IBooleanParameter xAutoScaling = this.m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
            if (xAutoScaling.Value)
            {
                int traceLength;
                int fftSize = (int) this.m_data.SafeGet<IEnumParameter>("FFTSize").Value;
                if (this.m_data.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended))
                {
                    switch (fftSize)
                    {
                        case c_FftSizeType8192:
                            traceLength = c_traceLength_for_FFT_Size8k_CarMode_Ext;
                            break;

                        case c_FftSizeType16384:
                            traceLength = c_traceLength_for_FFT_Size16k_CarMode_Ext;
                            break;

                        case c_FftSizeType32768:
                            traceLength = c_traceLength_for_FFT_Size32k_CarMode_Ext;
                            break;

                        default:
                            traceLength = c_traceLength_for_FFT_Size8k_CarMode_Ext;
                            break;
                    }
                }
                else
                {
                    traceLength = ((fftSize * 0xd5) / 0x100) + 1;
                }
                // Example: normal mode with FFT size 8192 gives traceLength 6817, so X runs from 0
                // to 6816. Each of the 10 divisions is then 681.6 wide, and a position value of 1
                // puts the reference at 681.6.
                double xLeft = 0.0;
                double xRight = traceLength - 1.0;
                ((DisplayBase) this.m_PhaseVsCarrierGraph).SetUpXRange(xLeft, xRight);
                ((DisplayBase) this.m_PhaseVsCarrierGraph).XLeftText.Value = xLeft;
                ((DisplayBase) this.m_PhaseVsCarrierGraph).XRightText.Value = xRight;
                IDoubleParameter xRefValue = this.m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                IDoubleParameter xScaleDiv = this.m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                IEnumParameter xRefPosition = this.m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                int refPosition = (int) xRefPosition.Value;
                // The X scale handlers are detached while the computed values are written back;
                // otherwise each write would raise XScale_Changed, which calls AdjustXScale and
                // may switch auto scaling off. The position handler stays attached because the
                // position is only read here.
                xRefValue.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged -= this.m_XScale_ChangedHandler;
                xScaleDiv.Value = (xRight - xLeft) / 10.0;
                xRefValue.Value = xLeft + (xScaleDiv.Value * refPosition);
                xRefValue.AfterValueChanged += this.m_XScale_ChangedHandler;
                xScaleDiv.AfterValueChanged += this.m_XScale_ChangedHandler;
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.DrawOnly);
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.Display);
            }
            else
            {
                this.AdjustXScale();
            }
        }

        /// <summary>
        /// The Y axis is always made linear. With auto scaling on, the range comes from the trace
        /// being shown. With it off, the stored linear values are applied in bottom-left style.
        /// </summary>
        private void ScaleY()
        {
            IBooleanParameter yAutoScaling = this.m_data.SafeGet<IBooleanParameter>("YAutoScalingLinPhaseVsSubcarr");
            this.m_PhaseVsCarrierGraph.CScale.YCoordinate = YCoordType.Linear;
            if (yAutoScaling.Value)
            {
                IDoubleParameter yRefValue = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                IDoubleParameter yScaleDiv = this.m_data.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                IEnumParameter yRefPosition = this.m_data.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.DrawOnly);
                ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.Display);
                // Trace choice follows DrawResults: trace 1 only in MISO BOTH mode with the
                // PARALLEL display, and trace 0 in every other case, including when both traces
                // are shown.
                Keysight.SA.Data.SAListParameter<float> trace = null;
                if (this.m_data.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(enumT2TransMode.MISO) && this.m_data.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.BOTH))
                {
                    if (this.m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.SFN))
                    {
                        trace = this.m_PhaseTrace;
                    }
                    else if (this.m_data.SafeGet<IEnumParameter>("MISODispType").Value.Equals(MISOModeEnum.PARALLEL))
                    {
                        trace = this.m_PhaseTrace2;
                    }
                    else
                    {
                        trace = this.m_PhaseTrace;
                    }
                }
                else
                {
                    trace = this.m_PhaseTrace;
                }
                // If the chosen trace has not been fetched, nothing more changes and the Y range
                // keeps its previous setting.
                if (trace != null)
                {
                    int refPosition = (int) yRefPosition.Value;
                    // The current manual window is built as a starting guess: the reference sits
                    // refPosition divisions above the bottom of a 10-division grid. For example, ref 2,
                    // div 0.5 and position 10 give max 7 and min 2. CalcYMaxMin then refines max
                    // and min from the trace.
                    double max = yRefValue.Value + (yScaleDiv.Value * refPosition);
                    double min = yRefValue.Value - (yScaleDiv.Value * (10 - refPosition));
                    // CalcYMaxMin takes the window as its starting max and min and updates both in
                    // place from the trace.
                    GraphScale.CalcYMaxMin(trace, ref max, ref min, 3);
                    // The Y scale handlers are detached during the write-back, as in ScaleX, so
                    // YScale_Changed does not fire on these computed values.
                    yRefValue.AfterValueChanged -= this.m_YScale_ChangedHandler;
                    yScaleDiv.AfterValueChanged -= this.m_YScale_ChangedHandler;
                    yScaleDiv.Value = (max - min) / 10.0;
                    // This is the inverse of the window above: the reference is placed refPosition
                    // divisions below max. With max 7, min 2 and position 10, each division is 0.5
                    // and the reference is 2.
                    yRefValue.Value = max - (yScaleDiv.Value * refPosition);
                    yRefValue.AfterValueChanged += this.m_YScale_ChangedHandler;
                    yScaleDiv.AfterValueChanged += this.m_YScale_ChangedHandler;
                    ((DisplayBase) this.m_PhaseVsCarrierGraph).SetUpYRange(min, max);
                    // The annotation is refreshed after yRefValue is written, so it shows the new
                    // reference.
                    this.UpdateYrefAnnot();
                    ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.DrawOnly);
                    ((DisplayBase) this.m_PhaseVsCarrierGraph).Refresh(RefreshType.Display);
                }
            }
            else
            {
                // Manual mode sets the bottom-left axis style before applying the stored values.
                this.m_PhaseVsCarrierGraph.CScale.YStyle = YAxisType.LeftBottom;
                this.AdjustYScale();
            }
        }

        /// <summary>
        /// Shows the stored linear Y reference on the graph's reference annotation, with its unit
        /// type set to radians here.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter parameter = this.m_data.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
            ((DisplayBase) this.m_PhaseVsCarrierGraph).YRef.UnitType = YUnitType.RAD;
            ((TextDisplay) ((DisplayBase) this.m_PhaseVsCarrierGraph).YRef).Value = parameter.Value;
        }

        public delegate void AdjustScale();
    }
}
