/*
 * Drives the screen for a transmit-band spur measurement. It builds a GSM measurement bar and the
 * spectrum and text result controls, lays them out as a splitter named "TxSpur", and routes
 * front-panel key presses to soft panels or the marker handler. Data-dictionary parameters are
 * watched through the EventConnectionManager: pass/fail, view selection and the dirty-marker flag
 * queue UI updates, while limit changes restart the measurement. DrawResults redraws both result
 * controls only when the measurement reports new results, and only while holding the measurement's
 * SyncRoot. The soft-panel argument arrays are built once in the constructor and reused on every
 * key press.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.SA.Exceptions;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.UI.Editors;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using System.ComponentModel;
using Agilent.SA.Application.ResourceCatalog;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.DataRetrieval;
using System.Resources;

namespace Agilent.SA.Measurements.TxSpur
{
    [DesignerCategory("")]
    public class TxSpurViewContainer : MeasurementViewContainer
    {
        private IContainer components;

        #region Private members
        /// <summary>
        /// Cast from the IMeasurement passed to the constructor, so any other measurement type
        /// makes construction throw InvalidCastException.
        /// </summary>
        private TxSpurMeasurement m_spurMeas;
        private GsmMeasBar m_measBar;
        private object[] m_amplitudePanelInfoArg;
        private object[] m_formatPanelInfoArg;
        private TxSpurMarkerUIHandler m_markerHandler;
        /// <summary>
        /// Kept as a field so the dirty-marker handler can read the flag's current value each time
        /// it fires.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag;

        private TxSpurSpectrumResultControl m_spectrumResultControl;
        private TxSpurTextResultControl m_textResultControl;
        #endregion //Private members

        /// <summary>
        /// Raised from DrawResults on every call, whether or not new results were drawn.
        /// </summary>
        public event EventHandler TraceRefreshed;

        #region public members
        public TxSpurViewContainer(IMeasurement theMeas, IApplicationView parentView)
            : base(theMeas, parentView)
        {
            InitializeComponent();
            m_spurMeas = (TxSpurMeasurement)theMeas;

            //////////////////////////////////
            // Create and setup GsmMeasBar
            //////////////////////////////////
            m_measBar = new GsmMeasBar(theMeas);
            // The bar is both added as a child control and registered as the MeasurementBar, and
            // its value-changed events go through the same EventConnectionManager as the parameter
            // events below.
            Controls.Add(m_measBar);

            MeasurementBar = m_measBar;
            m_measBar.InitializeValueChangedEvents(EventConnectionManager);

            // The bar's F0 cell starts empty.
            m_measBar.CellF0 = String.Empty;

            //////////////////////////////////
            // Initialize Displays
            //////////////////////////////////
            AddDisplays();

            //////////////////////////////////
            // Initialize SoftPanels and setup
            //////////////////////////////////
            CreateSoftPanels();

            //////////////////////////////////
            // Connect the TerminationProvider to the DataDictionary
            //////////////////////////////////
            TerminationProvider = new SOAppsTerminationProvider(m_spurMeas.DataDictionary);

            //////////////
            // Setup the marker fixtures
            //////////////
            this.m_markerHandler = new TxSpurMarkerUIHandler(m_spurMeas.DataDictionary, this, m_spurMeas.MarkerDataHandler, m_spurMeas.Format);

            //////////////
            // Setup Events
            //////////////

            var passFail = (IBooleanParameter)m_spurMeas.DataDictionary.SafeGet("ResPassFail");
            // Changes to the pass/fail result update the bar's PASS/FAIL cell.
            this.EventConnectionManager.Add(passFail,
                new EventHandler(PassFail_ValueChanged));

            var viewSelection = (IEnumParameter)m_spurMeas.DataDictionary.SafeGet("ViewSelection");
            this.EventConnectionManager.Add(viewSelection,
                new EventHandler(ViewSelection_ValueChanged));
            // Limit type and limit value both go to one handler, so changing either restarts the
            // measurement.
            var limitType = (IEnumParameter)m_spurMeas.DataDictionary.SafeGet("SetupLimitValueType");
            var limitValue = (IDoubleParameter)m_spurMeas.DataDictionary.SafeGet("SetupLimitValue");
            this.EventConnectionManager.Add(limitType,
                new EventHandler(Limit_ValueChanged));
            this.EventConnectionManager.Add(limitValue,
                new EventHandler(Limit_ValueChanged));

            // The same flag object is stored and subscribed, so the handler reads the parameter
            // that raised the event.
            m_dirtyMarkerFlag = (IBooleanParameter)m_spurMeas.DataDictionary.SafeGet("DirtyMarker");
            this.EventConnectionManager.Add(m_dirtyMarkerFlag,
                new EventHandler(OnDirtyMarkerFlag_ValueChanged));

            //////////////
            // Setup InitializeAndRun/Idle states
            //////////////
            IsDynamic = true;
        }

        /// <summary>
        /// This constructor is similar to the first, but it takes an added parameter
        /// specifying the softpanel to set as the default panel after the toolbar 
        /// "slide show" completes.
        /// </summary>
        /// <param name="theMeas"></param>
        /// <param name="parentView"></param>
        /// <param name="defPanel"></param>
        public TxSpurViewContainer(IMeasurement theMeas, IApplicationView parentView, SoftPanelActivationInfo defPanel)
            : this(theMeas, parentView)
        {
            // This runs after the whole first constructor, so the default panel is set once
            // displays, panels and events exist.
            DefaultPanel = defPanel;
        }

        #region Designer created code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TxSpurViewContainer
            // 
            this.Name = "TxSpurViewContainer";
            this.Size = new System.Drawing.Size(680, 392);
            this.ResumeLayout();
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Marker handler events are disconnected first, before the controls they may touch
                // are disposed.
                if (m_markerHandler != null) m_markerHandler.DisconnectEvents();
                if (components != null) components.Dispose();

                // Destruct MeasBar
                if (m_measBar != null)
                {
                    // The bar's active function is detached from its selected object before the
                    // bar itself is disposed.
                    m_measBar.ActiveFunction.SelectedObject = null;
                    m_measBar.Dispose();
                    m_measBar = null;
                }

                // Both result controls are disposed and their fields set to null, so a later
                // SetSize skips them.
                if (m_spectrumResultControl != null)
                {
                    m_spectrumResultControl.Dispose();
                    m_spectrumResultControl = null;
                }

                if (m_textResultControl != null)
                {
                    m_textResultControl.Dispose();
                    m_textResultControl = null;
                }

            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private methods

        private void AddDisplays()
        {
            // The splitter layout is chosen before the result controls are created and registered
            // by UpdateLayout.
            UseSplitterLayout();

            //////////////////////////////////
            // Create and Add Spectrum Results
            //////////////////////////////////
            m_spectrumResultControl = new TxSpurSpectrumResultControl(DataDictionary);
            // Name and ResultName are set to the same string.
            m_spectrumResultControl.Name = m_spectrumResultControl.ResultName = "m_spectrumResultControl";

            //////////////////////////////////
            // Create and Add Text Results
            //////////////////////////////////
            m_textResultControl = new TxSpurTextResultControl(DataDictionary);
            m_textResultControl.Name = m_textResultControl.ResultName = "m_textResultControl";

            UpdateLayout();
        }


        private void UpdateLayout()
        {
            List<Control> results = new List<Control>();

            // The "TxSpur" layout is registered only the first time. Later calls activate and
            // resize the layout already registered, with the controls it was registered with.
            if (!FindLayout("TxSpur"))
            {
                results.Add(m_spectrumResultControl);
                results.Add(m_textResultControl);

                AddLayout("TxSpur", LayoutType.Splitter, results);
            }

            ActiveLayout("TxSpur");
            SetSize();
        }

        /// <summary>
        /// Sizes the result controls based on the current view client size
        /// </summary>
        protected override void SetSize()
        {
            int width = ViewClientSize.Width;
            int height = ViewClientSize.Height;

            // The spectrum gets 72% of the height, truncated, and the text gets the rest, so
            // together they fill the height: 392 gives 282 and 110.
            int heightOfSpectrum = (int)(height * .72);

            if (m_spectrumResultControl != null)
            {
                m_spectrumResultControl.DesiredSize = new Size(width, heightOfSpectrum);
            }

            if (m_textResultControl != null)
            {
                m_textResultControl.DesiredSize = new Size(width, height - heightOfSpectrum);
            }

            SizeLayout();
        }

        private void CreateSoftPanels()
        {
            // Built once and reused. The format panel arguments carry only the format, while the
            // amplitude arguments also carry this container.
            m_formatPanelInfoArg = new object[] { m_spurMeas.Format };
            m_amplitudePanelInfoArg = new object[] { this, m_spurMeas.Format };
        }

        protected override void DrawResults()
        {
            // ResultsUpdated is checked and cleared under the measurement's own lock. Each set of
            // results is drawn once, and it is not cleared until after drawing.
            lock (m_spurMeas.SyncRoot)
            {
                if (m_spurMeas.ResultsUpdated)
                {
                    DrawResults_TxSpurView();
                    m_spurMeas.ResultsUpdated = false;
                }
                // Raised inside the lock on every call, even when nothing new was drawn.
                if (TraceRefreshed != null)
                    TraceRefreshed(this, EventArgs.Empty);
            }
        }


        protected override void ProcessMeasSetupKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PanelInfoMeasSetup), m_formatPanelInfoArg, 1));
        }

        protected override void ProcessViewDisplayKey()
        {
            // Each key handler like this picks one page id when the format is GSM and the other
            // for any other format.
            int pageId = m_spurMeas.Format == MeasFormat.GSM ? 15507 : 12007;
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(PanelInfoViewDisplay),
                    new object[] { this, new int[] { pageId }, m_spurMeas.Format }));
        }

        protected override void ProcessSpanKey()
        {
            int pageId = m_spurMeas.Format == MeasFormat.GSM ? 15501 : 12001;
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                    new object[] { "Span", pageId }));
        }

        protected override void ProcessBWKey()
        {
            int pageId = m_spurMeas.Format == MeasFormat.GSM ? 15521 : 12021;
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                    new object[] { "BW", pageId }));
        }

        protected override void ProcessTriggerKey()
        {
            int pageId = m_spurMeas.Format == MeasFormat.GSM ? 15529 : 12035;
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                    new object[] { "Trigger", pageId }));
        }

        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AmplitudeYScalePanelInfoGsmEdge), m_amplitudePanelInfoArg));
        }

        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetector), m_formatPanelInfoArg));
        }

        protected override void ProcessMarkerKey()
        {
            // The marker key sets no panel here; the marker handler does all of the work.
            m_markerHandler.MarkerHKeyPressed();
        }

        protected override void ProcessPeakSearchKey()
        {
            int pageId = m_spurMeas.Format == MeasFormat.GSM ? 15528 : 12028;
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                    new object[] { "Peak Search", pageId }));
            // The panel context is set before the marker handler is told of the key press.
            m_markerHandler.PeakSearchHKeyPressed();
        }

        protected override void ProcessNextMarkerKey()
        {
            int pageId = m_spurMeas.Format == MeasFormat.GSM ? 15531 : 12033;
            PanelBase.SetContext(
               new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                   new object[] { SoftpanelResources.MarkerTo, pageId }));
        }

        protected override void ProcessMarkerFunctionKey()
        {
            int pageId = m_spurMeas.Format == MeasFormat.GSM ? 15532 : 12034;
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(BlankPanelInfo),
                    new object[] { SoftpanelResources.MarkerFunction, pageId }));
        }

        protected override void ProcessSweepKey()
        {
            // Passes the data dictionary, the "m_isPausing" name and two fixed numbers to the
            // sweep panel as given.
            PanelBase.SetContext(
                new SoftPanelActivationInfo(typeof(PlainSweepControlPanelInfo),
                    new object[] { this._dataDictionary, "m_isPausing",
                    3273, 3290 }));
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Settable so TxSpurView can swap in its own controls; Dispose disposes whichever control
        /// is held at the time.
        /// </summary>
        public TxSpurSpectrumResultControl SpectrumResultControl
        {
            get { return m_spectrumResultControl; }
            set { m_spectrumResultControl = value; }
        }

        public TxSpurTextResultControl TextResultControl
        {
            get { return m_textResultControl; }
            set { m_textResultControl = value; }
        }

        #endregion

        void PassFail_ValueChanged(Object sender, EventArgs e)
        {
            // The body is queued against this control through ControlsHelper.SafeBeginInvoke
            // rather than run inline.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // The parameter is read again inside the delegate, so the bar shows the value
                // current when the delegate runs.
                var parm = (IBooleanParameter)m_spurMeas.DataDictionary.SafeGet("ResPassFail");
                if (parm.Value == true)
                    m_measBar.CellAB = "PASS";
                else
                    m_measBar.CellAB = "FAIL";
            });
        }

        void ViewSelection_ValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // A view change redraws both controls whether or not ResultsUpdated is set, and
                // without taking SyncRoot.
                DrawResults_TxSpurView();
            });
        }

        void OnDirtyMarkerFlag_ValueChanged(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                // One flag drives the dirty marker on both graphs, and Invalidate(false) repaints
                // each graph without invalidating its child controls.
                this.SpectrumResultControl.SpectralGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                this.SpectrumResultControl.SpectralGraph.Invalidate(false);
                this.TextResultControl.TextGraph.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                this.TextResultControl.TextGraph.Invalidate(false);
            });
        }

        void Limit_ValueChanged(Object sender, EventArgs e)
        {
            // Unlike the other handlers this is not queued on the control, so the restart is
            // called on the thread that raised the event.
            m_spurMeas.AbortAndRestart();
        }

        public void DrawResults_TxSpurView()
        {
            // The spectrum is drawn outside the try, so an exception there ends the method before
            // the text is drawn.
            this.SpectrumResultControl.DrawResults();

            // An ArgumentOutOfRangeException from the text results is caught and dropped. Fields
            // not yet written, including the marker fields, keep their previous text.
            try
            {
                this.TextResultControl.DrawResults();
            }
            catch (ArgumentOutOfRangeException )
            {
             }
        }
    }
}
