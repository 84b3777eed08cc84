/*
 * Hosts the spectral flatness measurement's display: a measurement bar, one trace view, marker
 * handling and the mapping from front-panel hard keys to soft panels. The constructor depends on a
 * set order: the bar is created, data parameters are resolved, the termination provider and soft
 * panels are set, the view is added and activated, and the marker handler is created last.
 * DrawResults runs under the measurement's SyncRoot lock. It redraws the trace view only when the
 * ResultsUpdated flag is set and then clears the flag, writes PASS or FAIL to the bar, and raises
 * SpectralFlatTraceRefreshed. Most hard keys open a measurement-specific panel; some open blank
 * placeholders, and some do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Library;
using Agilent.SA.MAC;
using Agilent.SA.Scpi;
using Agilent.SA.Shared;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;

using MeasLib = Agilent.SA.Measurements.Library;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Dsp;
using Agilent.SA.GpsaTypes;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.SpectralFlatness
{
    [
        DesignerCategory("")    ]
    public class SpectralFlatViewContainer : MeasurementViewContainer
    {
        private System.ComponentModel.Container components;
        private IDataDictionary m_data;
        protected SpectralFlatnessMeasurement m_parentMeas;

        private const Int32 TOTAL_MARKER_NUM = 12;

        /// <summary>
        /// Set when a new result is ready; DrawResults consumes it and clears it.
        /// </summary>
        protected IBooleanParameter m_ResultsUpdated;
        protected IBooleanParameter m_Pass;
        SpectralFlatnessMarkerUIHandler m_MarkerUIHandler;

        private SpectralFlatView m_TraceView;
        private WlanDemodMeasBar m_measBar;

        protected SOAppsTerminationProvider m_YUnitTermProvider;
        
        /// <summary>
        /// Raised at the end of every DrawResults call, whether or not the trace was redrawn.
        /// </summary>
        public event EventHandler SpectralFlatTraceRefreshed;

        public SpectralFlatViewContainer()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Order matters: InitializeComponent creates m_measBar, and the termination provider
        /// receives m_data, so InitializeDataObject assigns it first.
        /// </summary>
        public SpectralFlatViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            // A direct cast, so a measurement of another type throws here instead of leaving the
            // field null.
            m_parentMeas = (SpectralFlatnessMeasurement)theMeas;

            InitializeComponent();

            // m_measBar exists at this point only because InitializeComponent called
            // CreateMeasurementBar.
            MeasurementBar = m_measBar;

            UpdateAssociations();

            InitializeDataObject();
            m_YUnitTermProvider = new SOAppsTerminationProvider(m_data);
            TerminationProvider = m_YUnitTermProvider;
            CreateSoftPanels();

            AddDisplays();

            // Must follow AddDisplays, because m_TraceView is null until then.
            DefaultView = m_TraceView;

            InitializeActiveView();

            // Built last because it needs m_data and the measurement's marker data handler; the
            // marker key handlers and ConnectEvents use it.
            m_MarkerUIHandler = new SpectralFlatnessMarkerUIHandler(m_data,this, m_parentMeas.MarkerDataHandler);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CreateMeasurementBar();
            this.SuspendLayout();
            // 
            // SpectralFlatViewContainer
            // 
            this.Name = "SpectralFlatness";
            this.Size = new System.Drawing.Size(784, 536);

            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Overridable so a derived container can supply a different bar; it runs inside
        /// InitializeComponent, before m_data is assigned.
        /// </summary>
        protected virtual void CreateMeasurementBar()
        {
            this.m_measBar = new WlanDemodMeasBar(this.Measurement);
            this.Controls.Add(this.m_measBar);

            m_measBar.InitializeValueChangedEvents(this.EventConnectionManager);
        }
        
        private void InitializeDataObject()
        {
            var meas = m_parentMeas as IDataContainer;
            m_data = meas.DataDictionary;

            m_ResultsUpdated = m_data.SafeGet<IBooleanParameter>(NameStringDisplay.ResultUpdate);
            m_Pass = m_data.SafeGet<IBooleanParameter>(NameStrings.PassFail);
        }

        /// <summary>
        /// The Frequency panel is the default, and soft panels are set to switch automatically.
        /// </summary>
        protected virtual void CreateSoftPanels()
        {
            DefaultPanel = new SoftPanelActivationInfo(typeof(FreqPanelInfo), this);
            InitializeSoftkeyButtonEvents();
            SetSoftPanelAutoControl(true);
        }

        /// <summary>
        /// Empty hook that derived containers may fill; CreateSoftPanels calls it.
        /// </summary>
        protected virtual void InitializeSoftkeyButtonEvents()
        {
        }

        private void AddDisplays()
        {   
            m_TraceView = new SpectralFlatView(this.m_parentMeas as IMeasurement);
            m_TraceView.ViewName = "SpectralFlatTrace";
            AddView(m_TraceView);
        }

        private void InitializeActiveView()
        {
            ActiveView(m_TraceView);
        }

        /// <summary>
        /// The base events are connected first and the marker handler's events after them;
        /// DisconnectEvents uses the same order.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_MarkerUIHandler.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_MarkerUIHandler.DisconnectEvents();
        }

        protected override void ProcessInputOutputKey()
        {
            // With amplitude correction supported, the I/O panel opens with no preselected key;
            // otherwise it opens on the RF input key.
            if (m_parentMeas.MeasConfig.SupportAmpcor)
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.None));
            }
            else
            {
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(IOPanelInfo), this, KeyState.RFInput));
            }
        }

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FreqPanelInfo), m_parentMeas));
        }

        protected override void ProcessSpanKey()
        {
            DoHKEYXSpan();
        }

        private void DoHKEYXSpan()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpectralFlatnessXSpanPanelInfo), m_parentMeas));
        }

        protected override void ProcessAmplitudeKey()
        {
            DoHKEYAmplitude();
        }
        private void DoHKEYAmplitude()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpectralFlatnessAmpYScalePanelInfo), m_parentMeas));
        }
        /// <summary>
        /// The Source, Zoom, Next Window and Measure keys below have empty handlers, so pressing
        /// them opens no panel.
        /// </summary>
        protected override void ProcessAutoCoupleKey()
        {
            base.ProcessAutoCoupleKey();
        }
        protected override void ProcessSourceKey()
        {
        }
        protected override void ProcessTriggerKey()
        {
            // The trigger panel takes the data dictionary rather than the measurement, unlike most
            // panels here.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), m_data, true, false, true));
        }
        protected override void ProcessSweepKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpectralFlatnessSweepControl), m_parentMeas));
        }
        protected override void ProcessZoomKey()
        {
        }
        protected override void ProcessNextWindowKey()
        {
        }
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpectralFlatnessViewDisplayPanelInfo), this));
        }
        /// <summary>
        /// Trace, Marker To and Marker Function open blank panels that carry only a title and a
        /// help context.
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.TraceDetector, 45745));
        }
        protected override void ProcessBWKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpectralFlatnessBWPanelInfo), m_parentMeas));
        }
        /// <summary>
        /// The Marker and Peak Search keys are handed to the marker handler, not to a panel.
        /// </summary>
        protected override void ProcessMarkerKey()
        {
            m_MarkerUIHandler.MarkerHKeyPressed();
        }
        protected override void ProcessNextMarkerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerTo, 45720));
        }
        protected override void ProcessMarkerFunctionKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.MarkerFunction, 45719));
        }
        protected override void ProcessPeakSearchKey()
        {
            m_MarkerUIHandler.PeakSearchHKeyPressed();
        }
        protected override void ProcessMeasureKey()
        {
        }
        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpectralFlatnessMeasSetupPanelInfo), m_parentMeas));
        }

        /// <summary>
        /// The lock keeps the measurement from writing results while they are drawn; subscribers to
        /// SpectralFlatTraceRefreshed also run while it is held.
        /// </summary>
        protected override void DrawResults()
        {
            lock (m_parentMeas.SyncRoot)
            {
                if (m_ResultsUpdated.Value)
                {
                    m_TraceView.UpdateResults();
                    // Clearing the flag after the redraw means later draws skip the trace until
                    // the measurement sets it again.
                    m_ResultsUpdated.Value = false;
                }
                // The pass/fail cell is rewritten on every draw, even when no new result arrived.
                if (m_Pass.Value)
                {
                    m_measBar.CellAB = "PASS";
                }
                else
                {
                    m_measBar.CellAB = "FAIL";
                }
                if (SpectralFlatTraceRefreshed != null)
                    SpectralFlatTraceRefreshed(this, EventArgs.Empty);
            }
        }

        public SpectralFlatView TraceView
        {
            get { return m_TraceView; }
        }
        


    }
}
