/*
 * Hosts the Harmonics measurement display: a split results view with a metrics control on the left
 * and a graph on the right, a measurement bar docked above it, and the mapping from front-panel
 * keys to this measurement's soft panels. The constructor looks up the frequency offset, reference
 * level offset and Y-axis unit parameters and subscribes only to those present. Each change
 * handler queues its graph update onto this control's thread with ControlsHelper.SafeBeginInvoke.
 * Theme changes go to the graph first, and the metrics then take the graph's resulting Themes
 * object. Initialize must run before the theme and Y-unit updates, because both write into m_graph
 * and m_metrics.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Keysight.SA.Data;
using Keysight.NativeMemory.Arrays;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Services;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Keysight.SA.UTL.Graph.DrawEngine;

namespace Agilent.SA.Measurements.Harmonics
{
    [DesignerCategory(""), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class HarmonicsViewContainer : MeasurementViewContainer
    {
        /// <summary>
        /// The measurement's own dictionary, read once in the constructor. The termination provider
        /// is built from it, while the metrics and graph controls receive the base DataDictionary
        /// property.
        /// </summary>
        private IDataDictionary m_data;
        private HarmonicsMeasBar m_measBar;
        DualVerticalResultsView m_resultsView;

        GraphControl m_graph;
        MetricsControl m_metrics;

        /// <summary>
        /// Set only when the system data service is available. Otherwise ThemeChanged is never
        /// connected or called.
        /// </summary>
        IEnumParameter m_themes;

        /// <summary>
        /// Each of these three stays null when the dictionary has no entry of that name and type,
        /// and the constructor then connects no handler for it.
        /// </summary>
        IFrequencyParameter m_frequencyOffset;
        IRelativeAmplitudeParameter m_refLevelOffset;
        IAmplitudeUnitParameter m_yUnits;

        private System.ComponentModel.IContainer components;

        public HarmonicsViewContainer(IMeasurement meas, IApplicationView parentView)
            : base(meas, parentView)
        {
            // Throws InvalidCastException if meas does not implement IDataContainer, before any
            // handler is connected.
            m_data = ((IDataContainer)meas).DataDictionary;

            // add a DataParameter Event handler for Freq. offset
            m_frequencyOffset = m_data.SafeGet<IFrequencyParameter>("Frequency Offset");
            if (null != m_frequencyOffset)
                base.EventConnectionManager.Add(m_frequencyOffset, OnFrequencyOffsetChanged);

            m_refLevelOffset = m_data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            if (null != m_refLevelOffset)
                base.EventConnectionManager.Add(m_refLevelOffset, OnRflOffsetChanged);

            m_yUnits = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            if (null != m_yUnits)
                base.EventConnectionManager.Add(m_yUnits, OnYUnitChanged);

            // Creates the components container that Dispose releases later.
            InitializeComponent();

            // Builds the results view, so m_graph and m_metrics exist before the theme and Y-unit
            // code below dereferences them.
            Initialize();

            // The bar is created after the results view is active and docked to the top of this
            // container.
            m_measBar = new HarmonicsMeasBar(meas);
            MeasurementBar = m_measBar;
            m_measBar.Dock = DockStyle.Top;
            Controls.Add(m_measBar);

            UpdateAssociations();

            // The bar's handlers join the same EventConnectionManager. The bar's
            // InitializeValueChangedEvents also fills its fundamental cell at once and removes the
            // base center-frequency handler.
            m_measBar.InitializeValueChangedEvents(base.EventConnectionManager);

            // Listen for theme changes
            ISystemDataService sysData = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<ISystemDataService>();
            if (sysData != null)
            {
                // The cast assumes the "Themes" entry is an IEnumParameter. The direct call below
                // applies the current theme without waiting for a change event.
                m_themes = (IEnumParameter)sysData["Themes"];
                base.EventConnectionManager.Add(m_themes, ThemeChanged);
                ThemeChanged(this, null);
            }

            // update the graph to show the current YUnit
            if (null != m_yUnits)
                UpdateYUnitInGraph();

            this.IsDynamic = true;
        }

        private void Initialize()
        {
            // The default panel is FrequencyPanelAuto, the same panel ProcessFrequencyKey opens.
            TerminationProvider = new SOAppsTerminationProvider(m_data);
            DefaultPanel = new SoftPanelActivationInfo(typeof(FrequencyPanelAuto));

            m_resultsView = new DualVerticalResultsView();
            m_resultsView.ViewName = "HarmonicsView";
            // The chained assignments keep references in m_metrics and m_graph for later updates.
            // The graph starts as the current window.
            m_resultsView.LeftResult = m_metrics = new MetricsControl(this.DataDictionary);
            m_resultsView.RightResult = m_graph = new GraphControl(this.DataDictionary);
            m_resultsView.CurrentWindow = m_graph;

            ActiveView(m_resultsView);
            DefaultView = m_resultsView;
        }

        void ThemeChanged(object sender, EventArgs e)
        {
            // The enum value is cast straight to Themes. The metrics take the graph's Themes
            // property rather than this raw value, so both are drawn from the graph's theme.
            Themes theme = (Themes)m_themes.Value;
            m_graph.ThemeChanged(theme);
            m_metrics.ThemeChanged(m_graph.HarmonicsGraph.Themes);
        }

        protected override void DrawResults()
        {
            m_metrics.Redraw();
            m_graph.Redraw();
        }

        // A callback for when we receive a change in the Frequency Offset DP
        private void OnFrequencyOffsetChanged(object sender, EventArgs e)
        {
            // The update runs through SafeBeginInvoke on this control instead of in the notifying
            // call.
            MethodInvoker syncInvoker = this.UpdateFreqOffsetInGraph;
            ControlsHelper.SafeBeginInvoke(this, syncInvoker);
        }

        // A thread safe method to update the Freq. offset label in the graph
        // It will go dark when the freq offset = 0
        private void UpdateFreqOffsetInGraph()
        {
            // The label is hidden exactly when the offset is zero: 0 Hz hides it and any nonzero
            // value shows it. The text is refreshed in both cases, so it is current when the label
            // reappears.
            if (m_frequencyOffset.Value == 0)
                m_graph.HarmonicsGraph.FreqOffLabel.Visible = false;
            else
                m_graph.HarmonicsGraph.FreqOffLabel.Visible = true;
            m_graph.HarmonicsGraph.FreqOffLabel.Text = "Freq Offset    " + m_frequencyOffset.FormattedValue;
        }

        // A callback for when we receive a change in the Rfl Offset DP (Reference Level Offset)
        private void OnRflOffsetChanged(object sender, EventArgs e)
        {
            MethodInvoker syncInvoker = this.UpdateRflOffsetInGraph;
            ControlsHelper.SafeBeginInvoke(this, syncInvoker);
        }

        // A thread safe method to update the Rfl offset of the usergram
        private void UpdateRflOffsetInGraph()
        {
            // The graph receives the raw offset value, not the formatted string.
            m_graph.HarmonicsGraph.RflOff = m_refLevelOffset.Value;
        }

        // A callback for when we receive a change in the YUnit DP
        private void OnYUnitChanged(object sender, EventArgs e)
        {
            MethodInvoker syncInvoker = this.UpdateYUnitInGraph;
            ControlsHelper.SafeBeginInvoke(this, syncInvoker);
        }

        private void UpdateYUnitInGraph()
        {
            // Converts the parameter's unit to the graph's YUnitType. The same type goes to the
            // graph's converter and to the metrics, so both show one unit.
            YUnitType yUnitType = m_graph.HarmonicsGraph.YUnitConversion.ConvertToYUnitType(m_yUnits.Value);
            m_graph.HarmonicsGraph.YUnitConversion.CurrentUnit = yUnitType;
            m_metrics.YUnit = yUnitType;

            // The reference level text is read again from "YRefValue" after each unit change.
            IAmplitudeParameter refLevelParm = base.DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
            m_graph.HarmonicsGraph.RefLevel = refLevelParm.FormattedValue;

        }

        protected override void ProcessMarkerKey()
        {
            // Marker, Marker Function and Marker To each open a BlankPanelInfo that carries that
            // key's resource and a help context number.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.Marker, 30637 }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.MarkerFunction, 30638 }));
        }

        protected override void ProcessNextMarkerKey()
        {
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), new object[] { ResourceCatalog.SoftpanelResources.MarkerTo, 30639 }));
        }

        protected override void ProcessViewDisplayKey()
        {
            // The view/display panel receives the data dictionary, this container and two numeric
            // arguments.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanelInfo), new object[] { DataDictionary, this, 30642, 3440 }));
        }

        protected override void ProcessAmplitudeKey()
        {
            // The base handler runs first. The AmplitudePanel is then opened with a callback that
            // assigns help contexts to its keys.
            base.ProcessAmplitudeKey();

            object[] amplitudeArgs = { new EventHandler(OnAmpYScalePanel_Activated) };
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudePanel), amplitudeArgs));
        }
        protected void OnAmpYScalePanel_Activated(object sender, EventArgs ea)
        {
            // If the sender is not an AmplitudePanel, the as-cast yields null and nothing is
            // changed.
            AmplitudePanel ampPanel = sender as AmplitudePanel;
            if (ampPanel != null)
            {
                ampPanel.HelpContext = 30600;
                ampPanel.RefValue.HelpContext = 30601;
                ampPanel.ScalePerDiv.HelpContext = 30603;
                ampPanel.RefPosition.HelpContext = 30604;
                ampPanel.Attenuation.HelpContext = 30602;
                ampPanel.InternalPreamp.HelpContext = 30605;
                ampPanel.PreselCenter.HelpContext = 30607;
                ampPanel.PreselAdjust.HelpContext = 30649;
                ampPanel.ReferenceOffset.HelpContext = 30606;
            }
        }

        protected override void ProcessBWKey()
        {
            base.ProcessBWKey();
            this.PanelBase.SetContext(typeof(BWPanelAuto));
        }

        protected override void ProcessFrequencyKey()
        {
            base.ProcessFrequencyKey();
            this.PanelBase.SetContext(typeof(FrequencyPanelAuto));
        }

        protected override void ProcessInputOutputKey()
        {
            // The IO panel reads these arguments by position: this container followed by a fixed
            // run of key states and nulls.
            base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo),
                new object[] { this, KeyState.On, null, KeyState.Off, null, null, KeyState.Enabled }));
        }

        protected override void ProcessSourceKey()
        {
            // The source panel opens if any one of the three licences is present. Otherwise an
            // advisory message is posted and the panel context stays unchanged.
            if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed)
            {
                base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EscSourcePanelInfo),
                    new object[] { this, KeyState.Enabled }));
            }
            else
            {
                IMessageService msService = InstrumentServiceProvider.GetService<IMessageService>();
                msService.PostAdvisoryMsg(ResourceCatalog.files.Common.CommonResources.MSG_NO_TRACKING_GENERATOR);
            }
        }
        
        
        protected override void ProcessMeasSetupKey()
        {
            base.ProcessMeasSetupKey();
            this.PanelBase.SetContext(typeof(MeasSetupPanel));
        }

        protected override void ProcessSweepKey()
        {
            base.ProcessSweepKey();
            this.PanelBase.SetContext(typeof(SweepControlPanelAuto));
        }

        protected override void ProcessTraceKey()
        {
            base.ProcessTraceKey();
            this.PanelBase.SetContext(typeof(TraceDetPanelAuto));
        }

        protected override void ProcessTriggerKey()
        {
            // Unlike most key handlers here, this one does not call the base method first, and it
            // passes a single false argument.
            this.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { false }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                // The measurement bar's active function drops its selected object before the bar
                // is disposed. base.Dispose runs last in every case.
                if (m_measBar != null)
                {
                    if (m_measBar.ActiveFunction != null)
                    {
                        m_measBar.ActiveFunction.SelectedObject = null;
                    }
                    m_measBar.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }


    }
}
