/*
 * Builds the view for the TOI measurement, with a graph stacked above a metrics panel and a
 * measurement bar docked at the top. The constructor looks up several parameters by name in the
 * measurement's data dictionary and subscribes to their change events. Each change handler queues
 * an update onto the control's thread, which then pushes the new value into the graph and metrics.
 * A system-wide theme setting is mapped onto the graph's color theme, and the two controls share
 * that theme. The front-panel key overrides choose which soft panel opens, and Dispose detaches
 * the measurement bar before the base cleanup runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Toi
{
    [DesignerCategory("")]//don't use visual designer
    public class ToiViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// The measurement's data dictionary, which every parameter lookup in this class reads by
        /// name.
        /// </summary>
        private IDataDictionary m_data;
        private ToiMeasBar m_measBar;

        private DualHorzResultView m_resultsView;
        private GraphControl m_graph;
        private MetricsControl m_metrics;
        private IEnumParameter m_themes;
        private IAmplitudeParameter m_refValue;
        private IFrequencyParameter m_frequencyOffset;
        private IRelativeAmplitudeParameter m_refLevelOffset;
        private IAmplitudeUnitParameter m_yUnits;

        public ToiViewContainer(IMeasurement meas, IApplicationView parentView)
            : base(meas, parentView)
        {
            m_data = meas.DataDictionary;

            // This lookup can come back null, so the handler is wired only when the parameter
            // exists. The same pattern is used for the reference level offset and the Y unit
            // below.
            m_frequencyOffset = m_data.SafeGet<IFrequencyParameter>("Frequency Offset");
            if (m_frequencyOffset != null)
            {
                EventConnectionManager.Add(m_frequencyOffset, OnFrequencyOffsetChanged);
            }

            m_refLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            if (m_refLevelOffset != null)
            {
                EventConnectionManager.Add(m_refLevelOffset, OnRflOffsetChanged);
            }

            m_yUnits = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            if (m_yUnits != null)
            {
                EventConnectionManager.Add(m_yUnits, OnYUnitChanged);
            }

            InitializeComponent();
            // Intialize creates m_graph and m_metrics, and ThemeChanged and UpdateYUnitInGraph
            // dereference both. It must therefore run before those calls further down.
            Intialize();


            m_measBar = new ToiMeasBar(meas);
            MeasurementBar = m_measBar;
            m_measBar.Dock = DockStyle.Top;
            Controls.Add(m_measBar);

            UpdateAssociations();
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);
          
            // Read here because UpdateYUnitInGraph, called at the end of the constructor, formats
            // this value into the graph's reference level text.
            m_refValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");

            ISystemDataService service = InstrumentServiceProvider
                .GetService<ISystemDataService>();
            if (service != null)
            {
                m_themes = (IEnumParameter)service["Themes"];
                EventConnectionManager.Add(m_themes, ThemeChanged);
                // Called once directly with null arguments, so the graph starts in the current
                // system theme instead of waiting for the first change.
                ThemeChanged(this, null);
            }
            Interval = 35;
            if (m_yUnits != null)
                UpdateYUnitInGraph();
            IsDynamic = true;
        }

        private void Intialize()
        {
            TerminationProvider = new SOAppsTerminationProvider(m_data);
            //default the panel
            DefaultPanel = new SoftPanelActivationInfo(typeof (FrequencyPanelAuto));

            // The object initializer also stores the two controls in m_metrics and m_graph. Both
            // controls are built on the same DataDictionary, with the graph on top and the metrics
            // underneath.
            m_resultsView = new DualHorzResultView
                                {
                                    BottomResult = m_metrics = new MetricsControl(DataDictionary),
                                    TopResult = m_graph = new GraphControl(DataDictionary),
                                };
            m_resultsView.CurrentWindow = m_graph;
            ActiveView(m_resultsView);
            DefaultView = m_resultsView;
        }

        protected override void DrawResults()
        {
            m_graph.Redraw();
            m_metrics.Redraw();
        }

        private void ThemeChanged(object sender, EventArgs e)
        {
            // Starting from the graph's current theme means that a Themes value with no case below
            // leaves newTheme unchanged. The comparison further down then skips the update.
            var newTheme = m_graph.ToiGraph.Themes.CurrentValue;
            switch ((Themes)m_themes.Value)
            {
                // aModern = WxA = 0, qModern = Color Screen = 4  Both mapped to Agilent.SA.Graph.ColorThemes.Type.AppModern
                case Themes.aModern:
                case Themes.qModern:
                    newTheme = Agilent.SA.Graph.ColorThemes.Type.AppModern;
                    break;
                // aClassic = Mono Screen = 1, qClassic = mono ESG = 5 Both mapped to Agilent.SA.Graph.ColorThemes.Type.AppClassic
                case Themes.aClassic:
                case Themes.qClassic:
                    newTheme = Agilent.SA.Graph.ColorThemes.Type.AppClassic;
                    break;
                case Themes.aPrinter:
                    newTheme = Agilent.SA.Graph.ColorThemes.Type.AppPrinter;
                    break;
                case Themes.FieldSite:
                    newTheme = Agilent.SA.Graph.ColorThemes.Type.FieldSite;
                    break;
            }

            // Applied only on a real change. The metrics control is given the graph's own Themes
            // object, so both controls end up in the same theme.
            if (newTheme != m_graph.ToiGraph.Themes.CurrentValue)
            {
                m_graph.ToiGraph.Themes.CurrentValue = newTheme;
                m_metrics.ThemeChanged(m_graph.ToiGraph.Themes);
            }
        }

        private void OnFrequencyOffsetChanged(object sender, EventArgs e)
        {
            // SafeBeginInvoke queues the graph update asynchronously onto this control's thread,
            // so the event handler returns without waiting for the redraw.
            MethodInvoker yAxisUpdate = UpdateFreqOffsetInGraph;
            ControlsHelper.SafeBeginInvoke(this, yAxisUpdate);
        }

        private void UpdateFreqOffsetInGraph()
        {
            // For example, a formatted value of "10 MHz" produces the label "Freq Offset 10 MHz",
            // and the numeric value is stored alongside it.
            m_graph.ToiGraph.FreqOffFormat = "Freq Offset " +  m_frequencyOffset.FormattedValue;
            m_graph.FreqOff = m_frequencyOffset.Value;
        }

        private void OnRflOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker yAxisUpdate = UpdateRflOffsetInGraph;
            ControlsHelper.SafeBeginInvoke(this, yAxisUpdate);
        }

        private void UpdateRflOffsetInGraph()
        {
            m_graph.RflOff = m_refLevelOffset.Value;
        }

        private void OnYUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker yAxisUpdate = UpdateYUnitInGraph;
            ControlsHelper.SafeBeginInvoke(this, yAxisUpdate);
        }

        private void UpdateYUnitInGraph()
        {
            //convert AntennaAmplitudeUnit to YUnitType
            var yUnit = m_graph.ToiGraph.YUnitConversion.ConvertToYUnitType(m_yUnits.Value);
            m_graph.ToiGraph.YUnitConversion.CurrentUnit = yUnit;
            m_metrics.YUnit = yUnit;
            // The reference level text is re-read from the formatted reference value each time the
            // unit changes.
            m_graph.ToiGraph.RefLevel = m_refValue.FormattedValue;
        }

        protected override void ProcessAmplitudeKey()
        {
            base.ProcessAmplitudeKey();
            // After the base handling, the AmplitudePanel context is set with
            // OnAmpYScalePanel_Activated passed in its argument array.
            var context = new SoftPanelActivationInfo(typeof(AmplitudePanel), new object[] { new EventHandler(OnAmpYScalePanel_Activated) });
            PanelBase.SetContext(context);
        }

        protected void OnAmpYScalePanel_Activated(object sender, EventArgs ea)
        {
            // The sender is cast with as, so a sender that is not an AmplitudePanel leaves every
            // help context unchanged.
            AmplitudePanel panel = sender as AmplitudePanel;
            if (panel != null)
            {
                // Set panel help context
                panel.HelpContext = 30450;

                // Set Soft key HelpContexts
                panel.RefValue.HelpContext = 30451;
                panel.ScalePerDiv.HelpContext = 30453;
                panel.RefPosition.HelpContext = 30454;
                panel.Attenuation.HelpContext = 30452;
                panel.InternalPreamp.HelpContext = 30455;
                panel.PreselCenter.HelpContext = 30457;
                panel.PreselAdjust.HelpContext = 30503;
                panel.ReferenceOffset.HelpContext = 30456;
            }
        }

        protected override void ProcessAutoCoupleKey()
        {
            base.ProcessAutoCoupleKey();
      
            // After the base auto-couple, each listed state or auto setting is forced to true.
            // This puts the frequency step, bandwidths, sweep time, tones, zero-span RBW and dwell
            // time back under automatic control.
            SetBooleanTrue("Center Frequency Step State");
            
            SetBooleanTrue("Resolution Bandwidth Auto");
            SetBooleanTrue("Span Rbw Ratio Auto");
            SetBooleanTrue("Video Bandwidth Auto");
            SetBooleanTrue("Video Bandwidth Resolution Bandwidth Auto");
            SetBooleanTrue("Sweep Time Auto");
            SetBooleanTrue("Upper Tone Auto");
            SetBooleanTrue("Lower Tone Auto");
            SetBooleanTrue("ZeroSpanRBWAuto");
            SetBooleanTrue("DwellTimeAuto");
        }

        private void SetBooleanTrue(string name)
        {
            // The result is used without a null check, so the name must exist in the dictionary as
            // a boolean parameter.
            var param = m_data.SafeGet<IBooleanParameter>(name);
            param.Value = true;
        }

        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            PanelBase.SetContext(typeof(BWPanelAuto));
        }

        protected override void ProcessFrequencyKey()
        {
            base.ProcessFrequencyKey();
            PanelBase.SetContext(typeof(FrequencyPanelAuto));
        }

        protected override void ProcessMarkerKey()
        {
            // Unlike the amplitude, bandwidth and frequency keys, the marker keys do not call
            // their base method. They show a blank panel with a title resource and a help context.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.Marker, 30507));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, 30501));
        }

        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, 30502));
        }


        protected override void ProcessViewDisplayKey()
        {
            // This panel receives the data dictionary and this container, together with two
            // numeric arguments.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo), DataDictionary, this, 30500, 3440));
        }

        protected override void ProcessInputOutputKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.RF_Measurement, null, KeyState.RF_MeasurementCalibration, null, null, KeyState.RF_MeasurementCorrection));
        }

        protected override void ProcessSourceKey()
        {
            // A source panel opens only when at least one of the three source licenses is present.
            // Otherwise an advisory message is posted and the current panel is left as it is.
            if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EscSourcePanelInfo), this, KeyState.Source));
            }
            else
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostAdvisoryMsg(CommonResources.CommonPanelEscOpt);
            }
        }

        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();
            PanelBase.SetContext(typeof (MeasSetupPanel));
        }

        protected override void ProcessSpanKey()
        {
            base.ProcessSpanKey();
            PanelBase.SetContext(typeof(SpanPanelAuto));
        }

        protected override void ProcessSweepKey()
        {
            base.ProcessSweepKey();
            PanelBase.SetContext(typeof (SweepControlPanelAuto));
        }

        protected override void ProcessTraceKey()
        {
            base.ProcessTraceKey();
            PanelBase.SetContext(typeof(TraceDetPanelAuto));
        }

        protected override void ProcessTriggerKey()
        {
            // The trigger key opens its panel directly, without calling the base handler first.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), false));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The designer container is created in InitializeComponent and disposed here,
                // before the measurement bar.
                if (components != null)
                {
                    components.Dispose();
                }
              
                if (m_measBar != null)
                {
                    //setting this to null unwires the meas bar from the properties
                    //editor because the active function is the only thing listening
                    //for changes on mode scoped data, the mode scope & the active
                    //mode scope are cleaned up before the meas bar & it's properties
                    //editor
                    m_measBar.ActiveFunction.SelectedObject = null;
                    // dispose of the the bar
                    m_measBar.Dispose();
                }
            }

            // The base cleanup runs last, after this class has released its own components and the
            // measurement bar.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion

    }
}
