/*
 * Hosts a single graph that draws one element of a MIMO WLAN result array (per stream, per channel
 * or per segment) in one of six view types fixed at construction, and keeps the graph's X and Y
 * scaling in step with scale settings held in the measurement's data dictionary. The constructor
 * builds and styles the graph, looks up shared parameters by name, and creates local X/Y scale
 * parameter objects. Their values are loaded from dictionary arrays whose keys combine a "MIMO_"
 * or "MIMOSeg2_" prefix, a scale setting and a view name, read at element ResultArrayIndex.
 * ControlActivate attaches change handlers to those local parameters and ControlInactivate
 * detaches them. The handlers post their work to the UI thread and consult the XYInvokeEnabled bit
 * mask, which code that writes the parameters itself sets around the write. DrawResults serialises
 * redraws under a lock and runs OnTraceUpdated, then ScaleX and ScaleY, then a rebuild refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Internal;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.Vsa.DataLib.Interop;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
    /// <summary>
    /// Implements a <see cref="ResultControl"/> for the WlanEvmMimo measurement.
    /// </summary>
    [DesignerCategory("")]
    public class WlanMimoTraceStrmXChXGraph : ResultControl
    {
        #region Private members
        private IContainer components;
        /// <summary>
        /// Owning measurement; the constructor reads its DataDictionary once into _data and nothing
        /// else in this class touches it afterwards.
        /// </summary>
        private IMeasurement _ParentMeas = null;
        /// <summary>
        /// The single graph this control shows, created in InitializeComponent and also set as
        /// DefaultGraph. Every drawing and scaling method writes to it, so it must exist before any
        /// of them runs.
        /// </summary>
        private WlanIqSymbolBarGraph _traceStrmXChXGraph = null;

        /// <summary>
        /// The measurement's data dictionary. All shared settings and result arrays are fetched
        /// from it by string name through SafeGet, so a misspelled key only shows up at run time.
        /// </summary>
        private IDataDictionary _data;
        private IEnumParameter _radioStandard;
        protected IEnumParameter _viewSelected;
        private IEnumParameter _mimoType;
        /// <summary>
        /// Fetched once here and registered for change notification in ControlActivate; the handler
        /// re-reads the same "DirtyMarker" entry by name when it fires.
        /// </summary>
        private IBooleanParameter _dirtyMarker;
        /// <summary>
        /// Selects between the BySymbol and ByChannel variants of the EVM vs symbol view. Each
        /// variant has its own scale keys, and they differ in whether ResultArrayIndex sets the
        /// stream or the channel number shown in the title. Any other value leaves the EVM vs
        /// symbol scale parameters and trace unchanged.
        /// </summary>
        private IEnumParameter _evsViewType;
        /// <summary>
        /// Offset added to the symbol numbers shown on the left and right X labels when EVM vs
        /// symbol is auto scaled.
        /// </summary>
        private IIntParameter _measOffset;
        /// <summary>
        /// Center frequency used as the midpoint of the FFT SEM X range for every radio standard
        /// except the two 80+80 MHz ones.
        /// </summary>
        private IFrequencyParameter _centreFreq;
        /// <summary>
        /// The two segment carrier frequencies set both the SEM span and the start frequency for
        /// the 80+80 MHz standards (see GetSemSpanInfo and GetSemStartFrequency).
        /// </summary>
        private IFrequencyParameter _segment1Freq;
        private IFrequencyParameter _segment2Freq;
        protected IFrequencyParameter _fftSemSpanForTwo80M;
        /// <summary>
        /// When true, GetSemSpanInfo adds an extra segment offset to the SEM span for every radio
        /// standard except 80+80 MHz.
        /// </summary>
        protected IBooleanParameter _fftSemWideSpanNonT80;
        /// <summary>
        /// Re-fetched on each FFT SEM update; the element at ResultArrayIndex is appended to the
        /// graph title as text.
        /// </summary>
        private IEnumParameterArray _offsetSemSpectPassTest;

        /// <summary>
        /// Local X scale parameters whose concrete type is chosen per view in
        /// InitializeDataObjects: time for EqImpl, frequency for FftSemSpectrum, plain double
        /// otherwise. Their values come from the dictionary arrays loaded in
        /// InitializeDynamicXScaleParameters.
        /// </summary>
        private IDoubleParameter _xRef;
        private IDoubleParameter _xScaleDiv;
        /// <summary>
        /// Holds an XRefPositionIQ value. AdjustXScale switches on it to decide whether _xRef is
        /// the left edge, the centre or the right edge of the axis. ScaleX uses its underlying
        /// integer as a count of divisions from the start.
        /// </summary>
        private IEnumParameter _xRefPos;
        /// <summary>
        /// When true, ScaleX derives the X range from the data; when false, the range comes from
        /// _xRef, _xScaleDiv and _xRefPos through AdjustXScale.
        /// </summary>
        private IBooleanParameter _xAutoScale;

        /// <summary>
        /// Local Y scale parameters, all loaded from the dictionary by
        /// InitializeDynamicYScaleParameters. In auto mode AdjustYAutoScale writes to them, and in
        /// manual mode AdjustYScale reads from them.
        /// </summary>
        private IDoubleParameter _yRefLog;
        private IDoubleParameter _yScaleDivLog;
        /// <summary>
        /// Created over the shared YRefPosition type, but AdjustYScale casts its value to the WLAN
        /// EVM YRefPosition enum, so the two enums must agree by underlying value.
        /// </summary>
        private IEnumParameter _yRefPosLog;
        private IBooleanParameter _yAutoScaleLog;
        
        /// <summary>
        /// Serialises DrawResults so two threads cannot interleave the data load, scaling and
        /// refresh steps on the shared graph.
        /// </summary>
        private object _lockUpdate = new object();
        private object _lock = new object();
        /// <summary>
        /// Dictionary key of the float list array that feeds the graph. A "Seg2" substring selects
        /// the segment 2 scale keys, and a "Flatness" substring makes Y auto scale include the
        /// flatness limits.
        /// </summary>
        private string _resultArrayName = "";
        /// <summary>
        /// Bit mask of XYInvokeType flags. Each scale handler returns early while any bit is set.
        /// Code that writes scale parameters itself ORs a flag in before the write and clears it
        /// right after.
        /// </summary>
        int _xyInvokeEnabled;
        #endregion


        #region public properties
        /// <summary>
        /// Allows the parent control to selectively disable XY events.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property is used to enable or disable XScaleChanged, XAutoScaleChanged,
        /// YScaleChanged, or YAutoScaleChanged events.
        /// </para>
        /// <para>
        /// The value set by the parent should be a logical bit-wise collection of
        /// values from <see cref="GraphControl.XYInvokeType"/>.
        /// For example, if the XAutoScaleChanged event needs to be disabled,
        /// it can be done as:
        /// <code>
        ///  XYInvokeEnabled |= (int)(XYInvokeType.XChanged);
        /// </code>
        /// </para>
        /// </remarks>
        public int XYInvokeEnabled
        {
            get { return _xyInvokeEnabled; }
            set { _xyInvokeEnabled = value; }
        }

        /// <summary>
        /// Gets the current view type for this control.
        /// </summary>
        public ViewType CurrentViewType
        {
            get { return _curViewType; }
        }

        /// <summary>
        /// Used to specify the DataDictionary property name for the array
        /// used as the datasource for the GraphDrawEngine.
        /// </summary>
        public string ResultArrayName
        {
            // Changing this after construction does not reload the scale parameters; the new array
            // is used on the next DrawResults, and the scale keys only follow after
            // ReconnectDynamicXYScaleParameters.
            get { return _resultArrayName; }
            set { _resultArrayName = value; }
        }
        #endregion

        /// <summary>
        /// Returns the <see cref="IqErrorVsSymbolGraph"/>.
        /// </summary>
        public IqErrorVsSymbolGraph TraceStrmXChXGraph
        {
            get { return _traceStrmXChXGraph; }
        }

        /// <summary>
        /// Fixed at construction with no setter. It decides the graph styling, the concrete X scale
        /// parameter types, the dictionary keys read, and which branch every scale and draw method
        /// takes.
        /// </summary>
        private ViewType _curViewType;
        /// <summary>
        /// Zero-based element index used for the main result array and all scale arrays. For
        /// EvmVsCarrier and EvmVsSymbol it also sets the stream or channel number.
        /// </summary>
        private int _resultArrayIndex = 0;

        /// <summary>
        /// Gets/sets the index into result vector array.  This index determines which subset
        /// of the result data drives the display.
        /// </summary>
        public int ResultArrayIndex
        {
            get { return _resultArrayIndex; }
            // Like ResultArrayName, changing this only reaches the scale parameters after
            // ReconnectDynamicXYScaleParameters; the data trace picks it up on the next
            // DrawResults.
            set { _resultArrayIndex = value; }
        }

        /// <summary>
        /// One-based stream number. It appears in titles and indexes the flatness pass/fail and
        /// limit arrays and the EVM vs symbol label length as stream - 1. OnTraceUpdated overwrites
        /// it with ResultArrayIndex + 1 for EvmVsCarrier and for EvmVsSymbol BySymbol.
        /// </summary>
        private int stream = 1;
        /// <summary>
        /// A property to return the stream data for this control.
        /// </summary>
        public int Stream
        {
            get { return stream; }
            set { stream = value; }
        }

        /// <summary>
        /// A property to return the channel data for the cprresponding control.
        /// </summary>
        int chan = 1;
        /// <summary>
        /// One-based channel number used in titles; OnTraceUpdated overwrites it with
        /// ResultArrayIndex + 1 for EvmVsSymbol ByChannel.
        /// </summary>
        public int Chan
        {
            get { return chan; }
            set { chan = value; }
        }

        private int seg = 1;
        /// <summary>
        /// Segment number, used only for titles when the radio standard is an 80+80 type and to
        /// pick the segment 2 flatness pass/fail array when it is not 1.
        /// </summary>
        public int Seg
        {
            get { return seg; }
            set { seg = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Measurment that owns this control.</param>

        public WlanMimoTraceStrmXChXGraph(IMeasurement parent, ViewType curViewType, string resultName, int index = 0)
        {
            // These three fields are assigned before InitializeComponent because it reads the view
            // type to choose styling and axis titles, and InitializeDataObjects reads all three to
            // build keys.
            _curViewType = curViewType;
            _resultArrayName = resultName;
            _resultArrayIndex = index;

            _ParentMeas = parent;
            // _data must be set before InitializeDataObjects, which does all its lookups through
            // it.
            _data = _ParentMeas.DataDictionary;
            // Creates _traceStrmXChXGraph, which must exist before DefaultGraph is assigned and
            // before any drawing method runs.
            InitializeComponent();

            //Use helper function to initialize the various data objects required
            
            InitializeDataObjects();

            // Default the graph for drag and drop support.
            DefaultGraph = _traceStrmXChXGraph;
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the component container is disposed here; the graph goes through the control
            // collection it was added to.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Release memory resources.
        /// </summary>
        public void ReleaseResources()
        {
            // Frees trace storage while keeping the control alive; the graph must already have
            // been created by the constructor.
            _traceStrmXChXGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Loads X reference, scale per division, reference position and auto scale from four
        /// dictionary arrays chosen by view type. Each key is a prefix ("MIMO_" or "MIMOSeg2_"),
        /// the setting name and the view's TRACE_VIEW_NAMES entry, read at element
        /// ResultArrayIndex. For example, a frequency response control on a "...Seg2..." array with
        /// index 1 reads element 1 of "MIMOSeg2_XRefLevel_" plus the frequency response view name.
        /// </summary>
        private void InitializeDynamicXScaleParameters()
        {
            // Create XRef, XScaleDiv, XRefPos, and XAutoScale accroding result type.
            switch (CurrentViewType)
            {
                case ViewType.FrequencyResponse:
                    // The substring test is case sensitive, so only array names that contain
                    // exactly "Seg2" read the segment 2 scale settings.
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        _xRef.Value = _data.SafeGet<IDoubleParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<IDoubleParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _xRef.Value = _data.SafeGet<IDoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<IDoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                    }
                    break;
                case ViewType.EvmVsCarrier:
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        _xRef.Value = _data.SafeGet<IDoubleParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<IDoubleParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _xRef.Value = _data.SafeGet<IDoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<IDoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                    }
                    break;
                case ViewType.EvmVsSymbol:
                    // BySymbol and ByChannel read different view name entries, so each sub-view
                    // keeps its own X scale settings. If the sub-view is neither, nothing is
                    // loaded for EvmVsSymbol.
                    if ((EvmVsSymbolViewType)_evsViewType.Value == EvmVsSymbolViewType.BySymbol)
                    {
                        if (_resultArrayName.Contains("Seg2"))
                        {
                            _xRef.Value = _data.SafeGet<DoubleParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _xScaleDiv.Value = _data.SafeGet<DoubleParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _xRefPos.Value = _data.SafeGet<EnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _xAutoScale.Value = _data.SafeGet<BooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                        }
                        else
                        {
                            _xRef.Value = _data.SafeGet<DoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _xScaleDiv.Value = _data.SafeGet<DoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _xRefPos.Value = _data.SafeGet<EnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _xAutoScale.Value = _data.SafeGet<BooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                        }
                    }
                    else if ((EvmVsSymbolViewType)_evsViewType.Value == EvmVsSymbolViewType.ByChannel)
                    {
                        if (_resultArrayName.Contains("Seg2"))
                        {
                            _xRef.Value = _data.SafeGet<DoubleParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _xScaleDiv.Value = _data.SafeGet<DoubleParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _xRefPos.Value = _data.SafeGet<EnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _xAutoScale.Value = _data.SafeGet<BooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                        }
                        else
                        {
                            _xRef.Value = _data.SafeGet<DoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _xScaleDiv.Value = _data.SafeGet<DoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _xRefPos.Value = _data.SafeGet<EnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _xAutoScale.Value = _data.SafeGet<BooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                        }
                    }
                    break;
                case ViewType.EqImpl:
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        // EqImpl reads time arrays here, which matches the TimeParameter objects
                        // created for this view in InitializeDataObjects.
                        _xRef.Value = _data.SafeGet<ITimeParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<ITimeParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _xRef.Value = _data.SafeGet<ITimeParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<ITimeParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                    }
                    break;
                case ViewType.FftSemSpectrum:
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        // FftSemSpectrum reads frequency arrays, which matches the
                        // FrequencyParameter objects created for this view.
                        _xRef.Value = _data.SafeGet<IFrequencyParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<IFrequencyParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _xRef.Value = _data.SafeGet<IFrequencyParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<IFrequencyParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                    }
                    break;
                case ViewType.SpectralFlatness:
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        _xRef.Value = _data.SafeGet<IDoubleParameterArray>("MIMOSeg2_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<IDoubleParameterArray>("MIMOSeg2_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _xRef.Value = _data.SafeGet<IDoubleParameterArray>("MIMO_XRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _xScaleDiv.Value = _data.SafeGet<IDoubleParameterArray>("MIMO_XScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _xRefPos.Value = _data.SafeGet<IEnumParameterArray>("MIMO_XRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _xAutoScale.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_XAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                    }
                    break;
                // Any other view type leaves the X parameters at the values their constructors
                // gave them.
                default:
                    //Should never reach here
                    break;
            }  // switch
        }

        /// <summary>
        /// Mirrors InitializeDynamicXScaleParameters for the Y axis: same prefixes, view names and
        /// element index, with "YRefLevel_", "YScalePerDiv_", "YRefPosition_" and "YAutoScale_"
        /// keys. EvmVsSymbol again splits into BySymbol and ByChannel key sets.
        /// </summary>
        private void InitializeDynamicYScaleParameters()
        {
            switch (CurrentViewType)
            {
                case ViewType.FrequencyResponse:
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FREQRESP])[_resultArrayIndex].Value;
                    }
                    break;
                case ViewType.EvmVsCarrier:
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMCARRIER])[_resultArrayIndex].Value;
                    }
                    break;
                case ViewType.EvmVsSymbol:
                    // As on the X side, an EVM vs symbol sub-view other than BySymbol or ByChannel
                    // loads no Y settings.
                    if ((EvmVsSymbolViewType)_evsViewType.Value == EvmVsSymbolViewType.BySymbol)
                    {
                        if (_resultArrayName.Contains("Seg2"))
                        {
                            _yRefLog.Value = _data.SafeGet<RelativeAmplitudeParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _yScaleDivLog.Value = _data.SafeGet<RelativeAmplitudeParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _yRefPosLog.Value = _data.SafeGet<EnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _yAutoScaleLog.Value = _data.SafeGet<BooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                        }
                        else
                        {
                            _yRefLog.Value = _data.SafeGet<RelativeAmplitudeParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _yScaleDivLog.Value = _data.SafeGet<RelativeAmplitudeParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _yRefPosLog.Value = _data.SafeGet<EnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                            _yAutoScaleLog.Value = _data.SafeGet<BooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL])[_resultArrayIndex].Value;
                        }
                    }
                    else if ((EvmVsSymbolViewType)_evsViewType.Value == EvmVsSymbolViewType.ByChannel)
                    {
                        if (_resultArrayName.Contains("Seg2"))
                        {
                            _yRefLog.Value = _data.SafeGet<RelativeAmplitudeParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _yScaleDivLog.Value = _data.SafeGet<RelativeAmplitudeParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _yRefPosLog.Value = _data.SafeGet<EnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _yAutoScaleLog.Value = _data.SafeGet<BooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                        }
                        else
                        {
                            _yRefLog.Value = _data.SafeGet<RelativeAmplitudeParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _yScaleDivLog.Value = _data.SafeGet<RelativeAmplitudeParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _yRefPosLog.Value = _data.SafeGet<EnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                            _yAutoScaleLog.Value = _data.SafeGet<BooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EVMSYMBOL_CHAN])[_resultArrayIndex].Value;
                        }
                    }
                    break;
                case ViewType.EqImpl:
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_EQIMPL])[_resultArrayIndex].Value;
                    }
                    break;
                case ViewType.FftSemSpectrum:
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC])[_resultArrayIndex].Value;
                    }
                    break;
                case ViewType.SpectralFlatness:
                    if (_resultArrayName.Contains("Seg2"))
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMOSeg2_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMOSeg2_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMOSeg2_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                    }
                    else
                    {
                        _yRefLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YRefLevel_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _yScaleDivLog.Value = _data.SafeGet<IRelativeAmplitudeParameterArray>("MIMO_YScalePerDiv_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _yRefPosLog.Value = _data.SafeGet<IEnumParameterArray>("MIMO_YRefPosition_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                        _yAutoScaleLog.Value = _data.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])[_resultArrayIndex].Value;
                    }
                    break;
                default:
                    //Should never reach here
                    break;
            }  // switch
        }

        /// <summary>
        /// Initialize the data objects required by the result.
        /// </summary>
        private void InitializeDataObjects()
        {
            // other objects
            _viewSelected = _data.SafeGet<IEnumParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect);
            // Shared settings are fetched once by name and held as live parameter objects, so
            // later reads see the current values without another lookup.
            _mimoType = _data.SafeGet<IEnumParameter>(NameStrings.MimoType);
            _dirtyMarker = _data.SafeGet<IBooleanParameter>("DirtyMarker");
            _measOffset = _data.SafeGet<IIntParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.MeasOffset);
            _centreFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            _radioStandard = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            _segment1Freq = _data.SafeGet<IFrequencyParameter>("CarrierFreqSegment1");
            _segment2Freq = _data.SafeGet<IFrequencyParameter>("CarrierFreqSegment2");
            _fftSemSpanForTwo80M = _data.SafeGet<IFrequencyParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.FftSemSpanForTwo80M);
            _fftSemWideSpanNonT80 = _data.SafeGet<IBooleanParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.FftSemWideSpanNonT80);
            // Must be fetched before the dynamic scale loaders at the end of this method, because
            // both of them read its value for the EvmVsSymbol view.
            _evsViewType = _data.SafeGet<IEnumParameter>("MimoEvmVsSymbolViewType");

            // initilize xText accroding trace view type
            if (CurrentViewType == ViewType.EqImpl)
            {
                // The X reference and division parameters take the unit type of the view's X axis;
                // the loaders below assign values from arrays of the same kind.
                _xRef = new TimeParameter();
                _xScaleDiv = new TimeParameter();
            }
            else if (CurrentViewType == ViewType.FftSemSpectrum)
            {
                _xRef = new FrequencyParameter();
                _xScaleDiv = new FrequencyParameter();
            }
            else
            {
                // Frequency response, EVM vs carrier, EVM vs symbol and spectral flatness use
                // plain doubles because their X axis counts subcarriers or symbols.
                _xRef = new DoubleParameter();
                _xScaleDiv = new DoubleParameter();
            }

            // xscale param
            _xRefPos = new EnumParameter<XRefPositionIQ>();
            // The auto scale flags start as new boolean parameters and get their stored state from
            // the loaders below.
            _xAutoScale = new BooleanParameter();

            //yscale param obj
            _yRefLog = new AmplitudeParameter();
            // The Y reference and division are amplitude parameters for every view type; only the
            // X side varies by view.
            _yScaleDivLog = new AmplitudeParameter();
            // Position enum over the shared YRefPosition type; its integer value is later used by
            // AdjustYAutoScale as a division count.
            _yRefPosLog = new EnumParameter(typeof(Agilent.SA.Types.YRefPosition));
            _yAutoScaleLog = new BooleanParameter();

            // The loaders must run after every scale parameter object above exists, since they
            // assign to each one's Value.
            InitializeDynamicXScaleParameters();
            InitializeDynamicYScaleParameters();
        }

        /// <summary>
        /// Implementation of the <see cref="ResultControl.ControlActivate"/>.
        /// </summary>
        public void ControlActivate()
        {
            // The reference, division and position parameters share XScaleChanged, so any manual
            // edit to one of them turns auto scale off and re-applies the manual range. Auto scale
            // has its own handler.
            EventConnectionManager.Add(_xRef, XScaleChanged);
            EventConnectionManager.Add(_xScaleDiv, XScaleChanged);
            EventConnectionManager.Add(_xRefPos, XScaleChanged);
            EventConnectionManager.Add(_xAutoScale, XAutoScaleChanged);

            // Y registration mirrors X: three parameters share YScaleChanged and auto scale uses
            // YAutoScaleChanged.
            EventConnectionManager.Add(_yRefLog, YScaleChanged);
            EventConnectionManager.Add(_yScaleDivLog, YScaleChanged);
            EventConnectionManager.Add(_yRefPosLog, YScaleChanged);
            EventConnectionManager.Add(_yAutoScaleLog, YAutoScaleChanged);

            // Lets the graph's dirty marker follow the shared "DirtyMarker" flag.
            EventConnectionManager.Add(_dirtyMarker, DirtyMarkerValueChanged);
        }

        /// <summary>
        /// Implementation of the <see cref="ResultControl.ControlInactivate"/>.
        /// </summary>
        public void ControlInactivate()
        {
            // Removes every registration made in ControlActivate, so repeated activate/inactivate
            // cycles do not stack handlers.
            EventConnectionManager.Remove(_xRef);
            EventConnectionManager.Remove(_xScaleDiv);
            EventConnectionManager.Remove(_xRefPos);
            EventConnectionManager.Remove(_xAutoScale);

            EventConnectionManager.Remove(_yRefLog);
            EventConnectionManager.Remove(_yScaleDivLog);
            EventConnectionManager.Remove(_yRefPosLog);
            EventConnectionManager.Remove(_yAutoScaleLog);
            EventConnectionManager.Remove(_dirtyMarker);
        }

        /// <summary>
        /// Called when the result switch to active result type from in actively.
        /// </summary>
        public void ReconnectDynamicXYScaleParameters()
        {
            // The reload sits between DisconnectEvents/ConnectEvents and between the Remove and
            // Add calls, so the handlers registered here are detached while new stored values are
            // assigned. After the reload, the registrations are rebuilt against the same parameter
            // objects.
            EventConnectionManager.DisconnectEvents();

            // rebuild connection objects and reconnect to events.
            ControlInactivate();
            // Re-reads the scale arrays at the current ResultArrayIndex and ResultArrayName, which
            // is how changes to those properties reach the scale settings.
            InitializeDynamicXScaleParameters();
            InitializeDynamicYScaleParameters();
            ControlActivate();

            EventConnectionManager.ConnectEvents();
        }

        /// <summary>
        /// Called when the X range of the graph is changed.
        /// </summary>
        public void XScaleChanged(object sender, EventArgs e)
        {
            // Runs on the UI thread. If auto scale is on and a suppression bit is set, the change
            // is ignored. If auto scale is on and no bit is set, the manual edit switches auto
            // scale off first. In every other case, the range is rebuilt from the manual settings.
            this.SafeBeginInvoke(delegate
            {
                if (_xAutoScale.Value)
                {
                    if (XYInvokeEnabled != 0)
                    {
                        return;
                    }

                    // The XAutoChanged bit is set before auto scale is cleared, so
                    // XAutoScaleChanged returns early while it is set instead of re-running ScaleX
                    // for a change made here.
                    XYInvokeEnabled |= (int)XYInvokeType.XAutoChanged;
                    _xAutoScale.Value = false;
                    XYInvokeEnabled &= ~(int)XYInvokeType.XAutoChanged;
                }

                // Runs whether or not auto scale was on, so a manual edit with auto scale already
                // off goes straight to the new range.
                AdjustXScale();
            });
        }

        /// <summary>
        /// Called when the X Auto Scale property is changed.
        /// </summary>
        public void XAutoScaleChanged(object sender, EventArgs e)
        {
            // Reacts to the auto scale flag in either direction. ScaleX auto scales from the data
            // when the flag is on and applies the manual settings when it is off.
            this.SafeBeginInvoke(delegate
            {
                if (XYInvokeEnabled != 0)
                {
                    return;
                }

                ScaleX();
                // ScaleX does not refresh in its auto branch, so the explicit refresh here makes
                // the new range visible.
                _traceStrmXChXGraph.Refresh();
            });
        }

        /// <summary>
        /// Called when the Y range of the graph is changed.
        /// </summary>
        public void YScaleChanged(object sender, EventArgs e)
        {
            // Unlike XScaleChanged, this checks the suppression mask before looking at auto scale.
            // So a Y write made by AdjustYAutoScale under the YChanged bit returns here without
            // touching auto scale.
            this.SafeBeginInvoke(delegate
            {
                if (XYInvokeEnabled != 0)
                {
                    return;
                }

                // A manual Y edit turns auto scale off under the YAutoChanged bit, so
                // YAutoScaleChanged returns early for this change.
                if (_yAutoScaleLog.Value == true)
                {
                    XYInvokeEnabled |= (int)XYInvokeType.YAutoChanged;
                    _yAutoScaleLog.Value = false;
                    XYInvokeEnabled &= ~(int)XYInvokeType.YAutoChanged;
                }

                AdjustYScale();
            });
        }

        /// <summary>
        /// Called when the Y auto scale changes.
        /// </summary>
        public void YAutoScaleChanged(object sender, EventArgs e)
        {
            // Handles the Y auto scale flag itself; ScaleY chooses between auto scaling from data
            // and the manual settings.
            this.SafeBeginInvoke(delegate
            {
                if (XYInvokeEnabled != 0)
                {
                    return;
                }

                ScaleY();
                _traceStrmXChXGraph.Refresh();
            });
        }

        /// <summary>
        /// Sets the X range and the left/right labels. In auto mode the range comes from the data
        /// length, and the resulting reference and division are written back into _xRef and
        /// _xScaleDiv. In manual mode it defers to AdjustXScale.
        /// </summary>
        private void ScaleX()
        {
            if (_xAutoScale.Value == true)
            {
                SAListParameterArray<float> _array = _data.SafeGet<SAListParameterArray<float>>(_resultArrayName);
                SAListValue<float> array = _array[_resultArrayIndex].Value;
                int count = (_array[_resultArrayIndex].Value as ListValue).Length;

                // Skips auto scaling when there is no data or only the single -999 placeholder
                // that OnTraceUpdated stores for an empty result.
                if (array == null || (array as ListValue).Length < 1 || count == 1 && array[0] == -999)
                {
                    return;
                }

                //translate auto scale to scale perdiv and ref.
                int xStart = 0;
                int xEnd = 0;
                if (CurrentViewType == ViewType.EvmVsSymbol)
                {
                    xStart = 0;
                    xEnd = count - 1;
                }
                else
                {
                    xStart = -count / 2;
                    xEnd = count + xStart - 1;
                }
                // Sets the drawn range from the point indices, matching the start offset
                // OnTraceUpdated gives the trace for the same view.
                _traceStrmXChXGraph.SetUpXRange(xStart, xEnd);

                // set annotation
                switch (CurrentViewType)
                {
                    case ViewType.FrequencyResponse:
                    case ViewType.EvmVsCarrier:
                    case ViewType.SpectralFlatness:
                        // label the data range
                        _traceStrmXChXGraph.XLeftText.Value = -((double)xEnd - (double)xStart) / 2;
                        _traceStrmXChXGraph.XLeftText.Unit = "";
                        _traceStrmXChXGraph.XLeftText.FormatType = "F0";

                        _traceStrmXChXGraph.XRightText.Value = ((double)xEnd - (double)xStart) / 2;
                        _traceStrmXChXGraph.XRightText.Unit = "";
                        _traceStrmXChXGraph.XRightText.FormatType = "F0";

                        break;
                    case ViewType.EvmVsSymbol:
                        // Replaces the index range with symbol numbers: the start is the
                        // measurement offset, and the length comes from element stream - 1, not
                        // ResultArrayIndex. With offset 3 and 20 symbols this gives 3 to 22. These
                        // values also feed the division calculation further down.
                        xStart = _measOffset.Value;
                        xEnd = (_array[stream-1].Value as ListValue).Length + xStart - 1;

                        // label the data range
                        _traceStrmXChXGraph.XLeftText.Value = xStart;
                        _traceStrmXChXGraph.XLeftText.Unit = "";
                        _traceStrmXChXGraph.XLeftText.FormatType = "F0";
                        _traceStrmXChXGraph.XRightText.Value = xEnd;
                        _traceStrmXChXGraph.XRightText.Unit = "";
                        _traceStrmXChXGraph.XRightText.FormatType = "F0";

                        break;
                    case ViewType.EqImpl:
                        // The equalizer impulse labels are fixed at -1.6 and 1.6 with three
                        // decimals whatever the data length. This matches the fixed scale written
                        // below.
                        _traceStrmXChXGraph.XLeftText.Value = -1.6;
                        _traceStrmXChXGraph.XLeftText.Unit = "";
                        _traceStrmXChXGraph.XLeftText.FormatType = "F3";

                        _traceStrmXChXGraph.XRightText.Value = 1.6;
                        _traceStrmXChXGraph.XRightText.Unit = "";
                        _traceStrmXChXGraph.XRightText.FormatType = "F3";

                        break;
                    case ViewType.FftSemSpectrum:
                        // SEM labels are in GHz. The start comes from GetSemStartFrequency and the
                        // end adds GetSemSpanInfo, both divided by 1e9.
                        double tempXend = GetSemStartFrequency() + GetSemSpanInfo();
                        _traceStrmXChXGraph.XLeftText.Value = GetSemStartFrequency() / 1e9;
                        _traceStrmXChXGraph.XLeftText.Unit = "GHz";
                        _traceStrmXChXGraph.XLeftText.FormatType = "F3";

                        _traceStrmXChXGraph.XRightText.Value = tempXend / 1e9;
                        _traceStrmXChXGraph.XRightText.Unit = "GHz";
                        _traceStrmXChXGraph.XRightText.FormatType = "F3";
                        break;
                }

                // translate to XRef, XScaleDiv
                int refPosition = (int)_xRefPos.Value;
                if (CurrentViewType == ViewType.EqImpl)
                {
                    // The AutoChanged bit is held while _xScaleDiv and _xRef are written, so
                    // XScaleChanged sees a set bit with auto scale on and ignores these writes
                    // instead of turning auto scale off.
                    XYInvokeEnabled |= (int)XYInvokeType.AutoChanged;
                    // A fixed 0.32e-6 per division over 10 divisions spans 3.2e-6, from -1.6e-6 to
                    // 1.6e-6, matching the ±1.6 labels. The reference is -1.6e-6 plus refPosition
                    // divisions.
                    _xScaleDiv.Value = 0.32E-06;
                    _xRef.Value = -1.6E-06 + _xScaleDiv.Value * refPosition;
                    XYInvokeEnabled &= ~(int)XYInvokeType.AutoChanged;
                }
                else if (CurrentViewType == ViewType.FftSemSpectrum)
                {
                    XYInvokeEnabled |= (int)XYInvokeType.AutoChanged;
                    // SEM uses ten divisions over the computed span. A span of 1.6e8 gives 1.6e7
                    // per division, and the reference is the start frequency plus refPosition of
                    // those.
                    _xScaleDiv.Value = GetSemSpanInfo() / 10;
                    _xRef.Value = GetSemStartFrequency() + _xScaleDiv.Value * refPosition;
                    XYInvokeEnabled &= ~(int)XYInvokeType.AutoChanged;
                }
                else
                {
                    XYInvokeEnabled |= (int)XYInvokeType.AutoChanged;
                    // For index-based views, ten divisions cover xStart to xEnd. Using the EVM vs
                    // symbol example of 3 to 22 gives 1.9 per division and a reference of 3 + 1.9
                    // × refPosition.
                    _xScaleDiv.Value = (xEnd - (double)xStart) / 10;
                    _xRef.Value = xStart + _xScaleDiv.Value * refPosition;
                    XYInvokeEnabled &= ~(int)XYInvokeType.AutoChanged;
                }
            }
            else
            {
                // With auto scale off, the stored reference, division and position decide the
                // range.
                AdjustXScale();
            }
        }

        /// <summary>
        /// Sets the Y range. In auto mode it scans the current data for its extent and writes the
        /// resulting reference and division back to the local parameters. Otherwise it switches the
        /// axis to log style and applies the manual settings.
        /// </summary>
        private void ScaleY()
        {
            // if it's auto scale then find max and min and push out.
            if (_yAutoScaleLog.Value == true)
            {
                SAListParameterArray<float> _array = _data.SafeGet<SAListParameterArray<float>>(_resultArrayName);
                SAListValue<float> array = _array[_resultArrayIndex].Value;
                // The same empty/placeholder guard as ScaleX, so the -999 placeholder never drives
                // the Y range.
                if (array == null || (array as ListValue).Length < 1 || (array as ListValue).Length == 1 && array[0] == -999)
                {
                    return;
                }

                int refPosition = (int)_yRefPosLog.Value;
                // Passes the local Y parameters so the computed reference and division land in the
                // same objects the handlers watch.
                AdjustYAutoScale(array, _yRefLog, _yScaleDivLog, refPosition);

                // The Y reference annotation shows the value AdjustYAutoScale just wrote to
                // _yRefLog.
                UpdateYrefAnnot();  // This will update YRef annotation

            }
            else
            {
                // The log axis style is set only on this manual path, before AdjustYScale applies
                // the stored settings.
                _traceStrmXChXGraph.CScale.YStyle = YAxisType.Log;
                AdjustYScale();
            }

            return;
        }

        /// <summary>
        /// Use the FrequenceyResponseResult as the Datasource for the frequeceyResponseGraph.
        /// </summary>
        private void OnTraceUpdated()
        {
            // A one-point placeholder with value -999. It is stored into empty result elements so
            // later steps always have at least one point, and ScaleX/ScaleY recognise it and skip
            // auto scaling.
            float[] placeholderValues = { -999 };
            SAListValue<float> arrayBak = new SAListValue<float>(placeholderValues);

            SAListParameterArray<float> _array = _data.SafeGet<SAListParameterArray<float>>(_resultArrayName);
            // An empty element is replaced in the shared dictionary array itself, not in a local
            // copy, so this placeholder is what the scale methods read afterwards.
            if (_array[_resultArrayIndex] == null || (_array[_resultArrayIndex].Value as ListValue).Length < 1)
            {
                _array[_resultArrayIndex].Value = arrayBak;
            }

            // calculate length from array.  Center halfway.
            int dataLength = (_array[_resultArrayIndex].Value as ListValue).Length;

            // temp solution for handling (-999)
            if (dataLength == 1)
            {
                _traceStrmXChXGraph.CDraw.ShapeSize = 100;
            }
            else
            {
                _traceStrmXChXGraph.CDraw.ShapeSize = 80;
            }

            switch (CurrentViewType)
            {
                case ViewType.FrequencyResponse:
                    // For an 80+80 radio standard the title adds the segment number; otherwise it
                    // shows only stream and channel.
                    if (Utilities.IsTwo80(_radioStandard) == false)
                    {
                        _traceStrmXChXGraph.Title = "Freq Resp : Stream " + stream.ToString() + ", Channel " + chan.ToString();
                    }
                    else
                    {
                        _traceStrmXChXGraph.Title = "Freq Resp: Segment " + seg.ToString() + ", Stream " + stream.ToString() + ", Channel " + chan.ToString();
                    }
                    // setArray and Update get the same start offset and a step of 1. For 52 points
                    // the trace runs from -26 to 25, the same range ScaleX sets in auto mode.
                    _traceStrmXChXGraph.setArray(_array[_resultArrayIndex], -(dataLength / 2));
                    _traceStrmXChXGraph.Traces[0]
                        .Update(-(dataLength / 2), 1,
                            _array[_resultArrayIndex].Value,
                            dataLength, dataLength);
                    break;
                case ViewType.EvmVsCarrier:
                    // For this view ResultArrayIndex identifies the stream, so the zero-based
                    // index becomes the one-based stream number used in the title.
                    stream = _resultArrayIndex + 1;     // _resultArrayIndex started from 0;
                    if (Utilities.IsTwo80(_radioStandard) == false)
                    {
                        _traceStrmXChXGraph.Title = "EVM Vs Carrier: Stream " + stream.ToString();
                    }
                    else
                    {
                        _traceStrmXChXGraph.Title = "EVM Vs Carrier: Segment " + seg.ToString() + ", Stream " + stream.ToString();
                    }
                    _traceStrmXChXGraph.setArray(_array[_resultArrayIndex], -(dataLength / 2));
                    _traceStrmXChXGraph.Traces[0]
                        .Update(-(dataLength / 2), 1,
                            _array[_resultArrayIndex].Value,
                            dataLength, dataLength);
                    break;

                case ViewType.EvmVsSymbol:
                    if ((EvmVsSymbolViewType)_evsViewType.Value == EvmVsSymbolViewType.BySymbol)
                    {
                        stream = _resultArrayIndex + 1;     // _resultArrayIndex started from 0;
                        if (Utilities.IsTwo80(_radioStandard) == false)
                        {
                            _traceStrmXChXGraph.Title = "EVM Vs Symbol: Stream " + stream.ToString();
                        }
                        else
                        {
                            _traceStrmXChXGraph.Title = "EVM Vs Symbol: Segment " + seg.ToString() + ", Stream " + stream.ToString();
                        }
                        // EVM vs symbol starts at point 0, not centred, matching ScaleX's 0 to
                        // count - 1 range.
                        _traceStrmXChXGraph.setArray(_array[_resultArrayIndex], 0);
                        _traceStrmXChXGraph.Traces[0]
                            .Update(0, 1,
                                _array[_resultArrayIndex].Value,
                                dataLength, dataLength);
                    }
                    else if ((EvmVsSymbolViewType)_evsViewType.Value == EvmVsSymbolViewType.ByChannel)
                    {
                        // In the ByChannel sub-view the index identifies the channel instead, and
                        // the stream field is left as it was.
                        chan = _resultArrayIndex + 1;     // _resultArrayIndex started from 0;
                        if (Utilities.IsTwo80(_radioStandard) == false)
                        {
                            _traceStrmXChXGraph.Title = "EVM Vs Symbol: Channel " + chan.ToString();
                        }
                        else
                        {
                            _traceStrmXChXGraph.Title = "EVM Vs Symbol: Segment " + seg.ToString() + ", Channel " + chan.ToString();
                        }
                        _traceStrmXChXGraph.setArray(_array[_resultArrayIndex], 0);
                        _traceStrmXChXGraph.Traces[0]
                            .Update(0, 1,
                                _array[_resultArrayIndex].Value,
                                dataLength, dataLength);
                    }
                    break;
                case ViewType.EqImpl:
                    if (Utilities.IsTwo80(_radioStandard) == false)
                    {
                        _traceStrmXChXGraph.Title = "Eq Impulse Resp: Stream " + stream.ToString() + ", Channel " + chan.ToString();
                    }
                    else
                    {
                        _traceStrmXChXGraph.Title = "Eq Impulse Resp: Segment " + seg.ToString() + ", Stream " + stream.ToString() + ", Channel " + chan.ToString();
                    }
                    _traceStrmXChXGraph.setArray(_array[_resultArrayIndex], -(dataLength / 2));
                    _traceStrmXChXGraph.Traces[0]
                        .Update(-(dataLength / 2), 1,
                            _array[_resultArrayIndex].Value, 
                            dataLength, dataLength);
                    break;

                case ViewType.FftSemSpectrum:
                    
                    // set channel spectrum trace (trace 0)
                    _offsetSemSpectPassTest = _data.SafeGet<IEnumParameterArray>(NameStrings.fftSemMimoLimitTest);
                    // The channel number here is taken directly from the zero-based index, and the
                    // SEM limit test element at that index is appended as text.
                    _traceStrmXChXGraph.Title = "Fft Sem : Channel " + (_resultArrayIndex + 1) + "  " + _offsetSemSpectPassTest[_resultArrayIndex];    // _resultArrayIndex started from 0;
                    _traceStrmXChXGraph.Traces[0].On = true;
                    _traceStrmXChXGraph.Traces[0].Label.Name = "Spectrum";
                    _traceStrmXChXGraph.Traces[0].Label.Visible = true;
                    _traceStrmXChXGraph.setArray(_array[_resultArrayIndex], -(dataLength / 2));
                    _traceStrmXChXGraph.Traces[0]
                        .Update(-(dataLength / 2), 1,
                            _array[_resultArrayIndex].Value,
                            dataLength, dataLength);

                    // set relative trace (trace 2)
                    SAListParameterArray<float> relativeArray = _data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_FFTSEMSPEC_RELLIMIT]);
                    // The relative limit array uses the same placeholder rule as the main array,
                    // applied to its own element at ResultArrayIndex.
                    if (relativeArray[_resultArrayIndex] == null || (relativeArray[_resultArrayIndex].Value as ListValue).Length < 1)
                    {
                        relativeArray[_resultArrayIndex].Value = arrayBak;
                    }
                    int count = (relativeArray[_resultArrayIndex].Value as ListValue).Length;
                    
                    _traceStrmXChXGraph.Traces[2].On = true;
                    _traceStrmXChXGraph.Traces[2].Label.Name = "Relative Limit";
                    _traceStrmXChXGraph.Traces[2].Label.Visible = true;
                    _traceStrmXChXGraph.setArray(relativeArray[_resultArrayIndex], -(count / 2));
                    // The relative limit is drawn on trace 2 from the array fetched under the
                    // relative-limit view name.
                    _traceStrmXChXGraph.Traces[2].Update(-(dataLength / 2), 1, relativeArray[_resultArrayIndex].Value, count, count);


                    // Stream count for the MIMO type: 2 for 2x2, 1 for 2x1, 4 for 4x4, and 2 for
                    // any other type. It is the distance to the segment 2 elements in the same
                    // result array.
                    int nStreamNum = 2;     // in default, stream num is 2.
                    if ((WlanMimoType)_mimoType.Value == WlanMimoType.TwoXTwo)
                    {
                        nStreamNum = 2;
                    }
                    else if ((WlanMimoType)_mimoType.Value == WlanMimoType.TwoXOne)
                    {
                        nStreamNum = 1;
                    }
                    else if ((WlanMimoType)_mimoType.Value == WlanMimoType.FourXFour)
                    {
                        nStreamNum = 4;
                    }

                    // if there is segment 2 spectrum, draw trace on graph as the segment 2 spectrum trace.
                    if (Utilities.IsTwo80(_radioStandard) && ((WlanMimoType)_mimoType.Value == WlanMimoType.TwoXTwo || (WlanMimoType)_mimoType.Value == WlanMimoType.TwoXOne || (WlanMimoType)_mimoType.Value == WlanMimoType.FourXFour))
                    {
                        if (_array[_resultArrayIndex + nStreamNum] == null || (_array[_resultArrayIndex + nStreamNum].Value as ListValue).Length < 1)
                        {
                            _array[_resultArrayIndex + nStreamNum].Value = arrayBak;
                        }
                        dataLength = (_array[_resultArrayIndex + nStreamNum].Value as ListValue).Length;

                        _traceStrmXChXGraph.Traces[4].On = true;
                        _traceStrmXChXGraph.Traces[4].Label.Name = "Segment 2 Spectrum";
                        _traceStrmXChXGraph.setArray(_array[_resultArrayIndex + nStreamNum], -(dataLength / 2));

                        // This trace is given a copied float array rather than the list value,
                        // with the same centred start as the main trace.
                        _traceStrmXChXGraph.Traces[4].Update<float>(-(dataLength / 2), 1, (float[])(_array[_resultArrayIndex + nStreamNum].Value as ListValue).ToArray(), dataLength, dataLength);
                    }
                    else
                    {
                        // Without a segment 2 spectrum, trace 4 is switched off so an earlier
                        // segment 2 trace does not stay on screen.
                        _traceStrmXChXGraph.Traces[4].On = false;
                    }
                    break;
                case ViewType.SpectralFlatness:
                    if (Utilities.IsTwo80(_radioStandard) == false)
                    {
                        // The pass/fail text is taken from element stream - 1, so it follows the
                        // stream number rather than ResultArrayIndex.
                        IBooleanParameterArray passFailArray = _data.SafeGet<IBooleanParameterArray>("WLAN_EVM_Mimo_FlatnessPassFailArray");
                        string pass = (passFailArray[stream - 1] as IParameter<bool>).Value ? "Pass" : "Fail";
                        _traceStrmXChXGraph.Title = "Spec Flatness: Stream " + stream.ToString() + ", Channel " + chan.ToString() + "  " + pass;
                    }
                    else
                    {
                        // Segment 1 reads the main flatness pass/fail array; any other segment
                        // number reads the segment 2 array.
                        IBooleanParameterArray passFailArray = seg == 1 ?
                                                        _data.SafeGet<IBooleanParameterArray>("WLAN_EVM_Mimo_FlatnessPassFailArray") :
                                                        _data.SafeGet<IBooleanParameterArray>("WLAN_EVM_Mimo_FlatnessPassFailSeg2Array");
                        string pass = (passFailArray[stream - 1] as IParameter<bool>).Value ? "Pass" : "Fail";
                        _traceStrmXChXGraph.Title = "Spec Flatness: Segment " + seg.ToString() + ", Stream " + stream.ToString() + ", Channel " + chan.ToString() + "  " + pass;
                    }

                    // Trace 0 carries the measured flatness; the upper and lower limits go on
                    // traces 1 and 2 in light green.
                    _traceStrmXChXGraph.Traces[0].On = true;
                    _traceStrmXChXGraph.Traces[0].Label.Name = "Flatness";
                    _traceStrmXChXGraph.Traces[0].Label.Visible = true;
                    _traceStrmXChXGraph.setArray(_array[_resultArrayIndex], -(dataLength / 2));
                    _traceStrmXChXGraph.Traces[0]
                        .Update(-(dataLength / 2), 1,
                            _array[_resultArrayIndex].Value,
                            dataLength, dataLength);

                    // upper limit trace
                    string traceViewName = WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS_UPPERLIMIT];
                    // Limit arrays are indexed by stream - 1, and an empty element is replaced
                    // with the same -999 placeholder as the main data.
                    SAListParameterArray<float> upperLimitTmpArray = _data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + traceViewName);
                    if (upperLimitTmpArray[stream - 1] == null || (upperLimitTmpArray[stream - 1].Value as ListValue).Length < 1)
                    {
                        upperLimitTmpArray[stream - 1].Value = arrayBak;
                    }
                    // Reuses the count variable declared in the FftSemSpectrum case; both cases
                    // share the switch's scope.
                    count = (upperLimitTmpArray[stream - 1].Value as ListValue).Length;

                    _traceStrmXChXGraph.Traces[1].On = true;
                    _traceStrmXChXGraph.Traces[1].Label.Name = "UpperLimit";
                    _traceStrmXChXGraph.Traces[1].Label.Visible = true;
                    _traceStrmXChXGraph.Traces[1].NormalColor = Color.LightGreen;
                    _traceStrmXChXGraph.setArray(upperLimitTmpArray[stream - 1], -(count / 2));
                    _traceStrmXChXGraph.Traces[1]
                        .Update(-(dataLength / 2), 1,
                            upperLimitTmpArray[stream - 1].Value,
                            count, count);

                    // lower limit trace
                    traceViewName = WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS_LOWERLIMIT];
                    // The lower limit follows the same fetch, placeholder and stream - 1 indexing
                    // as the upper limit.
                    SAListParameterArray<float> lowerLimitTmpArray = _data.SafeGet<SAListParameterArray<float>>(NameStrings.TraceStrmChListArray_ + traceViewName);
                    if (lowerLimitTmpArray[stream - 1] == null || (lowerLimitTmpArray[stream - 1].Value as ListValue).Length < 1)
                    {
                        lowerLimitTmpArray[stream - 1].Value = arrayBak;
                    }
                    count = (lowerLimitTmpArray[stream - 1].Value as ListValue).Length;

                    _traceStrmXChXGraph.Traces[2].On = true;
                    _traceStrmXChXGraph.Traces[2].Label.Name = "LowerLimit";
                    _traceStrmXChXGraph.Traces[2].Label.Visible = true;
                    _traceStrmXChXGraph.Traces[2].NormalColor = Color.LightGreen;
                    _traceStrmXChXGraph.setArray(lowerLimitTmpArray[stream - 1], -(count / 2));
                    _traceStrmXChXGraph.Traces[2]
                        .Update(-(dataLength / 2), 1,
                            lowerLimitTmpArray[stream - 1].Value,
                            count, count);

                    break;
            }
        }

        /// <summary>
        /// Called to update the X scaling. 
        /// </summary>
        private void AdjustXScale()
        {
            // Fallback range of -420 to 420, kept only if the reference position is none of Left,
            // Middle or Right.
            double xStart = -420;
            double xEnd = 420;

            switch ((XRefPositionIQ)_xRefPos.Value)
            {
                // Left puts the reference at the left edge of ten divisions. With reference -26
                // and 5.2 per division the range is -26 to 26. Middle with reference 0 and the
                // same division also gives -26 to 26, and Right ends at the reference.
                case XRefPositionIQ.Left:
                    xStart = _xRef.Value;
                    xEnd = xStart + 10 * _xScaleDiv.Value;
                    break;
                case XRefPositionIQ.Middle:
                    xStart = _xRef.Value - 5 * _xScaleDiv.Value;
                    xEnd = xStart + 10 * _xScaleDiv.Value;
                    break;
                case XRefPositionIQ.Right:
                    xStart = _xRef.Value - 10 * _xScaleDiv.Value;
                    xEnd = _xRef.Value;
                    break;
            }
            _traceStrmXChXGraph.SetUpXRange(xStart, xEnd);

            switch(CurrentViewType)
            {
                case ViewType.FrequencyResponse:
                case ViewType.EvmVsCarrier:
                case ViewType.EvmVsSymbol:
                case ViewType.SpectralFlatness:
                    // label the data range
                    _traceStrmXChXGraph.XLeftText.Value = xStart;
                    _traceStrmXChXGraph.XLeftText.Unit = "";
                    _traceStrmXChXGraph.XLeftText.FormatType = "F0";

                    _traceStrmXChXGraph.XRightText.Value = xEnd;
                    _traceStrmXChXGraph.XRightText.Unit = "";
                    _traceStrmXChXGraph.XRightText.FormatType = "F0";

                    break;
                case ViewType.EqImpl:
                    _traceStrmXChXGraph.XLeftText.Value = -1.6;
                    _traceStrmXChXGraph.XLeftText.Unit = "";
                    _traceStrmXChXGraph.XLeftText.FormatType = "F3";

                    _traceStrmXChXGraph.XRightText.Value = 1.6;
                    _traceStrmXChXGraph.XRightText.Unit = "";
                    _traceStrmXChXGraph.XRightText.FormatType = "F3";

                    break;
                case ViewType.FftSemSpectrum:
                    _traceStrmXChXGraph.XLeftText.Value = xStart * 1e-9;
                    _traceStrmXChXGraph.XLeftText.Unit = "GHz";
                    _traceStrmXChXGraph.XLeftText.FormatType = "F3";

                    _traceStrmXChXGraph.XRightText.Value = xEnd * 1e-9;
                    _traceStrmXChXGraph.XRightText.Unit = "GHz";
                    _traceStrmXChXGraph.XRightText.FormatType = "F3";
                    break;
            }

            // A rebuild refresh applies the new range, and the plain refresh after it repaints.
            _traceStrmXChXGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rebuild);
            _traceStrmXChXGraph.Refresh();
        }

        /// <summary>
        /// Called to update the Y scaling. 
        /// </summary>
        private void AdjustYScale()
        {
            // Delegates the manual Y range to the shared utility, casting the stored position to
            // the WLAN EVM YRefPosition enum by underlying value.
            Utilities.AdjustYScale(_traceStrmXChXGraph, _yRefLog.Value, _yScaleDivLog.Value, (Agilent.SA.Measurements.WlanEvm.YRefPosition)_yRefPosLog.Value);
            UpdateYrefAnnot();

            _traceStrmXChXGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rebuild);
            _traceStrmXChXGraph.Refresh();
        }

        /// <summary>
        /// Computes a Y range from the data extent, widened by flatness limits where they apply. It
        /// writes the resulting scale per division and reference into the given parameters and sets
        /// the graph range with one division of margin on each side.
        /// </summary>
        private void AdjustYAutoScale(SAListValue<float> array, IDoubleParameter yRef, IDoubleParameter yScaleDiv, int yPosition)
        {
            int count = (array as ListValue).Length;

            // Pull out min/max.
            double max = array[0];
            double min = array[0];
            for (int i = 1; i < count; i++)
            {
                if (float.IsNaN(array[i]))
                {
                    break;
                }
                if (array[i] > max)
                {
                    max = array[i];
                }
                if (array[i] < min)
                {
                    min = array[i];
                }
            }
            // A NaN or infinite extent (for example a NaN first element) falls back to 0 so the
            // range stays finite.
            if (double.IsInfinity(max) || double.IsNaN(max))
            {
                max = 0;
            }
            if (double.IsInfinity(min) || double.IsNaN(min))
            {
                min = 0;
            }

            // incorporate limit results if present
            if (_resultArrayName.Contains("Flatness"))
            {
                // upper/lower limits
                IRelativeAmplitudeParameter upperLimitA = _data.SafeGet<IRelativeAmplitudeParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.UpperLimitSegmentA);
                IRelativeAmplitudeParameter upperLimitB = _data.SafeGet<IRelativeAmplitudeParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.UpperLimitSegmentB);
                IRelativeAmplitudeParameter lowerLimitA = _data.SafeGet<IRelativeAmplitudeParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.LowerLimitSegmentA);
                IRelativeAmplitudeParameter lowerLimitB = _data.SafeGet<IRelativeAmplitudeParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.LowerLimitSegmentB);

                double upperLimit = upperLimitA.Value > upperLimitB.Value ? upperLimitA.Value : upperLimitB.Value;
                double lowerLimit = lowerLimitA.Value < lowerLimitB.Value ? lowerLimitA.Value : lowerLimitB.Value;

                max = (max > upperLimit) ? max : upperLimit;
                min = (min < lowerLimit) ? min : lowerLimit;
            }

            // The YChanged bit is held while the reference and division are written, so
            // YScaleChanged returns early rather than turning auto scale off for these writes.
            XYInvokeEnabled |= (int)XYInvokeType.YChanged;
            // Eight divisions span min to max, and the reference sits yPosition - 1 divisions
            // below max. For max 2 and min -6 the division is 1, so position 1 gives a reference
            // of 2 and position 3 gives 0.
            yScaleDiv.Value = (max - min) / 8;
            yRef.Value = max - yScaleDiv.Value * (yPosition - 1);
            XYInvokeEnabled &= ~(int)XYInvokeType.YChanged;

            // add a little margin.
            max += yScaleDiv.Value;
            min -= yScaleDiv.Value;

            _traceStrmXChXGraph.SetUpYRange(min, max);

            return;
        }

        /// <summary>
        /// Shows the current _yRefLog value on the graph's Y reference annotation in absolute
        /// units.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            //update YRef annotation
            _traceStrmXChXGraph.YRef.UnitType = YUnitType.Abs;
            _traceStrmXChXGraph.YRef.Value = _yRefLog.Value;
        }

        /// <summary>
        /// Called when the dirty marker is enabled/disabled.
        /// </summary>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            // Turn on/off the marker.
            this.SafeBeginInvoke(delegate
            {
                // Re-reads the flag by name on the UI thread and shows or hides the marker, then
                // invalidates without repainting child controls.
                IBooleanParameter invalid = _data.SafeGet<IBooleanParameter>("DirtyMarker");
                _traceStrmXChXGraph.DirtyMarker.Visible = invalid.Value;
                _traceStrmXChXGraph.Invalidate(false);
            });
        }

        /// <summary>
        /// Method called from multiple win32 threads requiring a lock.
        /// </summary>
        public void DrawResults()
        {
            // Public entry point for redraws from other threads; the lock keeps one full update
            // running at a time.
            lock (_lockUpdate)
            {
                DoDrawResults();
            }
        }

        /// <summary>
        /// Method that does the update which can only have a single thread operate at a time.
        /// </summary>
        private void DoDrawResults()
        {
            // update graph control with result data
            OnTraceUpdated();

            // set scale
            ScaleX();
            // Scaling runs after OnTraceUpdated because that step stores any placeholder the
            // guards look for and sets the stream number ScaleX reads for EVM vs symbol.
            ScaleY();

            // update display
            _traceStrmXChXGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Rebuild);
            // A rebuild refresh is followed by a plain refresh, the same pair used after manual
            // scaling.
            _traceStrmXChXGraph.Refresh();
        }

        /// <summary>
        /// Design time code to initialize graphic controls.
        /// </summary>
        private void InitializeComponent()
        {
            _traceStrmXChXGraph = new WlanIqSymbolBarGraph();    // default EvmVsSymbol.
            if (_curViewType != ViewType.EvmVsCarrier)
            {
                _traceStrmXChXGraph.NormalGraph = true;
            }

            SuspendLayout();
            // 
            // _traceStrmXChXGraph
            // 
            _border.Size = new System.Drawing.Size(376, 256);
            _traceStrmXChXGraph.AllowDrop = true;
            _traceStrmXChXGraph.AnnIsLinesTopAuto = true;
            _traceStrmXChXGraph.AnnotationOn = true;
            _traceStrmXChXGraph.AnnXColor = System.Drawing.Color.White;
            _traceStrmXChXGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.FloatingPoint;
            _traceStrmXChXGraph.AnnXTitle = "";
            _traceStrmXChXGraph.AnnXVisible = false;
            _traceStrmXChXGraph.AnnXYIsForeColor = true;
            _traceStrmXChXGraph.AnnYColor = System.Drawing.Color.White;
            _traceStrmXChXGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.FloatingPoint;
            _traceStrmXChXGraph.AnnYTitle = "";
            _traceStrmXChXGraph.AnnYVisible = false;
            _traceStrmXChXGraph.BackColor = System.Drawing.Color.Black;
            _traceStrmXChXGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Fixed;
            _traceStrmXChXGraph.DataAsStrings = new string[] { "" };
            _traceStrmXChXGraph.DataCount = 6;
            _traceStrmXChXGraph.DataXUnit = "";
            _traceStrmXChXGraph.DataYUnit = "";
            _traceStrmXChXGraph.DebugMask = (0);
            _traceStrmXChXGraph.DebugName = "";
            _traceStrmXChXGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            _traceStrmXChXGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            _traceStrmXChXGraph.DrawAltColor = System.Drawing.Color.Red;
            _traceStrmXChXGraph.DrawBarType = default(Agilent.SA.Graph.DrawEngine.BarDrawType);
            _traceStrmXChXGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            _traceStrmXChXGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Points;
            _traceStrmXChXGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.NoLimit;
            _traceStrmXChXGraph.DrawLineWidth = 0F;
            _traceStrmXChXGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            _traceStrmXChXGraph.DrawShapeSize = 180;
            _traceStrmXChXGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Polyline;
            _traceStrmXChXGraph.DrawSymColor = System.Drawing.Color.Lime;
            _traceStrmXChXGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            _traceStrmXChXGraph.DrawSymPilotSize = 15F;
            _traceStrmXChXGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Square;
            _traceStrmXChXGraph.DrawSymStateSize = 15F;
            _traceStrmXChXGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Dot;
            _traceStrmXChXGraph.GraticuleOn = true;
            _traceStrmXChXGraph.GridBackColor = System.Drawing.Color.Black;
            _traceStrmXChXGraph.GridBorderColor = System.Drawing.Color.Gray;
            _traceStrmXChXGraph.GridBorderLineWidth = 2F;
            _traceStrmXChXGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Fixed;
            _traceStrmXChXGraph.GridColor = System.Drawing.Color.Gray;
            _traceStrmXChXGraph.GridLineWidth = 1F;
            _traceStrmXChXGraph.GridText = new string[] { "" };
            _traceStrmXChXGraph.GridVisible = true;
            _traceStrmXChXGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            _traceStrmXChXGraph.GridXMaxDecades = 10D;
            _traceStrmXChXGraph.GridXTicks = ((short)(10));
            _traceStrmXChXGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            _traceStrmXChXGraph.GridYTicks = ((short)(10));
            _traceStrmXChXGraph.IsChanged = false;
            _traceStrmXChXGraph.IsCustomerMarker = false;
            _traceStrmXChXGraph.IsKeyTranslateEnable = false;
            _traceStrmXChXGraph.IsRefreshOnChanged = true;
            _traceStrmXChXGraph.Location = new System.Drawing.Point(0, 0);
            _traceStrmXChXGraph.MkrColor = System.Drawing.Color.Red;
            _traceStrmXChXGraph.MkrIsOnDataPoint = true;
            _traceStrmXChXGraph.MkrsCount = 0;
            _traceStrmXChXGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Diamond;
            _traceStrmXChXGraph.MkrsIsCustom = true;
            _traceStrmXChXGraph.MkrsIsAnnotVisible = (true);
            _traceStrmXChXGraph.MkrsIsKeyEnable = true;
            _traceStrmXChXGraph.MkrsIsMouseEnable = true;
            _traceStrmXChXGraph.MkrsLineWidth = 0F;
            _traceStrmXChXGraph.MkrVisible = false;
            _traceStrmXChXGraph.Name = "_traceStrmXChXGraph";
            _traceStrmXChXGraph.NumHDisplayLines = 2;
            _traceStrmXChXGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            _traceStrmXChXGraph.SclXDataMax = 10000000D;
            _traceStrmXChXGraph.SclXDataMin = 1000000D;
            _traceStrmXChXGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            _traceStrmXChXGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            _traceStrmXChXGraph.SclYMax = 0;
            _traceStrmXChXGraph.SclYMin = -120D;
            _traceStrmXChXGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Log;
            _traceStrmXChXGraph.SelectedMarker = 1;
            _traceStrmXChXGraph.SelectedTrace = 1;
            _traceStrmXChXGraph.Size = new System.Drawing.Size(376, 256);
            _traceStrmXChXGraph.TabIndex = 1;
            _traceStrmXChXGraph.Title = "";
            _traceStrmXChXGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            _traceStrmXChXGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            _traceStrmXChXGraph.YCenter = null;
            _traceStrmXChXGraph.Traces[1].On = true;
            Controls.Add(_traceStrmXChXGraph);
            Name = "SubcarrierEvmControl";
            Size = new System.Drawing.Size(376, 256);

            Controls.SetChildIndex(_traceStrmXChXGraph, 0);
            Controls.SetChildIndex(_border, 0);
            ResumeLayout(false);

            switch (CurrentViewType)
            {
                case ViewType.FrequencyResponse:
                case ViewType.EvmVsCarrier:
                case ViewType.SpectralFlatness:
                    _traceStrmXChXGraph.XAxisTitle.Text = "Sub Carrier";
                    break;
                case ViewType.EvmVsSymbol:
                    _traceStrmXChXGraph.XAxisTitle.Text = "Symbol";
                    break;
                case ViewType.EqImpl:
                    _traceStrmXChXGraph.XAxisTitle.Text = "Time(us)";
                    break;
                case ViewType.FftSemSpectrum:
                    _traceStrmXChXGraph.XAxisTitle.Text = "Freq(GHz)";
                    break;
            }

            _traceStrmXChXGraph.XAxisTitle.Width = 90;
            _traceStrmXChXGraph.NumOfTraces = 6;
            if (_curViewType == ViewType.EvmVsCarrier)
            {
                _traceStrmXChXGraph.CDraw.SetGraphType(new Agilent.SA.Graph.DrawEngine.GraphDrawType[] { Agilent.SA.Graph.DrawEngine.GraphDrawType.PointToPoint });
                _traceStrmXChXGraph.CDraw.ShapeSize = 80;   // default is 180. change it to 80 to show all results of 64-QAM
                _traceStrmXChXGraph.CDraw.SetSymTypes(new Agilent.SA.Graph.DrawEngine.SymbolDrawType[] { Agilent.SA.Graph.DrawEngine.SymbolDrawType.Bars });
                _traceStrmXChXGraph.CDraw.SymColor = System.Drawing.Color.Yellow;
                _traceStrmXChXGraph.CDraw.IsOnlySymbols = false;
            }
            else if(_curViewType == ViewType.FftSemSpectrum || _curViewType == ViewType.FrequencyResponse || _curViewType == ViewType.EqImpl)
            {
                _traceStrmXChXGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Dot;
                _traceStrmXChXGraph.CDraw.IsOnlySymbols = false;
            }
            else
            {
                _traceStrmXChXGraph.CDraw.SymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Bars;
                _traceStrmXChXGraph.CDraw.SymColor = System.Drawing.Color.Blue;
            }   
        }
        #region GetSpectrumFlatnessTraceInfo

        /// <summary>
        /// Returns the SEM span in Hz. The span is a base of 6e7 multiplied by 1, 2, 4 or 8
        /// according to the radio standard, plus an extra offset when wide span is on. For 80+80 it
        /// is the segment separation plus 2 × 140e6. For example, 80 MHz with wide span on and a
        /// non-11af standard gives 6e7 × 4 + 4e7 = 2.8e8.
        /// </summary>
        private double GetSemSpanInfo()
        {
            double VHTSpanIFreq = 6e7;
            double VHTSegmentOffsetFreq = 0;

            // The wide-span offset is 4e6 for 11af and 4e7 otherwise, and it is not added in the
            // 80+80 case.
            if (_fftSemWideSpanNonT80.Value == true)
            {
                if (Utilities.Is11af(_radioStandard)) 
                {
                    VHTSegmentOffsetFreq = 4e6;
                }
                else
                {
                    VHTSegmentOffsetFreq = 4e7;
                }
            }

            double _currentInfo;
            switch ((WLANRadioStandard)_radioStandard.Value)
            {
                case WLANRadioStandard.HtUsage40MHz:
                case WLANRadioStandard.VhtUsage40MHz:
                case WLANRadioStandard.HeUsage40MHz:
                    _currentInfo = VHTSpanIFreq * 2 + VHTSegmentOffsetFreq;
                    break;
                case WLANRadioStandard.VhtUsage80MHz:
                case WLANRadioStandard.HeUsage80MHz:
                    _currentInfo = VHTSpanIFreq * 4 + VHTSegmentOffsetFreq;
                    break;
                case WLANRadioStandard.VhtUsage160MHz:
                case WLANRadioStandard.HeUsage160MHz:
                    _currentInfo = VHTSpanIFreq * 8 + VHTSegmentOffsetFreq;
                    break;
                case WLANRadioStandard.VhtUsage80Plus80MHz:
                case WLANRadioStandard.HeUsage80Plus80MHz:
                    //80MHz - 80MHz scenario
                    _currentInfo = System.Math.Abs(_segment2Freq.Value - _segment1Freq.Value) + 140e6 * 2;
                    break;
                default:
                    _currentInfo = VHTSpanIFreq + VHTSegmentOffsetFreq;
                    break;
            }
            return _currentInfo;
        }

        /// <summary>
        /// Returns the SEM start frequency in Hz. For 80+80 it is 140e6 below the lower segment;
        /// otherwise it is the center frequency minus half the span.
        /// </summary>
        private double GetSemStartFrequency()
        {
            double _currentSegment1Freq = _segment1Freq.Value;
            double _currentCenterFreq = _centreFreq.Value;
            double _currentSegment2Freq = _segment2Freq.Value;
            double _startFreq;
            double _spanInfo = this.GetSemSpanInfo();

            switch ((WLANRadioStandard)_radioStandard.Value)
            {
                case WLANRadioStandard.VhtUsage80Plus80MHz:
                case WLANRadioStandard.HeUsage80Plus80MHz:
                    // This start pairs with the 80+80 span so the range ends 140e6 above the
                    // higher segment. With 5.21e9 and 5.29e9 the range is 5.07e9 to 5.43e9.
                    _startFreq = Math.Min(_currentSegment1Freq, _currentSegment2Freq) - 140e6;
                    break;
                default:
                    // With center 5.5e9 and span 2.8e8 the range is 5.36e9 to 5.64e9, which ScaleX
                    // labels as 5.360 and 5.640 GHz.
                    _startFreq = _currentCenterFreq - _spanInfo / 2;
                    break;
            }
            return _startFreq;
        }
        #endregion
        #region events
        /// <summary>
        /// Delegate for getting the scaling sections.
        /// </summary>
        public delegate void AdjustScale();
        #endregion

        /// <summary>
        /// Enumeratoins to indetify Object of Graphic trace view type.
        /// </summary>
        public enum ViewType
        {
            /// <summary>
            /// Freqency response view.
            /// </summary>
            FrequencyResponse,
            /// <summary>
            /// EVM vs carrier view.
            /// </summary>
            EvmVsCarrier,
            /// <summary>
            /// EVM vs symbol view.
            /// </summary>
            EvmVsSymbol,
            /// <summary>
            /// Equalizer Impulse Response.
            /// </summary>
            EqImpl,
            /// <summary>
            /// Fft sem spectrum view.
            /// </summary>
            FftSemSpectrum,
            /// <summary>
            /// Spectral Flatness view.
            /// </summary>
            SpectralFlatness,
        }
    }
}
