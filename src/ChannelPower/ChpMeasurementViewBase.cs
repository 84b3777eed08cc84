/*
 * Keeps the channel power spectrum graph in step with the measurement's data dictionary. The
 * constructor does not call Initialize, so Initialize must run before any handler or Activate uses
 * the cached fields. Initialize creates the result controls, caches parameters, subscribes change
 * handlers through the event manager, and then seeds the graph's frequency range, reference text,
 * RBW/VBW annotation and Y range. Each handler queues its work through SafeBeginInvoke, recomputes
 * only the part that changed, and refreshes the graph. Activate replays the gate-view,
 * reference-offset and, in EMI no-gate mode, frequency-offset handlers so the display matches the
 * current values.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Agilent.SA.Application;     //for MeasurementView base.
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;        //for data dictionary and parameters 
using Agilent.SA.Instrument.Shared; //for algo->instrument interface events.

using Agilent.SA.Measurements;  //base classes for measurements and results. 
using Agilent.SA.Graph;   //For AmpTimeView
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces; //For data dictionary.
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.InstConfInterfaces;
using Keysight.SA.InstrumentConfigurationInterface.ResourceCatalog;
using Agilent.SA.Application.Utilities;
using System.ComponentModel;

namespace Agilent.SA.Measurements.ChannelPower
{
    [DesignerCategory("")] //No designer support for this control.
    public abstract class ChpMeasurementViewBase : ExpandedDualHorzResultView
    {
        protected delegate void DataUpdateDelegate();

        /// <summary>
        /// The graph passed to the constructor is reused if there is one; otherwise
        /// AssignResultControls creates it.
        /// </summary>
        protected ChpGraphControl m_chpGraphControl;
        protected CommonGateResultControl m_gateControl;

        protected IDataDictionary m_data;

        protected IFrequencyParameter m_centerFrequency;
        protected IFrequencyParameter m_span;
        protected IFrequencyParameter m_resBW;
        protected IFrequencyParameter m_videoBW;
        protected IBooleanParameter m_resBWAutoMan;
        protected IBooleanParameter m_videoBWAutoMan;
        protected IAmplitudeParameter m_yRefValue;
        protected IRelativeAmplitudeParameter m_yScalePerDiv;
        protected IEnumParameter m_yRefPosition;
        /// <summary>
        /// This stays null when the dictionary entry is missing or of another type; the offset
        /// handler checks for that case.
        /// </summary>
        protected IRelativeAmplitudeParameter m_refLevelOffset;
        protected IBooleanParameter m_sweepGateView;

        /// <summary>
        /// Returns null after Dispose, which clears the field.
        /// </summary>
        public ChpGraphControl GraphControl
        {
            get { return m_chpGraphControl; }
        }

        /// <summary>
        /// m_data is set here from the measurement's dictionary before Initialize reads any
        /// parameter, and a graph passed in is kept instead of a new one being built.
        /// </summary>
        protected ChpMeasurementViewBase(IMeasurement theMeas, EventConnectionManager manager, ChpGraphControl graph = null)
            : base(theMeas.DataDictionary, 70, 30)
        {
            this.m_data = theMeas.DataDictionary;
            this.m_chpGraphControl = graph;
        }

        /// <summary>
        /// AssignResultControls must come first, because InitializeGraph and InitializeOthers write
        /// into m_chpGraphControl, and every parameter they read is cached before they run.
        /// </summary>
        protected virtual void Initialize(EventConnectionManager manager)
        {
            this.AssignResultControls();
            this.m_centerFrequency = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            IEnumParameter measMode = m_data.SafeGet<IEnumParameter>("MeasMode");
            // The Frequency Offset subscription exists only in EMI no-gate mode; Activate applies
            // the same test before replaying its handler.
            if ((MeasMode)measMode.Value == MeasMode.EmiNoGate)
            {
                IFrequencyParameter foff = m_data.SafeGet<IFrequencyParameter>("Frequency Offset");
                manager.Add(foff, OnFrequencyOffsetValueChanged);
            }

            // The subscription uses the parameter returned by GetCenterFrequencyForUI, not
            // m_centerFrequency, so change events come from that parameter.
            manager.Add(this.GetCenterFrequencyForUI(), this.OnCenterFrequencyValueChanged);

            m_span = m_data.SafeGet<IFrequencyParameter>("Span");
            manager.Add(this.m_span, this.OnSpanValueChanged);

            m_resBW = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            manager.Add(this.m_resBW, this.OnResBWValueChanged);

            m_resBWAutoMan = m_data.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            manager.Add(this.m_resBWAutoMan, this.OnResBWAutoManValueChanged);

            m_videoBW = m_data.SafeGet<IFrequencyParameter>("Video Bandwidth");
            manager.Add(this.m_videoBW, this.OnVideoBWValueChanged);

            m_videoBWAutoMan = m_data.SafeGet<IBooleanParameter>("Video Bandwidth Auto");
            manager.Add(this.m_videoBWAutoMan, this.OnVideoBWAutoManValueChanged);

            m_yRefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
            manager.Add(this.m_yRefValue, this.OnYRefValueValueChanged);

            m_yScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            manager.Add(this.m_yScalePerDiv, this.OnYScalePerDivValueChanged);

            m_yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition");
            manager.Add(this.m_yRefPosition, this.OnYRefPositionValueChanged);

            // The as-cast gives null for an entry of another type; then no handler is added and
            // the offset label is never updated.
            m_refLevelOffset = m_data["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            if (m_refLevelOffset != null)
            {
                manager.Add(this.m_refLevelOffset, this.OnYRefOffsetChanged);
            }

            // The gate-view handler reads this parameter's Value directly to show or hide the
            // additional window.
            m_sweepGateView = m_data["GateView"] as IBooleanParameter;
            manager.Add(this.m_sweepGateView, this.OnSweepGateViewChanged);

            // Unit and impedance changes share one handler, which re-reads the unit and the
            // formatted reference level.
            IAmplitudeUnitParameter yAxisUnitData = m_data["Y Axis Unit"] as IAmplitudeUnitParameter;
            if (yAxisUnitData != null)
            {
                manager.Add(yAxisUnitData, this.OnAmplitudeUnitChanged);
            }

            IImpedanceParameter impedanceData = m_data.SafeGet("Impedance") as IImpedanceParameter;
            if (impedanceData != null)
            {
                manager.Add(impedanceData, this.OnAmplitudeUnitChanged);
            }

            // The graph is seeded first, and then the X and Y ranges are computed from the same
            // cached parameters.
            this.InitializeGraph();
            this.InitializeOthers();
        }

        protected virtual void AssignResultControls()
        {
            // A new gate control is created on every call, but an existing graph control is kept.
            m_gateControl = new CommonGateResultControl(m_data);
            SubResult = m_gateControl;
            if (this.m_chpGraphControl == null)
            {
                m_chpGraphControl = new ChpGraphControl(m_data);
            }
            UpperResult = m_chpGraphControl;
            CurrentWindow = m_chpGraphControl;
        }

        protected virtual void InitializeGraph()
        {
            // For example, center 1 GHz and span 10 MHz give start 995 MHz and stop 1.005 GHz.
            this.m_chpGraphControl.ChpSpectrumGraph.StartFreq = m_centerFrequency.Value - m_span.Value / 2.0;
            this.m_chpGraphControl.ChpSpectrumGraph.StopFreq = m_centerFrequency.Value + m_span.Value / 2.0;
            // With the external format on, the graph shows the parameter's own formatted text
            // instead of formatting the number itself.
            this.m_chpGraphControl.ChpSpectrumGraph.YRef.UseExternalFormat = true;
            this.m_chpGraphControl.ChpSpectrumGraph.YRef.FormatedString = this.m_yRefValue.FormattedValue;
            this.m_chpGraphControl.ChpSpectrumGraph.Rbw = this.m_resBW.Value;
            // Called directly, not through SafeBeginInvoke, so the annotation name is set on the
            // caller's thread during initialization.
            UpdateResBWAutoMan();
            this.m_chpGraphControl.ChpSpectrumGraph.Vbw = this.m_videoBW.Value;
            UpdateVideoBWAutoMan();

            // The carrier list is reset to exactly one entry, because
            // OnCenterFrequencyValueChanged writes to index 0.
            this.m_chpGraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Clear();
            this.m_chpGraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new ResultsPerCarrier());
        }

        private void InitializeOthers()
        {
            // Spectrum(graph)
            this.CalculateSpectrumXRange();
            this.CalculateSpectrumYRange();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nulling each field after Dispose means a second Dispose call skips the controls.
                if (m_chpGraphControl != null)
                {
                    m_chpGraphControl.Dispose();
                    m_chpGraphControl = null;
                }
                if (m_gateControl != null)
                {
                    m_gateControl.Dispose();
                    m_gateControl = null;
                }
            }
            base.Dispose(disposing);
        }

        //Initialize controls
        protected virtual void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChpMeasurementViewBase));
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _subView
            //
            this._dockingManager.SetEnableDocking(this._subView, true);
            this._subView.Name = "_subView";
            this._subView.Size = new System.Drawing.Size(854, 138);
            // 
            // _upperView
            // 
            this._dockingManager.SetEnableDocking(this._upperView, true);
            this._upperView.Name = "_upperView";
            this._upperView.Size = new System.Drawing.Size(854, 134);
            //
            // _lowerView
            //
            this._dockingManager.SetEnableDocking(this._lowerView, true);
            this._lowerView.Name = "_lowerView";
            this._lowerView.Size = new System.Drawing.Size(854, 294);
            //
            // _dockingDialogView
            //
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._subView, "_subView");
            this._dockingManager.SetDockIcon(this._subView, -1);
            this._dockingManager.SetFloatOnly(this._subView, false);
            this._dockingManager.SetAutoHideOnLoad(this._subView, false);
            this._dockingManager.SetHiddenOnLoad(this._subView, false);
            this._dockingManager.SetDockLabel(this._upperView, "_upperView");
            this._dockingManager.SetDockIcon(this._upperView, -1);
            this._dockingManager.SetFloatOnly(this._upperView, false);
            this._dockingManager.SetAutoHideOnLoad(this._upperView, false);
            this._dockingManager.SetHiddenOnLoad(this._upperView, false);
            this._dockingManager.SetDockLabel(this._lowerView, "_lowerView");
            this._dockingManager.SetDockIcon(this._lowerView, -1);
            this._dockingManager.SetFloatOnly(this._lowerView, false);
            this._dockingManager.SetAutoHideOnLoad(this._lowerView, false);
            this._dockingManager.SetHiddenOnLoad(this._lowerView, false);
            //
            // ChpMeasurementView
            // 
            this.Name = "ChpMeasurementViewBase";
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }

        //Called when activated in Algo.
        protected override void Activate()
        {
            // The handlers ignore their arguments, so passing null is fine; replaying them applies
            // the current values, which may have changed while no events were handled.
            this.OnSweepGateViewChanged(this, null);
            this.OnYRefOffsetChanged(this, null);
            IEnumParameter measMode = m_data.SafeGet<IEnumParameter>("MeasMode");
            if ((MeasMode)measMode.Value == MeasMode.EmiNoGate)
            {
                this.OnFrequencyOffsetValueChanged(this, EventArgs.Empty);
            }
        }

        protected virtual void CalculateSpectrumXRange()
        {
            // The X range comes from the UI center frequency and the cached span, not from
            // m_centerFrequency.
            SetGraphAnnotation(GetCenterFrequencyForUI());
        }

        protected virtual void SetGraphAnnotation(IFrequencyParameter centerFrequency)
        {
            if (centerFrequency != null)
            {
                // start and stop freq should be in double[]
                double[] startStopFreq = new double[2]; //For graph annotation.
                // Start and stop lie half a span either side of the center, and the graph takes
                // them as a two-element array.
                startStopFreq[0] = centerFrequency.Value - m_span.Value / 2.0;
                startStopFreq[1] = centerFrequency.Value + m_span.Value / 2.0;
                m_chpGraphControl.ChpSpectrumGraph.SetStartStopFreq(startStopFreq);            
            }
        }

        protected virtual void CalculateSpectrumYRange()
        {
            // Top has no case of its own, so it keeps 0 divisions and the reference level becomes
            // the top line.
            int YrefPosInDiv = 0; // Values for Top, Center, Bottom of the Display.
            switch ((YRefPosition)(m_yRefPosition.Value))
            {
                case YRefPosition.Center:
                    YrefPosInDiv = 5;
                    break;
                case YRefPosition.Bottom:
                    YrefPosInDiv = 10;
                    break;
            }
            // Example at 10 dB/div with a reference of -10: Top gives a range of -110 to -10,
            // Center gives -60 to 40, and Bottom gives -10 to 90.
            double yTopValue = m_yRefValue.Value + m_yScalePerDiv.Value * YrefPosInDiv;  //We use 10  always for the Spectrum
            double yBottomValue = yTopValue - m_yScalePerDiv.Value * 10;

            m_chpGraphControl.ChpSpectrumGraph.SetUpYRange(yBottomValue, yTopValue); ;

        }


        #region Data Change Handlers
        protected virtual void OnCenterFrequencyValueChanged(object sender, EventArgs e)
        {
            // The lambda runs later on the UI thread, so it reads the center frequency again at
            // that point rather than when the event fired.
            MethodInvoker updateAction = new MethodInvoker(() =>
                {
                    this.CalculateSpectrumXRange();
                    // This moves the single carrier bar to the current center frequency and needs
                    // the list entry created in InitializeGraph.
                    this.m_chpGraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = this.GetCenterFrequencyForUI().Value;
                });

            this.SafeBeginInvoke(updateAction);
        }

        // for freq offset
        private void OnFrequencyOffsetValueChanged(object sender, EventArgs e)
        {
            MethodInvoker updateAction = new MethodInvoker(() =>
            {
                // The parameter is fetched again inside the queued action, and the action does
                // nothing if it is absent or of another type.
                IFrequencyParameter foff = m_data.SafeGet("Frequency Offset") as IFrequencyParameter;
                if (foff == null)
                {
                    return;
                }
                this.m_chpGraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Value = foff.Value;
                // The offset label is shown only when the offset is non-zero; a zero offset hides
                // it.
                m_chpGraphControl.ChpSpectrumGraph.UpdateConfig();
                if (this.m_chpGraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Value == 0.0)
                {
                    this.m_chpGraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = false;
                }
                else
                {
                    this.m_chpGraphControl.ChpSpectrumGraph.Annotation.XAxis.FreqOffset.Visible = true;
                }
                this.m_chpGraphControl.ChpSpectrumGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Render);
            });
            this.SafeBeginInvoke(updateAction);
        }

        private void OnSpanValueChanged(object sender, EventArgs e)
        {
            // A span change moves both edges, so the whole X range is recomputed.
            this.SafeBeginInvoke(new MethodInvoker(this.CalculateSpectrumXRange));
        }

        private void OnResBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateResBW));
        }
        private void UpdateResBW()
        {
            // Only the graph's RBW value changes here; the label prefix is handled by
            // UpdateResBWAutoMan.
            this.m_chpGraphControl.ChpSpectrumGraph.Rbw = this.m_resBW.Value;
        }

        private void OnResBWAutoManValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateResBWAutoMan));
        }
        private void UpdateResBWAutoMan()
        {
            // Auto gives the plain label, and manual (false) adds a "#" prefix; the graph is then
            // re-rendered.
            if (this.m_resBWAutoMan.Value == true)
            {
                this.m_chpGraphControl.ChpSpectrumGraph.Annotation.XAxis.Rbw.Name = SoftpanelResources.ResBw;
            }
            else
            {
                this.m_chpGraphControl.ChpSpectrumGraph.Annotation.XAxis.Rbw.Name = "#" + SoftpanelResources.ResBw;
            }
            this.m_chpGraphControl.ChpSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Render);
        }

        private void OnVideoBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateVideoBW));
        }
        private void UpdateVideoBW()
        {
            this.m_chpGraphControl.ChpSpectrumGraph.Vbw = this.m_videoBW.Value;
        }

        private void OnVideoBWAutoManValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateVideoBWAutoMan));
        }
        private void UpdateVideoBWAutoMan()
        {
            // Same rule as for RBW, except that the VBW label text is written out in the code
            // instead of taken from resources.
            if (this.m_videoBWAutoMan.Value == true)
            {
                this.m_chpGraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "VBW";
            }
            else
            {
                this.m_chpGraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "#VBW";
            }
            this.m_chpGraphControl.ChpSpectrumGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Render);
        }

        private void OnYRefValueValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateYRefValue));
        }
        private void UpdateYRefValue()
        {
            // The reference text is set again before the Y range is recomputed, so the label and
            // the axis agree.
            this.m_chpGraphControl.ChpSpectrumGraph.YRef.FormatedString = this.m_yRefValue.FormattedValue;
            this.CalculateSpectrumYRange();
        }

        private void OnYScalePerDivValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateYScalePerDiv));
        }
        private void UpdateYScalePerDiv()
        {
            // A scale change keeps the reference level but moves the top and bottom of the range,
            // so the range must be recomputed.
            this.m_chpGraphControl.ChpSpectrumGraph.YRef.FormatedString = this.m_yRefValue.FormattedValue;
            this.CalculateSpectrumYRange();
        }

        private void OnYRefPositionValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(UpdateYRefPosition));
        }
        private void UpdateYRefPosition()
        {
            // Only the Y range depends on the reference position; no label text changes.
            CalculateSpectrumYRange();
        }

        private void OnSweepGateViewChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // The gate-view flag shows or hides the additional result window.
                if (m_sweepGateView.Value)
                {
                    this.AdditionalWindowVisible = true;
                }
                else
                {
                    this.AdditionalWindowVisible = false;
                }
            });
        }

        private void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker updateAction = new MethodInvoker(() =>
            {
                if (m_refLevelOffset != null)
                {
                    double offset = m_refLevelOffset.Value;
                    this.m_chpGraphControl.ChpSpectrumGraph.RefOffset.Value = offset;
                    // A zero offset hides the reference offset annotation, and any other value
                    // shows it with that value.
                    if (offset != 0.0)
                    {
                        this.m_chpGraphControl.ChpSpectrumGraph.RefOffset.Visible = true;
                    }
                    else
                    {
                        this.m_chpGraphControl.ChpSpectrumGraph.RefOffset.Visible = false;
                    }
                    this.m_chpGraphControl.ChpSpectrumGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Render);
                }
            });
            this.SafeBeginInvoke(updateAction);
        }


        /// <summary>
        /// AmpltideUnit data chaned.
        /// </summary>
        private void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker updateAction = new MethodInvoker(() =>
            {
                // If the unit entry is absent, nothing is updated, even when the event came from
                // an impedance change.
                if (m_data.Contains("Y Axis Unit"))
                {
                    IAmplitudeUnitParameter params2 = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                    // The graph's unit is converted from the parameter value, and then the
                    // reference text is re-read so it uses the new unit.
                    this.m_chpGraphControl.ChpSpectrumGraph.YUnitConversion.CurrentUnit =
                        this.m_chpGraphControl.ChpSpectrumGraph.YUnitConversion.ConvertToYUnitType(params2.Value);
                    IAmplitudeParameter yRefLevelData = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
                    this.m_chpGraphControl.ChpSpectrumGraph.YRef.FormatedString = yRefLevelData.FormattedValue;
                    this.m_chpGraphControl.ChpSpectrumGraph.RefreshDisplay(Agilent.SA.Graph.DrawEngine.RefreshType.Render);
                }
            });
            this.SafeBeginInvoke(updateAction);
        }

        protected IFrequencyParameter GetCenterFrequencyForUI()
        {
            // Each call asks FreqAdjUtilities for the parameter again, so callers always get the
            // dictionary's current UI center frequency.
            return FreqAdjUtilities.GetCenterFrequencyUIBasedOnDic(m_data);
        }
        #endregion
    }
}
