/*
 * Hosts one channel-power graph that fills this result control and keeps the graph's bar
 * visibility, sweep-time annotation, Y-axis unit and reference text in step with parameters from a
 * data dictionary. The constructor builds the graph, looks up those parameters and subscribes a
 * handler to each. Every handler posts its work through ControlsHelper.SafeBeginInvoke with this
 * control instead of touching the graph inline. Activate replays all three handlers so the display
 * reflects current values each time the control is activated, and Dispose unhooks the one handler
 * that was subscribed directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Utils;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

using Keysight.SA.InstInterfaces;
using Agilent.SA.Graph.Controls;
using Agilent.SA.GPSA.Rules;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ChannelPower
{
    [DesignerCategory("")]
    public class ChpGraphControl : ResultControl
    {
        #region Private Data
        private ChpGraph m_chpSpectrumGraph;
        private IBooleanParameter _barGraphOnOff;
        private System.ComponentModel.Container components = null;
        private Keysight.SA.Data.IDoubleParameter m_sweepTime;
        private Keysight.SA.Data.IBooleanParameter m_sweepTimeAutoMan;
        private Keysight.SA.Data.IEnumParameter m_sweepTypeUI;
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// Private, so outside code can only create the control with a data dictionary.
        /// </summary>
        private ChpGraphControl()
        {
        }

        public ChpGraphControl(IDataDictionary dic)
            : base(dic)
        {
            // Must run first: it creates m_chpSpectrumGraph, which every following line
            // dereferences.
            InitializeComponent();

            m_chpSpectrumGraph.Graticule.AutoYAxisUnitConversion = true;
            DefaultGraph = m_chpSpectrumGraph;

            // hook to the BarGraphOnOff parameter so we can react when it changes
            _barGraphOnOff = _dataDictionary["BarGraphOnOff"] as IBooleanParameter;
            // A dictionary without "BarGraphOnOff" simply gets no bar-visibility tracking.
            if (_barGraphOnOff != null)
            {
                _barGraphOnOff.AfterValueChanged += OnBarGraphOnOffValueChanged;
            }

            // Whenever the Auto / Manual Sweep Time parameter changes, we'll refresh everything.
            m_sweepTime = base.DataDictionary.SafeGet<Keysight.SA.Data.ITimeParameter>("Sweep Time");
            // A sweep-time change only updates the graph's SweepTime value; the annotation label
            // is handled separately below.
            EventConnectionManager.Add(m_sweepTime, OnSweepTimeValueChanged);

            m_sweepTimeAutoMan = base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Sweep Time Auto");
            // The annotation label depends on both Auto/Manual and sweep type, so both parameters
            // share one handler.
            EventConnectionManager.Add(m_sweepTimeAutoMan, OnSweepTimeAuto_SweepType_ValueChanged);

            // Track the value for later
            m_sweepTypeUI = base.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("MeasSweepTypeUI");
            // OnSweepTimeAuto_SweepType_ValueChanged does the right thing for either the sweeptype or the sweeptimeauto so hook it up for both
            EventConnectionManager.Add(m_sweepTypeUI, OnSweepTimeAuto_SweepType_ValueChanged);

            // Update the sweep time
            m_chpSpectrumGraph.SweepTime = m_sweepTime.Value;

            // Response to change in amplitude unit
            IAmplitudeUnitParameter amp = base.DataDictionary["Y Axis Unit"] as IAmplitudeUnitParameter;
            // Unit and impedance changes both rerun the same Y-axis refresh; a parameter absent
            // from the dictionary is skipped.
            if (amp != null)
            { EventConnectionManager.Add(amp, OnAmplitudeUnitChanged); }
            // Also respond to changes in the impedance
            IImpedanceParameter imped = base.DataDictionary["Impedance"] as IImpedanceParameter;
            if (imped != null)
            { EventConnectionManager.Add(imped, OnAmplitudeUnitChanged); }
        }

        /// <summary>
        /// Dispose method for controls that don't have a designer connection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Remove connections to the panel
                if (_barGraphOnOff != null)
                {
                    // Only this handler is removed here because it was attached with += rather
                    // than through EventConnectionManager.
                    _barGraphOnOff.AfterValueChanged -= OnBarGraphOnOffValueChanged;
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methods

        protected override void Activate()
        {
            base.Activate();
            // Passing null event args works because none of these handlers reads sender or e.
            OnSweepTimeAuto_SweepType_ValueChanged(this, null);
            OnBarGraphOnOffValueChanged(this, null);
            OnAmplitudeUnitChanged(this, null);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_chpSpectrumGraph = new Agilent.SA.Graph.ChannelPower.ChpGraph();
            this.SuspendLayout();
            // 
            // m_chpSpectrumGraph
            // 
            this.m_chpSpectrumGraph.AllowDrop = true;
            this.m_chpSpectrumGraph.AnnIsLinesTopAuto = true;
            this.m_chpSpectrumGraph.AnnotationOn = true;
            this.m_chpSpectrumGraph.AnnXColor = System.Drawing.Color.White;
            this.m_chpSpectrumGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.General;
            this.m_chpSpectrumGraph.AnnXTitle = "";
            this.m_chpSpectrumGraph.AnnXVisible = false;
            this.m_chpSpectrumGraph.AnnXYIsForeColor = true;
            this.m_chpSpectrumGraph.AnnYColor = System.Drawing.Color.White;
            this.m_chpSpectrumGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.General;
            this.m_chpSpectrumGraph.AnnYTitle = "";
            this.m_chpSpectrumGraph.AnnYVisible = false;
            this.m_chpSpectrumGraph.Attenuation = 0;
            this.m_chpSpectrumGraph.BackColor = System.Drawing.Color.Black;
            this.m_chpSpectrumGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_chpSpectrumGraph.DataAsStrings = new string[] {
        ""};
            this.m_chpSpectrumGraph.DataCount = 6;
            this.m_chpSpectrumGraph.DataXUnit = "";
            this.m_chpSpectrumGraph.DataYUnit = "";
            this.m_chpSpectrumGraph.DebugMask = 0;
            this.m_chpSpectrumGraph.DebugName = "";
            this.m_chpSpectrumGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_chpSpectrumGraph.DrawAltColor = System.Drawing.Color.Yellow;
            this.m_chpSpectrumGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.SolidFill;
            this.m_chpSpectrumGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_chpSpectrumGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Bar;
            this.m_chpSpectrumGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_chpSpectrumGraph.DrawLineWidth = 0F;
            this.m_chpSpectrumGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Rectangle;
            this.m_chpSpectrumGraph.DrawShapeSize = 180;
            this.m_chpSpectrumGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Rectangle;
            this.m_chpSpectrumGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_chpSpectrumGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Off;
            this.m_chpSpectrumGraph.DrawSymPilotSize = 15F;
            this.m_chpSpectrumGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Off;
            this.m_chpSpectrumGraph.DrawSymStateSize = 15F;
            this.m_chpSpectrumGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Circle;
            this.m_chpSpectrumGraph.GraticuleOn = true;
            this.m_chpSpectrumGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_chpSpectrumGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_chpSpectrumGraph.GridBorderLineWidth = 2F;
            this.m_chpSpectrumGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_chpSpectrumGraph.GridColor = System.Drawing.Color.Gray;
            this.m_chpSpectrumGraph.GridLineWidth = 1F;
            this.m_chpSpectrumGraph.GridText = new string[] {
        ""};
            this.m_chpSpectrumGraph.GridVisible = true;
            this.m_chpSpectrumGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dashed;
            this.m_chpSpectrumGraph.GridXMaxDecades = ((double)(10));
            this.m_chpSpectrumGraph.GridXTicks = ((short)(10));
            this.m_chpSpectrumGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dashed;
            this.m_chpSpectrumGraph.GridYTicks = ((short)(10));
            this.m_chpSpectrumGraph.IsChanged = false;
            this.m_chpSpectrumGraph.IsCustomerMarker = false;
            this.m_chpSpectrumGraph.IsRefreshOnChanged = true;
            this.m_chpSpectrumGraph.Location = new System.Drawing.Point(0, 0);
            this.m_chpSpectrumGraph.MkrColor = System.Drawing.Color.Red;
            this.m_chpSpectrumGraph.MkrIsOnDataPoint = true;
            this.m_chpSpectrumGraph.MkrsCount = 0;
            this.m_chpSpectrumGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.ArrowDown;
            this.m_chpSpectrumGraph.MkrsIsAnnotVisible = true;
            this.m_chpSpectrumGraph.MkrsIsCustom = true;
            this.m_chpSpectrumGraph.MkrsIsKeyEnable = true;
            this.m_chpSpectrumGraph.MkrsIsMouseEnable = true;
            this.m_chpSpectrumGraph.MkrsLineWidth = 0F;
            this.m_chpSpectrumGraph.MkrVisible = false;
            this.m_chpSpectrumGraph.Name = "m_chpSpectrumGraph";
            this.m_chpSpectrumGraph.NumHDisplayLines = ((short)(2));
            this.m_chpSpectrumGraph.NumPoints = 0;
            this.m_chpSpectrumGraph.Rbw = 0;
            this.m_chpSpectrumGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_chpSpectrumGraph.SclXDataMax = ((double)(10000000));
            this.m_chpSpectrumGraph.SclXDataMin = ((double)(1000000));
            this.m_chpSpectrumGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Normal;
            this.m_chpSpectrumGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_chpSpectrumGraph.SclYMax = ((double)(0));
            this.m_chpSpectrumGraph.SclYMin = ((double)(-120));
            this.m_chpSpectrumGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Normal;
            this.m_chpSpectrumGraph.SelectedMarker = ((short)(1));
            this.m_chpSpectrumGraph.SelectedTrace = 1;
            this.m_chpSpectrumGraph.Size = new System.Drawing.Size(800, 500);
            this.m_chpSpectrumGraph.StartFreq = 0;
            this.m_chpSpectrumGraph.StopFreq = 0;
            this.m_chpSpectrumGraph.TabIndex = 0;
            this.m_chpSpectrumGraph.Title = "";
            this.m_chpSpectrumGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_chpSpectrumGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_chpSpectrumGraph.Vbw = 0;
            this.m_chpSpectrumGraph.XScale = Agilent.SA.Graph.ScaleType.Log;
            this.m_chpSpectrumGraph.YScale = Agilent.SA.Graph.ScaleType.Linear;
            // 
            // ChpGraphControl
            // 
            this.Controls.Add(this.m_chpSpectrumGraph);
            this.Name = "ChpGraphControl";
            this.Size = new System.Drawing.Size(800, 500);
            this.ResumeLayout(false);
        }

        private void OnBarGraphOnOffValueChanged(object sender, EventArgs e)
        {
            // The visibility update is posted via SafeBeginInvoke rather than applied in the event
            // callback.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateBarGraphOnOff));
        }

        private void UpdateBarGraphOnOff()
        {
            // Re-reads the parameter instead of using the field, and skips the update when it is
            // missing.
            IBooleanParameter _barGraphOnOff = _dataDictionary["BarGraphOnOff"] as IBooleanParameter;
            if (_barGraphOnOff != null)
            {
                ChpSpectrumGraph.DrawBarGraph.BarVisible = _dataDictionary.SafeGet<IBooleanParameter>("BarGraphOnOff").Value;
            }
        }

        private void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker del = delegate()
            {
				// When "Y Axis Unit" is absent the whole refresh, including the reference text, is
				// skipped.
				if (_dataDictionary.Contains("Y Axis Unit"))
				{
					IAmplitudeUnitParameter unit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
					// Define the basic unit conversion definitions
					this.ChpSpectrumGraph.YUnitConversion.CurrentUnit = this.ChpSpectrumGraph.YUnitConversion.ConvertToYUnitType(unit.Value);
	
					// And the reference
					IAmplitudeParameter refLevel = _dataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
					// Takes the parameter's formatted text rather than its raw number for the
					// reference display.
					this.ChpSpectrumGraph.YRef.FormatedString = refLevel.FormattedValue;
                    this.ChpSpectrumGraph.RefreshDisplay(RefreshType.Graphics);
				}
            };

            ControlsHelper.SafeBeginInvoke(this, del);
        }

        public ChpGraph ChpSpectrumGraph
        {
            get
            {
                return m_chpSpectrumGraph;
            }
        }

        private void OnSweepTimeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // Example: sweep type FFT with manual FFT sweep time disabled leaves the graph's
                // SweepTime unchanged; any other sweep type always copies the new value.
                if (((AcquisitionTech)m_sweepTypeUI.Value != AcquisitionTech.Fft) || (SweepTimeRule.FftManualSweepTimeEnabled()))
                {
                    m_chpSpectrumGraph.SweepTime = m_sweepTime.Value;
                }
            } 
            ));
        }

        private void OnSweepTimeAuto_SweepType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // Label choice: non-FFT gives "Sweep" when Sweep Time Auto is true and "#Sweep"
                // when false; FFT with manual time enabled gives "Sweep FFT" or "#Sweep FFT" the
                // same way; FFT without it uses external format with an empty string.
                if ((AcquisitionTech)m_sweepTypeUI.Value == AcquisitionTech.Fft)
                {
                    if (SweepTimeRule.FftManualSweepTimeEnabled())
                    {
                        if (m_sweepTimeAutoMan.Value)
                        {
                            UpdateSweepTimeAnnotation(false, "Sweep FFT", m_sweepTime.Value, "");
                        }
                        else
                        {
                            UpdateSweepTimeAnnotation(false, "#Sweep FFT", m_sweepTime.Value, "");
                        }
                    }
                    else
                    {
                        // The NaN is never stored, since useExtFormat true writes only
                        // FormatedString.
                        UpdateSweepTimeAnnotation(true, "Sweep FFT", double.NaN, "");
                    }
                }
                else
                {
                    if (m_sweepTimeAutoMan.Value)
                    {
                        UpdateSweepTimeAnnotation(false, "Sweep", m_sweepTime.Value, "");
                    }
                    else
                    {
                        UpdateSweepTimeAnnotation(false, "#Sweep", m_sweepTime.Value, "");
                    }
                }
                // The explicit refresh redraws the annotation after its label and value were
                // changed.
                m_chpSpectrumGraph.Refresh(Xsa.Presentation.DrawEngineBase.RefreshType.Graphics);
	        } 
	        ));
        }

        /// <summary>
        /// Sets the label, then writes either FormatedString or Value depending on useExtFormat;
        /// the one not written keeps its earlier content.
        /// </summary>
        private void UpdateSweepTimeAnnotation(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            this.m_chpSpectrumGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            ((Agilent.SA.Graph.SimpleTextDisplay)this.m_chpSpectrumGraph.Annotation.XAxis.SweepTime).Name = name;
            if (useExtFormat)
            {
                this.m_chpSpectrumGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
            }
            else
            {
                this.m_chpSpectrumGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
            }
        }
        #endregion
    }
}
