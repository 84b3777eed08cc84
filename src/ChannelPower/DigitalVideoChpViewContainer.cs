/*
 * Drives a channel-power view with three selectable layouts: the base RF spectrum, a pair of
 * shoulder-attenuation panes with a metrics table, and a spectrum-with-mask pane with a
 * failed-point table. InitializeDataObject looks up measurement parameters by name and registers
 * two sets of change handlers, one per extra view, and each handler passes its graph update to
 * SafeBeginInvoke. AddDisplays must create the controls before InitializeGraph configures their
 * axes and builds the marker handler. After each measurement, DrawResults takes the measurement
 * lock, pushes traces and results into the view picked by "View Selection", and raises
 * TraceRefreshed so markers follow.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using Keysight.Ccl.Api.UI;
using Agilent.Common.MemoryManager;
using Keysight.SA.PlatformDatabase.DataPrecision;
using Keysight.SA.PlatformDatabase.SAData;
using Keysight.SA.Data;
using Agilent.Common.MemoryNativeStubs;
using Agilent.SA.UI.BaseResults;
using Agilent.SA.PlatformDatabase.Catalog.PerfTest;
using Agilent.SA.Application.MarkerHelpers;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Graphs;
using Agilent.SA.Application.Parameters;
using Agilent.SA.Application.Views;
using Agilent.SA.BaseResults;
using Agilent.SA.CommonMeasurements;
using Agilent.SA.Errors;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Graph.PowerStatusControl;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Logging;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Metrics;
using Agilent.SA.RadioStandards;
using Agilent.SA.RevisionControl;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.TM.TestFramework.Instrument.Shared;

namespace Agilent.SA.Measurements.ChannelPower
{
    using FlickerFreeListView = Agilent.SA.Graph.FlickerFreeListView;
    /// <summary>
    /// display 
    /// </summary>
    public class DigitalVideoChpViewContainer : ChpViewContainer
    {
        /// <summary>
        /// Amount, in hertz, by which each shoulder pane reaches past the useful-band edge toward
        /// the carrier. With center 600 MHz and useful bandwidth 8 MHz, the left pane stops at 600
        /// - (4 - 0.5) = 596.5 MHz and the right pane starts at 603.5 MHz. The same constant sets
        /// the right trace's start in UpdateResults_ChpShoulderAttenView, so the pane range and the
        /// trace start stay aligned only while both use it.
        /// </summary>
        private const double REDUNDANCY = 500.0E3; 
        /// <summary>
        /// Selects which of the three layouts is shown. DrawResults, UpdateLayout and SetSize read
        /// it, and UpdateLayout also re-fetches it from m_data. SetSize does nothing while it is
        /// still null.
        /// </summary>
        private IEnumParameter m_DVBTHCurrentView;
        /// <summary>
        /// Paging request (page or line up and down, top or end of list).
        /// CalcItemsToShowAfterScroll reads it each time the scroll flag changes.
        /// </summary>
        private IEnumParameter m_ScrollPageType;
        /// <summary>
        /// Hooked with a plain += rather than through EventConnectionManager, so Dispose has to
        /// remove the handler itself. Any change of its value, in either direction, triggers one
        /// scroll step of the failed-point table.
        /// </summary>
        private IBooleanParameter m_ScrollKeyBeClicked;
        /// <summary>
        /// Created at the end of InitializeGraph and subscribed to TraceRefreshed. The peak search
        /// and marker keys call straight into it, so those keys depend on InitializeGraph having
        /// run. Dispose detaches it and drops the reference.
        /// </summary>
        private DigitalVideoChpMarkerUIHandler m_markerUIHandler;
        private IFrequencyParameter m_usefulSignalBW;
        private IAmplitudeUnitParameter m_amplitudeUnit;
        /// <summary>
        /// Scratch amplitude parameter for GetUnitTerminatedResult. Each failed-point power is
        /// written into its Value and the formatted text is read back. While it is null, powers
        /// fall back to plain two-decimal text.
        /// </summary>
        private IAmplitudeParameter m_UnitConversionData;
        private IImpedanceParameter m_impedance;
        /// <summary>
        /// Left and right shoulder panes. They share one Y range, one set of bandwidth and sweep
        /// settings and one reference-offset state, and every handler in the shoulder set updates
        /// both of them together.
        /// </summary>
        private ChpShoulderGraphControl m_LeftGraphResult;
        private ChpShoulderGraphControl m_RightGraphResult;
        /// <summary>
        /// Metrics table under the shoulder panes. It shows the RBW, VBW and sweep-time labels that
        /// the panes hide, plus the per-sweep frequencies, offsets, powers and attenuations.
        /// </summary>
        private ChpShoulderResultControl m_chpShoulderResultControl;
        private ChpGraphControl m_chpSpecMaskGraphControl;
        private ChpSpecMaskResultControl m_chpSpecMaskResultControl;

        /// <summary>
        /// Cached copies of the incoming left and right spectrum traces and shoulder traces. Each
        /// is reallocated only when the incoming length changes, so repeated sweeps of the same
        /// size reuse the same buffers.
        /// </summary>
        private SpannedArray<float> m_lowerSpectrumTrace;
        private SpannedArray<float> m_lowerShoulderTrace;
        private SpannedArray<float> m_upperSpectrumTrace;
        private SpannedArray<float> m_upperShoulderTrace;
        /// <summary>
        /// Mask trace list. Only element 1 is drawn, and only while a result is available, the mask
        /// line is on and pass/fail is active.
        /// </summary>
        private SAListParameterArray<float> m_maskTraceArray;
        private IDoubleParameter m_overallShouAttenResult;
        private IDoubleParameter m_lowerShouAttenResult;
        private IDoubleParameter m_upperShouAttenResult;
        private IDoubleParameter m_lowerMaxShouPowerResult;
        private IDoubleParameter m_lowerMaxShouFreqResult;
        private IDoubleParameter m_upperMaxShouPowerResult;
        private IDoubleParameter m_upperMaxShouFreqResult;
        private IDoubleParameter m_lowerShoulderStartFreq;
        private IDoubleParameter m_upperShoulderStartFreq;
        private IDoubleParameter m_lowerEdgePowerResult;
        private IDoubleParameter m_lowerEdgeFreqResult;
        private IDoubleParameter m_upperEdgePowerResult;
        private IDoubleParameter m_upperEdgeFreqResult;
        private IDoubleParameter m_lowerParallelLineBeginFreqResult;
        private IDoubleParameter m_lowerParallelLineBeginPowerResult;
        private IDoubleParameter m_lowerParallelLineEndFreqResult;
        private IDoubleParameter m_lowerParallelLineEndPowerResult;
        private IDoubleParameter m_lowerParallelLineMidFreqResult;
        private IDoubleParameter m_lowerParallelLineMidPowerResult;
        private IDoubleParameter m_upperParallelLineBeginFreqResult;
        private IDoubleParameter m_upperParallelLineBeginPowerResult;
        private IDoubleParameter m_upperParallelLineEndFreqResult;
        private IDoubleParameter m_upperParallelLineEndPowerResult;
        private IDoubleParameter m_upperParallelLineMidFreqResult;
        private IDoubleParameter m_upperParallelLineMidPowerResult;
        /// <summary>
        /// Element 0 holds the side's spectrum points and element 1 its shoulder-attenuation
        /// points. UpdateResults_ChpShoulderAttenView stops as soon as either side lacks the
        /// element it needs.
        /// </summary>
        private SAListParameterArray<float> m_LeftTraceArray;
        private SAListParameterArray<float> m_RightTraceArray;
        /// <summary>
        /// Three parallel lists indexed together by UpdateTableElement: frequency in hertz,
        /// absolute power, and power relative to the mask.
        /// </summary>
        private SAListParameterArray<double> m_failedPointsArray;
        private IBooleanParameter m_maskLineState;
        private IIntParameter m_numOfFailedPoints;
        private IListParameter m_failedPointsFreq;
        private IListParameter m_failedPointsPWR;
        private IListParameter m_failedPointsRelPWR;
        /// <summary>
        /// Row buffer for the failed-point table. It is resized only when NumOfFailedPoints changes
        /// and is otherwise rewritten in place on each update.
        /// </summary>
        private FailedPointResultTableMember[] m_ResultTableElements;

        private IEnumParameter m_specMaskKind;
        private IBooleanParameter m_resultIsAvailable;

        /// <summary>
        /// Window type enum for selecting the Left or right Graph windows
        /// </summary>
        public enum WindowTypeEnum
        {
            /// <summary>
            /// Values 0 and 1. WindowFocus maps SelectedWindow 1 to LeftGraphWindow and 2 to
            /// RightGraphWindow by subtracting one.
            /// </summary>
            LeftGraphWindow,
            RightGraphWindow
        };

        /// <summary>
        /// display container
        /// </summary>
        /// <param name="theMeas">class inherits from MeasurementBase</param>
        /// <param name="parentView">parent view</param>
        public DigitalVideoChpViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // The digital-video frequency panel opens by default. It is the same panel that
            // ProcessFrequencyKey activates.
            this.DefaultPanel = typeof(DVBFreqPanelInfo);

        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">dispose</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed teardown happens here. The scroll handler was attached directly, so it
            // must be removed by hand. The marker handler is taken off TraceRefreshed before its
            // own events are disconnected, so a late trace refresh cannot reach a handler that has
            // already let go of its sources. Base disposal runs last for both values of disposing.
            if (disposing)
            {
                if (m_ScrollKeyBeClicked != null)
                {
                    m_ScrollKeyBeClicked.AfterValueChanged -= new EventHandler(ScrollKeyBeClicked_ValueChanged);
                }
                if (m_markerUIHandler != null)
                {
                    this.TraceRefreshed -= m_markerUIHandler.GraphView_TraceRefreshed;
                }
                if (m_markerUIHandler != null)
                {
                    m_markerUIHandler.DisconnectEvents();
                    m_markerUIHandler = null;
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Create the Measurement Results Bar Display
        /// This display is unique to each measurement type
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            // The bar built here is the m_measBar whose UseCellAB and CellAB DrawResults sets for
            // each view.
            m_measBar = new DigitalVideoCommonMeasBar(m_theMeasurement, "DVB", true, false, true,false,true, false);
        }

        /// <summary>
        /// ConnectEvents
        /// </summary>
        protected override void ConnectEvents()
        {
            // Adds nothing to the base. This class registers its own handlers through
            // EventConnectionManager in InitializeDataObject instead.
            base.ConnectEvents();
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Also only delegates to the base. Handlers added through EventConnectionManager are
            // not removed here, and the scroll handler is removed in Dispose.
            base.DisconnectEvents();
        }

        /// <summary>
        /// initilize measurement property
        /// </summary>
        protected override void InitializeDataObject()
        {
            // Base lookups run first. The Rbw, VideoBw, SweepTime, Span, CenterFrequency and
            // related parameters subscribed below are used here as already available.
            base.InitializeDataObject();

            // PageType and ScrollClicked are read through the indexer with 'as', so a missing or
            // differently typed entry yields null. ScrollClicked is subscribed on the very next
            // line, so it has to be present.
            m_ScrollPageType = m_data["PageType"] as IEnumParameter;
            m_ScrollKeyBeClicked = m_data["ScrollClicked"] as IBooleanParameter;
            m_ScrollKeyBeClicked.AfterValueChanged += new EventHandler(ScrollKeyBeClicked_ValueChanged);
            // Switching views only rebuilds the layout. The new view gets data at the next
            // DrawResults.
            m_DVBTHCurrentView = m_data.SafeGet<IEnumParameter>("View Selection");
            EventConnectionManager.Add(m_DVBTHCurrentView, DVBTHViewSwitch_ValueChanged);

            // The useful signal bandwidth sets the inner edges of both shoulder panes. The X-range
            // code reads it without a null check.
            UsefulSignalBw = m_data.SafeGet<IFrequencyParameter>("DVBTHUsefulSignalBW");
            // The Y-axis unit and the impedance both route to OnAmplitudeUnitChanged, because
            // either one changes how the reference-level text and the Y axis are formatted. Both
            // are optional and are subscribed only when found.
            AmplitudeUnit = m_data["Y Axis Unit"] as IAmplitudeUnitParameter;
            if (AmplitudeUnit != null)
            {
                EventConnectionManager.Add(AmplitudeUnit, OnAmplitudeUnitChanged);
            }
            Impedance = (m_data.SafeGet("Impedance") as IImpedanceParameter);
            if (Impedance != null)
            {
                EventConnectionManager.Add(Impedance, OnAmplitudeUnitChanged);
            }
            // Handlers for the shoulder-attenuation panes. Each shared setting gets a second
            // handler for the mask pane further down, so a single change updates both views,
            // whichever one is on screen.
            EventConnectionManager.Add(Rbw, OnResBWValueChanged);
            EventConnectionManager.Add(VideoBw, OnVideoBWValueChanged);
            EventConnectionManager.Add(SweepTime, OnSweepTimeValueChanged);
            EventConnectionManager.Add(DirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged_ChpShoulderAttenView);
            EventConnectionManager.Add(CenterFrequency, OnCenterFrequencyValueChanged_ChpShoulderAttenView);
            EventConnectionManager.Add(Span, OnSpanValueChanged);
            EventConnectionManager.Add(UsefulSignalBw, OnUseSignalBWValueChanged);
            EventConnectionManager.Add(ResBwAuto, OnResBWAutoManValueChanged);
            EventConnectionManager.Add(VideoBwAutoMan, OnVideoBWAutoManValueChanged);

            EventConnectionManager.Add(YRefValue, OnYRefValueValueChanged);
            EventConnectionManager.Add(YScalePerDiv, OnYScalePerDivValueChanged);
            EventConnectionManager.Add(YRefPosition, OnYRefPositionValueChanged);
            EventConnectionManager.Add(SweepTimeAutoMan, OnSweepTimeAutoManValueChanged);
            EventConnectionManager.Add(SweepTypeUi, OnSweepTypeValueChanged);
            EventConnectionManager.Add(IntegBW, OnIntegBWValueChanged);
            if (RefLevelOffset != null)
            {
                EventConnectionManager.Add(RefLevelOffset, OnYRefOffsetChanged);
            }

            // ChpShoulderAttenView ResultParameter
            LeftTraceArray = m_data.SafeGet<SAListParameterArray<float>>("DVBTHLeftViewShoulderTrace");
            RightTraceArray = m_data.SafeGet<SAListParameterArray<float>>("DVBTHRightViewShoulderTrace");
            OverallShouAttenResult = m_data.SafeGet<IDoubleParameter>("OverallShouAttenResult");
            LowerShouAttenResult = m_data.SafeGet<IDoubleParameter>("LowerShouAttenResult");
            UpperShouAttenResult = m_data.SafeGet<IDoubleParameter>("UpperShouAttenResult");
            LowerMaxShouPowerResult = m_data.SafeGet<IDoubleParameter>("LowerMaxShouPowerResult");
            LowerMaxShouFreqResult = m_data.SafeGet<IDoubleParameter>("LowerMaxShouFreqResult");
            UpperMaxShouPowerResult = m_data.SafeGet<IDoubleParameter>("UpperMaxShouPowerResult");
            UpperMaxShouFreqResult = m_data.SafeGet<IDoubleParameter>("UpperMaxShouFreqResult");
            // Start frequencies of the two shoulder traces. They come from the measurement and are
            // not the pane edges.
            LowerShoulderStartFreq = m_data.SafeGet<IDoubleParameter>("LowerShoulderStart");
            UpperShoulderStartFreq = m_data.SafeGet<IDoubleParameter>("UpperShoulderStart");
            LowerEdgePowerResult = m_data.SafeGet<IDoubleParameter>("LowerEdgePowerResult");
            LowerEdgeFreqResult = m_data.SafeGet<IDoubleParameter>("LowerEdgeFreqResult");
            UpperEdgePowerResult = m_data.SafeGet<IDoubleParameter>("UpperEdgePowerResult");
            UpperEdgeFreqResult = m_data.SafeGet<IDoubleParameter>("UpperEdgeFreqResult");
            // Begin, end and mid points of the line drawn on each pane's shoulder bar. The mid
            // frequency also positions the attenuation arrow.
            LowerParallelLineBeginPowerResult = m_data.SafeGet<IDoubleParameter>("LowerParallelLineBeginPower");
            LowerParallelLineBeginFreqResult = m_data.SafeGet<IDoubleParameter>("LowerParallelLineBeginFreq");
            LowerParallelLineEndPowerResult = m_data.SafeGet<IDoubleParameter>("LowerParallelLineEndPower");
            LowerParallelLineEndFreqResult = m_data.SafeGet<IDoubleParameter>("LowerParallelLineEndFreq");
            LowerParallelLineMidPowerResult = m_data.SafeGet<IDoubleParameter>("LowerParallelLineMidPower");
            LowerParallelLineMidFreqResult = m_data.SafeGet<IDoubleParameter>("LowerParallelLineMidFreq");
            UpperParallelLineBeginPowerResult = m_data.SafeGet<IDoubleParameter>("UpperParallelLineBeginPower");
            UpperParallelLineBeginFreqResult = m_data.SafeGet<IDoubleParameter>("UpperParallelLineBeginFreq");
            UpperParallelLineEndPowerResult = m_data.SafeGet<IDoubleParameter>("UpperParallelLineEndPower");
            UpperParallelLineEndFreqResult = m_data.SafeGet<IDoubleParameter>("UpperParallelLineEndFreq");
            UpperParallelLineMidPowerResult = m_data.SafeGet<IDoubleParameter>("UpperParallelLineMidPower");
            UpperParallelLineMidFreqResult = m_data.SafeGet<IDoubleParameter>("UpperParallelLineMidFreq");

            // ChpSpecWithMaskView Setting 
            EventConnectionManager.Add(CenterFrequency, OnCenterFrequencyValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(Span, OnSpanValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(Rbw, OnResBWValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(ResBwAuto, OnResBWAutoManValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(IntegBW, OnIntegBWValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(VideoBw, OnVideoBWValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(YRefValue, OnYRefValueValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(YScalePerDiv, OnYScalePerDivValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(YRefPosition, OnYRefPositionValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(SweepTime, OnSweepTimeValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(DirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(SweepTimeAutoMan, OnSweepTimeAutoManValueChanged_ChpSpecWithMaskView);
            EventConnectionManager.Add(VideoBwAutoMan, OnVideoBWAutoManValueChanged_ChpSpecWithMaskView);
            
            EventConnectionManager.Add(SweepTypeUi, OnSweepTypeValueChanged_ChpSpecWithMaskView);
            if (RefLevelOffset != null)
            {
                EventConnectionManager.Add(RefLevelOffset, OnYRefOffsetChanged_ChpSpecWithMaskView);
            }
            if (AmplitudeUnit != null)
            {
                EventConnectionManager.Add(AmplitudeUnit, OnAmplitudeUnitChanged_ChpSpecWithMaskView);
            }
            if (Impedance != null)
            {
                EventConnectionManager.Add(Impedance, OnAmplitudeUnitChanged_ChpSpecWithMaskView);
            }
            // ChpSpecWithMaskView Measurement Result
            SpecMaskKind =m_data.SafeGet<IEnumParameter>("Selected Mask");
            if (SpecMaskKind != null)
            {
                EventConnectionManager.Add(SpecMaskKind, SpectrumMask_ValueChanged);
            }

            // These flags gate the mask view. ResultIsAvailable and MaskLineState decide whether
            // the mask trace is shown. ResultIsAvailable also decides whether failed-point rows
            // show numbers or dashes.
            ResultIsAvailable = m_data.SafeGet<IBooleanParameter>("ResultIsAvailableForDVB");
            MaskLineState = m_data.SafeGet<IBooleanParameter>("MaskLineState");
            MaskTraceArray = m_data.SafeGet<SAListParameterArray<float>>("DVBTHMaskViewTraceArray");
            FailedPointsArray = m_data.SafeGet<SAListParameterArray<double>>("SpecMaskFailedPoints");
            NumOfFailedPoints = m_data.SafeGet<IIntParameter>("NumOfFailedPoints");

        }
        /// <summary>
        /// AddDisplays
        /// </summary>
        protected override void AddDisplays()
        {
            // Only creates and names the extra controls. Each one joins a layout later, when
            // UpdateLayout first builds the layout for its view. They must exist before
            // InitializeGraph, which configures them through the LeftGraphControl,
            // RightGraphControl and SpecMaskGraphControl properties.
            base.AddDisplays();

            m_LeftGraphResult = new ChpShoulderGraphControl();
            m_LeftGraphResult.Name = m_LeftGraphResult.ResultName = "ChpShoulerLeftGraphControl";
            m_RightGraphResult = new ChpShoulderGraphControl();
            m_RightGraphResult.Name = m_RightGraphResult.ResultName = "ChpShoulerRightGraphControl";
            m_chpShoulderResultControl = new ChpShoulderResultControl();
            m_chpShoulderResultControl.Name = m_chpShoulderResultControl.ResultName = "ChpShoulderResultControl";

            // The mask graph control is the only one of the new controls built with m_data.
            m_chpSpecMaskGraphControl = new ChpGraphControl(m_data);
            m_chpSpecMaskGraphControl.Name = m_chpSpecMaskGraphControl.ResultName = "ChpSpecWithMaskGraphControl";
            m_chpSpecMaskResultControl = new ChpSpecMaskResultControl();
            m_chpSpecMaskResultControl.Name = m_chpSpecMaskResultControl.ResultName = "ChpSpecWithMaskResultControl";
        }

        /// <summary>
        /// UpdateIntegBW
        /// </summary>
        protected override void UpdateIntegBW()
        {
            // Overrides the base to push the integration bandwidth into every per-carrier result
            // of the base spectrum graph's bar graph. With no carriers the loop does nothing.
            foreach (ResultsPerCarrier carrierResult in GraphControl.ChpSpectrumGraph.DrawBarGraph.ResultsPerCarrierList)
            {
                carrierResult.ReferenceBw = IntegBW.Value;
            }
        }

        /// <summary>
        /// Initialize graph and text display parameters
        /// </summary>
        protected override void InitializeGraph()
        {
            // The base graphs are set up first. The shoulder panes hide their RBW, VBW and
            // sweep-time annotations because those values appear in the shoulder result metrics,
            // whose labels the UpdateResBWAutoMan family sets.
            base.InitializeGraph();

            // Left Graph Setting
            this.LeftGraphControl.ChpShoulderGraph.Annotation.XAxis.UseCenterFreq = false;
            this.RightGraphControl.ChpShoulderGraph.Annotation.XAxis.UseCenterFreq = false;

            this.LeftGraphControl.ChpShoulderGraph.Annotation.XAxis.Rbw.Visible = false;
            this.RightGraphControl.ChpShoulderGraph.Annotation.XAxis.Rbw.Visible = false;
            this.LeftGraphControl.ChpShoulderGraph.Annotation.XAxis.Vbw.Visible = false;
            this.RightGraphControl.ChpShoulderGraph.Annotation.XAxis.Vbw.Visible = false;
            this.LeftGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.Visible = false;
            this.RightGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.Visible = false;
            // Same range that CalculateSpectrumXRange_ChpShoulderAttenView computes.
            // InitializeOthers sets it again below from the same parameters.
            this.LeftGraphControl.ChpShoulderGraph.StartFreq = CenterFrequency.Value - Span.Value / 2;
            this.LeftGraphControl.ChpShoulderGraph.StopFreq = CenterFrequency.Value - (UsefulSignalBw.Value/2 - REDUNDANCY);
            this.RightGraphControl.ChpShoulderGraph.StartFreq = CenterFrequency.Value + (UsefulSignalBw.Value/2 - REDUNDANCY);
            this.RightGraphControl.ChpShoulderGraph.StopFreq = CenterFrequency.Value + Span.Value / 2;

            // External format makes each pane show the reference level exactly as the parameter
            // formats it, unit included, instead of using the pane's own formatting.
            this.LeftGraphControl.ChpShoulderGraph.YRef.UseExternalFormat = true;
            this.LeftGraphControl.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            this.RightGraphControl.ChpShoulderGraph.YRef.UseExternalFormat = true;
            this.RightGraphControl.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;

            this.LeftGraphControl.ChpShoulderGraph.Rbw = Rbw.Value;
            this.RightGraphControl.ChpShoulderGraph.Rbw = Rbw.Value;
            // Seeds the auto/manual label markers, since the handlers only fire on later changes.
            UpdateResBWAutoMan();
            
            // The values are stored on the pane graphs even though the matching annotations are
            // hidden.
            this.LeftGraphControl.ChpShoulderGraph.Vbw = VideoBw.Value;
            this.RightGraphControl.ChpShoulderGraph.Vbw = VideoBw.Value;
            UpdateVideoBWAutoMan();
            
            this.LeftGraphControl.ChpShoulderGraph.SweepTime = SweepTime.Value;
            this.RightGraphControl.ChpShoulderGraph.SweepTime = SweepTime.Value;
            UpdateSweepTimeAutoMan();
            // Called directly with null arguments to seed the sweep-time annotation for the
            // current sweep type.
            OnSweepTypeValueChanged(this, null);
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.Visible = true;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.Visible = true;

            // Graph
            this.SpecMaskGraphControl.ChpSpectrumGraph.StartFreq = CenterFrequency.Value - Span.Value / 2;
            this.SpecMaskGraphControl.ChpSpectrumGraph.StopFreq = CenterFrequency.Value + Span.Value / 2;

            this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.UseExternalFormat = true;
            this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.FormatedString = YRefValue.FormattedValue;
            this.SpecMaskGraphControl.ChpSpectrumGraph.Rbw = Rbw.Value;
            // The mask pane shows RBW, VBW and sweep time on its own annotations, so its
            // auto/manual markers go into annotation names rather than into the metrics table.
            UpdateResBWAutoMan_ChpSpecWithMaskView();
            this.SpecMaskGraphControl.ChpSpectrumGraph.Vbw = VideoBw.Value;
            UpdateVideoBWAutoMan_ChpSpecWithMaskView();
            this.SpecMaskGraphControl.ChpSpectrumGraph.SweepTime = SweepTime.Value;
            UpdateSweepTimeAutoMan_ChpSpecWithMaskView();
            OnSweepTypeValueChanged_ChpSpecWithMaskView(this, null);

            // Sets the X and Y ranges of both views from the current parameters before the marker
            // handler is built.
            InitializeOthers();
            // The marker handler is built last, once every graph is configured. The casts require
            // the mode value to convert to MeasMode and the measurement to be a
            // DigitalVideoChpMeasurement.
            m_markerUIHandler = new DigitalVideoChpMarkerUIHandler((MeasMode)m_measMode.Value, m_data, this, new DigitalVideoChpMarkerDataHandler((DigitalVideoChpMeasurement)m_theMeasurement));
            // Subscribing here lets every results update that raises TraceRefreshed also refresh
            // the markers.
            TraceRefreshed += m_markerUIHandler.GraphView_TraceRefreshed;
        }

        /// <summary>
        /// Initialize others
        /// </summary>
        private void InitializeOthers()
        {
            CalculateSpectrumXRange_ChpShoulderAttenView();
            CalculateSpectrumYRange_ChpShoulderAttenView();
            CalculateSpectrumXRange_ChpSpecWithMaskView();
            CalculateSpectrumYRange_ChpSpecWithMaskView();
        }

        /// <summary>
        /// Activate
        /// </summary>
        protected override void Activate()
        {
            // Reference-offset handlers only run when the value changes. Each activation therefore
            // re-applies the current offset to both views instead of relying on an earlier event.
            base.Activate();
            OnYRefOffsetChanged(this, null);
            OnYRefOffsetChanged_ChpSpecWithMaskView(this, null);
        }

        /// <summary>
        /// CalculateSpectrumXRange_ChpShoulderAttenView
        /// </summary>
        private void CalculateSpectrumXRange_ChpShoulderAttenView()
        {
            //Left Graph Setting
            double[] leftStartStopFreq = new double[2];
            // The left pane runs from the span's lower edge to just inside the lower useful-band
            // edge. Center 600 MHz, span 20 MHz and useful bandwidth 8 MHz give 590 MHz to 596.5
            // MHz.
            leftStartStopFreq[0] = CenterFrequency.Value - (double)Span.Value / 2;
            leftStartStopFreq[1] = CenterFrequency.Value - (UsefulSignalBw.Value / 2 - REDUNDANCY);
            this.LeftGraphControl.ChpShoulderGraph.StartFreq = leftStartStopFreq[0];
            this.LeftGraphControl.ChpShoulderGraph.StopFreq = leftStartStopFreq[1];

            //Right Graph Setting
            double[] rightStartStopFreq = new double[2];
            // The right pane mirrors the left one: 603.5 MHz to 610 MHz for the same numbers.
            rightStartStopFreq[0] = CenterFrequency.Value + (UsefulSignalBw.Value / 2 - REDUNDANCY);
            rightStartStopFreq[1] = CenterFrequency.Value + (double)Span.Value / 2;
            this.RightGraphControl.ChpShoulderGraph.StartFreq = rightStartStopFreq[0];
            this.RightGraphControl.ChpShoulderGraph.StopFreq = rightStartStopFreq[1];
        }

        /// <summary>
        /// CalculateSpectrumYRange_ChpShoulderAttenView
        /// </summary>
        private void CalculateSpectrumYRange_ChpShoulderAttenView()
        {
            // Counts the divisions above the reference line: Center gives 5, Bottom gives 10, and
            // any other position, such as Top, leaves 0. The screen spans 10 divisions. With
            // reference -10 dBm at 10 dB/div: Top gives -110 to -10, Center -60 to 40, and Bottom
            // -10 to 90.
            int refPosValue = 0;
            switch ((Agilent.SA.Types.YRefPosition)(int)YRefPosition.Value)
            {
                case Agilent.SA.Types.YRefPosition.Center:
                    refPosValue = 5;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    refPosValue = 10;
                    break;
            }

            double maxY = YRefValue.Value + YScalePerDiv.Value * refPosValue;
            double minY = maxY - YScalePerDiv.Value * 10;
            // Both panes always share the same Y range.
            this.LeftGraphControl.ChpShoulderGraph.SetUpYRange(minY, maxY);
            this.RightGraphControl.ChpShoulderGraph.SetUpYRange(minY, maxY);
        }

        /// <summary>
        /// OnCenterFrequencyValueChanged_ChpShoulderAttenView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnCenterFrequencyValueChanged_ChpShoulderAttenView(object sender, EventArgs e)
        {
            // Handlers in this class do not touch controls inside the parameter event. They hand
            // the work to SafeBeginInvoke, which runs it through this view.
            this.SafeBeginInvoke(delegate
            {
                this.UpdateCenterFrequency();
            });
        }

        /// <summary>
        /// update center frequency
        /// </summary>
        protected virtual void UpdateCenterFrequency()
        {
            // Virtual so a derived view can extend the reaction. Here a center change only moves
            // the two pane ranges, and the traces follow at the next result update.
            CalculateSpectrumXRange_ChpShoulderAttenView();
        }

        /// <summary>
        /// OnSpanValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnSpanValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // A span change moves the outer edges of both panes.
                CalculateSpectrumXRange_ChpShoulderAttenView();
            });
        }

        /// <summary>
        /// OnUseSignalBWValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnUseSignalBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // A useful-bandwidth change moves the inner edges, where the panes meet the
                // carrier.
                CalculateSpectrumXRange_ChpShoulderAttenView();
            });
        }

        /// <summary>
        /// OnResBWAutoManValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnResBWAutoManValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateResBWAutoMan();
            });
        }

        /// <summary>
        /// UpdateResBWAutoMan
        /// </summary>
        private void UpdateResBWAutoMan()
        {
            // A leading '#' on the label marks RBW as manually set. The label lives in the result
            // metrics because the pane's own RBW annotation is hidden.
            if (ResBwAuto.Value == true)
            {
                this.ChpShoulderResultControl.ResultMetrics.ResBWLabelString = SoftpanelResources.ResBw;
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.ResBWLabelString = "#" + SoftpanelResources.ResBw;
            }
            this.ChpShoulderResultControl.ResultMetrics.Refresh();
        }

        /// <summary>
        /// OnVideoBWAutoManValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnVideoBWAutoManValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateVideoBWAutoMan();
            });
        }

        /// <summary>
        /// UpdateVideoBWAutoMan
        /// </summary>
        private void UpdateVideoBWAutoMan()
        {
            // Same '#' convention for VBW, with a literal label text.
            if (VideoBwAutoMan.Value == true)
            {
                this.ChpShoulderResultControl.ResultMetrics.VBWLabelString = "VBW";
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.VBWLabelString = "#VBW";
            }
            this.ChpShoulderResultControl.ResultMetrics.Refresh();
        }

        /// <summary>
        /// OnYRefValueValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnYRefValueValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateYRefValue();
            });
        }

        /// <summary>
        /// UpdateYRefValue
        /// </summary>
        private void UpdateYRefValue()
        {
            // Both the reference text and the Y range depend on the reference value, so both are
            // refreshed for both panes.
            this.LeftGraphControl.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            this.RightGraphControl.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;

            CalculateSpectrumYRange_ChpShoulderAttenView();
        }

        /// <summary>
        /// OnYScalePerDivValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnYScalePerDivValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateYScalePerDiv();
            });
        }

        /// <summary>
        /// UpdateYScalePerDiv
        /// </summary>
        private void UpdateYScalePerDiv()
        {
            // A scale change keeps the reference value but moves the top and bottom of the range.
            // The reference text is reapplied as well.
            this.LeftGraphControl.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            this.RightGraphControl.ChpShoulderGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange_ChpShoulderAttenView();
        }

        /// <summary>
        /// OnYRefPositionValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnYRefPositionValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateYRefPosition();
            });
        }

        /// <summary>
        /// UpdateYRefPosition
        /// </summary>
        private void UpdateYRefPosition()
        {
            CalculateSpectrumYRange_ChpShoulderAttenView();
        }
 
        /// <summary>
        /// OnYRefOffsetChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnYRefOffsetChanged(object sender, EventArgs e)
        {
            // Built as a MethodInvoker so the whole update runs later through SafeBeginInvoke.
            // Without a RefLevelOffset parameter nothing changes. The offset value is always
            // copied to both panes, but its annotation shows only when the value is nonzero: 2.5
            // dB shows it and 0 hides it. A full refresh follows because the annotation area
            // changes.
            MethodInvoker mi = new MethodInvoker(
                delegate
                {
                    if (this.RefLevelOffset != null)
                    {
                        double refOffset = this.RefLevelOffset.Value;

                        this.LeftGraphControl.ChpShoulderGraph.RefOffset.Value = refOffset;
                        this.RightGraphControl.ChpShoulderGraph.RefOffset.Value = refOffset;

                        if (refOffset != 0.0)
                        {
                            this.LeftGraphControl.ChpShoulderGraph.RefOffset.Visible = true;
                            this.RightGraphControl.ChpShoulderGraph.RefOffset.Visible = true;
                        }
                        else
                        {
                            this.LeftGraphControl.ChpShoulderGraph.RefOffset.Visible = false;
                            this.RightGraphControl.ChpShoulderGraph.RefOffset.Visible = false;
                        }

                        this.LeftGraphControl.ChpShoulderGraph.RefreshDisplay(RefreshType.RefreshAll);
                        this.RightGraphControl.ChpShoulderGraph.RefreshDisplay(RefreshType.RefreshAll);
                    }
                }
                );
            this.SafeBeginInvoke(mi);
        }
      
        /// <summary>
        /// OnIntegBWValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnIntegBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateIntegBW_ChpShoulderAttenView();
            });
        }

        /// <summary>
        /// UpdateIntegBW_ChpShoulderAttenView
        /// </summary>
        private void UpdateIntegBW_ChpShoulderAttenView()
        {
        }
                 
        /// <summary>
        /// OnAmplitudeUnitChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnAmplitudeUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker mi = new MethodInvoker(
                 delegate
                 {
                     // Reads the unit again from m_data rather than from the cached AmplitudeUnit.
                     // The Contains check lets an impedance change pass quietly when no unit
                     // parameter exists. Each pane converts the unit to its own Y-unit type, and
                     // then the reference text is reformatted because it carries the unit name.
                     if (m_data.Contains("Y Axis Unit"))
                     {
                         IAmplitudeUnitParameter param = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                         this.LeftGraphControl.ChpShoulderGraph.YUnitConversion.CurrentUnit = LeftGraphControl.ChpShoulderGraph.YUnitConversion.ConvertToYUnitType(param.Value);
                         this.RightGraphControl.ChpShoulderGraph.YUnitConversion.CurrentUnit = RightGraphControl.ChpShoulderGraph.YUnitConversion.ConvertToYUnitType(param.Value);

                         IAmplitudeParameter refValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");

                         this.LeftGraphControl.ChpShoulderGraph.YRef.FormatedString = refValue.FormattedValue;
                         this.LeftGraphControl.ChpShoulderGraph.RefreshDisplay(RefreshType.RefreshAll);
                         this.RightGraphControl.ChpShoulderGraph.YRef.FormatedString = refValue.FormattedValue;
                         this.RightGraphControl.ChpShoulderGraph.RefreshDisplay(RefreshType.RefreshAll);
                     }
                 }     
                 );       
            this.SafeBeginInvoke(mi);     
        }

        /// <summary>
        /// OnResBWValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnResBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateResBW();
            });
        }

        /// <summary>
        /// UpdateResBW
        /// </summary>
        private void UpdateResBW()
        {
            // Stores the RBW on the pane graphs. Their RBW annotation stays hidden, so the visible
            // value is the one written into the metrics table after each sweep.
            this.LeftGraphControl.ChpShoulderGraph.Rbw = Rbw.Value;
            this.RightGraphControl.ChpShoulderGraph.Rbw = Rbw.Value;
        }


        /// <summary>
        /// OnVideoBWValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnVideoBWValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateVideoBW();
            });
        }

        /// <summary>
        /// UpdateVideoBW
        /// </summary>
        private void UpdateVideoBW()
        {
            // Same as UpdateResBW, for the video bandwidth.
            this.LeftGraphControl.ChpShoulderGraph.Vbw = VideoBw.Value;
            this.RightGraphControl.ChpShoulderGraph.Vbw = VideoBw.Value;
        }


        /// <summary>
        /// OnSweepTimeAutoManValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnSweepTimeAutoManValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateSweepTimeAutoMan();
            });
        }

        /// <summary>
        /// UpdateSweepTimeAutoMan
        /// </summary>
        private void UpdateSweepTimeAutoMan()
        {
            // Same '#' convention for sweep time in the metrics table.
            if (SweepTimeAutoMan.Value == true)
            {
                this.ChpShoulderResultControl.ResultMetrics.SweepTimeLabelString = "SweepTime";
            }
            else
            {
                this.ChpShoulderResultControl.ResultMetrics.SweepTimeLabelString = "#SweepTime";
            }
            this.ChpShoulderResultControl.ResultMetrics.Refresh();
        }

        /// <summary>
        /// OnSweepTimeValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnSweepTimeValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateSweepTime(SweepTime.Value);
            });
        }

        /// <summary>
        /// UpdateSweepTime
        /// </summary>
        /// <param name="swpTime">swpTime</param>
        private void UpdateSweepTime(double swpTime)
        {
            // With the FFT sweep type the pane sweep time is left alone, because the annotation
            // then shows only 'Sweep FFT'. Any other sweep type copies the new time to both panes.
            if ((AcquisitionTech)SweepTypeUi.Value != AcquisitionTech.FFT)
            {
                LeftGraphControl.ChpShoulderGraph.SweepTime = swpTime;
                RightGraphControl.ChpShoulderGraph.SweepTime = swpTime;
            }
        }

        /// <summary>
        /// OnSweepTypeValueChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                    // FFT uses external format with empty text and a NaN value, so only the name
                    // appears. Any other type shows the sweep time, and the name gets '#' when
                    // sweep time is manual, matching the RBW and VBW labels.
                    if ((AcquisitionTech)SweepTypeUi.Value == AcquisitionTech.FFT)
                    {
                        UpdateSweepTimeAnnotation(true, "Sweep FFT", double.NaN, "");
                    }
                    else
                    {
                        if (!SweepTimeAutoMan.Value)
                        {
                            UpdateSweepTimeAnnotation(false, "#Sweep", SweepTime.Value, "");
                        }
                        else
                        {
                            UpdateSweepTimeAnnotation(false, "Sweep", SweepTime.Value, "");
                        }
                    }
                    this.LeftGraphControl.ChpShoulderGraph.Refresh(RefreshType.RefreshAll);
                    this.RightGraphControl.ChpShoulderGraph.Refresh(RefreshType.RefreshAll);
            });
        }

        /// <summary>
        /// UpdateSweepTimeAnnotation
        /// </summary>
        /// <param name="useExtFormat">useExtFormat</param>
        /// <param name="name">name</param>
        /// <param name="sweepTime">sweepTime</param>
        /// <param name="sweepTimeString">sweepTimeString</param>
        private void UpdateSweepTimeAnnotation(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            // The name and the format flag go to both panes. Then exactly one of the formatted
            // text or the numeric value is written, depending on useExtFormat.
            LeftGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            LeftGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.Name = name;
            RightGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            RightGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.Name = name;

            if (useExtFormat)
            {
                LeftGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;       
                RightGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
            }
            else
            {
                LeftGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
                RightGraphControl.ChpShoulderGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
            }
        }
        
        /// <summary>
        /// OnDirtyMarkerFlag_ValueChanged_ChpShoulderAttenView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnDirtyMarkerFlag_ValueChanged_ChpShoulderAttenView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Mirrors DirtyMarkerFlag onto both panes and the result metrics. While the flag
                // is set, UpdateResults_ChpShoulderAttenView leaves the metrics table unchanged.
                // Invalidate(false) repaints each control without its child controls.
                LeftGraphControl.ChpShoulderGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                this.LeftGraphControl.ChpShoulderGraph.Invalidate(false);

                RightGraphControl.ChpShoulderGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                this.RightGraphControl.ChpShoulderGraph.Invalidate(false);

                this.ChpShoulderResultControl.ResultMetrics.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                this.ChpShoulderResultControl.ResultMetrics.Invalidate(false);
            });
        }

        /***********************************************/
        /// <summary>
        /// CalculateSpectrumXRange_ChpSpecWithMaskView
        /// </summary>
        private void CalculateSpectrumXRange_ChpSpecWithMaskView()
        {
            // The mask pane shows the whole span, passed as a two-element start/stop array: center
            // 600 MHz and span 20 MHz give 590 to 610 MHz.
            double[] startStopFreq = new double[2];
            startStopFreq[0] = CenterFrequency.Value - (double)Span.Value / 2;
            startStopFreq[1] = CenterFrequency.Value + (double)Span.Value / 2;
            this.SpecMaskGraphControl.ChpSpectrumGraph.SetStartStopFreq(startStopFreq);
        }

        /// <summary>
        /// CalculateSpectrumYRange_ChpSpecWithMaskView
        /// </summary>
        private void CalculateSpectrumYRange_ChpSpecWithMaskView()
        {

            // Same division arithmetic as the shoulder panes, applied to the single mask graph:
            // Center adds 5 divisions above the reference, Bottom 10, and any other position 0.
            int refPosValue = 0;
            switch ((Agilent.SA.Types.YRefPosition)(int)YRefPosition.Value)
            {
                case Agilent.SA.Types.YRefPosition.Center:
                    refPosValue = 5;
                    break;
                case Agilent.SA.Types.YRefPosition.Bottom:
                    refPosValue = 10;
                    break;
            }

            double maxY = YRefValue.Value + YScalePerDiv.Value * refPosValue;
            double minY = maxY - YScalePerDiv.Value * 10;
            this.SpecMaskGraphControl.ChpSpectrumGraph.SetUpYRange(minY, maxY);
        }

        /// <summary>
        /// OnCenterFrequencyValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnCenterFrequencyValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                this.UpdateCenterFrequency_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// update center frequency
        /// </summary>
        protected virtual void UpdateCenterFrequency_ChpSpecWithMaskView()
        {
            // Virtual like UpdateCenterFrequency. Only the mask pane's X range moves.
            CalculateSpectrumXRange_ChpSpecWithMaskView();
        }

        /// <summary>
        /// OnSpanValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnSpanValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                CalculateSpectrumXRange_ChpSpecWithMaskView();
            });
        }


        /// <summary>
        /// OnResBWValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnResBWValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateResBW_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// UpdateResBW_ChpSpecWithMaskView
        /// </summary>
        private void UpdateResBW_ChpSpecWithMaskView()
        {
            // The graph keeps the RBW value, and UpdateResBWAutoMan_ChpSpecWithMaskView sets the
            // annotation name.
            this.SpecMaskGraphControl.ChpSpectrumGraph.Rbw = Rbw.Value;
        }

        /// <summary>
        /// OnResBWAutoManValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnResBWAutoManValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateResBWAutoMan_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// UpdateResBWAutoMan_ChpSpecWithMaskView
        /// </summary>
        private void UpdateResBWAutoMan_ChpSpecWithMaskView()
        {
            // Unlike on the shoulder panes, RBW shows on the mask pane's own X-axis annotation.
            // The '#' therefore goes into the annotation name, and the graph is fully refreshed to
            // redraw it.
            if (ResBwAuto.Value == true)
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
        /// OnIntegBWValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnIntegBWValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateIntegBW_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// UpdateIntegBW_ChpSpecWithMaskView
        /// </summary>
        private void UpdateIntegBW_ChpSpecWithMaskView()
        {
        }

        /// <summary>
        /// OnVideoBWValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnVideoBWValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateVideoBW_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// UpdateVideoBW_ChpSpecWithMaskView
        /// </summary>
        private void UpdateVideoBW_ChpSpecWithMaskView()
        {
            this.SpecMaskGraphControl.ChpSpectrumGraph.Vbw = VideoBw.Value;
        }

        /// <summary>
        /// OnVideoBWAutoManValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnVideoBWAutoManValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateVideoBWAutoMan_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// UpdateVideoBWAutoMan_ChpSpecWithMaskView
        /// </summary>
        private void UpdateVideoBWAutoMan_ChpSpecWithMaskView()
        {
            // Same annotation-name convention for VBW on the mask pane.
            if (VideoBwAutoMan.Value == true)
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "VBW";
            }
            else
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.Vbw.Name = "#VBW";
            }
            this.SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshAll);
        }


        /// <summary>
        /// OnYRefValueValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnYRefValueValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateYRefValue_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// UpdateYRefValue_ChpSpecWithMaskView
        /// </summary>
        private void UpdateYRefValue_ChpSpecWithMaskView()
        {
            // The reference text and the Y range both follow the reference value.
            this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange_ChpSpecWithMaskView();
        }

        /// <summary>
        /// OnYScalePerDivValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnYScalePerDivValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateYScalePerDiv_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// UpdateYScalePerDiv_ChpSpecWithMaskView
        /// </summary>
        private void UpdateYScalePerDiv_ChpSpecWithMaskView()
        {
            // A scale change moves the range top and bottom and reapplies the reference text.
            this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.FormatedString = YRefValue.FormattedValue;
            CalculateSpectrumYRange_ChpSpecWithMaskView();
        }

        /// <summary>
        /// OnYRefPositionValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnYRefPositionValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateYRefPosition_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// UpdateYRefPosition_ChpSpecWithMaskView
        /// </summary>
        private void UpdateYRefPosition_ChpSpecWithMaskView()
        {
            CalculateSpectrumYRange_ChpSpecWithMaskView();
        }

        /// <summary>
        /// OnSweepTimeValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnSweepTimeValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateSweepTime_ChpSpecWithMaskView(SweepTime.Value);
            });
        }

        /// <summary>
        /// UpdateSweepTime_ChpSpecWithMaskView
        /// </summary>
        /// <param name="swpTime">swpTime</param>
        private void UpdateSweepTime_ChpSpecWithMaskView(double swpTime)
        {
            // Mask-pane counterpart of UpdateSweepTime: with FFT the graph's sweep time is left
            // untouched.
            if ((AcquisitionTech)SweepTypeUi.Value != AcquisitionTech.FFT)
            {
                SpecMaskGraphControl.ChpSpectrumGraph.SweepTime = swpTime;
            }

        }

        /// <summary>
        /// OnSweepTimeAutoManValueChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnSweepTimeAutoManValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateSweepTimeAutoMan_ChpSpecWithMaskView();
            });
        }

        /// <summary>
        /// UpdateSweepTimeAutoMan_ChpSpecWithMaskView
        /// </summary>
        private void UpdateSweepTimeAutoMan_ChpSpecWithMaskView()
        {
            // Only the name changes here. OnSweepTypeValueChanged_ChpSpecWithMaskView also writes
            // the value.
            if (SweepTimeAutoMan.Value == true)
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "Sweep";
            }
            else
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = "#Sweep";
            }
            this.SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshAll);
        }

        private void OnSweepTypeValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Same three-way choice as for the shoulder panes: FFT shows only a name;
                // otherwise the value is shown with a name carrying '#' when sweep time is manual.
                if ((AcquisitionTech)SweepTypeUi.Value == AcquisitionTech.FFT)
                {
                    UpdateSweepTimeAnnotation_ChpSpecWithMaskView(true, "Sweep FFT", double.NaN, "");
                }
                else
                {
                    if (!SweepTimeAutoMan.Value)
                    {
                        UpdateSweepTimeAnnotation_ChpSpecWithMaskView(false, "#Sweep", SweepTime.Value, "");
                    }
                    else
                    {
                        UpdateSweepTimeAnnotation_ChpSpecWithMaskView(false, "Sweep", SweepTime.Value, "");
                    }
                }
                SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshAll);
            });
        }

        /// <summary>
        /// UpdateSweepTimeAnnotation_ChpSpecWithMaskView
        /// </summary>
        /// <param name="useExtFormat">useExtFormat</param>
        /// <param name="name">name</param>
        /// <param name="sweepTime">sweepTime</param>
        /// <param name="sweepTimeString">sweepTimeString</param>
        private void UpdateSweepTimeAnnotation_ChpSpecWithMaskView(bool useExtFormat, string name, double sweepTime, string sweepTimeString)
        {
            // The flag and name are always written. Then either the formatted text or the numeric
            // value is written, depending on useExtFormat.
            this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.UseExternalFormat = useExtFormat;
            this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Name = name;
            if (useExtFormat)
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.FormatedString = sweepTimeString;
            }
            else
            {
                this.SpecMaskGraphControl.ChpSpectrumGraph.Annotation.XAxis.SweepTime.Value = sweepTime;
            }
        }

        
        private void OnDirtyMarkerFlag_ValueChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                // Shows the dirty marker on the mask graph and the mask metrics. While it is set,
                // UpdateResults_ChpSpecWithMaskView leaves the channel power, PSD and failed-point
                // table as they were.
                this.SpecMaskGraphControl.ChpSpectrumGraph.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                this.SpecMaskGraphControl.ChpSpectrumGraph.Invalidate(false);

                this.ChpSpecMaskResultControl.SpecMaskResultMetrics.DirtyMarker.Visible = DirtyMarkerFlag.Value;
                this.ChpSpecMaskResultControl.SpecMaskResultMetrics.Invalidate(false);

            });
        }

        private void OnYRefOffsetChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {

            // Mask-pane copy of OnYRefOffsetChanged. The value is always set, the annotation is
            // visible only for a nonzero offset, and a full refresh follows.
            MethodInvoker mi = new MethodInvoker(
                delegate
                {
                    if (this.RefLevelOffset != null)
                    {
                        double refOffset = this.RefLevelOffset.Value;

                        this.SpecMaskGraphControl.ChpSpectrumGraph.RefOffset.Value = refOffset;

                        if (refOffset != 0.0)
                        {
                            this.SpecMaskGraphControl.ChpSpectrumGraph.RefOffset.Visible = true;
                        }
                        else
                        {
                            this.SpecMaskGraphControl.ChpSpectrumGraph.RefOffset.Visible = false;
                        }

                        this.SpecMaskGraphControl.ChpSpectrumGraph.RefreshDisplay(RefreshType.RefreshAll);
                    }
                }
                );
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// OnAmplitudeUnitChanged_ChpSpecWithMaskView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnAmplitudeUnitChanged_ChpSpecWithMaskView(object sender, EventArgs e)
        {
            MethodInvoker mi = new MethodInvoker(
                 delegate
                 {
                     // As for the shoulder panes, the unit is re-read from m_data and the
                     // reference text is reformatted so it carries the new unit.
                     if (m_data.Contains("Y Axis Unit"))
                     {
                         IAmplitudeUnitParameter param = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                         this.SpecMaskGraphControl.ChpSpectrumGraph.YUnitConversion.CurrentUnit = this.SpecMaskGraphControl.ChpSpectrumGraph.YUnitConversion.ConvertToYUnitType(param.Value);
                         IAmplitudeParameter refValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
                         this.SpecMaskGraphControl.ChpSpectrumGraph.YRef.FormatedString = refValue.FormattedValue;
                         this.SpecMaskGraphControl.ChpSpectrumGraph.RefreshDisplay(RefreshType.RefreshAll);
                     }
                 }
                 );
            this.SafeBeginInvoke(mi);
        }

        /// <summary>
        /// Do operations after frequency key clicked
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // The frequency key always opens the digital-video frequency panel rather than the
            // base panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        /// <summary>
        /// Do operations after measurement setup key clicked
        /// </summary>
        protected override void ProcessMeasSetupKey()
        {
            // The meas setup panel receives the measurement as its context object.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DigitalVideoMeasSetupPanelInfo), m_theMeasurement));
        }

        /// <summary>
        /// Do operations after peak search key clicked
        /// </summary>
        protected override void ProcessPeakSearchKey()
        {
            // Peak search and marker keys go through the handler created in InitializeGraph.
            m_markerUIHandler.PeakSearchHKeyPressed();
        }

        /// <summary>
        /// Do operations after marker key clicked
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            m_markerUIHandler.MarkerHKeyPressed();
        }

        /// <summary>
        /// Do operations after view display key clicked
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            // The view/display panel receives this container as its context object.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DigitalVideoViewDisplayPanelInfo), this));
        }

        /// <summary>
        /// Update result, exec when onmeasuredone
        /// </summary>
        protected override void DrawResults()
        {
            // Holds the measurement's SyncRoot while reading results, so a writer that takes the
            // same lock cannot replace them mid-draw. Nothing is drawn until m_isDataReady is
            // true.
            lock (((ChpMeasurementBase)m_theMeasurement).SyncRoot)
            {
                if (!m_isDataReady.Value)
                {
                    return;
                }

                // Only the active view is updated. The other views get their data at the next
                // DrawResults after a switch.
                switch ((enumViewSelectDVBTH)(int)(m_DVBTHCurrentView.Value))
                {
                    case enumViewSelectDVBTH.Spectrum_RFSpectrum:
                        // In the first two views the A/B cell only follows pass/fail activation.
                        // Its text is left as it was.
                        if (ActivatePassFail.Value)
                        {
                            m_measBar.UseCellAB = true;
                        }
                        else
                        {
                            m_measBar.UseCellAB = false;
                        }
                        UpdateResults();
                        // The RF view raises TraceRefreshed here. The other two update methods
                        // raise it themselves at their end.
                        if (this.TraceRefreshed != null)
                        {
                            this.TraceRefreshed(this, EventArgs.Empty);
                        }
                        break;
                    case enumViewSelectDVBTH.Spectrum_ShoulderAtten:
                        if (ActivatePassFail.Value)
                        {
                            m_measBar.UseCellAB = true;
                        }
                        else
                        {
                            m_measBar.UseCellAB = false;
                        }
                        UpdateResults_ChpShoulderAttenView();
                        break;
                    case enumViewSelectDVBTH.Spectrum_SpecWithMask:
                        if (ActivatePassFail.Value)
                        {
                            m_measBar.UseCellAB = true;
                            // In the mask view the cell shows PASS or FAIL from m_passFailStatus.
                            // With pass/fail off it is blanked to a single space and hidden.
                            if (m_passFailStatus.Value)
                            {
                                m_measBar.CellAB = "PASS";
                            }
                            else
                            {
                                m_measBar.CellAB = "FAIL";
                            }
                        }
                        else
                        {
                            m_measBar.CellAB = " ";
                            m_measBar.UseCellAB = false;
                        }
                        UpdateResults_ChpSpecWithMaskView();
                        break;
                    default:
                        break;
                }
            }
        }

        private void DVBTHViewSwitch_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateLayout();
            });
        }


        /// <summary>
        /// update layout
        /// </summary>
        protected override void UpdateLayout()
        {
            // The controls list is filled only when a layout is built for the first time. Later
            // switches find the layout by name and just activate it.
            List<Control> controlsInDVBTHChpSpecNoGateLayoutList = new List<Control>();
            // The view selection is re-fetched from m_data so the layout follows the parameter's
            // current value.
            m_DVBTHCurrentView = m_data.SafeGet<IEnumParameter>("View Selection");
            enumViewSelectDVBTH current = (enumViewSelectDVBTH)(int)(m_DVBTHCurrentView.Value);
            switch (current)
            {
                case enumViewSelectDVBTH.Spectrum_RFSpectrum:

                    // The RF view reuses the base controls through AddChpControls, with gated and
                    // ungated layout names. It turns off trace 1 of the base spectrum graph; the
                    // mask view turns on trace 1 in its own separate graph.
                    this.AddChpControls("DVBTHChpRFSpectrumGateLayout", "DVBTHChpRFSpectrumNoGateLayout", this.ChpResultControl);
                    SetSize();
                    this.GraphControl.ChpSpectrumGraph.Traces[1].On = false;
                    break;
                case enumViewSelectDVBTH.Spectrum_ShoulderAtten:
                    string DVBTHChpShoulderAttenNoGateLayoutString = "DVBTHChpShoulderAttenNoGateLayout";
                    if (!FindLayout(DVBTHChpShoulderAttenNoGateLayoutString))
                    {
                        controlsInDVBTHChpSpecNoGateLayoutList.Add(m_LeftGraphResult);
                        controlsInDVBTHChpSpecNoGateLayoutList.Add(m_RightGraphResult);
                        controlsInDVBTHChpSpecNoGateLayoutList.Add(m_chpShoulderResultControl);
                        // Three controls in a FourUp layout. SetSize then gives each pane half the
                        // client width and the metrics control the full width.
                        AddLayout(DVBTHChpShoulderAttenNoGateLayoutString, LayoutType.FourUp, controlsInDVBTHChpSpecNoGateLayoutList);
                    }
                    ActiveLayout(DVBTHChpShoulderAttenNoGateLayoutString);
                    SetSize();
                    break;

                case enumViewSelectDVBTH.Spectrum_SpecWithMask:
                    string DVBTHChpSpecWithMaskNoGateLayoutString = "DVBTHChpSpecWithMaskNoGateLayout";
                    if (!FindLayout(DVBTHChpSpecWithMaskNoGateLayoutString))
                    {
                        controlsInDVBTHChpSpecNoGateLayoutList.Add(m_chpSpecMaskGraphControl);
                        controlsInDVBTHChpSpecNoGateLayoutList.Add(m_chpSpecMaskResultControl);
                        // This literal equals DVBTHChpSpecWithMaskNoGateLayoutString, so
                        // FindLayout finds the layout on later switches and it is not built twice.
                        AddLayout("DVBTHChpSpecWithMaskNoGateLayout", LayoutType.TwoUp, controlsInDVBTHChpSpecNoGateLayoutList);
                    }
                    ActiveLayout(DVBTHChpSpecWithMaskNoGateLayoutString);
                    SetSize();
                    // The mask view hides the channel bar graph and its arrow and turns on trace 1
                    // of the mask graph.
                    this.SpecMaskGraphControl.ChpSpectrumGraph.DrawBarGraph.Visible = false;
                    this.SpecMaskGraphControl.ChpSpectrumGraph.DrawBarGraph.ArrowVisible = false;
                    this.SpecMaskGraphControl.ChpSpectrumGraph.Traces[1].On = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Layout size
        /// </summary>
        protected override void SetSize()
        {
            // Splits the client area for the active view. Nothing is sized until the view
            // selection has been read. For 800 by 600: the shoulder panes get 400 by 372 each and
            // the metrics 800 by 228; the mask graph gets 800 by 372 and the mask results 800 by
            // 228, since (int)(600 * 0.62) = 372.
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;

            if (m_DVBTHCurrentView != null)
            {
                int graphWidth, graphHeight;
                switch ((enumViewSelectDVBTH)(int)(m_DVBTHCurrentView.Value))
                {
                    case enumViewSelectDVBTH.Spectrum_RFSpectrum:
                        // The RF view keeps the base sizing. The other two views set DesiredSize
                        // and then let base.SizeLayout apply it.
                        base.SetSize();
                        break;
                    case enumViewSelectDVBTH.Spectrum_ShoulderAtten:
                        graphWidth = (int)(width * 0.5);
                        graphHeight = (int)(height * 0.62);
                        // The null checks cover calls made before AddDisplays has created the
                        // controls.
                        if (m_LeftGraphResult != null)
                        {
                            m_LeftGraphResult.DesiredSize = new System.Drawing.Size(graphWidth, graphHeight);
                        }
                        if (m_RightGraphResult != null)
                        {
                            m_RightGraphResult.DesiredSize = new System.Drawing.Size(graphWidth, graphHeight);
                        }
                        if (m_chpShoulderResultControl != null)
                        {
                            m_chpShoulderResultControl.DesiredSize = new System.Drawing.Size(width, height - graphHeight);
                        }

                        base.SizeLayout();
                        break;
                    case enumViewSelectDVBTH.Spectrum_SpecWithMask:
                        graphHeight = (int)(height * 0.62);
                        if (m_chpSpecMaskGraphControl != null)
                        {
                            m_chpSpecMaskGraphControl.DesiredSize = new System.Drawing.Size(width, graphHeight);
                        }
                        if (m_chpSpecMaskResultControl != null)
                        {
                            m_chpSpecMaskResultControl.DesiredSize = new System.Drawing.Size(width, height - graphHeight);
                        }

                        base.SizeLayout();
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// update result
        /// </summary>
        public void UpdateResults_ChpShoulderAttenView()
        {
            // The spectrum step comes from the full result trace: a 20 MHz span over 1001 points
            // gives 20 kHz. Both sides and both shoulder traces use the same step, so every array
            // is drawn at that spacing from its own start frequency.
            ChpMeasurement meas = (m_theMeasurement as ChpMeasurement);
            double leftStartFreq = this.CenterFrequency.Value - (double)Span.Value / 2;
            // The right trace starts where the right pane starts: 603.5 MHz for center 600 MHz and
            // useful bandwidth 8 MHz.
            double rightStartFreq = this.CenterFrequency.Value + (UsefulSignalBw.Value / 2 - REDUNDANCY);
            double spectrumDelta = meas.ResultTraceHolder.Span / (meas.ResultTraceHolder.NumberOfPoints - 1);
            double lowShouldStartFreq = LowerShoulderStartFreq.Value;
            double upShouldStartFreq = UpperShoulderStartFreq.Value;

            // Without both spectrum arrays nothing is drawn, and TraceRefreshed is not raised for
            // this sweep.
            if (null == LeftTraceArray[0].Value || null == RightTraceArray[0].Value)
            {
                return;
            }

            // Retrieve the Spectrum Result
            int lowerSize = LeftTraceArray[0].Value.Length;
            // The buffer is reused if its length matches; otherwise it is replaced by one of the
            // incoming length before the points are copied.
            if (null == this.LowerSpectrumTrace || this.LowerSpectrumTrace.Length != lowerSize)
            {
                this.LowerSpectrumTrace = new SpannedArray<float>(lowerSize);
            }
            for (int i = 0; i < lowerSize; i++)
            {
                this.LowerSpectrumTrace[i] = LeftTraceArray[0].Value[i];
            }

            int higherSize = RightTraceArray[0].Value.Length;
            if (null == this.UpperSpectrumTrace || this.UpperSpectrumTrace.Length != higherSize)
            {
                this.UpperSpectrumTrace = new SpannedArray<float>(higherSize);
            }
            for (int i = 0; i < higherSize; i++)
            {
                this.UpperSpectrumTrace[i] = RightTraceArray[0].Value[i];
            }

            // The total and valid point counts are both the array length, so every copied point is
            // drawn.
            this.LeftGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.SpectrumTrace].Update(leftStartFreq,
                spectrumDelta, this.LowerSpectrumTrace, lowerSize, lowerSize);
            this.RightGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.SpectrumTrace].Update(rightStartFreq,
                spectrumDelta, this.UpperSpectrumTrace, higherSize, higherSize);

            // Update the measInfo
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.HLineX1Value = this.LeftGraphControl.ChpShoulderGraph.StartFreq;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.HLineY1Value = LowerEdgePowerResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.HLineX2Value = LowerEdgeFreqResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.HLineY2Value = LowerEdgePowerResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.LLineX1Value = LowerParallelLineBeginFreqResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.LLineY1Value = LowerParallelLineBeginPowerResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.LLineX2Value = LowerParallelLineEndFreqResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.LLineY2Value = LowerParallelLineEndPowerResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.ArrowX1Value = LowerParallelLineMidFreqResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.ArrowY1Value = LowerParallelLineMidPowerResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.ArrowX2Value = LowerParallelLineMidFreqResult.Value;
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.ArrowY2Value = LowerEdgePowerResult.Value;

            // The right bar mirrors the left one. Its horizontal line runs from the upper edge
            // frequency to the pane's stop, so it uses StopFreq where the left bar uses StartFreq.
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.HLineX1Value = UpperEdgeFreqResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.HLineY1Value = UpperEdgePowerResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.HLineX2Value = this.RightGraphControl.ChpShoulderGraph.StopFreq;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.HLineY2Value = UpperEdgePowerResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.LLineX1Value = UpperParallelLineBeginFreqResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.LLineY1Value = UpperParallelLineBeginPowerResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.LLineX2Value = UpperParallelLineEndFreqResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.LLineY2Value = UpperParallelLineEndPowerResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.ArrowX1Value = UpperParallelLineMidFreqResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.ArrowY1Value = UpperParallelLineMidPowerResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.ArrowX2Value = UpperParallelLineMidFreqResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.ArrowY2Value = UpperEdgePowerResult.Value;

            // Each bar is labelled with its own side's attenuation. The overall value appears only
            // in the metrics table.
            this.LeftGraphControl.ChpShoulderGraph.DrawShouderBar.ShoulderValue = LowerShouAttenResult.Value;
            this.RightGraphControl.ChpShoulderGraph.DrawShouderBar.ShoulderValue = UpperShouAttenResult.Value;

            // Retrieve the ShoulderAtten Result and Metric
            if (null == LeftTraceArray[1].Value || null == RightTraceArray[1].Value)
            {
                // If either shoulder array is missing, the spectrum traces and bars are already
                // set, but the method returns before any graph refresh or TraceRefreshed.
                return;
            }

            int lowerShoulderSize = LeftTraceArray[1].Value.Length;
            if (null == this.LowerShoulderTrace || this.LowerShoulderTrace.Length != lowerShoulderSize)
            {
                this.LowerShoulderTrace = new SpannedArray<float>(lowerShoulderSize);
            }
            for (int i = 0; i < lowerShoulderSize; i++)
            {
                this.LowerShoulderTrace[i] = LeftTraceArray[1].Value[i];
            }

            int higherShoulderSize = RightTraceArray[1].Value.Length;
            if (null == this.UpperShoulderTrace || this.UpperShoulderTrace.Length != higherShoulderSize)
            {
                this.UpperShoulderTrace = new SpannedArray<float>(higherShoulderSize);
            }
            for (int i = 0; i < higherShoulderSize; i++)
            {
                this.UpperShoulderTrace[i] = RightTraceArray[1].Value[i];
            }

            // An empty shoulder array on either side switches both shoulder traces off, so the two
            // panes never show only one.
            if (0 == lowerShoulderSize || 0 == higherShoulderSize)
            {
                this.LeftGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.ShouderAttenTrace].On = false;
                this.RightGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.ShouderAttenTrace].On = false;
            }
            else
            {
                this.LeftGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.ShouderAttenTrace].Update(lowShouldStartFreq,
                    spectrumDelta, this.LowerShoulderTrace, lowerShoulderSize, lowerShoulderSize);
                this.RightGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.ShouderAttenTrace].Update(upShouldStartFreq,
                    spectrumDelta, this.UpperShoulderTrace, higherShoulderSize, higherShoulderSize);
                this.LeftGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.ShouderAttenTrace].On = true;
                this.RightGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.ShouderAttenTrace].On = true;
                // The right shoulder trace takes the left trace's current color, so the pair is
                // drawn in the same color.
                this.RightGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.ShouderAttenTrace].NormalColor =
                    this.LeftGraphControl.ChpShoulderGraph.Traces[(int)Enums.ChpTraceType.ShouderAttenTrace].CurrentColor;
            }

            // Retrieve the ChpShoulderAtten Table
            if (!DirtyMarkerFlag.Value)
            {
                // Center Frequency
                if (this.CenterFrequency.Value >= 1e3 && this.CenterFrequency.Value < 1e6)
                {
                    // While the dirty marker is set, the metrics table keeps its previous values.
                    // Each frequency picks kHz, MHz or GHz by magnitude; anything below 1 kHz, at
                    // or above 1 THz, or negative shows in Hz. 474e6 falls in [1e6, 1e9) and shows
                    // as 474 MHz.
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = this.CenterFrequency.Value * 1e-3;
                }
                else if (this.CenterFrequency.Value >= 1e6 && this.CenterFrequency.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = this.CenterFrequency.Value * 1e-6;
                }
                else if (this.CenterFrequency.Value >= 1e9 && this.CenterFrequency.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = this.CenterFrequency.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.CenterFreq = this.CenterFrequency.Value;
                }

                // Span Frequency
                if (this.Span.Value >= 1e3 && this.Span.Value < 1e6)
                {
                    // The span follows the same ranges: 20e6 shows as 20 MHz and 500e3 as 500 kHz.
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = this.Span.Value * 1e-3;
                }
                else if (this.Span.Value >= 1e6 && this.Span.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = this.Span.Value * 1e-6;
                }
                else if (this.Span.Value >= 1e9 && this.Span.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = this.Span.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.SpanUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.Span = this.Span.Value;
                }

                // RBW Frequency
                if (this.Rbw.Value >= 1e3 && this.Rbw.Value < 1e6)
                {
                    // RBW follows the same ranges: 30e3 shows as 30 kHz. The '#' manual marker is
                    // set separately, on the label, by UpdateResBWAutoMan.
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = this.Rbw.Value * 1e-3;
                }
                else if (this.Rbw.Value >= 1e6 && this.Rbw.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = this.Rbw.Value * 1e-6;
                }
                else if (this.Rbw.Value >= 1e9 && this.Rbw.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = this.Rbw.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.ResBWUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.ResBW = this.Rbw.Value;
                }

                // VBW Frequency
                if (this.VideoBw.Value >= 1e3 && VideoBw.Value < 1e6)
                {
                    // VBW follows the same ranges: 300e3 shows as 300 kHz.
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = this.VideoBw.Value * 1e-3;
                }
                else if (VideoBw.Value >= 1e6 && VideoBw.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = this.VideoBw.Value * 1e-6;
                }
                else if (VideoBw.Value >= 1e9 && VideoBw.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = this.VideoBw.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.VBWUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.VBW = VideoBw.Value;
                }

                // SweepTime
                if (this.SweepTime.Value >= 1e-12 && this.SweepTime.Value < 1e-9)
                {
                    // Time steps go ps, ns, us, ms, then s. 0.0125 s falls in [1e-3, 1) and shows
                    // as 12.5 ms. Values of 1 s or more, below 1 ps, or zero show in seconds.
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ps";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value * 1e12;
                }
                else if (this.SweepTime.Value >= 1e-9 && this.SweepTime.Value < 1e-6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ns";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value * 1e9;
                }
                else if (this.SweepTime.Value >= 1e-6 && this.SweepTime.Value < 1e-3)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "us";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value * 1e6;
                }
                else if (this.SweepTime.Value >= 1e-3 && this.SweepTime.Value < 1)
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "ms";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value * 1e3;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.SweepTimeUnit = "s";
                    this.ChpShoulderResultControl.ResultMetrics.SweepTime = this.SweepTime.Value;
                }

                // Max Power and Freq
                if (this.LowerMaxShouFreqResult.Value >= 1e3 && this.LowerMaxShouFreqResult.Value < 1e6)
                {
                    // The absolute frequency of the lower shoulder maximum is scaled like the
                    // center frequency.
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = this.LowerMaxShouFreqResult.Value * 1e-3;
                }
                else if (this.LowerMaxShouFreqResult.Value >= 1e6 && this.LowerMaxShouFreqResult.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = this.LowerMaxShouFreqResult.Value * 1e-6;
                }
                else if (this.LowerMaxShouFreqResult.Value >= 1e9 && this.LowerMaxShouFreqResult.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = this.LowerMaxShouFreqResult.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouFreq = this.LowerMaxShouFreqResult.Value;
                }

                // The offset from the center keeps its sign, while its magnitude picks the unit. A
                // lower maximum at 596.2 MHz with center 600 MHz gives -3.8e6, shown as -3.8 MHz.
                double leftMaxShouOffsetFreq = this.LowerMaxShouFreqResult.Value - CenterFrequency.Value;
                double absLeftMaxShouOffsetFreq = Math.Abs(leftMaxShouOffsetFreq);
                if (absLeftMaxShouOffsetFreq >= 1e3 && absLeftMaxShouOffsetFreq < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftMaxShouOffsetFreq * 1e-3;
                }
                else if (absLeftMaxShouOffsetFreq >= 1e6 && absLeftMaxShouOffsetFreq < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftMaxShouOffsetFreq * 1e-6;
                }
                else if (absLeftMaxShouOffsetFreq >= 1e9 && absLeftMaxShouOffsetFreq < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftMaxShouOffsetFreq * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.LeftOffsetFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouOffsetFreq = leftMaxShouOffsetFreq;
                }

                if (this.UpperMaxShouFreqResult.Value >= 1e3 && this.UpperMaxShouFreqResult.Value < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "kHz";
                    // The absolute frequency of the upper shoulder maximum is scaled like the
                    // lower one.
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = this.UpperMaxShouFreqResult.Value * 1e-3;
                }
                else if (this.UpperMaxShouFreqResult.Value >= 1e6 && this.UpperMaxShouFreqResult.Value < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = this.UpperMaxShouFreqResult.Value * 1e-6;
                }
                else if (this.UpperMaxShouFreqResult.Value >= 1e9 && this.UpperMaxShouFreqResult.Value < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = this.UpperMaxShouFreqResult.Value * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouFreq = this.UpperMaxShouFreqResult.Value;
                }

                // The upper offset uses the same magnitude rule for its unit and keeps its sign.
                double rightMaxShouOffsetFreq = this.UpperMaxShouFreqResult.Value - CenterFrequency.Value;
                double absRightMaxShouOffsetFreq = Math.Abs(rightMaxShouOffsetFreq);
                if (absRightMaxShouOffsetFreq >= 1e3 && absRightMaxShouOffsetFreq < 1e6)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "kHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightMaxShouOffsetFreq * 1e-3;
                }
                else if (absRightMaxShouOffsetFreq >= 1e6 && absRightMaxShouOffsetFreq < 1e9)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "MHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightMaxShouOffsetFreq * 1e-6;
                }
                else if (absRightMaxShouOffsetFreq >= 1e9 && absRightMaxShouOffsetFreq < 1e12)
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "GHz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightMaxShouOffsetFreq * 1e-9;
                }
                else
                {
                    this.ChpShoulderResultControl.ResultMetrics.RightOffsetFreqUnit = "Hz";
                    this.ChpShoulderResultControl.ResultMetrics.RightMaxShouOffsetFreq = rightMaxShouOffsetFreq;
                }

                // Shoulder Attenuation
                this.ChpShoulderResultControl.ResultMetrics.OverallShoulderAtten = OverallShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.LeftShoulderAtten = LowerShouAttenResult.Value;
                this.ChpShoulderResultControl.ResultMetrics.RightShoulderAtten = UpperShouAttenResult.Value;

                // Power
                this.ChpShoulderResultControl.ResultMetrics.LeftMaxShouPower.FormatedString = LowerMaxShouPowerResult.FormattedValue;
                this.ChpShoulderResultControl.ResultMetrics.RightMaxShouPower.FormatedString = UpperMaxShouPowerResult.FormattedValue;

                // Unit
                this.ChpShoulderResultControl.ResultMetrics.ShoulderUnit = "dB";
                this.ChpShoulderResultControl.ResultMetrics.LeftShoulderUnit = "dB";
                this.ChpShoulderResultControl.ResultMetrics.RightShoulderUnit = "dB";     

                // A single Refresh after all fields are written repaints the metrics table once.
                this.ChpShoulderResultControl.ResultMetrics.Refresh();
            }

            // Markers are brought up to date before the full refresh. TraceRefreshed then lets the
            // marker handler react to the new traces.
            this.LeftGraphControl.ChpShoulderGraph.Refresh(RefreshType.UpdateTraceMarkersOnly);
            this.LeftGraphControl.ChpShoulderGraph.Refresh(RefreshType.RefreshAll);
            this.RightGraphControl.ChpShoulderGraph.Refresh(RefreshType.UpdateTraceMarkersOnly);
            this.RightGraphControl.ChpShoulderGraph.Refresh(RefreshType.RefreshAll);

            if (this.TraceRefreshed != null)
            {
                this.TraceRefreshed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// update result
        /// </summary>
        public void UpdateResults_ChpSpecWithMaskView()
        {
            // Unlike the shoulder traces, the mask spectrum starts at the result trace's own start
            // frequency. It is drawn from the base TraceArray[0] with the trace holder's total and
            // valid point counts.
            ChpMeasurement meas = (m_theMeasurement as ChpMeasurement);
            double startFreq = meas.ResultTraceHolder.StartFrequency;
            double xSpectrumDelta = meas.ResultTraceHolder.Span / (meas.ResultTraceHolder.NumberOfPoints - 1);

            this.SpecMaskGraphControl.ChpSpectrumGraph.Traces[(int)Enums.SpecMaskTraceType.SpectrumResult].Update(startFreq,
                    xSpectrumDelta, this.TraceArray[0].Value, meas.ResultTraceHolder.NumberOfPoints, meas.ResultTraceHolder.ValidNumberOfPoints);

            //mask display
            if (ResultIsAvailable.Value && MaskLineState.Value)
            {
                // The mask trace is on only while a result is available and the mask line is
                // enabled. Its data is updated only with pass/fail active; otherwise it keeps its
                // previous points. A null mask array ends the whole update here, so the result
                // table and the graph refresh wait for the next sweep.
                SpecMaskGraphControl.ChpSpectrumGraph.Traces[(int)Enums.SpecMaskTraceType.SpecMask].On = true;
                if (ActivatePassFail.Value)
                {
                    if (MaskTraceArray[1].Value == null)
                    {
                        return;
                    }
                    SpecMaskGraphControl.ChpSpectrumGraph.Traces[(int)Enums.SpecMaskTraceType.SpecMask].
                        Update(startFreq, xSpectrumDelta, MaskTraceArray[1].Value, MaskTraceArray[1].Value.Length, MaskTraceArray[1].Value.Length);
                }
            }
            else
            {
                SpecMaskGraphControl.ChpSpectrumGraph.Traces[(int)Enums.SpecMaskTraceType.SpecMask].On = false;
            }

            //Retrieve The  Caculated Result
            if (!DirtyMarkerFlag.Value)
            {
                //Channel Power
                this.ChpSpecMaskResultControl.SpecMaskResultMetrics.ChannelPower.FormatedString = ChpResult.FormattedValue;
                //IntegBw
                if (this.IntegBW.Value >= 1e3 && this.IntegBW.Value < 1e6)
                {
                    // Integration bandwidth is scaled with the same ranges as the shoulder
                    // frequencies: 7.61e6 shows as 7.61 MHz.
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.IntegBwUnit = "kHz";
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.IntegBw = this.IntegBW.Value * 1e-3;
                }
                else if (this.IntegBW.Value >= 1e6 && this.IntegBW.Value < 1e9)
                {
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.IntegBwUnit = "MHz";
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.IntegBw = this.IntegBW.Value * 1e-6;
                }
                else if (this.IntegBW.Value >= 1e9 && this.IntegBW.Value < 1e12)
                {
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.IntegBwUnit = "GHz";
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.IntegBw = this.IntegBW.Value * 1e-9;
                }
                else
                {
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.IntegBwUnit = "Hz";
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.IntegBw = this.IntegBW.Value;
                }

                //Power Spectral Density
                this.ChpSpecMaskResultControl.SpecMaskResultMetrics.PowerSpectralDensity.FormatedString = PsdResult.FormattedValue;
                // The PSD unit suffix is '/MHz' for the per-MHz setting and '/Hz' for any other
                // value.
                if ((PowerSpectralDensityUnit) (int) PsdUnit.Value == PowerSpectralDensityUnit.PerMHz)
                {
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.PsdUnit = "/MHz";
                }
                else
                {
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.PsdUnit = "/Hz";
                }

                // The column header carries the amplitude unit, for example 'Power Level (dBm)'.
                // With no unit parameter the header is left as it was.
                if (AmplitudeUnit != null)
                {
                    this.ChpSpecMaskResultControl.SpecMaskResultMetrics.FailedPointAbsPwr_LabelText = "Power Level ("
                        + GetUnitString(AmplitudeUnit.Value) + ")";
                }

                // Table 
                int numOfElements = NumOfFailedPoints.Value;
                // The row buffer is reallocated only when the failed-point count changes. A count
                // of zero gives an empty table.
                if (null == m_ResultTableElements || m_ResultTableElements.Length != numOfElements)
                {
                    m_ResultTableElements = new FailedPointResultTableMember[numOfElements];
                }

                // List 0 is frequency, list 1 absolute power, and list 2 power relative to the
                // mask. A null list, or a list shorter than the count, returns before the table is
                // written. The previous rows then stay on screen and the graph is not refreshed.
                FailedPointsFreq = FailedPointsArray[0];
                FailedPointsPwr = FailedPointsArray[1];
                FailedPointsRelPwr = FailedPointsArray[2];
                if (null == FailedPointsFreq || null == FailedPointsPwr || null == FailedPointsRelPwr)
                {
                    return;
                }
                if (FailedPointsFreq.Value.Length < numOfElements || FailedPointsPwr.Value.Length < numOfElements || FailedPointsRelPwr.Value.Length < numOfElements)
                {
                    return;
                }

                for (int i = 0; i < numOfElements; i++)
                {
                    UpdateTableElement(ref m_ResultTableElements, i);
                }

                // Table values go in before Refresh so the repaint shows the new rows.
                this.ChpSpecMaskResultControl.SpecMaskResultMetrics.SetFailedPointTableValue(m_ResultTableElements);
                this.ChpSpecMaskResultControl.SpecMaskResultMetrics.Refresh();
            }

            // As in the shoulder view, markers update first, then the full refresh runs, then
            // TraceRefreshed is raised.
            this.SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.UpdateTraceMarkersOnly);
            this.SpecMaskGraphControl.ChpSpectrumGraph.Refresh(RefreshType.RefreshAll);

            if (this.TraceRefreshed != null)
            {
                this.TraceRefreshed(this, EventArgs.Empty);
            }
        }

        private void SpectrumMask_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateSpectrumMask();
            });
        }

        /// <summary>
        /// UpdateSpectrumMask
        /// </summary>
        private void UpdateSpectrumMask()
        {
            // The mask trace shows for the five ETSI kinds listed and hides for any other
            // selection. The next UpdateResults_ChpSpecWithMaskView sets it again from the
            // result-available and mask-line flags.
            if ((enumSpecMask)(int)(SpecMaskKind.Value) == enumSpecMask.ETSI_Basic
                || (enumSpecMask)(int)(SpecMaskKind.Value) == enumSpecMask.ETSI_Alt1
                || (enumSpecMask)(int)(SpecMaskKind.Value) == enumSpecMask.ETSI_Alt3
                || (enumSpecMask)(int)(SpecMaskKind.Value) == enumSpecMask.ETSI_Alt4
                || (enumSpecMask)(int)(SpecMaskKind.Value) == enumSpecMask.ETSI_Alt2)
            {
                SpecMaskGraphControl.ChpSpectrumGraph.Traces[(int)Enums.SpecMaskTraceType.SpecMask].On = true;
            }
            else
            {
                SpecMaskGraphControl.ChpSpectrumGraph.Traces[(int)Enums.SpecMaskTraceType.SpecMask].On = false;
            }
        }

        private void UpdateTableElement(ref FailedPointResultTableMember[] tableElements, int index)
        {
            // Frequency is scaled to MHz and shown with two decimals and no unit: 478250000 * 1e-6
            // gives '478.25'. Relative power also gets two decimals, and absolute power goes
            // through GetUnitTerminatedResult. With no available result every cell shows '---',
            // while the row count still follows NumOfFailedPoints.
            double freq = (double)FailedPointsFreq.Value[index] * 1e-6;
            double pwr = (double)FailedPointsPwr.Value[index];
            double relPwr = (double)FailedPointsRelPwr.Value[index];
            if (ResultIsAvailable.Value)
            {
                tableElements[index].FailedPointFreq = freq.ToString("F2");
                tableElements[index].FailedPointPwr = GetUnitTerminatedResult(pwr);
                tableElements[index].FailedPointRelToMask = relPwr.ToString("F2");
            }
            else
            {
                tableElements[index].FailedPointFreq = "---";
                tableElements[index].FailedPointPwr = "---";
                tableElements[index].FailedPointRelToMask = "---";
            }
        }

        /// <summary>
        /// Get unit terminated result
        /// </summary>
        /// <param name="result">result we need get</param>
        /// <returns>result with unit</returns>
        private string GetUnitTerminatedResult(double result)
        {
            // Formats a power through the scratch parameter, then cuts the text at the first
            // occurrence of the unit name. A formatted text such as '-45.20 dBm' with unit dBm
            // becomes '-45.20 ', trailing space kept. Missing parameters, or a unit text that is
            // not found, fall back to 'N2', which uses the current culture's separators.
            if (null == UnitConversionData || null == AmplitudeUnit)
            {
                return result.ToString("N2");
            }

            UnitConversionData.Value = result;
            string formattedResult = UnitConversionData.FormattedValue;

            int index = formattedResult.IndexOf(GetUnitString(AmplitudeUnit.Value));
            if (index != -1)
            {
                return formattedResult.Remove(index);
            }

            return result.ToString("N2");
        }

        /// <summary>
        /// Get the unit string for data
        /// </summary>
        /// <param name="unit">AntennaAmplitudeUnit</param>
        /// <returns>string represent the unit</returns>
        private string GetUnitString(AntennaAmplitudeUnit unit)
        {
            // Maps each listed amplitude unit to its display text, including the micro sign in the
            // µ units. Any unlisted unit gives an empty string.
            switch (unit)
            {
                case AntennaAmplitudeUnit.Amperes:
                    return "A";

                case AntennaAmplitudeUnit.dB:
                    return "dB";

                case AntennaAmplitudeUnit.dBG:
                    return "dBG";

                case AntennaAmplitudeUnit.dBuA:
                    return "dBµA";

                case AntennaAmplitudeUnit.dBpW:
                    return "dBpW";

                case AntennaAmplitudeUnit.dBuA_per_m:
                    return "dBµA/m";

                case AntennaAmplitudeUnit.dBuV:
                    return "dBµV";

                case AntennaAmplitudeUnit.dBuV_per_m:
                    return "dBµV/m";

                case AntennaAmplitudeUnit.dBmA:
                    return "dBmA";

                case AntennaAmplitudeUnit.dBmV:
                    return "dBmV";

                case AntennaAmplitudeUnit.dBm:
                    return "dBm";

                case AntennaAmplitudeUnit.dBpT:
                    return "dBpT";

                case AntennaAmplitudeUnit.Volts:
                    return "V";

                case AntennaAmplitudeUnit.Watt:
                    return "W";

                default:
                    return "";
            }
        }

        private void ScrollKeyBeClicked_ValueChanged(object sender, EventArgs e)
        {
             // Any change of the ScrollClicked flag scrolls the failed-point table by the step
             // named in PageType. An empty table does nothing.
             FlickerFreeListView listView = null;
             listView = SpecMaskResultControl.FailedPointTable;
 
             int nItems = listView.Items.Count;
             if (nItems < 1)
                 return;
 
             int listViewHeight;
 
             listViewHeight = listView.ClientSize.Height;
             double itemHeight = listView.Font.Height;
             // Visible lines are the client height divided by the font height, rounded down: 130
             // pixels with a 13-pixel font gives 10.
             int numberOfLinesVisible = (int)Math.Floor((double)listViewHeight / itemHeight);
 
             // The index of the first row currently shown is the base for the step.
             int topItemIndexAtCurrentTime = listView.TopItem.Index;
 
             int newTopItemIndex, newBottomItemIndex;
             bool bCalcItems = CalcItemsToShowAfterScroll(m_ScrollPageType,
                                                          nItems,
                                                          numberOfLinesVisible,
                                                          topItemIndexAtCurrentTime,
                                                          out newTopItemIndex,
                                                          out newBottomItemIndex);
             // The new top row is made visible first and the new bottom row second. Moving down,
             // the first call can leave the top row at the bottom of the view, and the second call
             // scrolls on until the bottom row is the last visible row.
             if (bCalcItems)
             {
                 listView.EnsureVisible(newTopItemIndex);
                 listView.EnsureVisible(newBottomItemIndex);
             }
        }

        private bool CalcItemsToShowAfterScroll(IEnumParameter currentPageType, 
            int numOfItemsInTable, int numOfLinesVisible, int oldTopItemIndex,
            out int newTopItemIndex, out int newBottomItemIndex)
        {
            // Returns false with both outputs at 0 when no line fits or the table is empty.
            // Otherwise the requested step sets a new top index, which is clamped to the table,
            // and the bottom index lies one page below it, clamped to the last row.
            newTopItemIndex = 0;
            newBottomItemIndex = 0;

            if (numOfLinesVisible < 1)
                return false;

            if (numOfItemsInTable < 1)
                return false;

            int lastItemIndex = numOfItemsInTable - 1;

            // Example with 25 rows and 10 visible lines: PageDown from top 12 gives 22, with
            // bottom min(31, 24) = 24. PageUp from top 3 gives -7, clamped to 0, with bottom 9.
            // EndOfList gives 24 - 10 + 1 = 15, with bottom 24.
            if ((enumPagingType)(int)currentPageType.Value == enumPagingType.PageUp)
            { // PageUp
                newTopItemIndex = oldTopItemIndex - numOfLinesVisible;
            }
            else if ((enumPagingType)(int)currentPageType.Value == enumPagingType.PageDown)
            { // PageDown
                newTopItemIndex = oldTopItemIndex + numOfLinesVisible;
            }
            else if ((enumPagingType)(int)currentPageType.Value == enumPagingType.LineUp)
            { // Line Up
                newTopItemIndex = oldTopItemIndex - 1;
            }
            else if ((enumPagingType)(int)currentPageType.Value == enumPagingType.LineDown)
            { // Line Down
                newTopItemIndex = oldTopItemIndex + 1;
            }
            else if ((enumPagingType)(int)currentPageType.Value == enumPagingType.TopOfList)
            { // Top of List
                newTopItemIndex = 0;
            }
            else if ((enumPagingType)(int)currentPageType.Value == enumPagingType.EndOfList)
            { // End of List
                newTopItemIndex = lastItemIndex - numOfLinesVisible + 1;
            }
            else 
            { //Unknown operation--Stay the same
                // An unknown paging value keeps the current top index. The bottom index is still
                // recomputed from it.
                newTopItemIndex = oldTopItemIndex;
            }
            // Clamping runs after every case, including TopOfList and EndOfList. EndOfList on a
            // table shorter than one page gives a negative index, which becomes 0.
            newTopItemIndex = Math.Min(Math.Max(0, newTopItemIndex), lastItemIndex);

            newBottomItemIndex = newTopItemIndex + numOfLinesVisible - 1;
            newBottomItemIndex = Math.Min(newBottomItemIndex, lastItemIndex);

            return true;
        }

        /// <summary>
        /// Gets which window is selected as active display
        /// </summary>
        public WindowTypeEnum WindowFocus
        {
            get
            {
                // SelectedWindow is numbered from 1: 1 maps to LeftGraphWindow and 2 to
                // RightGraphWindow. Any other number gives an enum value outside the two names.
                return (WindowTypeEnum)(this.SelectedWindow -1);
            }
        }

    /// <summary>
    /// HelpId
    /// </summary>
    /// <param name="sender">panel name</param>
    /// <param name="e">event args</param>
    protected override void OnSweepControlPanelActive(object sender, EventArgs e)
    {
      // Assigns fixed help context ids to the sweep control panel and to its SweepTime, Pause and
      // Points entries. A sender of any other type is ignored.
      ChpSweepControlPanelInfo info = sender as ChpSweepControlPanelInfo;
      if (info != null)
      {   
        info.HelpContext = 6052;
        info.SweepTime.HelpContext = 6023;
        info.Pause.HelpContext = 6057;
        info.Points.HelpContext = 6033;      
      }
    }
    /// <summary>
    /// HelpId
    /// </summary>
    /// <param name="sender">panel name</param>
    /// <param name="e">event args</param>
    protected override void OnSweepSetupPanelActive(object sender, EventArgs e)
    {
      ChpSweepSetupPanelInfo info = sender as ChpSweepSetupPanelInfo;
      if (info != null)
      {        
        // Same pattern for the sweep setup panel and its SweepTimeRules entry.
        info.HelpContext = 6056;
        info.SweepTimeRules.HelpContext = 6024;        
      }
    }
    protected override void AssignHelpMapIds()
    {
    }

        /// <summary>
        /// Gets UsefulSignalBw
        /// </summary>
        public IFrequencyParameter UsefulSignalBw
        {
            get
            {
                // Read without a null check by every shoulder X-range calculation and by
                // UpdateResults_ChpShoulderAttenView, so the DVBTHUsefulSignalBW parameter must
                // exist.
                return m_usefulSignalBW;
            }
            set
            {
                m_usefulSignalBW = value;
            }
        }

        /// <summary>
        /// Gets AmplitudeUnit
        /// </summary>
        public IAmplitudeUnitParameter AmplitudeUnit
        {
            get
            {
                // GetUnitString and the failed-point column header read this parameter. When it is
                // null, both the header update and the unit stripping are skipped.
                return m_amplitudeUnit;
            }
            set
            {
                m_amplitudeUnit = value;
            }
        }

        /// <summary>
        /// Gets UnitConversionData
        /// </summary>
        public IAmplitudeParameter UnitConversionData
        {
            get
            {
                // GetUnitTerminatedResult writes each failed-point power into this parameter's
                // Value before reading the formatted text.
                return m_UnitConversionData;
            }
            set
            {
                m_UnitConversionData = value;
            }
        }

        /// <summary>
        /// Gets LeftGraphControl
        /// </summary>
        public ChpShoulderGraphControl LeftGraphControl
        {
            get
            {
                // The left pane created in AddDisplays. A layout already built by UpdateLayout
                // keeps the control it was given, even if this property is later set to another
                // one.
                return m_LeftGraphResult;
            }
            set
            {
                m_LeftGraphResult = value;
            }
        }

        /// <summary>
        /// Gets RightGraphControl
        /// </summary>
        public ChpShoulderGraphControl RightGraphControl
        {
            get
            {
                return m_RightGraphResult;
            }
            set
            {
                m_RightGraphResult = value;
            }
        }
        /// <summary>
        /// Gets ChpShoulderResultControl
        /// </summary>
        public ChpShoulderResultControl ChpShoulderResultControl
        {
            get
            {
                return m_chpShoulderResultControl;
            }
            set
            {
                m_chpShoulderResultControl = value;
            }
        }
       
        /// <summary>
        /// Gets SpecMaskGraphControl
        /// </summary>
        public ChpGraphControl SpecMaskGraphControl
        {
            get
            {
                // The mask graph from AddDisplays. Every mask-pane handler goes through this
                // property.
                return m_chpSpecMaskGraphControl;
            }
            set
            {
                m_chpSpecMaskGraphControl = value;
            }
        }

        /// <summary>
        /// Gets LowerSpectrumTrace
        /// </summary>
        public SpannedArray<float> LowerSpectrumTrace { get => m_lowerSpectrumTrace; set => m_lowerSpectrumTrace = value; }

        /// <summary>
        /// Gets LowerShoulderTrace
        /// </summary>
        public SpannedArray<float> LowerShoulderTrace { get => m_lowerShoulderTrace; set => m_lowerShoulderTrace = value; }

        /// <summary>
        /// Gets UpperSpectrumTrace
        /// </summary>
        public SpannedArray<float> UpperSpectrumTrace { get => m_upperSpectrumTrace; set => m_upperSpectrumTrace = value; }

        /// <summary>
        /// Gets UpperShoulderTrace
        /// </summary>
        public SpannedArray<float> UpperShoulderTrace { get => m_upperShoulderTrace; set => m_upperShoulderTrace = value; }
        
        /// <summary>
        /// Gets OverallShouAttenResult
        /// </summary>
        public IDoubleParameter OverallShouAttenResult { get => m_overallShouAttenResult; set => m_overallShouAttenResult = value; }

        /// <summary>
        /// Gets LowerShouAttenResult
        /// </summary>
        public IDoubleParameter LowerShouAttenResult { get => m_lowerShouAttenResult; set => m_lowerShouAttenResult = value; }

        /// <summary>
        /// Gets UpperShouAttenResult
        /// </summary>
        public IDoubleParameter UpperShouAttenResult { get => m_upperShouAttenResult; set => m_upperShouAttenResult = value; }

        /// <summary>
        /// Gets LowerMaxShouPowerResult
        /// </summary>
        public IDoubleParameter LowerMaxShouPowerResult { get => m_lowerMaxShouPowerResult; set => m_lowerMaxShouPowerResult = value; }

        /// <summary>
        /// Gets LowerMaxShouFreqResult
        /// </summary>
        public IDoubleParameter LowerMaxShouFreqResult { get => m_lowerMaxShouFreqResult; set => m_lowerMaxShouFreqResult = value; }

        /// <summary>
        /// Gets UpperMaxShouPowerResult
        /// </summary>
        public IDoubleParameter UpperMaxShouPowerResult { get => m_upperMaxShouPowerResult; set => m_upperMaxShouPowerResult = value; }

        /// <summary>
        /// Gets UpperMaxShouFreqResult
        /// </summary>
        public IDoubleParameter UpperMaxShouFreqResult { get => m_upperMaxShouFreqResult; set => m_upperMaxShouFreqResult = value; }

        /// <summary>
        /// Gets LowerShoulderStartFreq
        /// </summary>
        public IDoubleParameter LowerShoulderStartFreq { get => m_lowerShoulderStartFreq; set => m_lowerShoulderStartFreq = value; }

        /// <summary>
        /// Gets UpperShoulderStartFreq
        /// </summary>
        public IDoubleParameter UpperShoulderStartFreq { get => m_upperShoulderStartFreq; set => m_upperShoulderStartFreq = value; }

        /// <summary>
        /// Gets LowerEdgePowerResult
        /// </summary>
        public IDoubleParameter LowerEdgePowerResult { get => m_lowerEdgePowerResult; set => m_lowerEdgePowerResult = value; }

        /// <summary>
        /// Gets LowerEdgeFreqResult
        /// </summary>
        public IDoubleParameter LowerEdgeFreqResult { get => m_lowerEdgeFreqResult; set => m_lowerEdgeFreqResult = value; }

        /// <summary>
        /// Gets UpperEdgePowerResult
        /// </summary>
        public IDoubleParameter UpperEdgePowerResult { get => m_upperEdgePowerResult; set => m_upperEdgePowerResult = value; }

        /// <summary>
        /// Gets UpperEdgeFreqResult
        /// </summary>
        public IDoubleParameter UpperEdgeFreqResult { get => m_upperEdgeFreqResult; set => m_upperEdgeFreqResult = value; }
        /// <summary>
        /// Gets LowerParallelLineBeginFreqResult
        /// </summary>
        public IDoubleParameter LowerParallelLineBeginFreqResult { get => m_lowerParallelLineBeginFreqResult; set => m_lowerParallelLineBeginFreqResult = value; }

        /// <summary>
        /// Gets LowerParallelLineBeginPowerResult
        /// </summary>
        public IDoubleParameter LowerParallelLineBeginPowerResult { get => m_lowerParallelLineBeginPowerResult; set => m_lowerParallelLineBeginPowerResult = value; }

        /// <summary>
        /// Gets LowerParallelLineEndFreqResult
        /// </summary>
        public IDoubleParameter LowerParallelLineEndFreqResult { get => m_lowerParallelLineEndFreqResult; set => m_lowerParallelLineEndFreqResult = value; }

        /// <summary>
        /// Gets LowerParallelLineEndPowerResult
        /// </summary>
        public IDoubleParameter LowerParallelLineEndPowerResult { get => m_lowerParallelLineEndPowerResult; set => m_lowerParallelLineEndPowerResult = value; }

        /// <summary>
        /// Gets LowerParallelLineMidFreqResult
        /// </summary>
        public IDoubleParameter LowerParallelLineMidFreqResult { get => m_lowerParallelLineMidFreqResult; set => m_lowerParallelLineMidFreqResult = value; }

        /// <summary>
        /// Gets LowerParallelLineMidPowerResult
        /// </summary>
        public IDoubleParameter LowerParallelLineMidPowerResult { get => m_lowerParallelLineMidPowerResult; set => m_lowerParallelLineMidPowerResult = value; }

        /// <summary>
        /// Gets UpperParallelLineBeginFreqResult
        /// </summary>
        public IDoubleParameter UpperParallelLineBeginFreqResult { get => m_upperParallelLineBeginFreqResult; set => m_upperParallelLineBeginFreqResult = value; }

        /// <summary>
        /// Gets UpperParallelLineBeginPowerResult
        /// </summary>
        public IDoubleParameter UpperParallelLineBeginPowerResult { get => m_upperParallelLineBeginPowerResult; set => m_upperParallelLineBeginPowerResult = value; }

        /// <summary>
        /// Gets UpperParallelLineEndFreqResult
        /// </summary>
        public IDoubleParameter UpperParallelLineEndFreqResult { get => m_upperParallelLineEndFreqResult; set => m_upperParallelLineEndFreqResult = value; }

        /// <summary>
        /// Gets UpperParallelLineEndPowerResult
        /// </summary>
        public IDoubleParameter UpperParallelLineEndPowerResult { get => m_upperParallelLineEndPowerResult; set => m_upperParallelLineEndPowerResult = value; }

        /// <summary>
        /// Gets UpperParallelLineMidFreqResult
        /// </summary>
        public IDoubleParameter UpperParallelLineMidFreqResult { get => m_upperParallelLineMidFreqResult; set => m_upperParallelLineMidFreqResult = value; }

        /// <summary>
        /// Gets UpperParallelLineMidPowerResult
        /// </summary>
        public IDoubleParameter UpperParallelLineMidPowerResult { get => m_upperParallelLineMidPowerResult; set => m_upperParallelLineMidPowerResult = value; }

        /// <summary>
        /// Gets LeftTraceArray
        /// </summary>
        public SAListParameterArray<float> LeftTraceArray { get => m_LeftTraceArray; set => m_LeftTraceArray = value; }

        /// <summary>
        /// Gets RightTraceArray
        /// </summary>
        public SAListParameterArray<float> RightTraceArray { get => m_RightTraceArray; set => m_RightTraceArray = value; }
        /// <summary>
        /// Gets ChpSpecMaskResultControl
        /// </summary>
        public ChpSpecMaskResultControl ChpSpecMaskResultControl { get => m_chpSpecMaskResultControl; set => m_chpSpecMaskResultControl = value; }
        
        /// <summary>
        /// Gets MaskTraceArray
        /// </summary>
        public SAListParameterArray<float> MaskTraceArray { get => m_maskTraceArray; set => m_maskTraceArray = value; }

        /// <summary>
        /// Gets FailedPointsArray
        /// </summary>
        public SAListParameterArray<double> FailedPointsArray { get => m_failedPointsArray; set => m_failedPointsArray = value; }

        /// <summary>
        /// Gets MaskLineState
        /// </summary>
        public IBooleanParameter MaskLineState { get => m_maskLineState; set => m_maskLineState = value; }

        /// <summary>
        /// Gets NumOfFailedPoints
        /// </summary>
        public IIntParameter NumOfFailedPoints { get => m_numOfFailedPoints; set => m_numOfFailedPoints = value; }

        /// <summary>
        /// Gets FailedPointsFreq
        /// </summary>
        public IListParameter FailedPointsFreq { get => m_failedPointsFreq; set => m_failedPointsFreq = value; }

        /// <summary>
        /// Gets FailedPointsPwr
        /// </summary>
        public IListParameter FailedPointsPwr { get => m_failedPointsPWR; set => m_failedPointsPWR = value; }

        /// <summary>
        /// Gets FailedPointsRelPwr
        /// </summary>
        public IListParameter FailedPointsRelPwr { get => m_failedPointsRelPWR; set => m_failedPointsRelPWR = value; }
        /// <summary>
        /// Gets ResultTableElements
        /// </summary>
        public FailedPointResultTableMember[] ResultTableElements { get => m_ResultTableElements; set => m_ResultTableElements = value; }

        /// <summary>
        /// Gets SpecMaskKind
        /// </summary>
        public IEnumParameter SpecMaskKind { get => m_specMaskKind; set => m_specMaskKind = value; }

        /// <summary>
        /// Gets ResultIsAvailable
        /// </summary>
        public IBooleanParameter ResultIsAvailable { get => m_resultIsAvailable; set => m_resultIsAvailable = value; }

        /// <summary>
        /// Gets Impedance
        /// </summary>
        public IImpedanceParameter Impedance { get => m_impedance; set => m_impedance = value; }

        /// <summary>
        /// Gets SpecMaskResultControl
        /// </summary>
        public ChpSpecMaskResultDisplay SpecMaskResultControl
        {
            get
            {
                // Returns the metrics display inside the mask result control, or null before
                // AddDisplays has created that control. The scroll handler takes its failed-point
                // table from here.
                var specMask = this.ChpSpecMaskResultControl;
                if (specMask != null)
                    return specMask.SpecMaskResultMetrics;
                return null;
            }
        }
    }
}
