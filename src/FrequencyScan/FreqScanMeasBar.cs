/*
 * Drives the annotation strip above a frequency scan display. It reads parameters from the parent
 * measurement's data dictionary, writes formatted text into the base bar's lettered cells, and
 * keeps a detector annotation panel placed and coloured. The constructor builds the panel, looks
 * up parameters by name, blanks every cell and then sets the title. ConnectEvents must be called
 * afterwards to hook parameter, measurement, application and theme events, and it calls most
 * handlers once so the cells show current values. All handlers but the noise-correction one queue
 * their update onto the control's thread with SafeBeginInvoke.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using Agilent.SA.Util;

using Agilent.SA.UIData;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Fault;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Agilent.SA.InstInterfaces;


using Keysight.SA.Data;


using Agilent.SA.Measurements;



namespace Agilent.SA.Measurements.FrequencyScan
{
	/// <summary>
	/// Summary of FreqScanMeasBar.
	/// </summary>
	[DesignerCategory("")]
	internal class FreqScanMeasBar : MeasurementBar
	{
		#region Design Time Fields
        /// <summary>
        /// Dictionary of the parent measurement; every parameter below, the theme lookup and the
        /// detector panel's arrays come from it.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// The UI preamp and attenuation pair feeds the main cells (B1 and G0), while m_intPreamp
        /// and m_atten below feed the meters cell G2.
        /// </summary>
        private IBooleanParameter m_uiIntPreamp;
        private IRelativeAmplitudeParameter m_uiAtten;

        /// <summary>
        /// The meters section is shown only when both this flag and m_metersVisible are true; the
        /// annotation, painting and layout methods all test the pair together.
        /// </summary>
        private IBooleanParameter m_metersDisplay;
        private IBooleanParameter m_metersVisible;
        private IBooleanParameter m_intPreamp;
        private IRelativeAmplitudeParameter m_atten;
        private IFrequencyParameter m_rbw;
        private IRelativeAmplitudeParameter m_extGain;
        private IOnOffParameter m_nfe;

        private IEnumParameter m_scanType;
        private IEnumParameter m_scanSequence;
        private IEnumParameter m_remeasType;

        private IEnumParameter m_emcStandard;

        private IBooleanParameter m_scanCont;
        private IBooleanParameter m_bargraphCont;

        /// <summary>
        /// Latest counter value and surpassed flag, cached by the scan-counter and scan-number
        /// updates before they format cell F1.
        /// </summary>
        private int m_latestScanCounter = 0;
        private bool m_isCounterSupressed = false;
        private IIntParameter m_scanCounter;
	    private IIntParameter m_scanNumber;
        private IEnumParameter _viewMode;
        private IEnumParameter m_triggerSource;


        /// <summary>
        /// Panel created in InitializeComponent; its horizontal position is recomputed in
        /// UpdateMetersAnnot whenever meters toggle or the bar is resized.
        /// </summary>
        private DetectorAnnotationPanel m_detAnnotPanel;

        private IMeasurement m_parentMeas;
        /// <summary>
        /// Graph whose traces and themes supply the panel's colours and whose time-mode properties
        /// UpdateGraphAnnot rewrites.
        /// </summary>
        private FreqScanGraph m_display;
		#endregion


		#region Constructor
        /// <summary>
        /// Order matters: the dictionary must be taken before InitializeComponent, because the
        /// panel is built from it. The fields must be fetched before any cell update runs. The
        /// title must be written after SetupFields, which blanks CellE0.
        /// </summary>
        public FreqScanMeasBar(IMeasurement parentMeas, EventConnectionManager eventConnectionManager, FreqScanGraph display)
		{
            m_parentMeas = parentMeas;
		    // The measurement is used through its IDataContainer view only to reach the shared
		    // data dictionary.
		    IDataContainer dataContainer = m_parentMeas;
            m_data = dataContainer.DataDictionary;

            m_display = display;
            // Set before the layout is built so the merged B2/B3 cell is in use when
            // UpdateScanSequenceAnnot writes to it.
            this.UseCellB2B3 = true;
            InitializeComponent();

			InitializeDataObject();
			SetupFields();

		    // SetupFields has just cleared this cell, so the title is written last or it would be
		    // lost.
		    this.CellE0 = "FREQUENCY SCAN";
		}

		#endregion


		#region Component Initialization

		
		/// <summary>
		/// Design-time style layout. The panel is anchored top right at a fixed start point that
		/// UpdateMetersAnnot later replaces. Its trace and detector arrays stay null until
		/// InitializeDataObject assigns them. Setting both child indexes to 0 leaves the panel in
		/// front of the active-function control.
		/// </summary>
		private void InitializeComponent()
		{
            m_detAnnotPanel = new DetectorAnnotationPanel(m_data);
			this.SuspendLayout();
			// 
			// _activeFunction
			// 
            this._activeFunction.Name = "_activeFunction";
			// 
			// m_detAnnotPanel
			// 
            this.m_detAnnotPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_detAnnotPanel.AutoDetectors = null;
            this.m_detAnnotPanel.BackPanelColor = System.Drawing.Color.Black;
            this.m_detAnnotPanel.DetectorAutoColor = System.Drawing.Color.Green;
            this.m_detAnnotPanel.DetectorManuColor = System.Drawing.Color.White;
            this.m_detAnnotPanel.Detectors = null;
			this.m_detAnnotPanel.Location = new System.Drawing.Point(600, 0);
            this.m_detAnnotPanel.Name = "m_detAnnotPanel";
			this.m_detAnnotPanel.Size = new System.Drawing.Size(94, 48);
            this.m_detAnnotPanel.StateLock = null;
            this.m_detAnnotPanel.TabIndex = 3;
            this.m_detAnnotPanel.TraceModeLiveColor = System.Drawing.Color.White;
            this.m_detAnnotPanel.TraceModeViewColor = System.Drawing.Color.Gray;
            this.m_detAnnotPanel.TraceTypes = null;
            this.m_detAnnotPanel.TraceUpdates = null;
            this.m_detAnnotPanel.TraceVisible = null;
            // 
			// FreqScanMeasBar
			// 
            this.Controls.Add(this.m_detAnnotPanel);
            this.Name = "FreqScanMeasBar";
			this.Controls.SetChildIndex(this._activeFunction, 0);
            this.Controls.SetChildIndex(this.m_detAnnotPanel, 0);

			this.ResumeLayout(false);

		}

		#endregion

		#region Initialization Methods

        /// <summary>
        /// Looks up every parameter once by its dictionary name, mixing NameStrings constants and
        /// literal names. Several later methods test the result for null before reading (trigger
        /// source, meters display, noise corrections), so those lookups are treated as optional.
        /// </summary>
        private void InitializeDataObject()
        {
            m_uiAtten = m_data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UIAttenuation);
            m_uiIntPreamp = m_data.SafeGet<IBooleanParameter>(NameStrings.UIIntPreamp);
            m_metersDisplay = m_data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);
            m_metersVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarVisible);
            m_atten = m_data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_intPreamp = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_scanCounter = m_data.SafeGet<IIntParameter>("Average Counter");
            m_scanNumber = m_data.SafeGet<IIntParameter>(NameStrings.NumberOfScans);
            m_triggerSource = m_data.SafeGet<IEnumParameter>("TriggerSource");
            m_inputPort = m_data.SafeGet<IEnumParameter>("Input Port");
            m_rfInput = m_data.SafeGet<IEnumParameter>("RF Signal Input");
            m_bbiqInput = m_data.SafeGet<IEnumParameter>("BBIQ SignalInput");

            m_scanType = m_data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            m_scanSequence = m_data.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            m_remeasType = m_data.SafeGet<IEnumParameter>(NameStrings.RemeasureType);

            m_emcStandard = m_data.SafeGet<IEnumParameter>(Agilent.SA.Names.EmcStandard);

            m_scanCont = m_data.SafeGet<IBooleanParameter>(NameStrings.ScanCont);
            m_bargraphCont = m_data.SafeGet<IBooleanParameter>(NameStrings.BargraphCont);
            m_extGain = m_data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_nfe = m_data.SafeGet<IOnOffParameter>("NoiseCorrections");
            _viewMode = m_data.SafeGet<IEnumParameter>(NameStrings.ViewMode);

            // These four arrays drive the per-trace detector and trace-mode annotation the panel
            // draws.
            m_detAnnotPanel.TraceTypes = m_data.SafeGet<IEnumParameterArray>("Trace Type");
            m_detAnnotPanel.Detectors = m_data.SafeGet<IEnumParameterArray>("Detector");
            m_detAnnotPanel.TraceUpdates = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_detAnnotPanel.TraceVisible = m_data.SafeGet<IBooleanParameterArray>("Trace Display");
        }

		/// <summary>
		/// Applies bold to the cells this bar uses, hides the base cell grid, enables the merged
		/// A/B cell and clears all text, so every cell starts empty until an update method fills
		/// it.
		/// </summary>
		private void SetupFields()
		{
			// if you're not using the measurementBar's cells, make them invisible.
			//--------------------------------------------
			this.CellA1Style = System.Drawing.FontStyle.Bold;
			this.CellA1Style = System.Drawing.FontStyle.Bold;
			this.CellA2Style = System.Drawing.FontStyle.Bold;
            this.CellA3Style = System.Drawing.FontStyle.Bold;
			this.CellB1Style = System.Drawing.FontStyle.Bold;
			this.CellB2Style = System.Drawing.FontStyle.Bold;
			this.CellB3Style = System.Drawing.FontStyle.Bold;
			this.CellE1Style = System.Drawing.FontStyle.Bold;
			this.CellF0Style = System.Drawing.FontStyle.Bold;
			this.CellF1Style = System.Drawing.FontStyle.Bold;
			this.CellF2Style = System.Drawing.FontStyle.Bold;
			this.CellG0Style = System.Drawing.FontStyle.Bold;
			this.CellG1Style = System.Drawing.FontStyle.Bold;
			this.CellG2Style = System.Drawing.FontStyle.Bold;
			this.CellABStyle = System.Drawing.FontStyle.Bold;
            this.CellB2B3Style = System.Drawing.FontStyle.Bold;
			
			// The base cell grid is switched off; text reaches the screen through the AB and other
			// enabled cells set below.
			this.CellVisible = false;

			//enable text displayed in cells A and B
			//-------------------------------------
			this.UseCellAB = true;
            // Chained assignment: CellA2Style receives Bold and the same value is copied into
            // CellABStyle.
            this.CellABStyle = this.CellA2Style = System.Drawing.FontStyle.Bold;

			

			//initialize text
			//---------------
			this.CellAB = "";
			this.CellA1 = "";
			this.CellA2 = "";
			this.CellA3 = "";
			this.CellB1 = "";
			this.CellB2 = "";
			this.CellB3 = "";
			this.CellE0 = "";
			this.CellE1 = "";
			this.CellE2 = "";
			this.CellF0 = "";
			this.CellF1 = "";
			this.CellF2 = "";
			this.CellG0 = "";
			this.CellG1 = "";
			this.CellG2 = "";
		}

		/// <summary>
		/// Subscribes each handler and, for most, calls it immediately so the bar shows current
		/// values without waiting for the first change. Handlers ignore their sender and arguments,
		/// so passing null or this is harmless.
		/// </summary>
		public void ConnectEvents(EventConnectionManager eventConnectManager)
		{
            //When the external gain changes, update the bar
            eventConnectManager.Add(m_extGain, OnExtGain_ValueChanged);
            // Update the internal preamp value, when SA preamp setting is changed
            eventConnectManager.Add(m_uiIntPreamp, OnUIIntPreamp_ValueChanged);
            // Update the attenuation, when the atten changes
            eventConnectManager.Add(m_uiAtten, OnUIAtten_ValueChanged);
            // Initial fill of the attenuation cell G0.
            OnUIAtten_ValueChanged(this, null);
            // Update the meters attenuation and presmp, when the atten changes
            eventConnectManager.Add(m_intPreamp, OnIntPreamp_ValueChanged);
            // If the meter is turn on or off, update annotation
            eventConnectManager.Add(m_metersDisplay, OnMetersDisplay_ValueChanged);
            // One handler serves both meter flags because the meters section depends on the pair.
            OnMetersDisplay_ValueChanged(this, null);
            eventConnectManager.Add(m_metersVisible, OnMetersDisplay_ValueChanged);
            OnMetersDisplay_ValueChanged(this, null);
            // Update the meters attenuation and presmp, when the atten changes
            eventConnectManager.Add(m_atten, OnAtten_ValueChanged);
            // Update Meters Atten and PreAmp
            OnAtten_ValueChanged(this, null);
            eventConnectManager.Add(m_rbw, OnRbw_ValueChanged);
            // Subscribing to the formatted-value event as well refreshes the RBW text when only
            // its display formatting changes.
            eventConnectManager.Add(m_rbw, OnRbw_ValueChanged, "FormattedValueChanged");
            // Update the meters rbw, when the rbw changes
            OnRbw_ValueChanged(this, null);
            eventConnectManager.Add(m_scanType, OnScanType_ValueChanged);
            OnScanType_ValueChanged(this, null);
            eventConnectManager.Add(m_scanSequence, OnScanSequence_ValueChanged);
            // The remeasure type is routed to the scan sequence handler because the Remeasure case
            // picks its text from that value.
            eventConnectManager.Add(m_remeasType, OnScanSequence_ValueChanged);
            OnScanSequence_ValueChanged(this, null);
            eventConnectManager.Add(m_emcStandard, OnEmcStandard_ValueChanged);
            OnEmcStandard_ValueChanged(null,null);
            
            // Update the scan number, scan counter, when the average is restarted
            eventConnectManager.Add(m_scanNumber, OnScanNumber_ValueChanged);
            // A change of view mode reruns the counter update, which skips work while in Post
            // view.
            eventConnectManager.Add(_viewMode, OnScanCounter_ValueChanged);
            eventConnectManager.Add(m_scanCounter, OnScanCounter_ValueChanged);
            // Starts cell F1 with the surpassed flag cleared, for example "--/10" when no scan has
            // finished yet.
            OnScanNumber_ValueChanged(null, null);
            
            // The measurement's counter-surpassed event reuses the counter handler, which reads
            // IsCounterSurpassed and adds the ">" prefix.
            eventConnectManager.Add(m_parentMeas, OnScanCounter_ValueChanged, "CounterSurpassed");
            // An application preset goes through the scan-number path, which clears the surpassed
            // flag.
            eventConnectManager.Add(m_parentMeas.ParentApplication, OnScanNumber_ValueChanged, "Presetted");

            //Trigger Source
            eventConnectManager.Add(m_triggerSource, OnTriggerSource_ValueChanged);
            OnTriggerSource_ValueChanged(null, null);
            
            // Two handlers are hooked to the same theme event: this one sets the label background,
            // the one below recolours traces and detectors.
            eventConnectManager.Add(m_display.Themes, DisplayThemeChanged, "ThemeChanged");
            DisplayThemeChanged(this, null);

            eventConnectManager.Add(m_display.Themes, ThemeChanged, "ThemeChanged");
            UpdateDetectorColorTheme();

            eventConnectManager.Add(m_nfe, OnNfeChanged, "AfterValueChanged");
            // Runs directly rather than queued, so this first fill sets CellA2 on the calling
            // thread.
            OnNfeChanged(m_nfe, EventArgs.Empty);
		}
		#endregion

		#region Private Methods

        /// <summary>
        /// Picks the panel's label background from the "Themes" parameter. While the bar is closed,
        /// the Default and Script themes get the control default back colour and the White themes
        /// get white. Any other theme value leaves the colour as it was. In any other bar state the
        /// background is white. If the parameter is absent, nothing changes.
        /// </summary>
        private void UpdateDetectorLabelColor()
        {
            IEnumParameter themeParam = m_data.SafeGet<IEnumParameter>("Themes");

            if (themeParam != null)
            {
                if (this._barState == MeasurementBar.MeasBarState.Closed)
                {
                    switch ((Themes)themeParam.Value)
                    {
                        case Themes.Default:
                        case Themes.Script1:
                        case Themes.Script2:
                            m_detAnnotPanel.LabelBackgroundColor = System.Windows.Forms.Control.DefaultBackColor;
                            break;
                        case Themes.White:
                        case Themes.White1:
                        case Themes.White2:
                            m_detAnnotPanel.LabelBackgroundColor = System.Drawing.Color.White;
                            break;
                    }
                }
                else
                {
                    m_detAnnotPanel.LabelBackgroundColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Takes the data lock only while queueing the recolour; the recolour itself runs later on
        /// the control's thread.
        /// </summary>
        private void ThemeChanged(object sender, EventArgs e)
        {        
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                MethodInvoker doClickTheme = () =>
                {
                    UpdateDetectorColorTheme();
                };
                ControlsHelper.SafeBeginInvoke(this, doClickTheme);
            }
        }

        private void DisplayThemeChanged(object sender, EventArgs e)
        {        
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                MethodInvoker doClickTheme = () =>
                {
                    UpdateDetectorLabelColor();
                };
                ControlsHelper.SafeBeginInvoke(this, doClickTheme);
            }
        }

        /// <summary>
        /// Each handler below queues the matching Update method on the control's thread, since
        /// parameter events may be raised off the UI thread.
        /// </summary>
        private void OnExtGain_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateExtGain));
        }

        private void OnUIIntPreamp_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateIntPreampAnnot));
        }

        private void OnIntPreamp_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateMetersAttenIntPreampAnnot));
        }

        private void OnScanType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateScanTypeAnnot));
        }

         private void OnEmcStandard_ValueChanged(object sender, EventArgs e)
        {
             ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateEMCStandardAnnot));
        }

        private void OnScanSequence_ValueChanged(object sender, EventArgs e)
        {
             ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateScanSequenceAnnot));
        }

        private void OnUIAtten_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateAttenAnnot));
        }

        private void OnMetersDisplay_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateMetersAnnot));
        }

        private void OnAtten_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateMetersAttenIntPreampAnnot));
        }

        private void OnRbw_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateMetersRBWAnnot));
        }

        private void OnScanNumber_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateScanNumberAnnot));
        }

	    /// <summary>
	    /// Shows the noise-correction label in CellA2 when the setting is On and clears it
	    /// otherwise. It is skipped entirely if the parameter was not found.
	    /// </summary>
	    private void OnNfeChanged(object sender, EventArgs e)
	    {
	        if (m_nfe == null)
	        {
	            return;
	        }
            CellA2 = m_nfe.Value == OnOffValue.On ? Agilent.SA.Measurements.NameStringMeasBar.Nfe : string.Empty;
        }

        private delegate void UpdateAnnotDelegate();

        /// <summary>
        /// Like the other handlers, this one updates the cells through SafeBeginInvoke.
        /// </summary>
        private void OnScanCounter_ValueChanged(object sender, EventArgs e)
        {
            // The whole body runs inside the queued delegate, so the view-mode check and the
            // counter read happen on the control's thread.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
            //We don't update annotation under view mode.
            if (_viewMode.Value == ViewMode.Post)
            {
                return;
            }
            // Caches the counter and the measurement's surpassed state so UpdateScanCounterNumber
            // formats both together.
            m_latestScanCounter = m_scanCounter.Value;
            m_isCounterSupressed = m_parentMeas.IsCounterSurpassed;
            this.UpdateScanCounterNumber(m_latestScanCounter, m_isCounterSupressed);
            }));
        }
        private void OnTriggerSource_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateTriggerSource));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Maps the trigger source to its label in CellG1. Video and P1Db2Video share "Video". Any
        /// value not listed throws and leaves the cell unchanged. If the parameter is absent,
        /// nothing is written.
        /// </summary>
        private void UpdateTriggerSource()
        {
            if (m_triggerSource != null)
            {
                string srcText = "Free Run";

                switch (m_triggerSource.Value)
                {
                    case Agilent.SA.Types.TriggerSource.Ext2:
                        srcText = "Ext 2";
                        break;
                    case Agilent.SA.Types.TriggerSource.Ext1:
                        srcText = "Ext 1";
                        break;
                    case Agilent.SA.Types.TriggerSource.FreeRun:
                        srcText = "Free Run";
                        break;
                    case Agilent.SA.Types.TriggerSource.Line:
                        srcText = "Line";
                        break;
                    case Agilent.SA.Types.TriggerSource.Video:
                    case Agilent.SA.Types.TriggerSource.P1Db2Video:
                        srcText = "Video";
                        break;
					case Agilent.SA.Types.TriggerSource.PeriodicTimer:
                        srcText = "Periodic Timer";
                        break;
                    case Agilent.SA.Types.TriggerSource.RfBurst:
                        srcText = "RF Burst";
                        break;
                    case Agilent.SA.Types.TriggerSource.LxiLan:
                        srcText = "LXI LAN";
                        break;
                    case Agilent.SA.Types.TriggerSource.LxiAlarm:
                        srcText = "LXI Alarm";
                        break;
                    case Agilent.SA.Types.TriggerSource.IPulseMag:
                        srcText = "I/Q Mag";
                        break;
                    case Agilent.SA.Types.TriggerSource.IPulse:
                        srcText = "I";
                        break;
                    case Agilent.SA.Types.TriggerSource.QPulse:
                        srcText = "Q";
                        break;
                    case Agilent.SA.Types.TriggerSource.IPulseInput:
                        srcText = "Input I";
                        break;
                    case Agilent.SA.Types.TriggerSource.QPulseInput:
                        srcText = "Input Q";
                        break;
                    case Agilent.SA.Types.TriggerSource.ExtAuxIPulseMag:
                        srcText = "Aux I/Q Mag";
                        break;
                    default:
                        throw new Exception("MeasCommonMeasBar: Unspecified TriggerSource Member:" + m_triggerSource.Value.ToString());
                    
                }
                CellG1 = srcText;
            }
        }

        /// <summary>
        /// Writes the scan type into CellA3 for Smooth, Discrete and TimeDomain, leaving other
        /// values' previous text in place. It then always pushes the time modes to the graph.
        /// </summary>
        private void UpdateScanTypeAnnot()
        {
            if (m_scanType.Value == ScanType.Smooth)
            {
                CellA3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SmoothOriginal;
            }
            else if (m_scanType.Value == ScanType.Discrete)
            {
                CellA3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.DiscreteOriginal;
            }
            else if (m_scanType.Value == ScanType.TimeDomain)
            {
                CellA3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.TimeDomain;
            }
            //We need to send this on to the views, to update the bitmap, or condition.
            UpdateGraphAnnot();
        }

        /// <summary>
        /// Reads each time mode and writes it back unchanged, so the display's property setters run
        /// again with the current values.
        /// </summary>
        private void UpdateGraphAnnot()
        {
            var isTimeMode = m_display.MeasTimeMode;
            m_display.MeasTimeMode = isTimeMode;
            var isTimeModeForScan = m_display.ScanTimeMode;
            m_display.ScanTimeMode = isTimeModeForScan;
        }

        /// <summary>
        /// CISPR and MIL show their resource label in CellA1 and Off clears it; any other value
        /// keeps the old text.
        /// </summary>
        private void UpdateEMCStandardAnnot()
        {
            switch (m_emcStandard.Value)
            {
                case EmcStandard.CISPR:
                    CellA1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Cispr;
                    break;
                case EmcStandard.MIL:
                    CellA1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Mil;
                    break;
                case EmcStandard.Off:
                    CellA1 = "";
                    break;
           }
        }

        /// <summary>
        /// Writes the scan sequence label into the merged B2B3 cell. For Remeasure, the text
        /// depends on the remeasure type: All, Current or Marked. A remeasure type outside those
        /// three leaves the cell unchanged.
        /// </summary>
        private void UpdateScanSequenceAnnot()
        {
            switch (m_scanSequence.Value)
            {
                case ScanSequence.Scan:
                    CellB2B3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Scan;
                    break;
                case ScanSequence.Search:
                    CellB2B3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Search;
                    break;
                case ScanSequence.ScanSearchMeasure:
                    CellB2B3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ScanSearchMeasure;
                    break;
                case ScanSequence.ScanSearch:
                    CellB2B3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ScanSearch;
                    break;
                case ScanSequence.SearchMeasure:
                    CellB2B3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SearchMeasure;
                    break;
                case ScanSequence.Remeasure:
                    if (m_remeasType.Value == RemeasureType.RemeasureAll)
                    {
                        CellB2B3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RemeasureAll;
                    }
                    if (m_remeasType.Value == RemeasureType.RemeasureCurrent)
                    {
                        CellB2B3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RemeasureCurrent;
                    }
                    if (m_remeasType.Value == RemeasureType.RemeasureMarked)
                    {
                        CellB2B3 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RemeasureMarked;
                    }
                    break;
            }
        }

        /// <summary>
        /// Example: a UI attenuation of 10 gives "Atten: 10 dB" in CellG0, using the value's own
        /// ToString format.
        /// </summary>
        private void UpdateAttenAnnot()
        {
            CellG0 = "Atten: " + m_uiAtten.Value.ToString() + " dB";
            this.Invalidate();
        }

        /// <summary>
        /// Places the panel and fills or clears the meters cells. With meters on and visible on a
        /// 1000 pixel wide bar, the panel sits at x = 1000 - 295 = 705, leaving room for the METERS
        /// text. With meters off, it sits at x = 1000 - 110 = 890 and cells E2, F2 and G2 are
        /// blanked. Does nothing if the meters flag was not found.
        /// </summary>
        private void UpdateMetersAnnot()
        {
            //Show the bar graph if the meter display is on
            if (m_metersDisplay != null)
            {
                if (m_metersDisplay.Value && m_metersVisible.Value)
                {
                    m_detAnnotPanel.Location = new System.Drawing.Point((int)(this.Width - this.Width * 0.295), 0);
                    CellE2 = "METERS";
                    // Update the atten, pre amp, rbw
                    UpdateMetersAttenIntPreampAnnot();
                    // Both meter values are refreshed here because they are not updated while the
                    // meters section is hidden.
                    UpdateMetersRBWAnnot();
                }
                else
                {
                    m_detAnnotPanel.Location = new System.Drawing.Point((int)(this.Width - this.Width * 0.11), 0);
                    CellE2 = "";
                    CellF2 = "";
                    CellG2 = "";
                }
            }

        }

        /// <summary>
        /// Builds the meters attenuation text in CellG2, appending the preamp label only when the
        /// internal preamp is on and the input is not BBIQ. Example: 6 dB with preamp on over RF
        /// gives "Atten: 6 dB   " followed by the preamp label. Nothing is written while meters are
        /// hidden, but the bar is always invalidated.
        /// </summary>
        private void UpdateMetersAttenIntPreampAnnot()
        {
            //Show the bar graph if the meter display is on
            if (m_metersDisplay.Value && m_metersVisible.Value)
            {
                if (InputPort != SignalInput.Bbiq)
                {
                    if (m_intPreamp.Value)
                    {
                        //Meter Atten
                        CellG2 = "Atten: " + m_atten.Value.ToString() + " dB   " + Agilent.SA.Measurements.NameStringMeasBar.Preamp;

                    }
                    else
                    {
                        CellG2 = "Atten: " + m_atten.Value.ToString() + " dB";
                    }
                }
                else
                {
                    CellG2 = "Atten: " + m_atten.Value.ToString() + " dB";
                }
            }
            this.Invalidate();
        }

        private void UpdateMetersRBWAnnot()
        {
            //Show the bar graph if the meter display is on
            if (m_metersDisplay.Value && m_metersVisible.Value)
            {
                // Uses the formatted value so the units and scaling match what the RBW parameter
                // displays.
                CellF2 = "RBW: " + m_rbw.FormattedValue.ToString();
                this.Invalidate();
            }
        }

        /// <summary>
        /// An external gain of exactly zero shows a single space in CellF0. Any other value shows
        /// "Ext Gain: " followed by its formatted value.
        /// </summary>
        private void UpdateExtGain()
        {
            if (m_extGain.Value.Equals(0.0))
            {
                CellF0 = " ";
            }
            else
            {
                CellF0 = "Ext Gain: " + m_extGain.FormattedValue;
            }
        }
        
        /// <summary>
        /// CellB1 shows the preamp label only when the UI preamp is on and the input port is not
        /// BBIQ; every other combination blanks it.
        /// </summary>
        private void UpdateIntPreampAnnot()
        {
            if (InputPort != SignalInput.Bbiq)
            {
                if (m_uiIntPreamp.Value)
                {
                    CellB1 = Agilent.SA.Measurements.NameStringMeasBar.Preamp;
                }
                else
                {
                    CellB1 = "";
                }
            }
            else
            {
                CellB1 = "";
            }
        }

        /// <summary>
        /// Used on scan-number changes and presets. It rereads the counter but forces the surpassed
        /// flag off, so any "&gt;" prefix disappears.
        /// </summary>
        private void UpdateScanNumberAnnot()
        {
            //Switch Off the Scan Counter Suppressed flag
            m_latestScanCounter = m_scanCounter.Value;
            m_isCounterSupressed = false;
            this.UpdateScanCounterNumber(m_latestScanCounter, m_isCounterSupressed);
        }
        /// <summary>
        /// Formats cell F1 against the requested number of scans. Examples with 10 scans: a
        /// surpassed count of 12 gives "&gt;12/10", a count of 0 gives "--/10", and a count of 4
        /// gives "4/10". The surpassed case wins even when the count is 0. The panel is then told
        /// to redraw.
        /// </summary>
        private void UpdateScanCounterNumber(int scanCounter, bool CounterSuppressed)
        {
            string number = "";
            if (CounterSuppressed)
            {
                string s = ">";
                number = s + scanCounter + "/" + m_scanNumber.Value;
            }
            else if (scanCounter == 0)
            {
                number = "--/" + m_scanNumber.Value;
            }
            else
            {
                number = scanCounter + "/" + m_scanNumber.Value;
            }
            
            CellE1 = "Scan";
            CellF1 = number;

            m_detAnnotPanel.DataChanged();
        }

        /// <summary>
        /// Copies each trace's normal colour into the panel by index. The loop bound is the panel's
        /// TraceColors length, so the display must have at least that many traces. It then sets the
        /// background, live and view trace-mode colours, and the auto and manual detector colours,
        /// and finally calls ThemeColorChanged so the panel applies them.
        /// </summary>
        private void UpdateDetectorColorTheme()
        {           
            for (int i = 0; i < m_detAnnotPanel.TraceColors.Length; i++)
            {
                m_detAnnotPanel.TraceColors[i] = m_display.Traces[i].NormalColor;
            }

            m_detAnnotPanel.BackPanelColor = m_display.Themes.BackColor;
            m_detAnnotPanel.TraceModeLiveColor = m_display.Themes.NormalAnnotColor;
            m_detAnnotPanel.TraceModeViewColor = m_display.Graticule.AnnotColor;

            m_detAnnotPanel.DetectorAutoColor = m_display.Themes.SelectColor;
            m_detAnnotPanel.DetectorManuColor = m_display.Themes.NormalAnnotColor;

            m_detAnnotPanel.ThemeColorChanged();
        }
        #endregion
        #region Overrides
        protected override void OnPaint(PaintEventArgs e)
        {
            // Set before the base paint so the base class draws with the current continuous or
            // single scan state.
            _showsingle = !m_scanCont.Value;
            base.OnPaint(e);

            // The bar graph's continuous or single image is drawn only with meters shown. On a
            // 1000 pixel wide bar it lands at x = 950, y = 20.
            if (m_metersDisplay != null && m_metersDisplay.Value && m_metersVisible.Value)
            {
                if (m_bargraphCont.Value)
                {
                    e.Graphics.DrawImage(_continuous, (int)(this.Width - this.Width * 0.05), 20);
                }
                else
                {
                    e.Graphics.DrawImage(_single, (int)(this.Width - this.Width * 0.05), 20);
                }
            }
        }

        /// <summary>
        /// Repositions the detector panel from the new width before the base class handles the
        /// resize, since the panel's x is a fraction of the width.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            UpdateMetersAnnot();
            base.OnResize(e);
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Lets the owner force the detector panel to redraw without changing any cell text.
        /// </summary>
        public void RefreshPaint()
        {
            m_detAnnotPanel.DataChanged();
        }
        #endregion
	}
}
