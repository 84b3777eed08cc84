/*
 * Shows two noise-figure result traces on one graph, each of a selectable data type (noise figure,
 * noise factor, gain, Y-factor, effective temperature, hot or cold power), with optional reference
 * traces and limit lines. Trace 1 sets the graph's Y range from its reference value, scale per
 * division and reference position. Trace 2 keeps its own scale parameters: its values, its
 * reference trace and its limits are mapped onto trace 1's axis before drawing, and only the
 * labels show trace 2's own scale. Most change handlers go through EventConnectionManager, pass
 * their work to ControlsHelper.SafeBeginInvoke, and end by re-reading the dictionary's result
 * arrays and redrawing. Changing a trace's data type rebinds its scale parameters and their
 * handlers, and Activate replays the handlers so a newly shown control matches the current
 * parameter state.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Keysight.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.Measurements.NoiseFigure;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Agilent.SA.InstInterfaces;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    [System.ComponentModel.DesignerCategory("")]
    public class NFCombineGraphResult : ResultControl
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The graph that owns every drawn trace. Index 0 and 1 hold the two results, and
        /// DrawLimits writes limit line i into index i + 4.
        /// </summary>
        private NoiseFigureCombineGraph m_ResultGraph;

        /// <summary>
        /// Start and stop frequency parameters. InitializeDataObjects reads them from fixed keys,
        /// and ContextValueChanged replaces them with the current context's own parameters.
        /// </summary>
        private IDoubleParameter m_StartFreq;
        private IDoubleParameter m_StopFreq;
        /// <summary>
        /// Trace 1 axis parameters. InitializeDynamicAmplitudeParameters rebinds them whenever the
        /// trace 1 data type changes, so code reads them through these fields each time instead of
        /// keeping the objects.
        /// </summary>
        private IDoubleParameter m_YRefValue;
        private IDoubleParameter m_YScalePerDiv;
        private IEnumParameter m_RefPosition;

        /// <summary>
        /// Trace 2 axis parameters, rebound the same way from the trace 2 data type. When both
        /// traces show the same type, these point at the same dictionary entries as the trace 1
        /// fields.
        /// </summary>
        private IDoubleParameter m_Y2RefValue;
        private IDoubleParameter m_Y2ScalePerDiv;
        private IEnumParameter m_Ref2Position;

        private IEnumParameter m_Trace1DataType;
        private IEnumParameter m_Trace2DataType;
        private IEnumParameter m_Context;
        private IBooleanParameter m_GraticuleState;
        /// <summary>
        /// When an update state is true the trace is live. When it is false the trace is held in
        /// view mode, which the code shows with the trace's ViewColor.
        /// </summary>
        private IBooleanParameter m_TraceUpdateState;
        private IBooleanParameter m_TraceDisplayState;
        private IBooleanParameter m_Trace2UpdateState;
        private IBooleanParameter m_Trace2DisplayState;
        private IBooleanParameter m_DirtyMarker;

        /// <summary>
        /// After every draw, TablePosition is copied both to the graph's indicator and to
        /// DisplayTablePosition.
        /// </summary>
        private IIntParameter m_TablePosition;
        private IIntParameter m_DisplayTablePosition;
        private IEnumParameter m_SelectedTrace;
        /// <summary>
        /// Supplies the reference frequency list and the two reference arrays. They are drawn only
        /// when DataDisplay asks for reference data and RefTraceValid is true.
        /// </summary>
        private NoiseFigureReferenceTrace m_RefTrace;

        private IEnumParameter m_DataDisplay;
        private IBooleanParameter m_RefTraceValid;

        /// <summary>
        /// For Window Presentation Integration
        /// </summary>
        public NoiseFigureCombineGraph Graph
        {
            get { return m_ResultGraph; }
        }

        /// <summary>
        /// Create a new instance of the NFCombineGraphResult class
        /// </summary>
        public NFCombineGraphResult( IMeasurement theMeas)
            : base(theMeas.DataDictionary)
        {
            // The cast requires the measurement to be a NoiseFigureMeasurement; any other
            // IMeasurement throws InvalidCastException here.
            m_RefTrace = ((NoiseFigureMeasurement)theMeas).ReferenceTrace;
            m_ResultGraph = new NoiseFigureCombineGraph(DataDictionary);
            // InitializeComponent configures m_ResultGraph, so the graph must already exist.
            // InitializeDataObjects must run before the following lines, which read
            // m_Trace1DataType and m_Trace2DataType.
            InitializeComponent();
            InitializeDataObjects();
            // Trace 1 is yellow while live and olive in view mode, and trace 2 uses aqua and deep
            // sky blue. The titles start in the live colors, and the update-state handlers switch
            // between the two colors later.
            m_ResultGraph.Traces[0].NormalColor = System.Drawing.Color.Yellow;
            m_ResultGraph.Traces[0].ViewColor = System.Drawing.Color.Olive;
            // The type label shows the DisplayName of the enum member selected by the parameter's
            // current value.
            m_ResultGraph.ResultTypeLabel.FormatedString = m_Trace1DataType.Members[m_Trace1DataType.Value].DisplayName;

            m_ResultGraph.Traces[1].NormalColor = System.Drawing.Color.Aqua;
            m_ResultGraph.Traces[1].ViewColor = System.Drawing.Color.DeepSkyBlue;
            m_ResultGraph.Result2TypeLabel.FormatedString = m_Trace2DataType.Members[m_Trace2DataType.Value].DisplayName;

            m_ResultGraph.TitleColor = m_ResultGraph.Traces[0].NormalColor;
            m_ResultGraph.Title2Color = m_ResultGraph.Traces[1].NormalColor;

            m_ResultGraph.YRef.TextColor = m_ResultGraph.TitleColor;
            // This handler is subscribed directly rather than through EventConnectionManager, so
            // InitializeEvents and UnInitializeEvents do not add or remove it.
            m_ResultGraph.Themes.ThemeChanged += this.OnThemeChanged;
            // Passing true binds the scale parameters without removing earlier registrations,
            // because the fields are still null here, and without calling ConnectEvents.
            InitializeDynamicAmplitudeParameters(true);
            ConfigureGraph();
            ConfigRefTrace();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when it exists and the call comes from Dispose rather
            // than from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebinds both sets of Y-scale parameters to the dictionary entries for the current trace
        /// data types and moves the amplitude handlers onto them. Events are disconnected first so
        /// no handler fires against a half-updated set. With skipRemoval false, the old parameters'
        /// registrations are removed first and events are reconnected at the end.
        /// </summary>
        private void InitializeDynamicAmplitudeParameters(bool skipRemoval)
        {
            // The values are cast straight to NFTraceDataType. Any value that is not a listed
            // member falls to the default branch and uses the noise figure entries.
            var trace1Type = (NFTraceDataType)m_Trace1DataType.Value;
            var trace2Type = (NFTraceDataType)m_Trace2DataType.Value;

            EventConnectionManager.DisconnectEvents();

            // Removal uses the objects still in the fields, which are the ones bound for the
            // previous data types.
            if (!skipRemoval)
            {
                EventConnectionManager.Remove(m_YRefValue);
                EventConnectionManager.Remove(m_YScalePerDiv);
                EventConnectionManager.Remove(m_RefPosition);

                EventConnectionManager.Remove(m_Y2RefValue);
                EventConnectionManager.Remove(m_Y2ScalePerDiv);
                EventConnectionManager.Remove(m_Ref2Position);

            }

            // Each case asks SafeGet for the interface that type's parameters implement (relative
            // amplitude, plain double or temperature). All of them are stored in the common
            // IDoubleParameter fields.
            switch (trace1Type)
            {
            case NFTraceDataType.NoiseFigure:
            default:
                m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYRefValue);
                m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYScalePerDiv);
                m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.noiseFigureRefPosition);
                break;
            case NFTraceDataType.NoiseFactor:
                m_YRefValue = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYRefValue);
                m_YScalePerDiv = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYScalePerDiv);
                m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.noiseFactorRefPosition);
                break;
            case NFTraceDataType.Gain:
                m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYRefValue);
                m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYScalePerDiv);
                m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.gainRefPosition);
                break;
            case NFTraceDataType.YFactor:
                m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYRefValue);
                m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYScalePerDiv);
                m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.yFactorRefPosition);
                break;
            case NFTraceDataType.TEffective:
                m_YRefValue = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYRefValue);
                m_YScalePerDiv = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYScalePerDiv);
                m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.tEffectiveRefPosition);
                break;
            case NFTraceDataType.PHot:
                m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYRefValue);
                m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYScalePerDiv);
                m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.pHotRefPosition);
                break;
            case NFTraceDataType.PCold:
                m_YRefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYRefValue);
                m_YScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYScalePerDiv);
                m_RefPosition = DataDictionary.SafeGet<IEnumParameter>(NameStrings.pColdRefPosition);
                break;
            }
            // This uses the same mapping as trace 1, so the same data type on both traces gives
            // the same parameter objects in both field sets.
            switch (trace2Type)
            {
            case NFTraceDataType.NoiseFigure:
            default:
                m_Y2RefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYRefValue);
                m_Y2ScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYScalePerDiv);
                m_Ref2Position = DataDictionary.SafeGet<IEnumParameter>(NameStrings.noiseFigureRefPosition);
                break;
            case NFTraceDataType.NoiseFactor:
                m_Y2RefValue = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYRefValue);
                m_Y2ScalePerDiv = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYScalePerDiv);
                m_Ref2Position = DataDictionary.SafeGet<IEnumParameter>(NameStrings.noiseFactorRefPosition);
                break;
            case NFTraceDataType.Gain:
                m_Y2RefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYRefValue);
                m_Y2ScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYScalePerDiv);
                m_Ref2Position = DataDictionary.SafeGet<IEnumParameter>(NameStrings.gainRefPosition);
                break;
            case NFTraceDataType.YFactor:
                m_Y2RefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYRefValue);
                m_Y2ScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYScalePerDiv);
                m_Ref2Position = DataDictionary.SafeGet<IEnumParameter>(NameStrings.yFactorRefPosition);
                break;
            case NFTraceDataType.TEffective:
                m_Y2RefValue = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYRefValue);
                m_Y2ScalePerDiv = DataDictionary.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYScalePerDiv);
                m_Ref2Position = DataDictionary.SafeGet<IEnumParameter>(NameStrings.tEffectiveRefPosition);
                break;
            case NFTraceDataType.PHot:
                m_Y2RefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYRefValue);
                m_Y2ScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYScalePerDiv);
                m_Ref2Position = DataDictionary.SafeGet<IEnumParameter>(NameStrings.pHotRefPosition);
                break;
            case NFTraceDataType.PCold:
                m_Y2RefValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYRefValue);
                m_Y2ScalePerDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYScalePerDiv);
                m_Ref2Position = DataDictionary.SafeGet<IEnumParameter>(NameStrings.pColdRefPosition);
                break;
            }
            // A change to trace 1's scale resets the whole Y range. A change to trace 2's scale
            // only relabels and remaps trace 2, because trace 2 has no axis of its own.
            EventConnectionManager.Add(m_YRefValue, AmplitudeParamValueChanged);
            EventConnectionManager.Add(m_YScalePerDiv, AmplitudeParamValueChanged);
            EventConnectionManager.Add(m_RefPosition, AmplitudeParamValueChanged);

            EventConnectionManager.Add(m_Y2RefValue, Trace2AmplitudeParamValueChanged);
            EventConnectionManager.Add(m_Y2ScalePerDiv, Trace2AmplitudeParamValueChanged);
            EventConnectionManager.Add(m_Ref2Position, Trace2AmplitudeParamValueChanged);

            // On the constructor path (skipRemoval true), events stay disconnected here.
            if (!skipRemoval)
            {
                EventConnectionManager.ConnectEvents();
            }
        }

        /// <summary>
        /// Updates unit strings, marker readout names and trace labels for both data types, then
        /// recomputes the Y range. The types are read on the calling thread and captured for the
        /// UI-thread work, which uses the values from the moment of the call.
        /// </summary>
        private void InitAmplitudeYScale()
        {
            var currentTraceType = (NFTraceDataType)m_Trace1DataType.Value;
            var currentTrace2Type = (NFTraceDataType)m_Trace2DataType.Value;            
            ControlsHelper.SafeBeginInvoke(this, () => {
                // Trace 1's units go onto the graticule and the second marker readout line,
                // because trace 1 owns the drawn axis.
                switch (currentTraceType)
                {
                case NFTraceDataType.NoiseFigure:
                default:
                    m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Name = "Noise Figure: ";
                    m_ResultGraph.Traces[0].Label.Name = "NFIG";
                    break;
                case NFTraceDataType.NoiseFactor:
                    m_ResultGraph.Graticule.CustomPDivUnit = "/div";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Name = "Noise Factor: ";
                    m_ResultGraph.Traces[0].Label.Name = "NFACT";
                    break;
                case NFTraceDataType.Gain:
                    m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Name = "Gain: ";
                    m_ResultGraph.Traces[0].Label.Name = "GAIN";
                    break;
                case NFTraceDataType.YFactor:
                    m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Name = "Y-Factor: ";
                    m_ResultGraph.Traces[0].Label.Name = "YFACT";
                    break;
                case NFTraceDataType.TEffective:
                    m_ResultGraph.Graticule.CustomPDivUnit = " K/div";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "K";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Name = "T effective: ";
                    m_ResultGraph.Traces[0].Label.Name = "T EFF";
                    break;
                case NFTraceDataType.PHot:
                    m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Name = "P Hot: ";
                    m_ResultGraph.Traces[0].Label.Name = "P HOT";
                    break;
                case NFTraceDataType.PCold:
                    m_ResultGraph.Graticule.CustomPDivUnit = " dB/div";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.SecondLineText.Name = "P Cold: ";
                    m_ResultGraph.Traces[0].Label.Name = "P COLD";
                    break;
                }
                // Trace 2 shows its scale in separate labels with one decimal. For example, a
                // scale of 2.5 and a reference of 10 give "2.5 dB/div" and "Ref 10.0 dB". Trace
                // 2's marker values use the fourth readout line.
                switch (currentTrace2Type)
                {
                case NFTraceDataType.NoiseFigure:
                default:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Name = "Noise Figure: ";
                    m_ResultGraph.Traces[1].Label.Name = "NFIG";
                    break;
                case NFTraceDataType.NoiseFactor:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " /div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " ";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Unit = "";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Name = "Noise Factor: ";
                    m_ResultGraph.Traces[1].Label.Name = "NFACT";
                    break;
                case NFTraceDataType.Gain:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Name = "Gain: ";
                    m_ResultGraph.Traces[1].Label.Name = "GAIN";
                    break;
                case NFTraceDataType.YFactor:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Name = "Y-Factor: ";
                    m_ResultGraph.Traces[1].Label.Name = "YFACT";
                    break;
                case NFTraceDataType.TEffective:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " K/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " K";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Unit = "K";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Name = "T effective: ";
                    m_ResultGraph.Traces[1].Label.Name = "T EFF";
                    break;
                case NFTraceDataType.PHot:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Name = "P Hot: ";
                    m_ResultGraph.Traces[1].Label.Name = "P HOT";
                    break;
                case NFTraceDataType.PCold:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Unit = "dB";
                    m_ResultGraph.MarkerReadOut.FourthLineText.Name = "P Cold: ";
                    m_ResultGraph.Traces[1].Label.Name = "P COLD";
                    break;
                }
                // Recomputes trace 1's Y range, then redraws trace 2 and the limits with the new
                // units in place.
                AmplitudeParamValueChanged(this, EventArgs.Empty);
            });
        }
        
        #region Initialize
        /// <summary>
        /// Reads the fixed parameters the control watches. In the trace state arrays, index 0 is
        /// trace 1 and index 1 is trace 2.
        /// </summary>
        private void InitializeDataObjects()
        {
            var traceUpdateState = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateState);
            var traceDisplayState = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayState);
            this.m_TraceUpdateState = traceUpdateState[0];
            this.m_TraceDisplayState = traceDisplayState[0];
            this.m_Trace2UpdateState = traceUpdateState[1];
            this.m_Trace2DisplayState = traceDisplayState[1];
            
            this.m_Context = DataDictionary.SafeGet<IEnumParameter>("Context");
            // These fixed keys are only the starting binding; ContextValueChanged replaces both
            // with the current context's start and stop parameters.
            this.m_StartFreq = DataDictionary.SafeGet<IFrequencyParameter>("RFFreqStart");
            this.m_StopFreq = DataDictionary.SafeGet<IFrequencyParameter>("RFFreqStop");
            this.m_Trace1DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            this.m_Trace2DataType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
            this.m_GraticuleState = DataDictionary.SafeGet<IBooleanParameter>("GraticuleState");
            // DirtyMarker drives only the visibility of the graph's dirty marker, through
            // DirtyMarkerValueChanged.
            this.m_DirtyMarker = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");

            this.m_TablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.TablePosition);
            this.m_DisplayTablePosition = DataDictionary.SafeGet<IIntParameter>(NameStrings.DisplayTablePosition);
            this.m_SelectedTrace = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);

            m_DataDisplay = DataDictionary.SafeGet<IEnumParameter>(NameStrings.DataDisplay);
            m_RefTraceValid = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.RefTraceValid);
        }

        /// <summary>
        /// Hides the X end labels, sets margins and positions the reference label, then copies the
        /// current start and stop frequency. SetUpXRange(0, 100) is only a starting range until
        /// data is drawn.
        /// </summary>
        private void ConfigureGraph()
        {
            m_ResultGraph.XLeftText.Visible = false;
            m_ResultGraph.XRightText.Visible = false;
            m_ResultGraph.Graticule.XMarginRight = 10;
            m_ResultGraph.Graticule.YMarginBottom = 10;

            m_ResultGraph.DirtyMarker.Visible = false;

            m_ResultGraph.SetUpXRange(0, 100);

            m_ResultGraph.YRef.Visible = true;
            // YRef's text is written from the reference parameter's FormattedValue in
            // AmplitudeParamValueChanged.
            m_ResultGraph.YRef.UseExternalFormat = true;
            m_ResultGraph.YRef.X = 150;
            m_ResultGraph.YRef.Y = 51;
            m_ResultGraph.Graticule.ScalePDivYPos = 54;
            
            m_ResultGraph.StartFrequency = m_StartFreq.Value;
            m_ResultGraph.StopFrequency = m_StopFreq.Value;

            this.DefaultGraph = m_ResultGraph;
        }

        /// <summary>
        /// Reference trace 1 is purple and reference trace 2 is blue, in both live and view color.
        /// OnThemeChanged reapplies these colors for the None and Print themes.
        /// </summary>
        private void ConfigRefTrace()
        {
            m_ResultGraph.ReferenceTrace1.NormalColor = Color.Purple;
            m_ResultGraph.ReferenceTrace1.ViewColor = Color.Purple;
            m_ResultGraph.ReferenceTrace2.NormalColor = Color.Blue;
            m_ResultGraph.ReferenceTrace2.ViewColor = Color.Blue;
        }

        /// <summary>
        /// Registers the handlers for the watched parameters. The trace 1 scale parameters
        /// registered here are whichever are bound at that moment; later data type changes rebind
        /// them through InitializeDynamicAmplitudeParameters.
        /// </summary>
        protected override void InitializeEvents()
        {
            base.InitializeEvents();

            EventHandler amplitudeParamValueChanged = AmplitudeParamValueChanged;
            EventConnectionManager.Add(m_StartFreq, StartFreqValueChanged);
            EventConnectionManager.Add(m_StopFreq, StopFreqValueChanged);
            EventConnectionManager.Add(m_YRefValue, amplitudeParamValueChanged);
            EventConnectionManager.Add(m_YScalePerDiv, amplitudeParamValueChanged);
            EventConnectionManager.Add(m_RefPosition, amplitudeParamValueChanged);

            EventConnectionManager.Add(m_Context, ContextValueChanged);
            EventConnectionManager.Add(m_GraticuleState, GraticleStateValueChanged);
            EventConnectionManager.Add(m_TraceDisplayState, TraceDisplayStateValueChanged);
            EventConnectionManager.Add(m_TraceUpdateState, TraceUpdateStateValueChanged);
            EventConnectionManager.Add(m_Trace2DisplayState, Trace2DisplayStateValueChanged);
            EventConnectionManager.Add(m_Trace2UpdateState, Trace2UpdateStateValueChanged);

            EventConnectionManager.Add(m_Trace1DataType, CurrentTraceDataTypeValueChanged);
            EventConnectionManager.Add(m_Trace2DataType, CurrentTrace2DataTypeValueChanged);
            EventConnectionManager.Add(m_DirtyMarker, DirtyMarkerValueChanged);
            EventConnectionManager.Add(m_SelectedTrace, SelectedTraceValueChanged);

            EventConnectionManager.Add(m_DataDisplay, DataDisplayValueChanged);
            EventConnectionManager.Add(m_RefTraceValid, RefTraceValidValueChanged);
        }

        /// <summary>
        /// Removes registrations by parameter, using the objects held in the fields at the time of
        /// the call.
        /// </summary>
        protected override void UnInitializeEvents()
        {
            base.UnInitializeEvents();

            EventConnectionManager.Remove(m_StartFreq);
            EventConnectionManager.Remove(m_StopFreq);
            EventConnectionManager.Remove(m_YRefValue);
            EventConnectionManager.Remove(m_YScalePerDiv);
            EventConnectionManager.Remove(m_RefPosition);

            EventConnectionManager.Remove(m_Context);
            EventConnectionManager.Remove(m_GraticuleState);
            EventConnectionManager.Remove(m_TraceDisplayState);
            EventConnectionManager.Remove(m_TraceUpdateState);
            EventConnectionManager.Remove(m_Trace2DisplayState);
            EventConnectionManager.Remove(m_Trace2UpdateState);

            EventConnectionManager.Remove(m_Trace2DataType);
            EventConnectionManager.Remove(m_Trace1DataType);
            EventConnectionManager.Remove(m_DirtyMarker);
            EventConnectionManager.Remove(m_SelectedTrace);
            EventConnectionManager.Remove(m_DataDisplay);
            EventConnectionManager.Remove(m_RefTraceValid);
        }

        /// <summary>
        /// Designer-style setup of the graph: styles, fonts, a grid with 10 ticks on each axis, 18
        /// trace slots and default scale values, then adds the graph to the control's children.
        /// StartFrequency and StopFrequency are set to zero here and replaced later by
        /// ConfigureGraph.
        /// </summary>
        private void InitializeComponent()
        {
            UnitConversion unitConversion1 = new UnitConversion();
            this.SuspendLayout();
            // _border
            this._border.Size = new System.Drawing.Size(854, 245);
            // m_ResultGraph
            this.m_ResultGraph.AllowDrop = true;
            this.m_ResultGraph.AnnIsLinesTopAuto = true;
            this.m_ResultGraph.AnnotationOn = true;
            this.m_ResultGraph.AnnXColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            this.m_ResultGraph.AnnXNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)((Agilent.SA.Graph.DrawEngine.NumberType)(0));
            this.m_ResultGraph.AnnXTitle = "";
            this.m_ResultGraph.AnnXVisible = false;
            this.m_ResultGraph.AnnXYIsForeColor = true;
            this.m_ResultGraph.AnnYColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.White;
            this.m_ResultGraph.AnnYNumberType = (Xsa.Presentation.DrawEngineBase.NumberType)((Agilent.SA.Graph.DrawEngine.NumberType)(0));
            this.m_ResultGraph.AnnYTitle = "";
            this.m_ResultGraph.AnnYVisible = false;
            this.m_ResultGraph.BackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            this.m_ResultGraph.BorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)((Agilent.SA.Graph.DrawEngine.BorderType)(0));
            this.m_ResultGraph.DataAsStrings = new string[] {
            ""};
            this.m_ResultGraph.DataCount = 18;
            this.m_ResultGraph.DataXUnit = "";
            this.m_ResultGraph.DataYUnit = "";
            this.m_ResultGraph.DebugMask = 0;
            this.m_ResultGraph.DebugName = "";
            this.m_ResultGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_ResultGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ResultGraph.DrawAltColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
            this.m_ResultGraph.DrawBarType = (Xsa.Presentation.DrawEngineBase.BarDrawType)((Agilent.SA.Graph.DrawEngine.BarDrawType)(0));
            this.m_ResultGraph.DrawColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_ResultGraph.DrawGraphType = (Xsa.Presentation.DrawEngineBase.GraphDrawType)((Agilent.SA.Graph.DrawEngine.GraphDrawType)(5));
            this.m_ResultGraph.DrawLimit = (Xsa.Presentation.DrawEngineBase.DrawLimitType)((Agilent.SA.Graph.DrawEngine.DrawLimitType)(0));
            this.m_ResultGraph.DrawLineWidth = 0F;
            this.m_ResultGraph.DrawPointType = (Xsa.Presentation.DrawEngineBase.PointDrawType)((Agilent.SA.Graph.DrawEngine.PointDrawType)(0));
            this.m_ResultGraph.DrawShapeSize = 180;
            this.m_ResultGraph.DrawShapeType = (Xsa.Presentation.DrawEngineBase.ShapeDrawType)((Agilent.SA.Graph.DrawEngine.ShapeDrawType)(0));
            this.m_ResultGraph.DrawSymColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Lime;
            this.m_ResultGraph.DrawSymPilotShape = (Xsa.Presentation.DrawEngineBase.StateType)((Agilent.SA.Graph.DrawEngine.StateType)(0));
            this.m_ResultGraph.DrawSymPilotSize = 15F;
            this.m_ResultGraph.DrawSymStateShape = (Xsa.Presentation.DrawEngineBase.StateType)((Agilent.SA.Graph.DrawEngine.StateType)(0));
            this.m_ResultGraph.DrawSymStateSize = 15F;
            this.m_ResultGraph.DrawSymType = (Xsa.Presentation.DrawEngineBase.SymbolDrawType)((Agilent.SA.Graph.DrawEngine.SymbolDrawType)(0));
            this.m_ResultGraph.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ResultGraph.ForeColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.SystemColors.ButtonHighlight;
            this.m_ResultGraph.GraticuleOn = true;
            this.m_ResultGraph.GridBackColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Black;
            this.m_ResultGraph.GridBorderColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            this.m_ResultGraph.GridBorderLineWidth = 2F;
            this.m_ResultGraph.GridBorderStyle = (Xsa.Presentation.DrawEngineBase.BorderType)((Agilent.SA.Graph.DrawEngine.BorderType)(0));
            this.m_ResultGraph.GridColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Gray;
            this.m_ResultGraph.GridLineWidth = 1F;
            this.m_ResultGraph.GridText = new string[] {
            ""};
            this.m_ResultGraph.GridVisible = true;
            this.m_ResultGraph.GridXLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
            this.m_ResultGraph.GridXMaxDecades = 10;
            this.m_ResultGraph.GridXTicks = ((short)(10));
            this.m_ResultGraph.GridYLineType = (Xsa.Presentation.DrawEngineBase.GridDrawType)((Agilent.SA.Graph.DrawEngine.GridDrawType)(1));
            this.m_ResultGraph.GridYTicks = ((short)(10));
            this.m_ResultGraph.IsChanged = false;
            this.m_ResultGraph.IsCustomerMarker = false;
            this.m_ResultGraph.IsKeyTranslateEnable = false;
            this.m_ResultGraph.IsRefreshOnChanged = true;
            this.m_ResultGraph.Location = new System.Drawing.Point(0, 0);
            this.m_ResultGraph.MkrColor = (Xsa.Presentation.BaseColor.Color)System.Drawing.Color.Red;
            this.m_ResultGraph.MkrIsOnDataPoint = true;
            this.m_ResultGraph.MkrsCount = 0;
            this.m_ResultGraph.MkrShape = (Xsa.Presentation.DrawEngineBase.MkrShapeType)((Agilent.SA.Graph.DrawEngine.MkrShapeType)(0));
            this.m_ResultGraph.MkrsIsCustom = true;
            this.m_ResultGraph.MkrVisible = false;
            this.m_ResultGraph.Name = "m_ResultGraph";
            this.m_ResultGraph.NumHDisplayLines = 2;
            this.m_ResultGraph.NumOfTraces = 18;
            this.m_ResultGraph.SclXCoordinate = (Xsa.Presentation.DrawEngineBase.XCoordType)((Agilent.SA.Graph.DrawEngine.XCoordType)(0));
            this.m_ResultGraph.SclXDataMax = 10000000D;
            this.m_ResultGraph.SclXDataMin = 1000000D;
            this.m_ResultGraph.SclXStyle = (Xsa.Presentation.DrawEngineBase.XAxisType)((Agilent.SA.Graph.DrawEngine.XAxisType)(0));
            this.m_ResultGraph.SclYCoordinate = (Xsa.Presentation.DrawEngineBase.YCoordType)((Agilent.SA.Graph.DrawEngine.YCoordType)(0));
            this.m_ResultGraph.SclYMax = 0D;
            this.m_ResultGraph.SclYMin = -120D;
            this.m_ResultGraph.SclYStyle = (Xsa.Presentation.DrawEngineBase.YAxisType)((Agilent.SA.Graph.DrawEngine.YAxisType)(0));
            this.m_ResultGraph.SelectedMarker = 1;
            this.m_ResultGraph.SelectedTrace = 1;
            this.m_ResultGraph.Size = new System.Drawing.Size(854, 245);
            this.m_ResultGraph.StartFrequency = 0;
            this.m_ResultGraph.StopFrequency = 0;
            this.m_ResultGraph.TabIndex = 1;
            this.m_ResultGraph.Title = "";
            this.m_ResultGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_ResultGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            unitConversion1.CurrentUnit = YUnitType.dBPeriSec1;
            this.m_ResultGraph.YUnitConversion = unitConversion1;
            // NFGraphResult
            this.Controls.Add(this.m_ResultGraph);
            DefaultGraph = m_ResultGraph;
            this.Name = "NFGraphResult";
            this.Size = new System.Drawing.Size(854, 245);
            this.Controls.SetChildIndex(this.m_ResultGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replays the change handlers with null sender and arguments so a freshly activated
        /// control reflects the current parameters. The handlers do not use their arguments, so
        /// null is accepted. InitAmplitudeYScale runs before the type handlers, which run it again
        /// after rebinding.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            DirtyMarkerValueChanged(null, null);
            InitAmplitudeYScale();
            SelectedTraceValueChanged(null, null);
            StartFreqValueChanged(null, null);
            StopFreqValueChanged(null, null);
            AmplitudeParamValueChanged(null, null);
            ContextValueChanged(null, null);
            GraticleStateValueChanged(null, null);
            TraceDisplayStateValueChanged(null, null);
            TraceUpdateStateValueChanged(null, null);
            Trace2DisplayStateValueChanged(null, null);
            Trace2UpdateStateValueChanged(null, null);
            CurrentTraceDataTypeValueChanged(null, null);
            CurrentTrace2DataTypeValueChanged(null, null);
            DirtyMarkerValueChanged(null, null);
            DataDisplayValueChanged(null, null);
            RefTraceValidValueChanged(null, null);
        }
        #endregion
        
        /// <summary>
        /// Entry point for new result data. Inside one SafeBeginInvoke call it sets trace
        /// visibility, draws results and reference traces, draws limit lines, updates the table
        /// indicator and invalidates the graph. The arrays are the frequency list, trace 1 values
        /// and trace 2 values; yPos and y2Pos are modified in place.
        /// </summary>
        public void DrawTraces(double[] xPos, double[] yPos, double[] y2Pos)
        {
            ControlsHelper.SafeBeginInvoke(this, () => {
                UpdateTraceVisiablity();
                DrawResultsAndRefTraces(xPos, yPos, y2Pos);
                DrawLimits();
                UpdateIndicator();
                UpdateDislayTablePosition();
                m_ResultGraph.Invalidate();
            });
        }
        
        /// <summary>
        /// Draws both result traces, adds the reference traces when they are enabled, and then
        /// refreshes the whole graph.
        /// </summary>
        private void DrawResultsAndRefTraces(double[] xPos, double[] yPos, double[] y2Pos)
        {
            DrawResults(xPos, yPos, y2Pos);

            NoiseFigureEnums.DataDisplay dataDisplay = (NoiseFigureEnums.DataDisplay)m_DataDisplay.Value;
            bool isDisplayRef = (dataDisplay == NoiseFigureEnums.DataDisplay.ReferenceOnly ||
                                                dataDisplay == NoiseFigureEnums.DataDisplay.DataAndReference);
            // Reference traces are redrawn only when DataDisplay is ReferenceOnly or
            // DataAndReference, RefTraceValid is true and the reference frequency list is not
            // empty. Otherwise they keep their previous data, and UpdateTraceVisiablity decides
            // whether they show.
            if (isDisplayRef && m_RefTraceValid.Value)
            {
                var freqList = m_RefTrace.FreqList;
                var ref1 = m_RefTrace.RefTrace1;
                var ref2 = m_RefTrace.RefTrace2;
                if (freqList.Length != 0)
                {
                    DrawRefTraces(freqList, ref1, ref2);
                }
            }
            m_ResultGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.All);
        }

        /// <summary>
        /// Reference 1 is in trace 1 units and is drawn as it is. Reference 2 is mapped onto trace
        /// 1's axis, like the trace 2 result.
        /// </summary>
        private void DrawRefTraces(double[] xPos, double[] ref1Pos, double[] ref2Pos)
        {
            MakeUpTrace(ref1Pos);
            DrawTrace(m_ResultGraph.ReferenceTrace1, xPos, ref1Pos);

            MakeUpTrace(ref2Pos);
            // The copy keeps the scale conversion out of ref2Pos, so the reference source is not
            // converted again on every draw. MakeUpTrace has already rewritten invalid points in
            // ref2Pos itself.
            double[] copyTrace = new double[ref2Pos.Length];
            for (int i = 0; i < ref2Pos.Length; ++i)
            {
                copyTrace[i] = ref2Pos[i];
            }
            DoTransTrace2ScaleToTrace1(copyTrace);
            DrawTrace(m_ResultGraph.ReferenceTrace2, xPos, copyTrace);
        }

        /// <summary>
        /// Chooses which of the four traces are on from DataDisplay. Result traces follow their
        /// display-state parameters except in ReferenceOnly mode, and reference traces are on in
        /// both modes that include them. Any other DataDisplay value leaves all four as they were.
        /// </summary>
        private void UpdateTraceVisiablity()
        {
            NoiseFigureEnums.DataDisplay dataDisplay = (NoiseFigureEnums.DataDisplay)m_DataDisplay.Value;
            var isTraceVisible = m_TraceDisplayState.Value;
            var isTrace2Visible = m_Trace2DisplayState.Value;
            switch (dataDisplay)
            {
            case NoiseFigureEnums.DataDisplay.DataOnly:
                m_ResultGraph.Traces[0].On = isTraceVisible;
                m_ResultGraph.Traces[1].On = isTrace2Visible;
                m_ResultGraph.ReferenceTrace1.On = false;
                m_ResultGraph.ReferenceTrace2.On = false;
                break;
            case NoiseFigureEnums.DataDisplay.ReferenceOnly:
                m_ResultGraph.Traces[0].On = false;
                m_ResultGraph.Traces[1].On = false;
                m_ResultGraph.ReferenceTrace1.On = true;
                m_ResultGraph.ReferenceTrace2.On = true;
                break;
            case NoiseFigureEnums.DataDisplay.DataAndReference:
                m_ResultGraph.Traces[0].On = isTraceVisible;
                m_ResultGraph.Traces[1].On = isTrace2Visible;
                m_ResultGraph.ReferenceTrace1.On = true;
                m_ResultGraph.ReferenceTrace2.On = true;                
                break;
            }
        }

        /// <summary>
        /// The order matters: invalid points become double.MaxValue before the trace 2 conversion,
        /// which skips that value so it is not rescaled into a drawable number.
        /// </summary>
        private void DrawResults(double[] xPos, double[] yPos, double[] y2Pos)
        {
            MakeUpTrace(yPos);
            MakeUpTrace(y2Pos);
            // A trace that is not updating is drawn in view mode, with its ViewColor.
            m_ResultGraph.Traces[0].ViewMode = !m_TraceUpdateState.Value;            
            m_ResultGraph.Traces[1].ViewMode = !m_Trace2UpdateState.Value;
            // The frequency span comes from trace 1's arrays only.
            UpdateStartStopFreq(xPos, yPos);
            DrawTrace(m_ResultGraph.Traces[0], xPos, yPos);
            DoTransTrace2ScaleToTrace1(y2Pos);
            DrawTrace(m_ResultGraph.Traces[1], xPos, y2Pos);
        }
        
        /// <summary>
        /// Sets the graph's frequency span from the X values. A length mismatch or an empty array
        /// leaves the span unchanged. A single point gets plus and minus 10 percent around it, so 1
        /// GHz gives 0.9 to 1.1 GHz. Otherwise the first and last X values become start and stop.
        /// </summary>
        private void UpdateStartStopFreq(double[] xPos, double[] yPos)
        {
            if (xPos.Length != yPos.Length) 
                return;
            if (xPos.Length == 1 && yPos.Length == 1)
            {
                m_ResultGraph.StartFrequency = xPos[0] - xPos[0] * 0.1;
                m_ResultGraph.StopFrequency = xPos[0] + xPos[0] * 0.1;
            }
            else if (xPos.Length != 0) 
            {
                m_ResultGraph.StartFrequency = xPos[0];
                m_ResultGraph.StopFrequency = xPos[xPos.Length - 1];
            }
        }

        private void UpdateIndicator()
        {
            m_ResultGraph.IndicatorPosition = m_TablePosition.Value;
        }

        /// <summary>
        /// Runs on every draw, so DisplayTablePosition follows the table position of the data last
        /// drawn.
        /// </summary>
        private void UpdateDislayTablePosition()
        {
            m_DisplayTablePosition.Value = m_TablePosition.Value;
        }

        /// <summary>
        /// Re-reads the display frequency list and both result arrays from the dictionary and draws
        /// them. The change handlers use this to redraw after a setting changes.
        /// </summary>
        private void DrawTraces()
        {
            double[] xPos = GetDisplayFrequencyList();
            double[] yPos = GetTrace1Results();
            double[] y2Pos = GetTrace2Results();
            DrawTraces(xPos, yPos, y2Pos);
        }

        /// <summary>
        /// A length mismatch skips the trace entirely, leaving its old data and point count. A
        /// single point is drawn as a point with OnePointLine set; two or more points are drawn as
        /// a connected trace.
        /// </summary>
        private void DrawTrace(BasicTrace trace, double[] xPos, double[] yPos)
        {
            if (xPos.Length != yPos.Length)
                return;

            trace.NumValidPoints = xPos.Length;
            if (xPos.Length == 1 && yPos.Length == 1)
            {
                trace.DrawMode = TraceDrawMode.DrawPoints;
                trace.OnePointLine = true;
                trace.Update(xPos, yPos);
            }
            else
            {
                trace.DrawMode = TraceDrawMode.DrawTrace;
                trace.OnePointLine = false;
                trace.Update(xPos, yPos);
            }
        }

        /// <summary>
        /// Replaces NaN and negative infinity in place with double.MaxValue, the value the scale
        /// conversion skips. Positive infinity is left unchanged.
        /// </summary>
        private void MakeUpTrace(double[] yPos)
        {
            for (int i = 0; i < yPos.Length; i ++)
            {
                if (double.IsNaN(yPos[i]) || double.IsNegativeInfinity(yPos[i]))
                {
                    yPos[i] = double.MaxValue;
                }
            }
        }

        /// <summary>
        /// Draws limit line i on graph trace i + 4, colored with the ViewColor of the trace it
        /// belongs to. LimitType picks the upper or lower Y points, and X and Y are cut to the
        /// shorter length, so 5 X points and 3 Y points give 3 drawn points.
        /// </summary>
        private void DrawLimits()
        {
            ControlsHelper.SafeBeginInvoke(this, () => {
                var limitDisplayes = DataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
                var limitTraces = DataDictionary.SafeGet<IIntParameterArray>("LimitTrace");
                var limitXs = DataDictionary.SafeGet<IListParameterArray>("LimitX");
                var limitLowers = DataDictionary.SafeGet<IListParameterArray>("LimitLower");
                var limitUppers = DataDictionary.SafeGet<IListParameterArray>("LimitUpper");
                var limitTypes = DataDictionary.SafeGet<IEnumParameterArray>("LimitType");
                // The loop count comes from LimitTrace, and the other limit arrays are indexed
                // with the same i.
                for (int i = 0; i < limitTraces.Size; i++)
                {
                    var limitType = (LimitUpperLower)limitTypes[i].Value;
                    // traceIndex is 1-based: 1 means trace 1 and 2 means trace 2, which is why the
                    // color comes from Traces[traceIndex - 1].
                    int traceIndex = limitTraces[i].Value;
                    bool limitDisplay = limitDisplayes[i].Value;
                    double[] xPoints = (double[])limitXs[i].Value.ToArray();
                    double[] yPoints;
                    int limitTraceIndex = i + 4;
                    if (limitType == LimitUpperLower.Upper)
                    {
                        yPoints = (double[])limitUppers[i].Value.ToArray();
                    }
                    else
                    {
                        yPoints = (double[])limitLowers[i].Value.ToArray();
                    }
                    int minLength = Math.Min(xPoints.Length, yPoints.Length);
                    double[] xPoints2 = new double[minLength];
                    double[] yPoints2 = new double[minLength];
                    for (int j = 0; j < minLength; j++)
                    {
                        xPoints2[j] = xPoints[j];
                        yPoints2[j] = yPoints[j];
                    }
                    m_ResultGraph.Traces[limitTraceIndex].NormalColor = m_ResultGraph.Traces[traceIndex - 1].ViewColor;
                    m_ResultGraph.Traces[limitTraceIndex].ViewMode = false;
                    if (limitDisplay)
                    {
                        // With no X points, the trace's RawData is cleared before the empty update
                        // below.
                        if (xPoints.Length == 0)
                        {
                            m_ResultGraph.Traces[limitTraceIndex].RawData.Clear();
                        }
                        m_ResultGraph.Traces[limitTraceIndex].On = true;
                        m_ResultGraph.Traces[limitTraceIndex].DrawMode = TraceDrawMode.DrawTrace;
                        m_ResultGraph.Traces[limitTraceIndex].OnePointLine = false;
                        // Trace 2 limits are in trace 2 units, so they are mapped onto trace 1's
                        // axis like the trace 2 result. Trace 1 limits are drawn unchanged.
                        if (traceIndex == 2)
                        {
                            DoTransTrace2ScaleToTrace1(yPoints2);
                        }
                        m_ResultGraph.Traces[limitTraceIndex].Update(xPoints2, yPoints2);
                    }
                    else
                    {
                        m_ResultGraph.Traces[limitTraceIndex].On = false;
                    }
                }
            });
        }

        /// <summary>
        /// Redraws only trace 2 from fresh dictionary data after a scale change; trace 1 values
        /// need no conversion against the new axis. The update is skipped if the frequency list and
        /// trace 2 array lengths differ.
        /// </summary>
        private void UpdateTrace2()
        {
            var freqListValue = GetDisplayFrequencyList();
            var trace2Result = GetTrace2Results();
            MakeUpTrace(trace2Result);
            if (freqListValue.Length == trace2Result.Length)
            {
                DoTransTrace2ScaleToTrace1(trace2Result);
                m_ResultGraph.Traces[1].Update(freqListValue, trace2Result);
            }
        }
        
        /// <summary>
        /// This delegate type has the same signature as InitializeDynamicAmplitudeParameters.
        /// </summary>
        private delegate void DynamicAmplitudeParamDelegate(bool skipRemoval);
        #region Event
        private void CurrentTraceDataTypeValueChanged(Object sender, EventArgs e)
        {
            // Rebinding runs on the calling thread before the UI work, so the label, units and
            // redraw below use the parameters for the new type.
            InitializeDynamicAmplitudeParameters(false);
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_ResultGraph.ResultTypeLabel.FormatedString = m_Trace1DataType.Members[m_Trace1DataType.Value].DisplayName;
                InitAmplitudeYScale();
                DrawTraces();
            });
        }

        private void CurrentTrace2DataTypeValueChanged(Object sender, EventArgs e)
        {
            InitializeDynamicAmplitudeParameters(false);
            
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_ResultGraph.Result2TypeLabel.FormatedString = m_Trace2DataType.Members[m_Trace2DataType.Value].DisplayName;
                InitAmplitudeYScale();
                // Redraws trace 2's own scale labels after InitAmplitudeYScale has set their text
                // for the new type.
                m_ResultGraph.DrawScale2();
                DrawTraces();
            });
        }

        private void TraceDisplayStateValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_ResultGraph.Traces[0].On = m_TraceDisplayState.Value;
                DrawTraces();
            });
        }

        /// <summary>
        /// The title color shows whether trace 1 is live: NormalColor while updating, ViewColor
        /// when held.
        /// </summary>
        private void TraceUpdateStateValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {                
                if (m_TraceUpdateState.Value)
                {
                    m_ResultGraph.TitleColor = m_ResultGraph.Traces[0].NormalColor;
                    m_ResultGraph.Traces[0].ViewMode = false;
                }
                else
                {
                    m_ResultGraph.TitleColor = m_ResultGraph.Traces[0].ViewColor;
                    m_ResultGraph.Traces[0].ViewMode = true;
                }
                DrawTraces();
            });
        }

        private void Trace2DisplayStateValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_ResultGraph.Traces[1].On = m_Trace2DisplayState.Value;
                DrawTraces();
            });
        }

        private void Trace2UpdateStateValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                if (m_Trace2UpdateState.Value)
                {
                    m_ResultGraph.Title2Color = m_ResultGraph.Traces[1].NormalColor;
                    m_ResultGraph.Traces[1].ViewMode = false;
                }
                else
                {
                    m_ResultGraph.Title2Color = m_ResultGraph.Traces[1].ViewColor;
                    m_ResultGraph.Traces[1].ViewMode = true;
                }
                DrawTraces();
            });
        }

        private void DataDisplayValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                DrawTraces();
            });
        }

        private void RefTraceValidValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                DrawTraces();
            });
        }
        
        /// <summary>
        /// Only switches the graticule on or off; the trace data is not redrawn.
        /// </summary>
        private void GraticleStateValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_ResultGraph.GraticuleOn = m_GraticuleState.Value;
            });
        }

        private void StartFreqValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_ResultGraph.StartFrequency = m_StartFreq.Value;
            });            
        }

        private void StopFreqValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_ResultGraph.StopFrequency = m_StopFreq.Value;
            });            
        }

        /// <summary>
        /// Recomputes trace 1's Y range as ten divisions placed by the reference position: Top puts
        /// the reference at the top, Bottom at the bottom, and Middle or any other value centers
        /// it. With reference 10 and 2 per division, Top gives -10 to 10, Middle gives 0 to 20 and
        /// Bottom gives 10 to 30.
        /// </summary>
        private void AmplitudeParamValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                double ydivision = m_YScalePerDiv.Value;
                double yRefValue = m_YRefValue.Value;
                double minValue, maxValue;
                var refPos = (NoiseFigureEnums.RefPosition)m_RefPosition.Value;
                switch (refPos)
                {
                case NoiseFigureEnums.RefPosition.Top:
                    maxValue = yRefValue;
                    minValue = maxValue - 10 * ydivision;
                    break;
                case NoiseFigureEnums.RefPosition.Middle:
                    maxValue = yRefValue + 10 * ydivision / 2;
                    minValue = yRefValue - 10 * ydivision / 2;
                    break;
                case NoiseFigureEnums.RefPosition.Bottom:
                    maxValue = yRefValue + 10 * ydivision;
                    minValue = yRefValue;
                    break;
                default:
                    maxValue = yRefValue + 10 * ydivision / 2;
                    minValue = yRefValue - 10 * ydivision / 2;
                    break;
                }
                m_ResultGraph.SetUpYRange(minValue, maxValue);
                m_ResultGraph.YRef.FormatedString = m_YRefValue.FormattedValue;
                // Trace 2 and its limits are drawn converted to trace 1's axis, so they are
                // converted again from fresh data whenever that axis changes.
                UpdateTrace2();
                DrawLimits();
            });
        }

        /// <summary>
        /// A change to trace 2's scale moves no axis. The handler rewrites trace 2's scale and
        /// reference labels in that type's unit, redraws them, and remaps trace 2 onto trace 1's
        /// axis.
        /// </summary>
        private void Trace2AmplitudeParamValueChanged(object sender, EventArgs e)
        {   
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                switch ((NFTraceDataType)m_Trace2DataType.Value)
                {
                case NFTraceDataType.NoiseFigure:
                default:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    break;
                case NFTraceDataType.NoiseFactor:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " /div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " ";
                    break;
                case NFTraceDataType.Gain:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    break;
                case NFTraceDataType.YFactor:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    break;
                case NFTraceDataType.TEffective:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " K/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " K";
                    break;
                case NFTraceDataType.PHot:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    break;
                case NFTraceDataType.PCold:
                    m_ResultGraph.Result2ScaleLabel.FormatedString = m_Y2ScalePerDiv.Value.ToString("F1") + " dB/div";
                    m_ResultGraph.Result2RefLabel.FormatedString = "Ref " + m_Y2RefValue.Value.ToString("F1") + " dB";
                    break;
                }
                m_ResultGraph.DrawScale2();
                UpdateTrace2();
            });
        }

        private void ContextValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                // The frequency parameters are swapped for the new context, and their events move
                // with them. The graph values are then refreshed.
                EventConnectionManager.Remove(m_StartFreq);
                EventConnectionManager.Remove(m_StopFreq);
                m_StartFreq = NoiseFigureFunctions.GetCurrentStartFrequency(DataDictionary);
                m_StopFreq = NoiseFigureFunctions.GetCurrentStopFrequency(DataDictionary);
                EventConnectionManager.Add(m_StartFreq, StartFreqValueChanged);
                EventConnectionManager.Add(m_StopFreq, StopFreqValueChanged);
                StartFreqValueChanged(sender, e);
                StopFreqValueChanged(sender, e);
            });
        }

        private void DirtyMarkerValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                m_ResultGraph.DirtyMarker.Visible = m_DirtyMarker.Value;
            });
        }

        /// <summary>
        /// Runs directly on the calling thread, unlike most handlers here. Trace1 maps to graph
        /// index 1, and any other value maps to 2.
        /// </summary>
        private void SelectedTraceValueChanged(Object sender, EventArgs e)
        {
            m_ResultGraph.SelectedTraceIndex = ((NoiseFigureEnums.MarkerTraceEnum)m_SelectedTrace.Value == NoiseFigureEnums.MarkerTraceEnum.Trace1) ? 1 : 2;
        }

        /// <summary>
        /// Sets the title and annotation colors for the current theme. In the None, High_Contrast
        /// and Print themes, brightness follows trace 1's update state only, so title 2 is also
        /// dimmed when trace 1 is held. Reference trace colors are reapplied only for None and
        /// Print; the other themes leave them as last set.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            switch (m_ResultGraph.Themes.CurrentValue)
            {
                case ColorThemes.Type.None:
                    if (m_TraceUpdateState.Value)
                    {
                        m_ResultGraph.TitleColor = Color.Yellow;
                        m_ResultGraph.Graticule.AnnotColor = Color.Yellow;
                        m_ResultGraph.Title2Color = Color.Aqua;
                    }
                    else
                    {
                        m_ResultGraph.TitleColor = Color.Olive;
                        m_ResultGraph.Graticule.AnnotColor = Color.Olive;
                        m_ResultGraph.Title2Color = Color.DeepSkyBlue;                        
                    }
                    ConfigRefTrace();
                    break;
                case ColorThemes.Type.High_Contrast:
                    if (m_TraceUpdateState.Value)
                    {
                        m_ResultGraph.TitleColor = Color.White;
                        m_ResultGraph.Graticule.AnnotColor = Color.White;
                        m_ResultGraph.Title2Color = Color.White;
                    }
                    else
                    {
                        m_ResultGraph.TitleColor = Color.Gray;
                        m_ResultGraph.Graticule.AnnotColor = Color.Gray;
                        m_ResultGraph.Title2Color = Color.Gray;
                    }
                    break;
                case ColorThemes.Type.Print:
                    if (m_TraceUpdateState.Value)
                    {
                        m_ResultGraph.TitleColor = Color.Orange;
                        m_ResultGraph.Graticule.AnnotColor = Color.Orange;
                        m_ResultGraph.Title2Color = Color.Blue;
                    }
                    else
                    {
                        m_ResultGraph.TitleColor = Color.Olive;
                        m_ResultGraph.Graticule.AnnotColor = Color.Olive;
                        m_ResultGraph.Title2Color = Color.DeepSkyBlue;
                    }
                    ConfigRefTrace();
                    break;
                case ColorThemes.Type.Print_No_Background:
                    m_ResultGraph.TitleColor = Color.Black;
                    m_ResultGraph.Graticule.AnnotColor = Color.Black;
                    m_ResultGraph.Title2Color = Color.Black;
                    break;
            }
            // Only the graph layer is refreshed, because trace data is unchanged by a theme
            // switch.
            m_ResultGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Graph);
        }

        /// <summary>
        /// Lets the owner free the graph traces' resources. Dispose in this class does not call it.
        /// </summary>
        public void ReleaseResources()
        {
            m_ResultGraph.Traces.ReleaseResources();
        }
        #endregion

        #region private function
        /// <summary>
        /// Trace 2's values are element 1 of ResultTraceArray; GetTrace1Results reads element 0.
        /// </summary>
        private double[] GetTrace2Results()
        {
            var resultTraceArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            return (double[])resultTraceArray[1].Value.ToArray();
        }

        private double[] GetTrace1Results()
        {
            var resultTraceArray = DataDictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            return (double[])resultTraceArray[0].Value.ToArray();
        }

        /// <summary>
        /// The same display frequency list is the X data for both result traces.
        /// </summary>
        private double[] GetDisplayFrequencyList()
        {
            var displayFreqList = DataDictionary.SafeGet<IListParameter>(NameStrings.DisplayFreqList);
            return (double[])displayFreqList.Value.ToArray();
        } 

        /// <summary>
        /// Maps trace 2 values in place onto trace 1's axis so both share one graticule. A value's
        /// offset in divisions from trace 2's reference becomes the same offset in divisions from
        /// trace 1's reference. When the two references sit at different positions, one of them is
        /// first moved to the other's position.
        /// </summary>
        private void DoTransTrace2ScaleToTrace1(double[] yPos2)
        {
            double yScalePerDiv = m_YScalePerDiv.Value;
            double y2ScalePerDiv = m_Y2ScalePerDiv.Value;
            double yRefValue = m_YRefValue.Value;
            double y2RefValue = m_Y2RefValue.Value;
            switch ((NoiseFigureEnums.RefPosition)m_RefPosition.Value)
            {
                // With trace 1 at Top, trace 1's reference is moved down to where trace 2's sits:
                // five divisions for Middle, ten for Bottom.
                case NoiseFigureEnums.RefPosition.Top:
                    if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Middle)
                    {
                        yRefValue -= 5 * yScalePerDiv;
                    }
                    else if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Bottom)
                    {
                        yRefValue -= 10 * yScalePerDiv;
                    }
                    break;
                // With trace 1 centered, trace 2's reference is moved to its own middle instead:
                // Top subtracts five trace 2 divisions and Bottom adds them.
                case NoiseFigureEnums.RefPosition.Middle:
                    if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Top)
                    {
                        y2RefValue -= 5 * y2ScalePerDiv;
                    }
                    else if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Bottom)
                    {
                        y2RefValue += 5 * y2ScalePerDiv;
                    }
                    break;
                // With trace 1 at Bottom, trace 1's reference is moved up five divisions for
                // Middle or ten for Top.
                case NoiseFigureEnums.RefPosition.Bottom:
                    if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Middle)
                    {
                        yRefValue += 5 * yScalePerDiv;
                    }
                    else if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Top)
                    {
                        yRefValue += 10 * yScalePerDiv;
                    }
                    break;
            }
            // For example, with trace 1 at Top, reference 10 and 2 per division, and trace 2 at
            // Top, reference 50 and 5 per division, 40 becomes (40 - 50) / 5 * 2 + 10 = 6: two
            // divisions below the top on both scales. double.MaxValue points are left alone, and a
            // zero trace 2 scale divides by zero, giving infinity or NaN.
            for (int i = 0; i < yPos2.Length; i++)
            {
                if (yPos2[i] != double.MaxValue)
                {
                    yPos2[i] = (yPos2[i] - y2RefValue) / y2ScalePerDiv * yScalePerDiv + yRefValue;
                }
            }
        }

        /// <summary>
        /// Single-value form of the same mapping for callers outside this class; unlike the array
        /// form, it also converts double.MaxValue. With trace 1 at Top, reference 10 and 2 per
        /// division, and trace 2 at Middle, reference 25 and 5 per division, trace 1's reference
        /// moves to 0, and 25 maps to 0, the middle of the -10 to 10 range.
        /// </summary>
        public double TransTrace2ScaleToTrace1(double yPos2)
        {
            double yScalePerDiv = m_YScalePerDiv.Value;
            double y2ScalePerDiv = m_Y2ScalePerDiv.Value;
            double yRefValue = m_YRefValue.Value;
            double y2RefValue = m_Y2RefValue.Value;
            switch ((NoiseFigureEnums.RefPosition)m_RefPosition.Value)
            {
                case NoiseFigureEnums.RefPosition.Top:
                    if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Middle)
                    {
                        yRefValue -= 5 * yScalePerDiv;
                    }
                    else if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Bottom)
                    {
                        yRefValue -= 10 * yScalePerDiv;
                    }
                    break;
                case NoiseFigureEnums.RefPosition.Middle:
                    if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Top)
                    {
                        y2RefValue -= 5 * y2ScalePerDiv;
                    }
                    else if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Bottom)
                    {
                        y2RefValue += 5 * y2ScalePerDiv;
                    }
                    break;
                case NoiseFigureEnums.RefPosition.Bottom:
                    if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Middle)
                    {
                        yRefValue += 5 * yScalePerDiv;
                    }
                    else if ((NoiseFigureEnums.RefPosition)m_Ref2Position.Value == NoiseFigureEnums.RefPosition.Top)
                    {
                        yRefValue += 10 * yScalePerDiv;
                    }
                    break;
            }
            double yPosRet = (yPos2 - y2RefValue) / y2ScalePerDiv * yScalePerDiv + yRefValue;
            return yPosRet;
        }
        #endregion
    }
}
