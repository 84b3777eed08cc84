/*
 * Displays a DTMB channel power measurement in one of three views, chosen by the "View Selection"
 * parameter. The views are the plain spectrum from the base container, a shoulder attenuation view
 * with left and right graphs over a metrics panel, and a spectrum-with-mask view with a
 * failed-point table. InitializeDataObject binds the measurement parameters and wires change
 * handlers, AddDisplays creates the controls, and InitializeGraph seeds their axes and creates the
 * marker handler, so that call order must hold. Each setting change is queued through
 * ControlsHelper.SafeBeginInvoke and updates the graphs of both extra views. DrawResults, while
 * holding the measurement's SyncRoot lock, copies the latest results into the selected view and
 * raises TraceRefreshed.
 */
using Agilent.Common.MemoryManager;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.ChannelPower
{
    using FlickerFreeListView = Agilent.SA.Graph.FlickerFreeListView;
    /// <summary>
    /// Extends the channel power container with the shoulder and mask views. It keeps both views'
    /// graphs in step with the shared sweep settings even when another view is shown, so a view
    /// switch only needs a layout change.
    /// </summary>
    public class DTMBChpViewContainer : ChpViewContainer
    {
        /// <summary>
        /// Margin in Hz by which each shoulder graph reaches inside the useful signal band. With a
        /// 600 MHz center and an 8 MHz useful bandwidth, the left graph stops at 600 − (4 − 0.5) =
        /// 596.5 MHz and the right graph starts at 603.5 MHz.
        /// </summary>
        private const double REDUNDANCY = 500000;
        /// <summary>
        /// Turns the one-based SelectedWindow of the base container into this enum by subtracting
        /// one, so window 1 gives LeftGraphWindow and window 2 gives RightGraphWindow; any other
        /// window number casts to a value the enum does not name.
        /// </summary>
        public DTMBChpViewContainer.WindowTypeEnum WindowFocus
        {
            get
            {
                return (DTMBChpViewContainer.WindowTypeEnum)(base.SelectedWindow - 1);
            }
        }
        /// <summary>
        /// Selects the view. UpdateLayout reads its value to choose the layout, SetSize to choose
        /// the sizing and DrawResults to choose the result path; UpdateLayout fetches it again from
        /// m_data before reading it.
        /// </summary>
        private IEnumParameter m_DTMBViewSwitch;
        /// <summary>
        /// Paging action (page, line, home or end) that CalcItemsToShowAfterScroll reads whenever
        /// the scroll flag changes.
        /// </summary>
        private IEnumParameter m_ScrollPageType;
        /// <summary>
        /// Its value change drives a scroll of the failed-point table. The handler is attached
        /// directly rather than through EventConnectionManager, so Dispose has to detach it itself.
        /// </summary>
        private IBooleanParameter m_ScrollKeyBeClicked;

        /// <summary>
        /// Created at the end of InitializeGraph and subscribed to TraceRefreshed; the Peak Search
        /// and Marker key handlers call into it, so they depend on InitializeGraph having run.
        /// </summary>
        private DTMBChpMarkerUIHandler m_markerUIHandler;

        private IFrequencyParameter m_usefulSignalBW;
        /// <summary>
        /// Scratch amplitude parameter. GetUnitTerminatedResult writes a raw power into it and
        /// reads back its FormattedValue in the current Y axis unit.
        /// </summary>
        private IAmplitudeParameter m_UnitConversionData;
        private IAmplitudeUnitParameter _amplitudeUnit;
        private IImpedanceParameter _impedance;

        /// <summary>
        /// Left and right shoulder graphs plus the shoulder metrics panel, built in AddDisplays and
        /// placed into a three-control layout by UpdateLayout.
        /// </summary>
        private ChpShoulderGraphControl m_LeftGraphResult;
        private ChpShoulderGraphControl m_RightGraphResult;
        private DTMBChpShoulderResultControl m_chpShoulderResultControl;
        /// <summary>
        /// Reusable copies of the left and right shoulder traces handed to the graph traces; each
        /// is reallocated only when the incoming trace length changes.
        /// </summary>
        private SpannedArray<float> m_lowerSpectrumTrace;
        private SpannedArray<float> m_upperSpectrumTrace;
        /// <summary>
        /// Shoulder results published by the measurement: attenuations, the maximum shoulder power
        /// and its frequency on each side, and the band-edge power that the shoulder bars are drawn
        /// against.
        /// </summary>
        private IDoubleParameter m_overallShouAttenResult;
        private IDoubleParameter m_lowerShouAttenResult;
        private IDoubleParameter m_upperShouAttenResult;
        private IDoubleParameter m_lowerMaxShouPowerResult;
        private IDoubleParameter m_lowerMaxShouFreqResult;
        private IDoubleParameter m_upperMaxShouPowerResult;
        private IDoubleParameter m_upperMaxShouFreqResult;
        private IDoubleParameter m_lowerEdgePowerResult;
        private IDoubleParameter m_upperEdgePowerResult;
        /// <summary>
        /// Shoulder trace lists; element 0 of each carries the trace values for that side.
        /// </summary>
        private SAListParameterArray<float> m_LeftTraceArray;
        private SAListParameterArray<float> m_RightTraceArray;

        /// <summary>
        /// Graph and result panel of the spectrum-with-mask view, built in AddDisplays and placed
        /// into a two-control layout by UpdateLayout.
        /// </summary>
        private ChpGraphControl m_DTMBChpMaskGraphControl;
        private DTMBChpSpecMaskResultControl m_DTMBChpMaskResultControl;

        /// <summary>
        /// Full result spectrum; element 0 is drawn as trace 0 of the mask graph.
        /// </summary>
        private SAListParameterArray<float> m_spectrumTraceArray;
        /// <summary>
        /// Mask trace list; element 1 supplies the mask line drawn as trace 1 of the mask graph
        /// when pass/fail is active.
        /// </summary>
        private SAListParameterArray<float> m_traceArray;
        /// <summary>
        /// Failed-point data: element 0 holds frequencies in Hz, element 1 absolute power and
        /// element 2 power relative to the mask. Each is read for the first NumOfFailedPoints
        /// entries.
        /// </summary>
        private SAListParameterArray<double> m_failedPointsArray;
        private IBooleanParameter m_maskLineState;
        /// <summary>
        /// Number of failed points; it sets the row count of the failed-point table.
        /// </summary>
        private IIntParameter m_numOfFailedPoints;
        /// <summary>
        /// Filled from FailedPointsArray on each mask view update, so UpdateTableElement can read
        /// the three columns by index.
        /// </summary>
        private IListParameter m_failedPointsFreq;
        private IListParameter m_failedPointsPWR;
        private IListParameter m_failedPointsRelPWR;
        /// <summary>
        /// When false, the mask trace is hidden and every failed-point table cell shows "---".
        /// </summary>
        private IBooleanParameter m_resultIsAvailable;
        /// <summary>
        /// Rows handed to the failed-point table. They are kept between updates and reallocated
        /// only when the failed-point count changes, so existing rows are overwritten in place.
        /// </summary>
        private FailedPointResultTableMember[] m_ResultTableElements;

        /// <summary>
        /// Useful signal bandwidth in Hz. Half of it, less REDUNDANCY, sets the inner edge of each
        /// shoulder graph, and a change to it recomputes both X ranges.
        /// </summary>
        public IFrequencyParameter UsefulSignalBw
        {
            get
            {
                return this.m_usefulSignalBW;
            }
            set
            {
                this.m_usefulSignalBW = value;
            }
        }
        public ChpShoulderGraphControl LeftGraphResult
        {
            get
            {
                return this.m_LeftGraphResult;
            }
            set
            {
                this.m_LeftGraphResult = value;
            }
        }
        public ChpShoulderGraphControl RightGraphResult
        {
            get
            {
                return this.m_RightGraphResult;
            }
            set
            {
                this.m_RightGraphResult = value;
            }
        }
        public DTMBChpShoulderResultControl ChpShoulderResultControl
        {
            get
            {
                return this.m_chpShoulderResultControl;
            }
            set
            {
                this.m_chpShoulderResultControl = value;
            }
        }
        public ChpGraphControl SpecMaskGraphControl
        {
            get
            {
                return this.m_DTMBChpMaskGraphControl;
            }
            set
            {
                this.m_DTMBChpMaskGraphControl = value;
            }
        }
        public SpannedArray<float> LowerSpectrumTrace
        {
            get
            {
                return this.m_lowerSpectrumTrace;
            }
            set
            {
                this.m_lowerSpectrumTrace = value;
            }
        }
        public SpannedArray<float> UpperSpectrumTrace
        {
            get
            {
                return this.m_upperSpectrumTrace;
            }
            set
            {
                this.m_upperSpectrumTrace = value;
            }
        }
        public IDoubleParameter OverallShouAttenResult
        {
            get
            {
                return this.m_overallShouAttenResult;
            }
            set
            {
                this.m_overallShouAttenResult = value;
            }
        }
        public IDoubleParameter LowerShouAttenResult
        {
            get
            {
                return this.m_lowerShouAttenResult;
            }
            set
            {
                this.m_lowerShouAttenResult = value;
            }
        }
        public IDoubleParameter UpperShouAttenResult
        {
            get
            {
                return this.m_upperShouAttenResult;
            }
            set
            {
                this.m_upperShouAttenResult = value;
            }
        }
        public IDoubleParameter LowerMaxShouPowerResult
        {
            get
            {
                return this.m_lowerMaxShouPowerResult;
            }
            set
            {
                this.m_lowerMaxShouPowerResult = value;
            }
        }
        public IDoubleParameter LowerMaxShouFreqResult
        {
            get
            {
                return this.m_lowerMaxShouFreqResult;
            }
            set
            {
                this.m_lowerMaxShouFreqResult = value;
            }
        }
        public IDoubleParameter UpperMaxShouPowerResult
        {
            get
            {
                return this.m_upperMaxShouPowerResult;
            }
            set
            {
                this.m_upperMaxShouPowerResult = value;
            }
        }
        public IDoubleParameter UpperMaxShouFreqResult
        {
            get
            {
                return this.m_upperMaxShouFreqResult;
            }
            set
            {
                this.m_upperMaxShouFreqResult = value;
            }
        }
        public IDoubleParameter LowerEdgePowerResult
        {
            get
            {
                return this.m_lowerEdgePowerResult;
            }
            set
            {
                this.m_lowerEdgePowerResult = value;
            }
        }
        public IDoubleParameter UpperEdgePowerResult
        {
            get
            {
                return this.m_upperEdgePowerResult;
            }
            set
            {
                this.m_upperEdgePowerResult = value;
            }
        }
        public SAListParameterArray<float> LeftTraceArray
        {
            get
            {
                return this.m_LeftTraceArray;
            }
            set
            {
                this.m_LeftTraceArray = value;
            }
        }
        public SAListParameterArray<float> RightTraceArray
        {
            get
            {
                return this.m_RightTraceArray;
            }
            set
            {
                this.m_RightTraceArray = value;
            }
        }
        /// <summary>
        /// Y axis unit. It is read for unit conversion, for the failed-point power column label and
        /// for GetUnitTerminatedResult; null leaves the power column in plain "N2" numbers.
        /// </summary>
        public IAmplitudeUnitParameter AmplitudeUnit
        {
            get
            {
                return this._amplitudeUnit;
            }
            set
            {
                this._amplitudeUnit = value;
            }
        }
        public IImpedanceParameter Impedance
        {
            get
            {
                return this._impedance;
            }
            set
            {
                this._impedance = value;
            }
        }
        /// <summary>
        /// Scratch parameter used by GetUnitTerminatedResult; when null, failed-point powers are
        /// shown as plain numbers.
        /// </summary>
        public IAmplitudeParameter UnitConversionData
        {
            get
            {
                return this.m_UnitConversionData;
            }
            set
            {
                this.m_UnitConversionData = value;
            }
        }
        public DTMBChpSpecMaskResultControl DtmbChpMaskResultControl
        {
            get
            {
                return this.m_DTMBChpMaskResultControl;
            }
            set
            {
                this.m_DTMBChpMaskResultControl = value;
            }
        }
        public SAListParameterArray<float> SpectrumTraceArray
        {
            get
            {
                return this.m_spectrumTraceArray;
            }
            set
            {
                this.m_spectrumTraceArray = value;
            }
        }
        public SAListParameterArray<float> MaskTraceArray
        {
            get
            {
                return this.m_traceArray;
            }
            set
            {
                this.m_traceArray = value;
            }
        }
        public SAListParameterArray<double> FailedPointsArray
        {
            get
            {
                return this.m_failedPointsArray;
            }
            set
            {
                this.m_failedPointsArray = value;
            }
        }
        public IBooleanParameter MaskLineState
        {
            get
            {
                return this.m_maskLineState;
            }
            set
            {
                this.m_maskLineState = value;
            }
        }
        public IIntParameter NumOfFailedPoints
        {
            get
            {
                return this.m_numOfFailedPoints;
            }
            set
            {
                this.m_numOfFailedPoints = value;
            }
        }
        public IListParameter FailedPointsFreq
        {
            get
            {
                return this.m_failedPointsFreq;
            }
            set
            {
                this.m_failedPointsFreq = value;
            }
        }
        public IListParameter FailedPointsPwr
        {
            get
            {
                return this.m_failedPointsPWR;
            }
            set
            {
                this.m_failedPointsPWR = value;
            }
        }
        public IListParameter FailedPointsRelPwr
        {
            get
            {
                return this.m_failedPointsRelPWR;
            }
            set
            {
                this.m_failedPointsRelPWR = value;
            }
        }
        public IBooleanParameter ResultIsAvailable
        {
            get
            {
                return this.m_resultIsAvailable;
            }
            set
            {
                this.m_resultIsAvailable = value;
            }
        }
        /// <summary>
        /// Returns the metrics display inside the mask result control, or null before AddDisplays
        /// has created that control. The scroll handler reads the failed-point table from it.
        /// </summary>
        public ChpSpecMaskResultDisplay SpecMaskResultControl
        {
            get
            {
                DTMBChpSpecMaskResultControl dTMBChpMaskResultControl = this.DtmbChpMaskResultControl;
                if (dTMBChpMaskResultControl != null)
                {
                    return dTMBChpMaskResultControl.DTMBSpecMaskResultMetrics;
                }
                return null;
            }
        }
        /// <summary>
        /// Sets the frequency panel as the default soft panel; the controls and parameter bindings
        /// are created later by the overridden setup methods.
        /// </summary>
        public DTMBChpViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView)
        {
            this.DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        /// <summary>
        /// On disposing, detaches the direct scroll subscription and the marker handler's
        /// TraceRefreshed subscription before the base class disposes. Handlers registered through
        /// EventConnectionManager are left to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ScrollKeyBeClicked != null)
                {
                    m_ScrollKeyBeClicked.AfterValueChanged -= new EventHandler(this.ScrollKeyBeClicked_ValueChanged);
                }
                if (m_markerUIHandler != null)
                {
                    this.TraceRefreshed -= new EventHandler(m_markerUIHandler.GraphView_TraceRefreshed);
                }
                // The marker handler disconnects its own events and is dropped only after its
                // TraceRefreshed subscription has been removed.
                if (m_markerUIHandler != null)
                {
                    m_markerUIHandler.DisconnectEvents();
                    m_markerUIHandler = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the common digital video measurement bar labelled "DTMB"; the meaning of each
        /// boolean flag is defined by DigitalVideoCommonMeasBar.
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            this.m_measBar = new DigitalVideoCommonMeasBar(this.Measurement, "DTMB", false, false, true, false, true, true);
        }

        /// <summary>
        /// No extra wiring here; this class attaches its handlers in InitializeDataObject instead.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }
        /// <summary>
        /// Binds each parameter this container reads from m_data and registers its change handlers.
        /// Most parameters get two handlers, one per extra view, so a change updates both views
        /// whichever one is shown. It runs after the base binding because it uses base members such
        /// as Rbw, Span and DirtyMarkerFlag.
        /// </summary>
        protected override void InitializeDataObject()
        {
            base.InitializeDataObject();
            // Read before the scroll handler is attached so CalcItemsToShowAfterScroll always has
            // a paging type to look at.
            m_ScrollPageType = m_data["PageType"] as IEnumParameter;
            m_ScrollKeyBeClicked = m_data["ScrollClicked"] as IBooleanParameter;

            m_ScrollKeyBeClicked.AfterValueChanged += new EventHandler(this.ScrollKeyBeClicked_ValueChanged);

            m_DTMBViewSwitch = m_data["View Selection"] as IEnumParameter;
            // A view switch only re-runs UpdateLayout; the graphs of every view are already kept
            // current by the handlers below.
            this.EventConnectionManager.Add(m_DTMBViewSwitch, new EventHandler(this.DTMBViewSwitch_ValueChanged));
            // SafeGet lookups here are expected to return null for a missing name, which is why
            // some of these parameters are null-checked before use.
            this.UsefulSignalBw = m_data.SafeGet<IFrequencyParameter>("DTMBUsefulSignalBW");
            // Initialize the data object for Shoulder Attenuation View
            this.AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            this.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            // Handlers for the shoulder view. The same parameters get a second set of handlers for
            // the mask view further down.
            this.EventConnectionManager.Add(this.Rbw, new EventHandler(this.OnResBWValueChanged));
            this.EventConnectionManager.Add(this.ResBwAuto, new EventHandler(this.OnResBWAutoManValueChanged));
            this.EventConnectionManager.Add(this.VideoBw, new EventHandler(this.OnVideoBWValueChanged));
            this.EventConnectionManager.Add(this.VideoBwAutoMan, new EventHandler(this.OnVideoBWAutoManValueChanged));
            this.EventConnectionManager.Add(this.SweepTime, new EventHandler(this.OnSweepTimeValueChanged));
            this.EventConnectionManager.Add(this.SweepTimeAutoMan, new EventHandler(this.OnSweepTimeAutoManValueChanged));
            this.EventConnectionManager.Add(this.SweepTypeUi, new EventHandler(this.OnSweepTypeValueChanged));
            this.EventConnectionManager.Add(this.IntegBW, new EventHandler(this.OnIntegBWValueChanged));
            this.EventConnectionManager.Add(this.DirtyMarkerFlag, new EventHandler(this.OnDirtyMarkerFlag_ValueChanged_ShoulderAttenView));
            // The Y Axis Unit is employed for Spectrum with Mask View as well, so here, we use if().
            if (AmplitudeUnit != null)
            {
                this.EventConnectionManager.Add(this.AmplitudeUnit, new EventHandler(this.OnAmplitudeUnitChanged));
            }
            if (Impedance != null)
            {
                // Impedance changes take the same path as unit changes, because that handler reads
                // "Y Axis Unit" again and re-applies the reference label.
                this.EventConnectionManager.Add(this.Impedance, new EventHandler(this.OnAmplitudeUnitChanged));
            }
            // for ref offset
            if (this.RefLevelOffset != null)
            {
                this.EventConnectionManager.Add(RefLevelOffset, new EventHandler(this.OnYRefOffsetChanged));
            }
            // This one is proper for "Shoulder Attenuation View" only, and not for "Spectrum with Mask View".
            this.EventConnectionManager.Add(this.CenterFrequency, new EventHandler(this.OnCenterFrequencyValueChanged_ShoulderAttenView));
            // Span and useful bandwidth each move the inner and outer edges of the shoulder
            // graphs, so both only recompute the X ranges.
            this.EventConnectionManager.Add(this.Span, new EventHandler(this.OnSpanValueChanged));
            this.EventConnectionManager.Add(this.UsefulSignalBw, new EventHandler(this.OnUseSignalBWValueChanged));
            this.EventConnectionManager.Add(this.YRefValue, new EventHandler(this.OnYRefValueValueChanged));
            this.EventConnectionManager.Add(this.YScalePerDiv, new EventHandler(this.OnYScalePerDivValueChanged));
            this.EventConnectionManager.Add(this.YRefPosition, new EventHandler(this.OnYRefPositionValueChanged));

            // Shoulder traces and results that UpdateResults_ShoulderAttenView reads on every
            // draw.
            this.LeftTraceArray = m_data.SafeGet<SAListParameterArray<float>>("DTMBLeftViewShoulderTrace");
            this.RightTraceArray = m_data.SafeGet<SAListParameterArray<float>>("DTMBRightViewShoulderTrace");
            this.OverallShouAttenResult = m_data.SafeGet<IDoubleParameter>("OverallShouAttenResult");
            this.LowerShouAttenResult = m_data.SafeGet<IDoubleParameter>("LowerShouAttenResult");
            this.UpperShouAttenResult = m_data.SafeGet<IDoubleParameter>("UpperShouAttenResult");
            this.LowerMaxShouPowerResult = m_data.SafeGet<IDoubleParameter>("LowerMaxShouPowerResult");
            this.LowerMaxShouFreqResult = m_data.SafeGet<IDoubleParameter>("LowerMaxShouFreqResult");
            this.UpperMaxShouPowerResult = m_data.SafeGet<IDoubleParameter>("UpperMaxShouPowerResult");
            this.UpperMaxShouFreqResult = m_data.SafeGet<IDoubleParameter>("UpperMaxShouFreqResult");
            this.LowerEdgePowerResult = m_data.SafeGet<IDoubleParameter>("LowerEdgePowerResult");
            this.UpperEdgePowerResult = m_data.SafeGet<IDoubleParameter>("UpperEdgePowerResult");
            this.UnitConversionData = m_data.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
            // Initialize the data object for Spectrum with Mask View
            this.EventConnectionManager.Add(this.CenterFrequency, new EventHandler(OnCenterFrequencyValueChanged_SpecWithMaskView));
            // Handlers for the mask view. Each one touches only SpecMaskGraphControl or the mask
            // result control.
            this.EventConnectionManager.Add(this.Span, new EventHandler(this.OnSpanValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.Rbw, new EventHandler(this.OnResBWValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.ResBwAuto, new EventHandler(this.OnResBWAutoManValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.VideoBw, new EventHandler(this.OnVideoBWValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.VideoBwAutoMan, new EventHandler(this.OnVideoBWAutoManValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.YRefValue, new EventHandler(this.OnYRefValueValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.YScalePerDiv, new EventHandler(this.OnYScalePerDivValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.YRefPosition, new EventHandler(this.OnYRefPositionValueChanged_SpecWithMaskView));
            if (this.RefLevelOffset != null)
            {
                this.EventConnectionManager.Add(this.RefLevelOffset, new EventHandler(OnYRefOffsetChanged_SpecWithMaskView));
            }
            this.EventConnectionManager.Add(this.SweepTime, new EventHandler(this.OnSweepTimeValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.SweepTimeAutoMan, new EventHandler(this.OnSweepTimeAutoManValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.SweepTypeUi, new EventHandler(this.OnSweepTypeValueChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(this.IntegBW, new EventHandler(this.OnIntegBWValueChanged_SpecWithMaskView));
            // The dirty marker flag shows or hides the stale-result marker on the mask graph and
            // its metrics.
            this.EventConnectionManager.Add(DirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlag_ValueChanged_SpecWithMaskView));
            // Y Axis Unit and Impedance both route to the mask view's unit handler, which converts
            // the graph's unit and re-applies the reference label.
            this.EventConnectionManager.Add(AmplitudeUnit, new EventHandler(this.OnAmplitudeUnitChanged_SpecWithMaskView));
            this.EventConnectionManager.Add(Impedance, new EventHandler(this.OnAmplitudeUnitChanged_SpecWithMaskView));

            // Mask view results: availability flag, mask line switch, spectrum and mask traces,
            // failed-point lists and their count.
            this.ResultIsAvailable = m_data.SafeGet<IBooleanParameter>("ResultIsAvailableForDVB");
            this.MaskLineState = m_data.SafeGet<IBooleanParameter>("MaskLineState");
            this.SpectrumTraceArray = m_data.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
            this.MaskTraceArray = m_data.SafeGet<SAListParameterArray<float>>("DTMBMaskViewTraceArray");
            this.FailedPointsArray = m_data.SafeGet<SAListParameterArray<double>>("SpecMaskFailedPoints");
            this.NumOfFailedPoints = m_data.SafeGet<IIntParameter>("NumOfFailedPoints");
        }
        /// <summary>
        /// Creates the controls of both extra views after the base displays. Only UpdateLayout
        /// places them into a layout, and InitializeGraph expects them to exist.
        /// </summary>
        protected override void AddDisplays()
        {
            base.AddDisplays();
            // for Shoulder Attenuation View
            this.m_LeftGraphResult = new ChpShoulderGraphControl();
            // The chained assignment gives each control the same string as both Name and
            // ResultName.
            this.m_LeftGraphResult.Name = (this.m_LeftGraphResult.ResultName = "DTMBChpShoulderLeftGraphControl");
            this.m_RightGraphResult = new ChpShoulderGraphControl();
            this.m_RightGraphResult.Name = (this.m_RightGraphResult.ResultName = "DTMBChpShoulderRightGraphControl");
            this.m_chpShoulderResultControl = new DTMBChpShoulderResultControl();
            this.m_chpShoulderResultControl.Name = (this.m_chpShoulderResultControl.ResultName = "DTMBChpShoulderResultControl");
            // for Spectrum with Mask View
            m_DTMBChpMaskGraphControl = new ChpGraphControl(m_data);
            m_DTMBChpMaskGraphControl.Name = (m_DTMBChpMaskGraphControl.ResultName = "DTMBChpSpecWithMaskGraphControl");
            m_DTMBChpMaskResultControl = new DTMBChpSpecMaskResultControl();
            m_DTMBChpMaskResultControl.Name = (m_DTMBChpMaskResultControl.ResultName = "DTMBChpSpecWithMaskResultControl");
        }
        /// <summary>
        /// Seeds both extra views from the current parameter values. It then creates the marker
        /// handler, which needs m_measMode, m_data and the measurement to be set already.
        /// </summary>
        protected override void InitializeGraph()
        {
            base.InitializeGraph();

            // for Shoulder Attenuation View
            this.LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.UseCenterFreq = false;
            this.RightGraphResult.ChpShoulderGraph.Annotation.XAxis.UseCenterFreq = false;
            this.LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.Rbw.Visible = false;
            this.RightGraphResult.ChpShoulderGraph.Annotation.XAxis.Rbw.Visible = false;
            this.LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.Vbw.Visible = false;
            this.RightGraphResult.ChpShoulderGraph.Annotation.XAxis.Vbw.Visible = false;
            this.LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Visible = false;
            this.RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Visible = false;

            // Same ranges as CalculateSpectrumXRange_ShoulderAttenView: the outer edge is at
            // center ± span/2 and the inner edge at center ∓ (usefulBW/2 − 500 kHz).
            this.LeftGraphResult.ChpShoulderGraph.StartFreq = this.CenterFrequency.Value - this.Span.Value / 2.0;
            this.LeftGraphResult.ChpShoulderGraph.StopFreq = this.CenterFrequency.Value - (UsefulSignalBw.Value / 2.0 - REDUNDANCY);
            this.RightGraphResult.ChpShoulderGraph.StartFreq = this.CenterFrequency.Value + (UsefulSignalBw.Value / 2.0 - REDUNDANCY);
            this.RightGraphResult.ChpShoulderGraph.StopFreq = this.CenterFrequency.Value + this.Span.Value / 2.0;

            // The reference label takes the parameter's formatted text rather than formatting the
            // number itself.
            this.LeftGraphResult.ChpShoulderGraph.YRef.UseExternalFormat = true;
            this.LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = this.YRefValue.FormattedValue;
            this.RightGraphResult.ChpShoulderGraph.YRef.UseExternalFormat = true;
            this.RightGraphResult.ChpShoulderGraph.YRef.FormatedString = this.YRefValue.FormattedValue;

            this.LeftGraphResult.ChpShoulderGraph.Rbw = this.Rbw.Value;
            this.RightGraphResult.ChpShoulderGraph.Rbw = this.Rbw.Value;
            // Sets the "#" manual marker on the metrics label to match the current auto/manual
            // state.
            this.UpdateResBWAutoMan();
            this.LeftGraphResult.ChpShoulderGraph.Vbw = this.VideoBw.Value;
            this.RightGraphResult.ChpShoulderGraph.Vbw = this.VideoBw.Value;
            this.UpdateVideoBWAutoMan();
            this.LeftGraphResult.ChpShoulderGraph.SweepTime = this.SweepTime.Value;
            this.RightGraphResult.ChpShoulderGraph.SweepTime = this.SweepTime.Value;
            this.UpdateSweepTimeAutoMan();
            // Called with null event args to set the initial sweep annotation; the handler queues
            // the work, so it runs later rather than inline.
            this.OnSweepTypeValueChanged(this, null);
            
            // The shoulder bars stay visible from here on; UpdateResults_ShoulderAttenView sets
            // their coordinates.
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;

            // for Spectrum with Mask View
            this.SpecMaskGraphControl.ChpSpectrumGraph.StartFreq = this.CenterFrequency.Value - this.Span.Value / 2.0;
            this.SpecMaskGraphControl.ChpSpectrumGraph.StopFreq = this.CenterFrequency.Value + this.Span.Value / 2.0;
            this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.UseExternalFormat = true;
            this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.FormatedString = this.YRefValue.FormattedValue;
            this.SpecMaskGraphControl.ChpSpectrumGraph.Rbw = this.Rbw.Value;
            this.UpdateResBWAutoMan_SpecWithMaskView();
            this.SpecMaskGraphControl.ChpSpectrumGraph.Vbw = this.VideoBw.Value;
            this.UpdateVideoBWAutoMan_SpecWithMaskView();
            this.SpecMaskGraphControl.ChpSpectrumGraph.SweepTime = this.SweepTime.Value;
            this.UpdateSweepTimeAutoMan_SpecWithMaskView();
            // A one-element list is needed because UpdateCenterFrequency_SpecWithMaskView and
            // UpdateIntegBW_SpecWithMaskView write to element 0 without checking the list.
            SpecMaskGraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList = new List<ResultsPerCarrier>();
            SpecMaskGraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList.Add(new Agilent.SA.Graph.ChannelPower.ResultsPerCarrier());
            // Seeds the mask graph's sweep annotation in the same queued way as the shoulder
            // graphs.
            this.OnSweepTypeValueChanged_SpecWithMaskView(this, null);

            // Others
            this.InitializeOthers();
            // The marker handler gets the measurement mode, the data object, this container and a
            // data handler built on the measurement, cast to DigitalVideoChpMeasurement.
            m_markerUIHandler = new DTMBChpMarkerUIHandler((MeasMode)m_measMode.Value, m_data, this, new DTMBChpMarkerDataHandler((DigitalVideoChpMeasurement)m_theMeasurement));
            // Lets the marker handler redraw markers after each result draw; Dispose removes this
            // subscription.
            TraceRefreshed += m_markerUIHandler.GraphView_TraceRefreshed;
        }

        /// <summary>
        /// Computes the X and Y ranges of both extra views from the current center, span, useful
        /// bandwidth, reference and scale values.
        /// </summary>
        private void InitializeOthers()
        {
            // for Shoulder Attenuation View
            this.CalculateSpectrumXRange_ShoulderAttenView();
            this.CalculateSpectrumYRange_ShoulderAttenView();

            // for Spectrum with Mask View
            this.CalculateSpectrumXRange_SpecWithMaskView();
            this.CalculateSpectrumYRange_SpecWithMaskView();
        }
        /// <summary>
        /// After base activation, re-applies the reference level offset to both extra views,
        /// because offset changes seen while inactive may not have reached their graphs.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // for Shoulder Attenuation View
            this.OnYRefOffsetChanged(this, null);
            // for Spectrum with Mask View
            this.OnYRefOffsetChanged_SpecWithMaskView(this, null);
        }

        #region for Shoulder Attenuation View
        /// <summary>
        /// Splits the sweep into the two shoulder graphs. Left runs from the sweep start to
        /// REDUNDANCY Hz inside the lower edge of the useful band; right runs from the same margin
        /// inside the upper edge to the sweep stop. The 600 MHz, 20 MHz span, 8 MHz useful
        /// bandwidth case gives 590 to 596.5 MHz and 603.5 to 610 MHz.
        /// </summary>
        public void CalculateSpectrumXRange_ShoulderAttenView()
        {
            double[] leftRange = new double[2];
            leftRange[0] = this.CenterFrequency.Value - this.Span.Value / 2.0;
            leftRange[1] = this.CenterFrequency.Value - (UsefulSignalBw.Value / 2.0 - REDUNDANCY);
            this.LeftGraphResult.ChpShoulderGraph.StartFreq = leftRange[0];
            this.LeftGraphResult.ChpShoulderGraph.StopFreq = leftRange[1];

            double[] rightRange = new double[2];
            rightRange[0] = this.CenterFrequency.Value + (UsefulSignalBw.Value / 2.0 - REDUNDANCY);
            rightRange[1] = this.CenterFrequency.Value + this.Span.Value / 2.0;
            this.RightGraphResult.ChpShoulderGraph.StartFreq = rightRange[0];
            this.RightGraphResult.ChpShoulderGraph.StopFreq = rightRange[1];
        }
        /// <summary>
        /// Sets the same 10-division Y range on both shoulder graphs. The reference value sits 5
        /// divisions below the top for Center, at the bottom for Bottom, and at the top for any
        /// other position.
        /// </summary>
        public void CalculateSpectrumYRange_ShoulderAttenView()
        {
            int divisions = 0;
            // The enum parameter value is cast through object to the YRefPosition type.
            switch ((Agilent.SA.Types.YRefPosition)(object)this.YRefPosition.Value)
            {
                case Agilent.SA.Types.YRefPosition.Center:
                    divisions = 5;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    divisions = 10;
                    break;
            }
            // With a 0 dBm reference and 10 dB/div at Center, ymax = 0 + 10 × 5 = 50 and ymin = 50
            // − 100 = −50.
            double ymax = this.YRefValue.Value + this.YScalePerDiv.Value * divisions;
            double ymin = ymax - this.YScalePerDiv.Value * 10.0;
            this.LeftGraphResult.ChpShoulderGraph.SetUpYRange(ymin, ymax);
            this.RightGraphResult.ChpShoulderGraph.SetUpYRange(ymin, ymax);
        }
        /// <summary>
        /// Queued through ControlsHelper.SafeBeginInvoke, like every settings handler here, so the
        /// graph update runs later on this control instead of inside the parameter event.
        /// </summary>
        private void OnCenterFrequencyValueChanged_ShoulderAttenView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateCenterFrequency();
            });
        }
        /// <summary>
        /// Overridable hook; here a center change only moves the two shoulder X ranges.
        /// </summary>
        protected virtual void UpdateCenterFrequency()
        {
            this.CalculateSpectrumXRange_ShoulderAttenView();
        }
        /// <summary>
        /// A span change moves only the outer edges of the shoulder graphs, but both ranges are
        /// recomputed together.
        /// </summary>
        private void OnSpanValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.CalculateSpectrumXRange_ShoulderAttenView();
            });
        }
        /// <summary>
        /// A useful-bandwidth change moves only the inner edges of the shoulder graphs, but both
        /// ranges are recomputed together.
        /// </summary>
        private void OnUseSignalBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.CalculateSpectrumXRange_ShoulderAttenView();
            });
        }
        private void OnResBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateResBW();
            });
        }
        /// <summary>
        /// Copies the RBW value onto both shoulder graphs.
        /// </summary>
        private void UpdateResBW()
        {
            this.LeftGraphResult.ChpShoulderGraph.Rbw = this.Rbw.Value;
            this.RightGraphResult.ChpShoulderGraph.Rbw = this.Rbw.Value;
        }
        private void OnResBWAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateResBWAutoMan();
            });
        }
        /// <summary>
        /// Prefixes the RBW label with "#" when RBW is manual and refreshes the metrics panel so
        /// the label is redrawn.
        /// </summary>
        private void UpdateResBWAutoMan()
        {
            if (this.ResBwAuto.Value)
            {
                this.ChpShoulderResultControl.ResultMetrics.ResBWLabelString = SoftpanelResources.ResBw;
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.ResBWLabelString = "#" + SoftpanelResources.ResBw;
            }
            ChpShoulderResultControl.ResultMetrics.Refresh();
        }
        private void OnVideoBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateVideoBW();
            });
        }
        /// <summary>
        /// Copies the VBW value onto both shoulder graphs.
        /// </summary>
        private void UpdateVideoBW()
        {
            this.LeftGraphResult.ChpShoulderGraph.Vbw = this.VideoBw.Value;
            this.RightGraphResult.ChpShoulderGraph.Vbw = this.VideoBw.Value;
        }
        private void OnVideoBWAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateVideoBWAutoMan();
            });
        }
        /// <summary>
        /// Uses "#VBW" for a manual VBW and "VBW" for auto.
        /// </summary>
        private void UpdateVideoBWAutoMan()
        {
            if (this.VideoBwAutoMan.Value)
            {
                this.ChpShoulderResultControl.ResultMetrics.VBWLabelString = "VBW";
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.VBWLabelString = "#VBW";
            }
            ChpShoulderResultControl.ResultMetrics.Refresh();
        }
        private void OnYRefValueValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateYRefValue();
            });
        }
        /// <summary>
        /// Updates the reference label on both graphs, then the Y range, which is anchored on the
        /// reference value.
        /// </summary>
        private void UpdateYRefValue()
        {
            this.LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = this.YRefValue.FormattedValue;
            this.RightGraphResult.ChpShoulderGraph.YRef.FormatedString = this.YRefValue.FormattedValue;
            this.CalculateSpectrumYRange_ShoulderAttenView();
        }
        private void OnYScalePerDivValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateYScalePerDiv();
            });
        }
        /// <summary>
        /// A scale change alters the Y range, so the range is recomputed after the reference label
        /// is re-applied.
        /// </summary>
        private void UpdateYScalePerDiv()
        {
            this.LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = this.YRefValue.FormattedValue;
            this.RightGraphResult.ChpShoulderGraph.YRef.FormatedString = this.YRefValue.FormattedValue;
            this.CalculateSpectrumYRange_ShoulderAttenView();
        }
        private void OnYRefPositionValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateYRefPosition();
            });
        }
        /// <summary>
        /// A position change only moves where the reference sits in the 10 divisions.
        /// </summary>
        private void UpdateYRefPosition()
        {
            this.CalculateSpectrumYRange_ShoulderAttenView();
        }
        private void OnSweepTimeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateSweepTime(this.SweepTime.Value);
            });
        }
        /// <summary>
        /// In FFT mode the graphs keep their sweep time, since the annotation then shows "Sweep
        /// FFT" without a value.
        /// </summary>
        private void UpdateSweepTime(double swpTime)
        {
            if ((AcquisitionTech)(object)this.SweepTypeUi.Value != AcquisitionTech.FFT)
            {
                this.LeftGraphResult.ChpShoulderGraph.SweepTime = swpTime;
                this.RightGraphResult.ChpShoulderGraph.SweepTime = swpTime;
            }
        }
        private void OnSweepTimeAutoManValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateSweepTimeAutoMan();
            });
        }
        /// <summary>
        /// Picks the sweep annotation: "Sweep FFT" with external text and no value for FFT,
        /// "#Sweep" for a manual sweep time, and "Sweep" otherwise. It then fully refreshes both
        /// shoulder graphs.
        /// </summary>
        private void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if ((AcquisitionTech)(object)this.SweepTypeUi.Value == AcquisitionTech.FFT)
                {
                    this.UpdateSweepTimeAnnotation(true, "Sweep FFT", double.NaN, "");
                }
                else if (!this.SweepTimeAutoMan.Value)
                {
                    this.UpdateSweepTimeAnnotation(false, "#Sweep", this.SweepTime.Value, "");
                }
                else
                {
                    this.UpdateSweepTimeAnnotation(false, "Sweep", this.SweepTime.Value, "");
                }
                this.LeftGraphResult.ChpShoulderGraph.Refresh(RefreshType.RefreshAll);
                this.RightGraphResult.ChpShoulderGraph.Refresh(RefreshType.RefreshAll);
            });
        }
        /// <summary>
        /// Writes the name and format mode on both graphs. With external format only the text is
        /// set and the value is left alone; otherwise the numeric value is set.
        /// </summary>
        private void UpdateSweepTimeAnnotation(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            this.LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            this.LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Name = name;
            this.RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            this.RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Name = name;
            if (useExtFormat)
            {
                this.LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
                this.RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
                return;
            }
            this.LeftGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
            this.RightGraphResult.ChpShoulderGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
        }
        /// <summary>
        /// Uses "#SweepTime" for a manual sweep time and "SweepTime" for auto.
        /// </summary>
        private void UpdateSweepTimeAutoMan()
        {
            if (this.SweepTimeAutoMan.Value)
            {
                this.ChpShoulderResultControl.ResultMetrics.SweepTimeLabelString = "SweepTime";
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.SweepTimeLabelString = "#SweepTime";
            }
            ChpShoulderResultControl.ResultMetrics.Refresh();
        }
        private void OnIntegBWValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateIntegBW_ShoulderAttenView();
            });
        }
        /// <summary>
        /// Does nothing; integration bandwidth changes leave the shoulder view unchanged.
        /// </summary>
        private void UpdateIntegBW_ShoulderAttenView()
        {
        }
        /// <summary>
        /// Shows or hides the dirty marker on both shoulder graphs and on the metrics panel, then
        /// invalidates each so the marker is repainted.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged_ShoulderAttenView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.LeftGraphResult.ChpShoulderGraph.DirtyMarker.Visible = this.DirtyMarkerFlag.Value;
                this.LeftGraphResult.ChpShoulderGraph.Invalidate(false);
                this.RightGraphResult.ChpShoulderGraph.DirtyMarker.Visible = this.DirtyMarkerFlag.Value;
                this.RightGraphResult.ChpShoulderGraph.Invalidate(false);
                this.ChpShoulderResultControl.ResultMetrics.DirtyMarker.Visible = this.DirtyMarkerFlag.Value;
                this.ChpShoulderResultControl.ResultMetrics.Invalidate(false);
            });
        }
        /// <summary>
        /// Copies the reference level offset to both shoulder graphs and shows it only when it is
        /// nonzero; nothing happens when the offset parameter is missing.
        /// </summary>
        private void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker method = delegate
            {
                if (this.RefLevelOffset != null)
                {
                    double value = this.RefLevelOffset.Value;
                    this.LeftGraphResult.ChpShoulderGraph.RefOffset.Value = value;
                    this.RightGraphResult.ChpShoulderGraph.RefOffset.Value = value;
                    // An offset of exactly 0.0 hides the annotation, while any other value,
                    // negative included, shows it.
                    if (value != 0.0)
                    {
                        this.LeftGraphResult.ChpShoulderGraph.RefOffset.Visible = true;
                        this.RightGraphResult.ChpShoulderGraph.RefOffset.Visible = true;
                    }
                    else
                    {
                        this.LeftGraphResult.ChpShoulderGraph.RefOffset.Visible = false;
                        this.RightGraphResult.ChpShoulderGraph.RefOffset.Visible = false;
                    }
                    this.LeftGraphResult.ChpShoulderGraph.RefreshDisplay(RefreshType.RefreshAll);
                    this.RightGraphResult.ChpShoulderGraph.RefreshDisplay(RefreshType.RefreshAll);
                }
            };
            ControlsHelper.SafeBeginInvoke(this, method);
        }
        /// <summary>
        /// Converts the shoulder graphs to the current Y axis unit and re-applies the reference
        /// label. It does nothing when the data object has no "Y Axis Unit".
        /// </summary>
        private void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker method = delegate
            {
                if (this.m_data.Contains("Y Axis Unit"))
                {
                    IAmplitudeUnitParameter amplitudeUnitParameter = this.m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                    // Each graph's own converter maps the amplitude unit value to its Y unit type.
                    this.LeftGraphResult.ChpShoulderGraph.YUnitConversion.CurrentUnit = this.LeftGraphResult.ChpShoulderGraph.YUnitConversion.ConvertToYUnitType(amplitudeUnitParameter.Value);
                    this.RightGraphResult.ChpShoulderGraph.YUnitConversion.CurrentUnit = this.RightGraphResult.ChpShoulderGraph.YUnitConversion.ConvertToYUnitType(amplitudeUnitParameter.Value);
                    // "YRefValue" is read from m_data here rather than through the YRefValue
                    // member; its formatted text becomes the label after the unit change.
                    IAmplitudeParameter amplitudeParameter = this.m_data.SafeGet<IAmplitudeParameter>("YRefValue");
                    this.LeftGraphResult.ChpShoulderGraph.YRef.FormatedString = amplitudeParameter.FormattedValue;
                    this.LeftGraphResult.ChpShoulderGraph.RefreshDisplay(RefreshType.RefreshAll);
                    this.RightGraphResult.ChpShoulderGraph.YRef.FormatedString = amplitudeParameter.FormattedValue;
                    this.RightGraphResult.ChpShoulderGraph.RefreshDisplay(RefreshType.RefreshAll);
                }
            };
            ControlsHelper.SafeBeginInvoke(this, method);
        }
        #endregion
        #region for Spectrum with Mask View
        /// <summary>
        /// Sets the mask graph to the full sweep, from center − span/2 to center + span/2, through
        /// SetStartStopFreq.
        /// </summary>
        private void CalculateSpectrumXRange_SpecWithMaskView()
        {
            double[] startStopFreq = new double[2];
            startStopFreq[0] = this.CenterFrequency.Value - this.Span.Value / 2.0;
            startStopFreq[1] = this.CenterFrequency.Value + this.Span.Value / 2.0;
            this.SpecMaskGraphControl.ChpSpectrumGraph.SetStartStopFreq(startStopFreq);
        }
        /// <summary>
        /// Same 10-division rule as the shoulder graphs: 5 divisions above the reference for
        /// Center, 10 for Bottom, none for any other position.
        /// </summary>
        private void CalculateSpectrumYRange_SpecWithMaskView()
        {
            int divisions = 0;
            switch ((Agilent.SA.Types.YRefPosition)(object)this.YRefPosition.Value)
            {
                case Agilent.SA.Types.YRefPosition.Center:
                    divisions = 5;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    divisions = 10;
                    break;
            }
            double ymax = this.YRefValue.Value + this.YScalePerDiv.Value * divisions;
            double ymin = ymax - this.YScalePerDiv.Value * 10.0;
            this.SpecMaskGraphControl.ChpSpectrumGraph.SetUpYRange(ymin, ymax);
        }
        private void OnCenterFrequencyValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateCenterFrequency_SpecWithMaskView();
            });
        }
        /// <summary>
        /// Overridable hook. It moves the X range and puts the single carrier bar at the new center
        /// frequency.
        /// </summary>
        protected virtual void UpdateCenterFrequency_SpecWithMaskView()
        {
            this.CalculateSpectrumXRange_SpecWithMaskView();
            SpecMaskGraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].X = CenterFrequency.Value;
        }
        /// <summary>
        /// A span change moves only the X range; the carrier bar stays at the center.
        /// </summary>
        private void OnSpanValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.CalculateSpectrumXRange_SpecWithMaskView();
            });
        }
        private void OnResBWValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateResBW_SpecWithMaskView();
            });
        }
        /// <summary>
        /// Copies the RBW value onto the mask graph.
        /// </summary>
        private void UpdateResBW_SpecWithMaskView()
        {
            this.SpecMaskGraphControl.ChpSpectrumGraph.Rbw = this.Rbw.Value;
        }
        private void OnResBWAutoManValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateResBWAutoMan_SpecWithMaskView();
            });
        }
        /// <summary>
        /// Here the "#" manual marker goes on the graph annotation's RBW name, not on a metrics
        /// label as in the shoulder view.
        /// </summary>
        private void UpdateResBWAutoMan_SpecWithMaskView()
        {
            if (this.ResBwAuto.Value)
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.Rbw.Name = SoftpanelResources.ResBw;
            }
            else
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.Rbw.Name = "#" + SoftpanelResources.ResBw;
            }
            this.SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshAll);
        }
        /// <summary>
        /// Uses "#Sweep" for a manual sweep time and "Sweep" for auto, then fully refreshes the
        /// mask graph.
        /// </summary>
        private void UpdateSweepTimeAutoMan_SpecWithMaskView()
        {
            if (this.SweepTimeAutoMan.Value)
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "Sweep";
            }
            else
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "#Sweep";
            }
            this.SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshAll);
        }
        private void OnIntegBWValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateIntegBW_SpecWithMaskView();
            });
        }
        /// <summary>
        /// Sets the carrier bar's reference bandwidth to the integration bandwidth, in Hz.
        /// </summary>
        private void UpdateIntegBW_SpecWithMaskView()
        {
            SpecMaskGraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList[0].ReferenceBw = this.IntegBW.Value;
        }
        private void OnVideoBWValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateVideoBW_SpecWithMaskView();
            });
        }
        /// <summary>
        /// Copies the VBW value onto the mask graph.
        /// </summary>
        private void UpdateVideoBW_SpecWithMaskView()
        {
            this.SpecMaskGraphControl.ChpSpectrumGraph.Vbw = this.VideoBw.Value;
        }
        private void OnVideoBWAutoManValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateVideoBWAutoMan_SpecWithMaskView();
            });
        }
        /// <summary>
        /// Uses "#VBW" for a manual VBW and "VBW" for auto on the graph annotation.
        /// </summary>
        private void UpdateVideoBWAutoMan_SpecWithMaskView()
        {
            if (this.VideoBwAutoMan.Value)
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "VBW";
            }
            else
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "#VBW";
            }
            this.SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshAll);
        }
        private void OnYRefValueValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateYRefValue_SpecWithMaskView();
            });
        }
        /// <summary>
        /// Re-applies the reference label, then recomputes the Y range anchored on it.
        /// </summary>
        private void UpdateYRefValue_SpecWithMaskView()
        {
            this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.FormatedString = this.YRefValue.FormattedValue;
            this.CalculateSpectrumYRange_SpecWithMaskView();
        }
        private void OnYScalePerDivValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateYScalePerDiv_SpecWithMaskView();
            });
        }
        /// <summary>
        /// A scale change alters the Y range, so it is recomputed after the label.
        /// </summary>
        private void UpdateYScalePerDiv_SpecWithMaskView()
        {
            this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.FormatedString = this.YRefValue.FormattedValue;
            this.CalculateSpectrumYRange_SpecWithMaskView();
        }
        private void OnYRefPositionValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateYRefPosition_SpecWithMaskView();
            });
        }
        /// <summary>
        /// A position change only moves where the reference sits in the 10 divisions.
        /// </summary>
        private void UpdateYRefPosition_SpecWithMaskView()
        {
            this.CalculateSpectrumYRange_SpecWithMaskView();
        }
        private void OnSweepTimeValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateSweepTime_SpecWithMaskView(this.SweepTime.Value);
            });
        }
        /// <summary>
        /// In FFT mode the sweep time is left unchanged, as in the shoulder view.
        /// </summary>
        private void UpdateSweepTime_SpecWithMaskView(double swpTime)
        {
            if ((AcquisitionTech)(object)this.SweepTypeUi.Value != AcquisitionTech.FFT)
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.SweepTime = swpTime;
            }
        }
        private void OnSweepTimeAutoManValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.UpdateSweepTimeAutoMan_SpecWithMaskView();
            });
        }
        /// <summary>
        /// Same three-way sweep annotation choice as the shoulder view, applied to the mask graph
        /// only.
        /// </summary>
        private void OnSweepTypeValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                if ((AcquisitionTech)(object)this.SweepTypeUi.Value == AcquisitionTech.FFT)
                {
                    this.UpdateSweepTimeAnnotation_SpecWithMaskView(true, "Sweep FFT", double.NaN, "");
                }
                else if (!this.SweepTimeAutoMan.Value)
                {
                    this.UpdateSweepTimeAnnotation_SpecWithMaskView(false, "#Sweep", this.SweepTime.Value, "");
                }
                else
                {
                    this.UpdateSweepTimeAnnotation_SpecWithMaskView(false, "Sweep", this.SweepTime.Value, "");
                }
                this.SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshAll);
            });
        }
        /// <summary>
        /// With external format only the text is set; otherwise the numeric sweep time is written.
        /// </summary>
        private void UpdateSweepTimeAnnotation_SpecWithMaskView(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = name;
            if (useExtFormat)
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
                return;
            }
            this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
        }
        /// <summary>
        /// Shows or hides the dirty marker on the mask graph and on the mask metrics, then
        /// invalidates each one.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.DirtyMarker.Visible = this.DirtyMarkerFlag.Value;
                this.SpecMaskGraphControl.ChpSpectrumGraph.Invalidate(false);
                this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.DirtyMarker.Visible = this.DirtyMarkerFlag.Value;
                this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.Invalidate(false);
            });
        }
        /// <summary>
        /// Copies the reference level offset onto the mask graph and shows it only when it is
        /// nonzero.
        /// </summary>
        private void OnYRefOffsetChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            MethodInvoker method = delegate
            {
                if (this.RefLevelOffset != null)
                {
                    double value = this.RefLevelOffset.Value;
                    this.SpecMaskGraphControl.ChpSpectrumGraph.RefOffset.Value = value;
                    if (value != 0.0)
                    {
                        this.SpecMaskGraphControl.ChpSpectrumGraph.RefOffset.Visible = true;
                    }
                    else
                    {
                        this.SpecMaskGraphControl.ChpSpectrumGraph.RefOffset.Visible = false;
                    }
                    this.SpecMaskGraphControl.ChpSpectrumGraph.RefreshDisplay(RefreshType.RefreshAll);
                }
            };
            ControlsHelper.SafeBeginInvoke(this, method);
        }
        /// <summary>
        /// Converts the mask graph to the current Y axis unit and re-applies the reference label;
        /// it does nothing without a "Y Axis Unit" entry.
        /// </summary>
        private void OnAmplitudeUnitChanged_SpecWithMaskView(object sender, EventArgs e)
        {
            MethodInvoker method = delegate
            {
                if (this.m_data.Contains("Y Axis Unit"))
                {
                    IAmplitudeUnitParameter amplitudeUnitParameter = this.m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                    this.SpecMaskGraphControl.ChpSpectrumGraph.YUnitConversion.CurrentUnit = this.SpecMaskGraphControl.ChpSpectrumGraph.YUnitConversion.ConvertToYUnitType(amplitudeUnitParameter.Value);
                    IAmplitudeParameter amplitudeParameter = this.m_data.SafeGet<IAmplitudeParameter>("YRefValue");
                    this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.FormatedString = amplitudeParameter.FormattedValue;
                    this.SpecMaskGraphControl.ChpSpectrumGraph.RefreshDisplay(RefreshType.RefreshAll);
                }
            };
            ControlsHelper.SafeBeginInvoke(this, method);
        }
        #endregion
        /// <summary>
        /// Opens the frequency panel shared with the DVB views.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }
        protected override void ProcessMeasSetupKey()
        {
            // Opens the DTMB measurement setup panel, passing the measurement as its context.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DTMBMeasSetupPanelInfo), new object[] { this.m_theMeasurement }));
        }
        /// <summary>
        /// Forwards to the marker handler, which exists only after InitializeGraph has run.
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            m_markerUIHandler.PeakSearchHKeyPressed();
        }
        protected override void ProcessMarkerKey()
        {
            m_markerUIHandler.MarkerHKeyPressed();
        }
        /// <summary>
        /// Opens the DTMB view/display panel with this container as its context.
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DTMBViewDisplayPanelInfo), new object[] { this }));

        }

        /// <summary>
        /// Draws the results of the selected view while holding the measurement's SyncRoot, so
        /// results are not read while the measurement changes them. Nothing is drawn until the
        /// data-ready flag is set.
        /// </summary>
        protected override void DrawResults()
        {
            lock (this.m_theMeasurement.SyncRoot)
            {
                if (this.m_isDataReady.Value)
                {
                    switch ((enumViewSelectDTMB)(object)this.m_DTMBViewSwitch.Value)
                    {
                        case enumViewSelectDTMB.enumSpectrumView:
                            // In the spectrum view only the visibility of the PASS/FAIL cell is
                            // set; its text is not changed here.
                            if (this.ActivatePassFail.Value)
                            {
                                this.m_measBar.UseCellAB = true;
                            }
                            else
                            {
                                this.m_measBar.UseCellAB = false;
                            }
                            this.UpdateResults();
                            // Raised here for this view; the shoulder and mask update methods
                            // raise TraceRefreshed themselves.
                            if (this.TraceRefreshed != null)
                            {
                                this.TraceRefreshed(this, EventArgs.Empty);
                            }
                            return;
                        case enumViewSelectDTMB.enumLeftOrRightAdjChan:
                            // When pass/fail is active, the bar shows PASS or FAIL from the stored
                            // status; otherwise the cell is blanked to a single space and hidden.
                            if (this.ActivatePassFail.Value)
                            {
                                this.m_measBar.UseCellAB = true;
                                if (this.m_passFailStatus.Value)
                                {
                                    this.m_measBar.CellAB = "PASS";
                                }
                                else
                                {
                                    this.m_measBar.CellAB = "FAIL";
                                }
                            }
                            else
                            {
                                this.m_measBar.CellAB = " ";
                                this.m_measBar.UseCellAB = false;
                            }
                            this.UpdateResults_ShoulderAttenView();
                            return;
                        // Same PASS/FAIL cell handling as the shoulder view before the mask
                        // results are drawn.
                        case enumViewSelectDTMB.enumSpecWithMask:
                            if (this.ActivatePassFail.Value)
                            {
                                this.m_measBar.UseCellAB = true;
                                if (this.m_passFailStatus.Value)
                                {
                                    this.m_measBar.CellAB = "PASS";
                                }
                                else
                                {
                                    this.m_measBar.CellAB = "FAIL";
                                }
                            }
                            else
                            {
                                this.m_measBar.CellAB = " ";
                                this.m_measBar.UseCellAB = false;
                            }
                            this.UpdateResults_SpecWithMaskView();
                            break;
                        // Any other view value draws nothing.
                        default:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Queues UpdateLayout so the layout change runs later on this control rather than inside
        /// the parameter event.
        /// </summary>
        private void DTMBViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(this.UpdateLayout));
        }

        /// <summary>
        /// Shows the layout for the selected view. The shoulder and mask layouts are built on first
        /// use and found again by name afterwards. It also sets which traces and bars the spectrum
        /// graphs show.
        /// </summary>
        protected override void UpdateLayout()
        {
            List<Control> layoutControls = new List<Control>();

            // Fetched from m_data again so the layout follows the parameter's current value.
            m_DTMBViewSwitch = m_data.SafeGet<IEnumParameter>("View Selection");
            enumViewSelectDTMB viewSelect = (enumViewSelectDTMB)(object)m_DTMBViewSwitch.Value;

            switch (viewSelect)
            {
                case enumViewSelectDTMB.enumSpectrumView:
                    {
                        // Uses the base helper with gated and ungated layout names and the base
                        // result control.
                        this.AddChpControls("DTMBChpRFSpectrumGateLayout", "DTMBChpRFSpectrumNoGateLayout", this.ChpResultControl);
                        this.SetSize();
                        // Trace 1 of the base spectrum graph is turned off in the plain spectrum
                        // view.
                        this.GraphControl.ChpSpectrumGraph.Traces[1].On = false;
                        break;
                    }
                case enumViewSelectDTMB.enumLeftOrRightAdjChan:
                    {
                        string name = "DTMBChpShoulderAttenNoGateLayout";
                        // The layout is built once, from the controls created in AddDisplays, and
                        // reused by name on later switches.
                        if (!this.FindLayout(name))
                        {
                            layoutControls.Add(this.m_LeftGraphResult);
                            layoutControls.Add(this.m_RightGraphResult);
                            layoutControls.Add(this.m_chpShoulderResultControl);
                            // Adds the left graph, the right graph and the metrics panel, in that
                            // order, as a three-control layout.
                            this.AddLayout(name, LayoutType.TripletStub, layoutControls);
                        }
                        this.ActiveLayout(name);
                        this.SetSize();
                        break;
                    }
                case enumViewSelectDTMB.enumSpecWithMask:
                    {
                        string name = "DTMBChpSpecWithMaskNoGateLayout";
                        // The mask layout is built once from the graph and its result control and
                        // then reused.
                        if (!this.FindLayout(name))
                        {
                            layoutControls.Add(this.m_DTMBChpMaskGraphControl);
                            layoutControls.Add(this.m_DTMBChpMaskResultControl);
                            this.AddLayout(name, LayoutType.BiStub, layoutControls);
                        }
                        this.ActiveLayout(name);
                        this.SetSize();
                        // In the mask view the carrier bar and its arrows are hidden and trace 1,
                        // the mask line, is shown.
                        this.SpecMaskGraphControl.ChpSpectrumGraph.DrawBarGraph.Visible = false;
                        this.SpecMaskGraphControl.ChpSpectrumGraph.DrawBarGraph.ArrowVisible = false;
                        this.SpecMaskGraphControl.ChpSpectrumGraph.Traces[1].On = true;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Sizes the controls of the selected view from the client area and lays them out again.
        /// Nothing happens before the view selector is bound.
        /// </summary>
        protected override void SetSize()
        {
            int width = this.ViewClientSize.Width;
            int height = this.ViewClientSize.Height;

            if (this.m_DTMBViewSwitch != null)
            {
                switch ((enumViewSelectDTMB)(object)this.m_DTMBViewSwitch.Value)
                {
                    case enumViewSelectDTMB.enumSpectrumView:
                        base.SetSize();
                        break;
                    case enumViewSelectDTMB.enumLeftOrRightAdjChan:
                        {
                            // Each shoulder graph takes half the width and 62% of the height, and
                            // the metrics panel takes the full width and the rest. An 800×600 area
                            // gives 400×372 graphs and an 800×228 panel.
                            int width1 = (int)(width * 0.50);
                            int height1 = (int)(height * 0.62);
                            if (m_LeftGraphResult != null)
                                m_LeftGraphResult.DesiredSize = new Size(width1, height1);
                            if (m_RightGraphResult != null)
                                m_RightGraphResult.DesiredSize = new Size(width1, height1);
                            if (m_chpShoulderResultControl != null)
                                m_chpShoulderResultControl.DesiredSize = new Size(width, height - height1);
                            base.SizeLayout();
                        }
                        break;
                    case enumViewSelectDTMB.enumSpecWithMask:
                        {
                            // The mask graph takes the full width and 62% of the height, and the
                            // result panel takes the remaining height.
                            int height2 = (int)(height * 0.62);
                            if (m_DTMBChpMaskGraphControl != null)
                                m_DTMBChpMaskGraphControl.DesiredSize = new Size(width, height2);
                            if (m_DTMBChpMaskResultControl != null)
                                m_DTMBChpMaskResultControl.DesiredSize = new Size(width, height - height2);
                        }
                        base.SizeLayout();
                        break;
                }
            }
        }



        /// <summary>
        /// Copies the two shoulder traces into the graphs and places the shoulder bars from the
        /// measured results. Unless the dirty marker is set, it also fills the metrics panel with
        /// scaled values. It returns without drawing or raising TraceRefreshed when either shoulder
        /// trace has no data.
        /// </summary>
        public void UpdateResults_ShoulderAttenView()
        {
            ChpMeasurement chpMeasurement = m_theMeasurement;
            double freqStart = this.CenterFrequency.Value - this.Span.Value / 2.0;
            // Despite its name, this is the start frequency of the right trace: the inner edge of
            // the upper shoulder, center + (usefulBW/2 − 500 kHz).
            double freqStop = this.CenterFrequency.Value + (double)(UsefulSignalBw.Value / 2.0 - REDUNDANCY);
            // Point spacing of the full result trace, which both shoulder traces reuse. A 20 MHz
            // span over 1001 points gives 20 kHz per point.
            double freqSpacing = chpMeasurement.ResultTraceHolder.Span / (double)(chpMeasurement.ResultTraceHolder.NumberOfPoints - 1);
            if (this.LeftTraceArray[0].Value == null || this.RightTraceArray[0].Value == null)
            {
                return;
            }
            int arrayLength = this.LeftTraceArray[0].Value.Length;
            // The buffer is reused when its length matches the incoming trace, so values are
            // copied element by element into it.
            if (LowerSpectrumTrace == null || LowerSpectrumTrace.Length != arrayLength)
            {
                LowerSpectrumTrace = new SpannedArray<float>(arrayLength);
            }
            for (int i = 0; i < arrayLength; i++)
            {
                LowerSpectrumTrace[i] = LeftTraceArray[0].Value[i];
            }

            int arrayLength2 = this.RightTraceArray[0].Value.Length;
            if (UpperSpectrumTrace == null || UpperSpectrumTrace.Length != arrayLength2)
            {
                UpperSpectrumTrace = new SpannedArray<float>(arrayLength2);
            }
            for (int i = 0; i < arrayLength2; i++)
            {
                UpperSpectrumTrace[i] = RightTraceArray[0].Value[i];
            }

            // The left trace starts at the sweep start and the right trace at the inner upper
            // edge, each with as many points as its source array.
            this.LeftGraphResult.ChpShoulderGraph.Traces[0].Update(freqStart, freqSpacing, LowerSpectrumTrace, arrayLength, arrayLength);
            this.RightGraphResult.ChpShoulderGraph.Traces[0].Update(freqStop, freqSpacing, UpperSpectrumTrace, arrayLength2, arrayLength2);

            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.Visible = true;

            // The horizontal bar spans the whole graph at the band-edge power.
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX1Value = this.LeftGraphResult.ChpShoulderGraph.StartFreq;
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY1Value = this.LowerEdgePowerResult.Value;
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX2Value = this.LeftGraphResult.ChpShoulderGraph.StopFreq;
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY2Value = this.LowerEdgePowerResult.Value;
            // The short line is drawn 1 kHz either side of the maximum shoulder frequency, at the
            // maximum shoulder power.
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX1Value = this.LowerMaxShouFreqResult.Value - 1000.0;
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY1Value = this.LowerMaxShouPowerResult.Value;
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX2Value = this.LowerMaxShouFreqResult.Value + 1000.0;
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY2Value = this.LowerMaxShouPowerResult.Value;
            // The arrow is vertical at the maximum shoulder frequency and runs from the maximum
            // shoulder power down to the edge power, which shows the attenuation.
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX1Value = this.LowerMaxShouFreqResult.Value;
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY1Value = this.LowerMaxShouPowerResult.Value;
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX2Value = this.LowerMaxShouFreqResult.Value;
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY2Value = this.LowerEdgePowerResult.Value;

            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX1Value = this.RightGraphResult.ChpShoulderGraph.StartFreq;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY1Value = this.UpperEdgePowerResult.Value;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineX2Value = this.RightGraphResult.ChpShoulderGraph.StopFreq;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.HLineY2Value = this.UpperEdgePowerResult.Value;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX1Value = this.UpperMaxShouFreqResult.Value - 1000.0;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY1Value = this.UpperMaxShouPowerResult.Value;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineX2Value = this.UpperMaxShouFreqResult.Value + 1000.0;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.LLineY2Value = this.UpperMaxShouPowerResult.Value;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX1Value = this.UpperMaxShouFreqResult.Value;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY1Value = this.UpperMaxShouPowerResult.Value;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowX2Value = this.UpperMaxShouFreqResult.Value;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.ArrowY2Value = this.UpperEdgePowerResult.Value;

            // Attenuation values shown by each graph's shoulder bar.
            this.LeftGraphResult.ChpShoulderGraph.DrawShouderBar.ShoulderValue = this.LowerShouAttenResult.Value;
            this.RightGraphResult.ChpShoulderGraph.DrawShouderBar.ShoulderValue = this.UpperShouAttenResult.Value;

            // While the dirty marker is shown, the metrics panel keeps its previous values and
            // only the graphs are refreshed.
            if (!this.DirtyMarkerFlag.Value)
            {
                // Each frequency picks its unit from [1e3, 1e6) kHz, [1e6, 1e9) MHz and [1e9,
                // 1e12) GHz, with any other value, including 1e12 and above, shown in Hz. A 600e6
                // Hz center gives 600 MHz.
                if (this.CenterFrequency.Value >= 1000.0 && this.CenterFrequency.Value < 1000000.0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = this.CenterFrequency.Value * 0.001;
                }
                else if (this.CenterFrequency.Value >= 1000000.0 && this.CenterFrequency.Value < 1E+09)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = this.CenterFrequency.Value * 1E-06;
                }
                else if (this.CenterFrequency.Value >= 1E+09 && this.CenterFrequency.Value < 1E+12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = this.CenterFrequency.Value * 1E-09;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = this.CenterFrequency.Value;
                }
                // Span, RBW and VBW follow the same unit bands as the center frequency.
                if (this.Span.Value >= 1000.0 && this.Span.Value < 1000000.0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = this.Span.Value * 0.001;
                }
                else if (this.Span.Value >= 1000000.0 && this.Span.Value < 1E+09)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = this.Span.Value * 1E-06;
                }
                else if (this.Span.Value >= 1E+09 && this.Span.Value < 1E+12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = this.Span.Value * 1E-09;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = this.Span.Value;
                }
                if (this.Rbw.Value >= 1000.0 && this.Rbw.Value < 1000000.0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = this.Rbw.Value * 0.001;
                }
                else if (this.Rbw.Value >= 1000000.0 && this.Rbw.Value < 1E+09)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = this.Rbw.Value * 1E-06;
                }
                else if (this.Rbw.Value >= 1E+09 && this.Rbw.Value < 1E+12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = this.Rbw.Value * 1E-09;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = this.Rbw.Value;
                }
                if (this.VideoBw.Value >= 1000.0 && this.VideoBw.Value < 1000000.0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = this.VideoBw.Value * 0.001;
                }
                else if (this.VideoBw.Value >= 1000000.0 && this.VideoBw.Value < 1E+09)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = this.VideoBw.Value * 1E-06;
                }
                else if (this.VideoBw.Value >= 1E+09 && this.VideoBw.Value < 1E+12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = this.VideoBw.Value * 1E-09;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = this.VideoBw.Value;
                }
                // The sweep time picks ps, ns, us or ms for its decade bands below one second;
                // values of one second or more, and below 1e-12, are shown unscaled in seconds.
                if (this.SweepTime.Value >= 1E-12 && this.SweepTime.Value < 1E-09)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ps";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value * 1000000000000.0;
                }
                else if (this.SweepTime.Value >= 1E-09 && this.SweepTime.Value < 1E-06)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ns";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value * 1000000000.0;
                }
                else if (this.SweepTime.Value >= 1E-06 && this.SweepTime.Value < 0.001)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "us";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value * 1000000.0;
                }
                else if (this.SweepTime.Value >= 0.001 && this.SweepTime.Value < 1.0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ms";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value * 1000.0;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "s";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value;
                }
                // The absolute frequency of the lower shoulder maximum uses the same bands as the
                // center frequency.
                if (this.LowerMaxShouFreqResult.Value >= 1000.0 && this.LowerMaxShouFreqResult.Value < 1000000.0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = this.LowerMaxShouFreqResult.Value * 0.001;
                }
                else if (this.LowerMaxShouFreqResult.Value >= 1000000.0 && this.LowerMaxShouFreqResult.Value < 1E+09)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = this.LowerMaxShouFreqResult.Value * 1E-06;
                }
                else if (this.LowerMaxShouFreqResult.Value >= 1E+09 && this.LowerMaxShouFreqResult.Value < 1E+12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = this.LowerMaxShouFreqResult.Value * 1E-09;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = this.LowerMaxShouFreqResult.Value;
                }
                // The offset keeps its sign while the unit is chosen by its magnitude. A maximum
                // at 595.8 MHz with a 600 MHz center gives −4.2e6 Hz, shown as −4.2 MHz.
                double leftOffsetFreq = this.LowerMaxShouFreqResult.Value - this.CenterFrequency.Value;
                double absLeftOffsetFreq = Math.Abs(leftOffsetFreq);
                if (absLeftOffsetFreq >= 1000.0 && absLeftOffsetFreq < 1000000.0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftOffsetFreq * 0.001;
                }
                else if (absLeftOffsetFreq >= 1000000.0 && absLeftOffsetFreq < 1E+09)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftOffsetFreq * 1E-06;
                }
                else if (absLeftOffsetFreq >= 1E+09 && absLeftOffsetFreq < 1E+12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftOffsetFreq * 1E-09;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftOffsetFreq;
                }
                // The upper maximum's frequency and its offset from center follow the same rules
                // as the lower side.
                if (this.UpperMaxShouFreqResult.Value >= 1000.0 && this.UpperMaxShouFreqResult.Value < 1000000.0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = this.UpperMaxShouFreqResult.Value * 0.001;
                }
                else if (this.UpperMaxShouFreqResult.Value >= 1000000.0 && this.UpperMaxShouFreqResult.Value < 1E+09)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = this.UpperMaxShouFreqResult.Value * 1E-06;
                }
                else if (this.UpperMaxShouFreqResult.Value >= 1E+09 && this.UpperMaxShouFreqResult.Value < 1E+12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = this.UpperMaxShouFreqResult.Value * 1E-09;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = this.UpperMaxShouFreqResult.Value;
                }
                double rightOffsetFreq = this.UpperMaxShouFreqResult.Value - this.CenterFrequency.Value;
                double absRightOffsetFreq = Math.Abs(rightOffsetFreq);
                if (absRightOffsetFreq >= 1000.0 && absRightOffsetFreq < 1000000.0)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightOffsetFreq * 0.001;
                }
                else if (absRightOffsetFreq >= 1000000.0 && absRightOffsetFreq < 1E+09)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightOffsetFreq * 1E-06;
                }
                else if (absRightOffsetFreq >= 1E+09 && absRightOffsetFreq < 1E+12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightOffsetFreq * 1E-09;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightOffsetFreq;
                }
                // Attenuations are passed as numbers with a fixed "dB" unit, while the maximum
                // shoulder powers are passed as the parameters' formatted text.
                this.ChpShoulderResultControl.ResultMetrics.OverallShoulderAtten = this.OverallShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.LeftShoulderAtten = this.LowerShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.RightShoulderAtten = this.UpperShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouPower.FormatedString = this.LowerMaxShouPowerResult.FormattedValue;
                this.ChpShoulderResultControl.ResultMetrics.RightMaxShouPower.FormatedString = this.UpperMaxShouPowerResult.FormattedValue;
                this.ChpShoulderResultControl.ResultMetrics.ShoulderUnit = "dB";
                this.ChpShoulderResultControl.ResultMetrics.LeftShoulderUnit = "dB";
                this.ChpShoulderResultControl.ResultMetrics.RightShoulderUnit = "dB";
                this.ChpShoulderResultControl.ResultMetrics.Refresh();
            }

            // Each graph gets a main refresh followed by a full refresh once the new trace and bar
            // values are set.
            this.LeftGraphResult.ChpShoulderGraph.Refresh(RefreshType.RefreshMain);
            this.LeftGraphResult.ChpShoulderGraph.Refresh(RefreshType.RefreshAll);
            this.RightGraphResult.ChpShoulderGraph.Refresh(RefreshType.RefreshMain);
            this.RightGraphResult.ChpShoulderGraph.Refresh(RefreshType.RefreshAll);

            // Lets the marker handler update after the shoulder traces change.
            if (this.TraceRefreshed != null)
            {
                this.TraceRefreshed(this, EventArgs.Empty);
            }
        }



        /// <summary>
        /// Draws the full spectrum and, when results are available and the mask line is on, the
        /// mask trace. Unless the dirty marker is set, it also fills the mask metrics and the
        /// failed-point table. Several early returns skip the graph refresh and TraceRefreshed for
        /// that pass.
        /// </summary>
        public void UpdateResults_SpecWithMaskView()
        {
            ChpMeasurement chpMeasurement = m_theMeasurement;
            // The spectrum starts at the result trace's start frequency, and the mask trace reuses
            // the same start and spacing.
            double freqStart = chpMeasurement.ResultTraceHolder.StartFrequency;
            double freqSpacing = chpMeasurement.ResultTraceHolder.Span / (double)(chpMeasurement.ResultTraceHolder.NumberOfPoints - 1);

            // Draws trace 0 from element 0 of the spectrum list using the result trace holder's
            // point count and valid point count.
            this.SpecMaskGraphControl.ChpSpectrumGraph.Traces[0].Update(freqStart, freqSpacing, ((SAListParameter<float>)this.SpectrumTraceArray[0]).Value, chpMeasurement.ResultTraceHolder.NumberOfPoints, chpMeasurement.ResultTraceHolder.ValidNumberOfPoints);
            
            // The mask line is hidden when no result is available or the mask line switch is off.
            if (!ResultIsAvailable.Value || !m_maskLineState.Value)
                this.SpecMaskGraphControl.ChpSpectrumGraph.Traces[1].On = false;
            else
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Traces[1].On = true;

                // The mask trace data is redrawn only when pass/fail is active; otherwise trace 1
                // stays on with its previous data.
                if (this.ActivatePassFail.Value)
                {
                    // Without mask data the method stops here, before the metrics, the refresh and
                    // TraceRefreshed.
                    if (this.MaskTraceArray[1].Value == null)
                    {
                        return;
                    }
                    this.SpecMaskGraphControl.ChpSpectrumGraph.Traces[1].Update(freqStart, freqSpacing, this.MaskTraceArray[1].Value, this.MaskTraceArray[1].Value.Length, this.MaskTraceArray[1].Value.Length);
                }
            }
            // While the dirty marker is shown, the mask metrics and table keep their previous
            // contents.
            if (!DirtyMarkerFlag.Value)
            {
                this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.ChannelPower.FormatedString = this.ChpResult.FormattedValue;
                // Integration bandwidth uses the same kHz, MHz and GHz bands as the shoulder
                // view's frequencies, with Hz for anything else.
                if (this.IntegBW.Value >= 1000.0 && this.IntegBW.Value < 1000000.0)
                {
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.IntegBwUnit = "kHz";
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.IntegBw = this.IntegBW.Value * 0.001;
                }
                else if (this.IntegBW.Value >= 1000000.0 && this.IntegBW.Value < 1E+09)
                {
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.IntegBwUnit = "MHz";
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.IntegBw = this.IntegBW.Value * 1E-06;
                }
                else if (this.IntegBW.Value >= 1E+09 && this.IntegBW.Value < 1E+12)
                {
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.IntegBwUnit = "GHz";
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.IntegBw = this.IntegBW.Value * 1E-09;
                }
                else
                {
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.IntegBwUnit = "Hz";
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.IntegBw = this.IntegBW.Value;
                }
                this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.PowerSpectralDensity.FormatedString = this.PsdResult.FormattedValue;
                // The PSD unit suffix is "/MHz" for dBm/MHz and "/Hz" for every other PSD unit.
                if ((PowerSpectralDensityUnit)(object)this.PsdUnit.Value == PowerSpectralDensityUnit.dBmMHz)
                {
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.PsdUnit = "/MHz";
                }
                else
                {
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.PsdUnit = "/Hz";
                }
                // The power column header names the current amplitude unit, as in "Power Level
                // (dBm)".
                if (AmplitudeUnit != null)
                {
                    this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.FailedPointAbsPwr_LabelText = "Power Level (" + this.GetUnitString(AmplitudeUnit.Value) + ")";
                }
                int failedPointCount = this.NumOfFailedPoints.Value;
                // A count of zero gives an empty array, so the table is set with no rows.
                if (this.m_ResultTableElements == null || this.m_ResultTableElements.Length != failedPointCount)
                {
                    this.m_ResultTableElements = new FailedPointResultTableMember[failedPointCount];
                }
                // The three failed-point lists are taken as frequency, absolute power and relative
                // power columns.
                this.FailedPointsFreq = this.FailedPointsArray[0];
                this.FailedPointsPwr = this.FailedPointsArray[1];
                this.FailedPointsRelPwr = this.FailedPointsArray[2];
                // If any column is missing the table is left unchanged and the method returns
                // without refreshing.
                if (this.FailedPointsFreq == null || this.FailedPointsPwr == null || this.FailedPointsRelPwr == null)
                {
                    return;
                }
                // Each column must hold at least failedPointCount entries; a shorter column stops
                // the update so the row loop cannot index past its end.
                if (this.FailedPointsFreq.Value.Length < failedPointCount || this.FailedPointsPwr.Value.Length < failedPointCount || this.FailedPointsRelPwr.Value.Length < failedPointCount)
                {
                    return;
                }
                // Fills rows 0 to failedPointCount − 1 in place in the kept array.
                for (int i = 0; i < failedPointCount; i++)
                {
                    this.UpdateTableElement(ref this.m_ResultTableElements, i);
                }
                // Hands the whole row array to the table and refreshes the mask metrics.
                this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.SetFailedPointTableValue(this.m_ResultTableElements);
                this.DtmbChpMaskResultControl.DTMBSpecMaskResultMetrics.Refresh();
            }

            // Only a main refresh of the mask graph is done here.
            this.SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshMain);

            if (this.TraceRefreshed != null)
            {
                this.TraceRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fills one failed-point row from the three column lists. When results are available it
        /// shows the frequency in MHz and the relative level with two decimals and the power
        /// through GetUnitTerminatedResult; otherwise every cell shows "---".
        /// </summary>
        private void UpdateTableElement(ref FailedPointResultTableMember[] tableElements, int index)
        {
            // Hz to MHz: 596123456 Hz becomes 596.123456, shown as "596.12" by the "F2" format.
            double freqMHz = (double)this.FailedPointsFreq.Value[index] * 1E-06;
            double result = (double)this.FailedPointsPwr.Value[index];
            double relToMask = (double)this.FailedPointsRelPwr.Value[index];
            if (this.ResultIsAvailable.Value)
            {
                tableElements[index].FailedPointFreq = freqMHz.ToString("F2");
                // The power cell is the formatted value with its unit text removed, since the
                // column header already names the unit.
                tableElements[index].FailedPointPwr = this.GetUnitTerminatedResult(result);
                tableElements[index].FailedPointRelToMask = relToMask.ToString("F2");
                return;
            }
            tableElements[index].FailedPointFreq = "---";
            tableElements[index].FailedPointPwr = "---";
            tableElements[index].FailedPointRelToMask = "---";
        }

        /// <summary>
        /// Formats a power through UnitConversionData so it matches the current unit's formatting,
        /// then cuts the text at the first occurrence of the unit string. Without the scratch
        /// parameter or the unit, or when the unit text is not found, it falls back to the raw
        /// number with "N2".
        /// </summary>
        private string GetUnitTerminatedResult(double result)
        {
            if (this.UnitConversionData == null || AmplitudeUnit == null)
            {
                return result.ToString("N2");
            }
            // Writing the value makes FormattedValue render it in the parameter's current unit.
            this.UnitConversionData.Value = result;
            string formattedValue = this.UnitConversionData.FormattedValue;
            // Remove keeps only the text before the unit; if the formatted text were "-45.20 dBm",
            // the cell would read "-45.20 " with its trailing space.
            int unitIndex = formattedValue.IndexOf(this.GetUnitString(AmplitudeUnit.Value));
            if (unitIndex != -1)
            {
                return formattedValue.Remove(unitIndex);
            }
            return result.ToString("N2");
        }

        /// <summary>
        /// Maps the amplitude unit to the suffix used in the column header and searched for in
        /// formatted values; units not listed give an empty string.
        /// </summary>
        private string GetUnitString(AntennaAmplitudeUnit unit)
        {
            switch (unit)
            {
                case AntennaAmplitudeUnit.Ampere:
                    return "A";
                case AntennaAmplitudeUnit.dB:
                    return "dB";
                case AntennaAmplitudeUnit.dBG:
                    return "dBG";
                case AntennaAmplitudeUnit.dBmicroA:
                    return "dBµA";
                case AntennaAmplitudeUnit.dBpW:
                    return "dBpW";
                case AntennaAmplitudeUnit.dBmicroA_per_m:
                    return "dBµA/m";
                case AntennaAmplitudeUnit.dBmicroV:
                    return "dBµV";
                case AntennaAmplitudeUnit.dBmicroV_per_m:
                    return "dBµV/m";
                case AntennaAmplitudeUnit.dBmicroA2:
                    return "dBmA";
                case AntennaAmplitudeUnit.dBmV:
                    return "dBmV";
                case AntennaAmplitudeUnit.dBm:
                    return "dBm";
                case AntennaAmplitudeUnit.dBpT:
                    return "dBpT";
                case AntennaAmplitudeUnit.Volt:
                    return "V";
                case AntennaAmplitudeUnit.Watt:
                    return "W";
            }
            return "";
        }

        /// <summary>
        /// Scrolls the failed-point table by the paging action in m_ScrollPageType whenever the
        /// scroll flag changes. It works out how many rows fit, asks CalcItemsToShowAfterScroll for
        /// the new first and last rows, and scrolls both into view.
        /// </summary>
        private void ScrollKeyBeClicked_ValueChanged(object sender, EventArgs e)
        {
            FlickerFreeListView flickerFreeListView;
            flickerFreeListView = this.SpecMaskResultControl.FailedPointTable;
            // An empty table is not scrolled.
            int count = flickerFreeListView.Items.Count;
            if (count < 1)
            {
                return;
            }
            int clientSizeHeight = flickerFreeListView.ClientSize.Height;

            double realTextSize = flickerFreeListView.Font.Height;

            // Rows that fit are the client height divided by the font height, rounded down; 200
            // pixels with a 16-pixel font gives 12 rows.
            int visibleLines = (int)Math.Floor(clientSizeHeight / realTextSize);
            int topItem = flickerFreeListView.TopItem.Index;
            int newTopItemIndex;
            int newBottomItemIndex;
            if (this.CalcItemsToShowAfterScroll(this.m_ScrollPageType, count, visibleLines, topItem, out newTopItemIndex, out newBottomItemIndex))
            {
                // The first row is made visible and then the last, so the window ends with the
                // intended range on screen.
                flickerFreeListView.EnsureVisible(newTopItemIndex);
                flickerFreeListView.EnsureVisible(newBottomItemIndex);
            }
        }

        /// <summary>
        /// Computes the first and last rows to show after a paging action, clamped to the table. It
        /// returns false, with both indexes 0, when no row fits or the table is empty. Page moves
        /// go by the visible row count, line moves by one, Home to row 0 and End so the last row is
        /// at the bottom.
        /// </summary>
        private bool CalcItemsToShowAfterScroll(IEnumParameter currentPageType, int numOfItemsInTable, int numOfLinesVisible, int oldTopItemIndex, out int newTopItemIndex, out int newBottomItemIndex)
        {
            newTopItemIndex = 0;
            newBottomItemIndex = 0;
            // With no visible rows there is nothing to page by.
            if (numOfLinesVisible < 1)
            {
                return false;
            }
            if (numOfItemsInTable < 1)
            {
                return false;
            }
            // Index of the last row, used as the upper clamp for both results.
            int lastItemIndex = numOfItemsInTable - 1;
            if ((enumPagingType)(object)currentPageType.Value == enumPagingType.PageUp)
            {
                newTopItemIndex = oldTopItemIndex - numOfLinesVisible;
            }
            else if ((enumPagingType)(object)currentPageType.Value == enumPagingType.PageDown)
            {
                newTopItemIndex = oldTopItemIndex + numOfLinesVisible;
            }
            else if ((enumPagingType)(object)currentPageType.Value == enumPagingType.LineUp)
            {
                newTopItemIndex = oldTopItemIndex - 1;
            }
            else if ((enumPagingType)(object)currentPageType.Value == enumPagingType.LineDown)
            {
                newTopItemIndex = oldTopItemIndex + 1;
            }
            else if ((enumPagingType)(object)currentPageType.Value == enumPagingType.Home)
            {
                newTopItemIndex = 0;
            }
            else if ((enumPagingType)(object)currentPageType.Value == enumPagingType.End)
            {
                // End puts the last row at the bottom: with 20 rows and 5 visible, the top becomes
                // 19 − 5 + 1 = 15.
                newTopItemIndex = lastItemIndex - numOfLinesVisible + 1;
            }
            else
            {
                // Any other paging value keeps the current top row.
                newTopItemIndex = oldTopItemIndex;
            }
            // Clamps the top row into [0, last]. PageDown from row 17 with 5 visible rows and 20
            // in all gives 22, clamped to 19.
            newTopItemIndex = Math.Min(Math.Max(0, newTopItemIndex), lastItemIndex);
            // The bottom row is the top row plus the visible count minus one, capped at the last
            // row; a top of 19 gives 23, capped to 19.
            newBottomItemIndex = newTopItemIndex + numOfLinesVisible - 1;
            newBottomItemIndex = Math.Min(newBottomItemIndex, lastItemIndex);
            return true;
        }

        /// <summary>
        /// Identifies the two shoulder graph windows; WindowFocus maps the selected window onto it.
        /// </summary>
        public enum WindowTypeEnum
        {
            LeftGraphWindow,
            RightGraphWindow
        }
        #region Help ID overrides
        /// <summary>
        /// Assigns help IDs to the sweep control panel and its sweep time, pause and points keys
        /// when the sender is that panel type; any other sender is ignored.
        /// </summary>
        protected override void OnSweepControlPanelActive(object sender, EventArgs e)
        {
            ChpSweepControlPanelInfo panel = sender as ChpSweepControlPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = (int)HelpId.Sweep_Control_panel;
                panel.SweepTime.HelpContext = (int)HelpId.SweepTime;
                panel.Pause.HelpContext = (int)HelpId.Pause;
                panel.Points.HelpContext = (int)HelpId.Points;
            }
        }
        /// <summary>
        /// Assigns help IDs to the sweep setup panel and its sweep time rules key when the sender
        /// is that panel type.
        /// </summary>
        protected override void OnSweepSetupPanelActive(object sender, EventArgs e)
        {
            ChpSweepSetupPanelInfo panel = sender as ChpSweepSetupPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = (int)HelpId.Sweep_Setup_panel;
                panel.SweepTimeRules.HelpContext = (int)HelpId.SweepTime_Rules;
            }
        }

        /// <summary>
        /// Assigns no help map IDs; the panel help here comes from the two panel-activation
        /// overrides above.
        /// </summary>
        protected override void AssignHelpMapIds()
        {

        }
        #endregion
    }
}
