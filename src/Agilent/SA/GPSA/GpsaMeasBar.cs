/*
 * Shows an analyzer measurement's current settings as short text in the lettered cells of a
 * measurement bar, with a detector annotation panel docked at its top right. The constructor
 * builds the controls and a table of trigger display names. BindData then reads parameters from
 * the measurement's data dictionary, subscribes a handler to each one's AfterValueChanged event,
 * and calls every handler once so the cells start out filled. InitializeValueChangedEvents must
 * come after BindData, because it reads m_data and the frequency and preamp fields. While a legacy
 * emulation model is active, it takes over cells A3 and B3 and detaches the phase noise and IF
 * gain handlers that normally write them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;

namespace Agilent.SA.GPSA {
	[DesignerCategory("")]
	public class GpsaMeasBar : MeasurementBar {
		private Container components;
		/// <summary>
		/// Set by BindData; every handler and theme method reads through it, so none of them may
		/// run before BindData.
		/// </summary>
		protected IDataDictionary m_data;
		protected IMeasurement m_parentMeas;

		protected DetectorAnnotationPanel m_detectorPanel;

		protected GPSAMeasurement m_gpsaMeas;

		protected IBooleanParameter m_gateState;
		protected IEnumParameter m_gateMethod;					
		protected IEnumParameter m_preampMode;
		protected IEnumParameter m_microwavePath;
		protected IBooleanParameter m_sigTrackOn;
		protected IIntParameter m_phNoise;
		protected IBooleanParameter m_phNoiseAuto;
		/// <summary>
		/// Stays true until BindData reads the platform database; when it is false, m_phNoise and
		/// m_phNoiseAuto are never bound and stay null.
		/// </summary>
		protected bool m_phaseAllowed = true;
		protected IEnumParameter m_swpTypeHW;
		protected IEnumParameter m_sweptIFGain;							
		protected IBooleanParameter m_sweptIFGainAuto;
		protected IEnumParameter m_fftIFGain;							
		protected IBooleanParameter m_fftIFGainAuto;							
		protected IEnumParameter m_trigSource;
		protected ITimeParameter m_trigDelay;
		protected IEnumParameter m_tgTrigType;
		protected IBooleanParameter m_tgState;
		protected IBooleanParameter m_trigDelayState;
		protected IBooleanParameter m_mechAttenAuto;
		protected IRelativeAmplitudeParameter m_totalAtten;
		protected IRelativeAmplitudeParameter m_elecAtten;
		protected IBooleanParameter m_elecAttenOn;
		protected IAmplitudeParameter m_rfInputPowerRange;
		protected IEnumParameter m_avgType;
		protected IBooleanParameter m_avgTypeAuto;
		protected IOnOffParameter m_nfe;
		protected IFrequencyParameter m_centerFrequency;
		protected IFrequencyParameter m_span;

		protected IRelativeAmplitudeParameter m_extGain;
		protected IBooleanParameter m_averState;
		protected IIntParameter m_averNumber;
		protected IIntParameter m_averCount;
		protected IEnumParameter m_emulation;
        /// <summary>
        /// True while a legacy emulation model owns cells A3 and B3. It makes the handler detach
        /// and reattach happen once per transition, so handlers are never subscribed twice.
        /// </summary>
        protected bool m_rlbcOn;
        /// <summary>
        /// Read from the platform database; when true, AttenChanged puts the electronic attenuator
        /// label in quotes.
        /// </summary>
        protected bool m_singleAtten;

        /// <summary>
        /// Holds the manager passed to InitializeValueChangedEvents, which may be null.
        /// </summary>
        protected EventConnectionManager m_eventConnectManager;

        /// <summary>
        /// Maps a TriggerSource to its display text for cell F0; GetLocalizedTrigger falls back for
        /// any source not listed here.
        /// </summary>
        protected Hashtable m_trigNames;

		public GpsaMeasBar(IMeasurement parentMeas)
			: base() {

			m_parentMeas = parentMeas;

			// m_parentMeas must be assigned before this call, because InitializeComponent casts it
			// to IDataContainer to build the detector panel.
			InitializeComponent();

			m_trigNames = new Hashtable();
			m_trigNames[TriggerSource.Free] = EnumDisplayNames.GpsaTrigFree;
			m_trigNames[TriggerSource.External2] = EnumDisplayNames.GpsaTrigExternal2;
			m_trigNames[TriggerSource.External] = EnumDisplayNames.GpsaTrigExternal1;
			m_trigNames[TriggerSource.Line] = EnumDisplayNames.GpsaTrigLine;
			m_trigNames[TriggerSource.Video] = EnumDisplayNames.GpsaTrigVideo;
			m_trigNames[TriggerSource.RfBurst] = EnumDisplayNames.GpsaTrigRfBurst;
			m_trigNames[TriggerSource.Period] = EnumDisplayNames.GpsaTrigPeriod;
			m_trigNames[TriggerSource.IFVideo] = EnumDisplayNames.GpsaTrigIfVideo;
			m_trigNames[TriggerSource.MODVideo] = EnumDisplayNames.GpsaTV;
			m_trigNames[TriggerSource.SoftFMTimeDomain] = EnumDisplayNames.GpsaFMT;
			m_trigNames[TriggerSource.PXI] = EnumDisplayNames.GpsaPxi;
            m_trigNames[TriggerSource.LAN] = EnumDisplayNames.GpsaTrigLan;
            m_trigNames[TriggerSource.Alarm] = EnumDisplayNames.GpsaTrigAlarm;

            _cellF1 = String.Empty;
		}

        /// <summary>
        /// Runs on the UI thread, posted by ThemeChanged. In the Normal bar state the label
        /// background comes from the current theme's color metrics; in any other state it is white.
        /// ThemeColorChanged then makes the panel redraw. The "Themes" parameter is used without a
        /// null check, so it must be present.
        /// </summary>
        private void UpdateDetectorColorTheme()
        {
            IEnumParameter themes = m_data.SafeGet<IEnumParameter>("Themes");
            CommonColorMetrics colors = ThemeColorUtility.Instance.GetColorMetrics((Themes)themes.Value);

            if (BarState == MeasBarState.Normal)
                m_detectorPanel.LabelBackgroundColor = colors.DetectorLabelBackgroundColor;
            else
                m_detectorPanel.LabelBackgroundColor = Color.White;

            m_detectorPanel.ThemeColorChanged();
        }

        /// <summary>
        /// Uses a fixed table instead of the theme metrics. A null "Themes" parameter leaves the
        /// color untouched, and so does a theme value that matches none of the cases.
        /// </summary>
        protected void UpdateDetectorLabelColor()
        {
            IEnumParameter theme = m_data.SafeGet<IEnumParameter>("Themes");

            if (theme != null)
            {
                if (BarState == MeasBarState.Normal)
                {
                    switch ((Themes)theme.Value)
                    {
                        case Themes.Default:
                        case Themes.Bubblegum:
                        case Themes.Dark:
                            m_detectorPanel.LabelBackgroundColor = Control.DefaultBackColor;
                            break;
                        case Themes.Classic:
                        case Themes.Highlighter:
                        case Themes.Light:
                            m_detectorPanel.LabelBackgroundColor = Color.White;
                            break;
                    }
                }
                else
                    m_detectorPanel.LabelBackgroundColor = Color.White;
            }
        }

        /// <summary>
        /// Asks the detector panel to redraw from its bound data.
        /// </summary>
        public void RefreshPaint()
        {
            m_detectorPanel.DataChanged();
        }

		/// <summary>
		/// Must run before InitializeValueChangedEvents. currMeas must be a GPSAMeasurement,
		/// otherwise the cast below throws. The platform database must hold both flags as booleans,
		/// because unboxing a missing entry throws.
		/// </summary>
		public virtual void BindData(IMeasurement currMeas, GPSADisplay display) {
			m_data = currMeas.DataDictionary;

			Hashtable platformDatabase =
                m_data.SafeGet<Hashtable>(SADataDictionary.PLATFORM_DATABASE);
            m_singleAtten = (bool)platformDatabase[SADataDictionary.SINGLE_ATTENUATOR];
			m_phaseAllowed = (bool)platformDatabase[SADataDictionary.PHASE_NOISE_OPT_AVAIL];

			m_gpsaMeas = (GPSAMeasurement)currMeas;

			// Gate state and gate method share one handler, since the CellA1 text depends on both.
			m_gateState = m_data.SafeGet<IBooleanParameter>(SADataDictionary.GATE_STATE);
			m_gateState.AfterValueChanged += GateStateChanged;

			m_gateMethod = m_data.SafeGet<IEnumParameter>(SADataDictionary.GATE_METHOD);
			m_gateMethod.AfterValueChanged += GateStateChanged;

			m_preampMode = m_data.SafeGet<IEnumParameter>(SADataDictionary.INTERNAL_PREAMP_MODE);

            m_microwavePath = m_data.SafeGet<IEnumParameter>(SADataDictionary.MICROWAVE_PATH_CONTROL);

			// The UI center frequency key is preferred. If neither key exists the field stays
			// null, and InitializeValueChangedEvents skips it.
			if (m_data.Contains(SADataDictionary.CENTER_FREQUENCY_UI))
				m_centerFrequency = m_data.SafeGet<IFrequencyParameter>(SADataDictionary.CENTER_FREQUENCY_UI);
			else if (m_data.Contains(SADataDictionary.CENTER_FREQUENCY))
				m_centerFrequency = m_data.SafeGet<IFrequencyParameter>(SADataDictionary.CENTER_FREQUENCY);

			if (m_data.Contains(SADataDictionary.SPAN))
				m_span = m_data.SafeGet<IFrequencyParameter>(SADataDictionary.SPAN);

			m_inputPort = m_data.SafeGet<IEnumParameter>(SADataDictionary.INPUT_PORT);
			m_inputPort.AfterValueChanged += InputPortChanged;

			m_rfInput = m_data.SafeGet<IEnumParameter>(SADataDictionary.RF_SIGNAL_INPUT);
			m_rfInput.AfterValueChanged += RfInputChanged;

            m_bbiqInput = m_data.SafeGet<IEnumParameter>(SADataDictionary.BBIQ_SIGNAL_INPUT);
            m_bbiqInput.AfterValueChanged += BbiqInputChanged;

			m_sigTrackOn = m_data.SafeGet<IBooleanParameter>(SADataDictionary.SIGNAL_TRACK_STATE);
			m_sigTrackOn.AfterValueChanged += SigTrackStateChanged;
			
			// Phase noise parameters are bound only when the option is available. Otherwise
			// PhaseNoiseChanged blanks A3 without touching them.
			if (m_phaseAllowed)
			{
				m_phNoise = m_data.SafeGet<IIntParameter>(SADataDictionary.PHASE_NOISE_OPT);
				m_phNoise.AfterValueChanged += PhaseNoiseChanged;

				m_phNoiseAuto = m_data.SafeGet<IBooleanParameter>(SADataDictionary.PHASE_NOISE_OPT_AUTO);
				m_phNoiseAuto.AfterValueChanged += PhaseNoiseChanged;
			}

            m_emulation = m_data[SADataDictionary.LEGACYMODEL] as IEnumParameter;            
            m_emulation.AfterValueChanged += EmulationModelChanged;
            
			// Sweep type and all four gain parameters feed one handler, because the sweep type
			// decides whether the swept or the FFT gain appears in CellB3.
			m_swpTypeHW = m_data.SafeGet<IEnumParameter>(SADataDictionary.SWEEP_TYPE);
			m_swpTypeHW.AfterValueChanged += IFGainStateChanged;

			m_sweptIFGain = m_data.SafeGet<IEnumParameter>(SADataDictionary.SWEPT_IF_GAIN);
			m_sweptIFGain.AfterValueChanged += IFGainStateChanged;

			m_sweptIFGainAuto = m_data.SafeGet<IBooleanParameter>(SADataDictionary.SWEPT_IF_GAIN_AUTO);
			m_sweptIFGainAuto.AfterValueChanged += IFGainStateChanged;

			m_fftIFGain = m_data.SafeGet<IEnumParameter>(SADataDictionary.FFT_IF_GAIN);
			m_fftIFGain.AfterValueChanged += IFGainStateChanged;

			m_fftIFGainAuto = m_data.SafeGet<IBooleanParameter>(SADataDictionary.FFT_IF_GAIN_AUTO);
			m_fftIFGainAuto.AfterValueChanged += IFGainStateChanged;

			m_trigSource = m_data.SafeGet<IEnumParameter>(SADataDictionary.TRIGGER_SOURCE);
			m_trigSource.AfterValueChanged += TriggerSourceChanged;

			// Trigger source, tracking generator state and its trigger type all redraw F0 and E0
			// through TriggerSourceChanged.
			m_tgTrigType = m_data.SafeGet<IEnumParameter>(SADataDictionary.SOURCE_TRIGGER_TYPE);
			m_tgState = m_data.SafeGet<IBooleanParameter>(HwBdbConstants.SOURCE_TRACKING_ENABLED);
			m_tgState.AfterValueChanged += TriggerSourceChanged;
			m_tgTrigType.AfterValueChanged += TriggerSourceChanged;

			m_trigDelay = m_data.SafeGet<ITimeParameter>(SADataDictionary.TRIGGER_DELAY);
			m_trigDelay.AfterValueChanged += TriggerDelayChanged;

			m_trigDelayState = m_data.SafeGet<IBooleanParameter>(SADataDictionary.TRIGGER_DELAY_STATE);
			m_trigDelayState.AfterValueChanged += TriggerDelayChanged;

			// Only one group is bound, either the range or the attenuator parameters. The other
			// group's fields stay null, so the matching call below has to follow the same test.
			if (IoUtils.RFInputPowerRangingAvailable) {
				m_rfInputPowerRange = m_data.SafeGet<IAmplitudeParameter>(SADataDictionary.RANGE_IN_DBM);
				m_rfInputPowerRange.AfterValueChanged += RangeChanged;
			}
			else {
				m_mechAttenAuto = m_data.SafeGet<IBooleanParameter>(SADataDictionary.MECH_ATTEN_AUTO);
				m_mechAttenAuto.AfterValueChanged += AttenChanged;

				m_totalAtten = m_data.SafeGet<IRelativeAmplitudeParameter>(SADataDictionary.TOTAL_ATTEN);
				m_totalAtten.AfterValueChanged += AttenChanged;

				m_elecAttenOn = m_data.SafeGet<IBooleanParameter>(HwBdbConstants.ELECTRICAL_ATTEN_STATE);
				m_elecAttenOn.AfterValueChanged += AttenChanged;

				m_elecAtten = m_data.SafeGet<IRelativeAmplitudeParameter>(SADataDictionary.ELECTRICAL_ATTEN);
				m_elecAtten.AfterValueChanged += AttenChanged;
			}

			m_avgType = m_data.SafeGet<IEnumParameter>(SADataDictionary.AVG_TYPE);
			m_avgType.AfterValueChanged += AvgTypeChanged;

			m_avgTypeAuto = m_data.SafeGet<IBooleanParameter>(SADataDictionary.AVG_TYPE_AUTO);
			m_avgTypeAuto.AfterValueChanged += AvgTypeChanged;

			m_averNumber = m_data.SafeGet<IIntParameter>(SADataDictionary.AVG_NUMBER);
			m_averCount = m_data.SafeGet<IIntParameter>(SADataDictionary.AVG_COUNT);
			m_averState = m_data.SafeGet<IBooleanParameter>(SADataDictionary.AVG_STATE);

			m_nfe = m_data.SafeGet<IOnOffParameter>(HwBdbConstants.NOISE_CAL_SEL);

			// Count, number, averaging state and the parent's CounterSurpassed event all rebuild
			// CellF1.
			m_averCount.AfterValueChanged += AverCountChange;
			m_averNumber.AfterValueChanged += AverCountChange;
			m_averState.AfterValueChanged += AverCountChange;
			m_parentMeas.CounterSurpassed += AverCountChange;
			m_nfe.AfterValueChanged += OnNfeChanged;

			m_extGain = m_data.SafeGet<IRelativeAmplitudeParameter>(SADataDictionary.EXT_GAIN_PREAMP_DB);
			m_extGain.AfterValueChanged += ExtGainChanged;

			// Hands the measurement's lock and its trace and detector settings to the panel, which
			// draws its annotation from them.
			m_detectorPanel.StateLock = m_gpsaMeas.StateLock;
			m_detectorPanel.TraceTypes = m_gpsaMeas.UserTraceUI.TraceTypes;
			m_detectorPanel.TraceUpdates = m_gpsaMeas.UserTraceUI.TraceUpdates;
			m_detectorPanel.TraceVisible = m_gpsaMeas.UserTraceUI.TraceDisplays;
			m_detectorPanel.TraceMathModes = m_gpsaMeas.UserTraceUI.MathType;
            m_detectorPanel.Detectors = m_gpsaMeas.DetectorUI.DetectorFunction;
			m_detectorPanel.AutoDetectors = m_gpsaMeas.DetectorUI.DetectorAuto;

			// Makes most value cells bold while A0, B0 and the others keep the Regular style set
			// in InitializeComponent. It also clears the placeholder text left in E2, F2, G2 and
			// AB.
			CellA1Style = CellA2Style = CellA3Style = CellB1Style = CellB2Style = CellB3Style = CellE0Style = CellF0Style = CellG0Style = CellE1Style = CellF1Style = CellG1Style = FontStyle.Bold;
			CellE2 = CellF2 = CellG2 = CellAB = String.Empty;

			// Initial fill, one handler call per group. EmulationModelChanged runs after
			// PhaseNoiseChanged and IFGainStateChanged, so when emulation is already on, its A3
			// and B3 text replaces theirs. Posted handlers fill their cells later, on the UI
			// thread.
			GateStateChanged(this, null);
			UpdatePreampAndPath(this, null);
			InputChanged(this, null);
			SigTrackStateChanged(this, null);
			PhaseNoiseChanged(this, null);

			IFGainStateChanged(this, null);
			TriggerDelayChanged(this, null);
			TriggerSourceChanged(this, null);

			if (IoUtils.RFInputPowerRangingAvailable) {
				RangeChanged(this, null);
			}
			else {
				AttenChanged(this, null);
			}
			AvgTypeChanged(this, null);
			AverCountChange(this, null);
			ExtGainChanged(this, null);

			EmulationModelChanged(this, null);

			OnNfeChanged(m_nfe, EventArgs.Empty);
		}

		/// <summary>
		/// Connects theme, frequency, path and preamp changes through the given manager instead of
		/// direct subscriptions. A null manager is stored and the method returns, so no theme or
		/// panel events get connected. It ends by applying the current theme once.
		/// </summary>
		public virtual void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
		{
            IEnumParameter theme = m_data.SafeGet<IEnumParameter>("Themes");

			m_eventConnectManager = eventConnectManager;

			if (m_eventConnectManager == null)
			{
				return;
			}

			m_eventConnectManager.Add(theme, ThemeChanged);

			// Center frequency, span, microwave path and preamp mode all redraw CellB1 and the
			// center frequency hook.
			if (m_centerFrequency != null)
				eventConnectManager.Add(m_centerFrequency, UpdatePreampAndPath);

			if (m_span != null)
				eventConnectManager.Add(m_span, UpdatePreampAndPath);

            if (m_microwavePath != null)
                eventConnectManager.Add(m_microwavePath, UpdatePreampAndPath);

			if (m_preampMode != null)
				eventConnectManager.Add(m_preampMode, UpdatePreampAndPath);
            
			m_detectorPanel.InitializeEvents(eventConnectManager);

            ThemeChanged(this, null);
		}

		/// <summary>
		/// Disposes the component container only on an explicit dispose, then lets the base class
		/// release the controls.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The Hashtable gives null for a missing key, so an unlisted source shows "*****" instead
		/// of throwing.
		/// </summary>
		private string GetLocalizedTrigger(TriggerSource source) {
			object val = m_trigNames[source];
			if (val != null) {
				return (string)val;
			}
			return "*****";
		}
		/// <summary>
		/// Builds the detector panel on the parent measurement's data dictionary and fills the
		/// cells with placeholder text that BindData replaces. The panel sits at x 740 in the
		/// 856-pixel-wide bar, anchored top-right. Because its child index is set to 0 last, it
		/// ends up in front of _activeFunction.
		/// </summary>
		private void InitializeComponent() {
			this.m_detectorPanel = new DetectorAnnotationPanel(((IDataContainer)m_parentMeas).DataDictionary);
			this.SuspendLayout();
			// 
			// m_gpsaMeasBar
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BarState = Agilent.SA.Application.Controls.MeasurementBar.MeasBarState.Normal;
			this.CellA0 = "CellA0";
			this.CellA0Style = System.Drawing.FontStyle.Regular;
			this.CellA1 = "CellA1";
			this.CellA1Style = System.Drawing.FontStyle.Regular;
			this.CellA2 = "CellA2";
			this.CellA2Style = System.Drawing.FontStyle.Regular;
			this.CellA3 = "CellA3";
			this.CellA3Style = System.Drawing.FontStyle.Regular;
			this.CellAB = "PASS";
			this.CellABStyle = System.Drawing.FontStyle.Bold;
			this.CellB0 = "CellB0";
			this.CellB0Style = System.Drawing.FontStyle.Regular;
			this.CellB1 = "CellB1";
			this.CellB1Style = System.Drawing.FontStyle.Regular;
			this.CellB2 = "CellB2";
			this.CellB2Style = System.Drawing.FontStyle.Regular;
			this.CellB3 = "CellB3";
			this.CellB3Style = System.Drawing.FontStyle.Regular;
			this.CellE0 = "CellE0";
			this.CellE0Style = System.Drawing.FontStyle.Regular;
			this.CellE1 = String.Empty;
			this.CellE1Style = System.Drawing.FontStyle.Regular;
			this.CellE2 = "CellE2";
			this.CellE2Style = System.Drawing.FontStyle.Regular;
			this.CellF0 = "CellF0";
			this.CellF0Style = System.Drawing.FontStyle.Regular;

			this.CellF1 = String.Empty;
			this.CellF1Style = System.Drawing.FontStyle.Regular;

			this.CellF2 = "CellF2";
			this.CellF2Style = System.Drawing.FontStyle.Regular;
			this.CellG0 = "CellG0";
			this.CellG0Style = System.Drawing.FontStyle.Regular;
			this.CellG1 = "CellG1";
			this.CellG1Style = System.Drawing.FontStyle.Regular;
			this.CellG2 = "CellG2";
			this.CellG2Style = System.Drawing.FontStyle.Regular;
			this.CellVisible = false;
			this.Dock = System.Windows.Forms.DockStyle.Top;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "m_gpsaMeasBar";
			this.Size = new System.Drawing.Size(856, 58);
			this.TabIndex = 0;
			this.UseCellAB = true;
			// 
			// _activeFunction
			// 
			this._activeFunction.Name = "_activeFunction";
			// 
			// m_detectorPanel
			// 
			this.m_detectorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.m_detectorPanel.AutoDetectors = null;
			this.m_detectorPanel.BackPanelColor = System.Drawing.Color.Black;
			this.m_detectorPanel.DetectorAutoColor = System.Drawing.Color.Green;
			this.m_detectorPanel.DetectorManuColor = System.Drawing.Color.White;
			this.m_detectorPanel.Detectors = null;
			this.m_detectorPanel.Location = new System.Drawing.Point(740, 0);
			this.m_detectorPanel.Name = "m_detectorPanel";
			this.m_detectorPanel.Size = new System.Drawing.Size(120, 48);
			this.m_detectorPanel.StateLock = null;
			this.m_detectorPanel.TabIndex = 3;
			this.m_detectorPanel.TraceModeLiveColor = System.Drawing.Color.White;
			this.m_detectorPanel.TraceModeViewColor = System.Drawing.Color.Gray;
			this.m_detectorPanel.TraceTypes = null;
			this.m_detectorPanel.TraceUpdates = null;
			this.m_detectorPanel.TraceVisible = null;
			// 
			// GpsaMeasBar
			// 
			this.Controls.Add(this.m_detectorPanel);
			this.Name = "GpsaMeasBar";
			this.Controls.SetChildIndex(this._activeFunction, 0);
			this.Controls.SetChildIndex(this.m_detectorPanel, 0);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Sets CellA1 directly on the raising thread. When the gate is off, or the method is none
		/// of the three listed, the cell holds a single space, which blanks it.
		/// </summary>
		protected void GateStateChanged(object sender, EventArgs e) {
			//change measbar text if gate is on
			if (m_gateState.Value.Equals(true)) {
				switch ((GateMethod)m_gateMethod.Value) {
					case GateMethod.LO:
						CellA1 = "Gate: LO";
						break;
					case GateMethod.LevelTrigger:
						CellA1 = "Gate: Vid";
						break;
					case GateMethod.FFT:
						CellA1 = "Gate: FFT";
						break;
					default:
						CellA1 = " ";
						break;
				}
			}
			else {
				//blank out  the gate display
				CellA1 = " ";
			}
		}

		/// <summary>
		/// Posts the work to the UI thread. CellB1 uses a priority order: the low-noise path label
		/// when the microwave path parameter exists and the utility reports the low band switch
		/// bypass, otherwise the preamp label when the preamp is not Off, otherwise empty. The
		/// center frequency hook runs afterwards in the same posted call.
		/// </summary>
		private void UpdatePreampAndPath(object sender, EventArgs e) { 
			MethodInvoker d = delegate()
			{
                if (m_microwavePath != null && MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data))
                 	CellB1 = NameStringMeasBar.Lnp;
                else if ((PreampMode)m_preampMode.Value != PreampMode.Off)
					CellB1 = NameStringMeasBar.Preamp;
				else
					CellB1 = String.Empty;
				
				UpdateCenterFrequencyCell();
			};  //end of, "MethodInvoker d = delegate() ..."
			
			ControlsHelper.SafeBeginInvoke(this, d);
			return;

		}
		
		/// <summary>
		/// Does nothing here. It is called on the UI thread after each CellB1 update, so an
		/// override can redraw a frequency cell at that point.
		/// </summary>
		protected virtual void UpdateCenterFrequencyCell()
		{
			
		}
		//Signal Tracking changed
		private void SigTrackStateChanged(object sender, EventArgs e) {
			// Shows "SIG TRK" in CellB2 while signal tracking is on; a space blanks it otherwise.
			if (m_sigTrackOn.Value) {
				CellB2 = "SIG TRK";
			}
			else {
				CellB2 = " ";
			}
		}

		//phase noise opt changed
		private void PhaseNoiseChanged(object sender, EventArgs e) {
			// These parameters were never bound without the option, so the method blanks A3 and
			// returns before reading them.
			if (!m_phaseAllowed)
			{
				CellA3 = " ";
				return;
			}
			StringBuilder tmpCellString = new StringBuilder();

			String optString;
			// Any stored integer that matches none of the five options shows "ERR".
			switch (m_phNoise.Value) {
				case (int)PhaseNoiseOptions.CloseIn:
					optString = EnumDisplayNames.GpsaClose;
					break;
				case (int)PhaseNoiseOptions.Wide:
					optString = EnumDisplayNames.GpsaWide;
					break;
				case (int)PhaseNoiseOptions.Fast:
					optString = EnumDisplayNames.GpsaFast;
					break;
				case (int)PhaseNoiseOptions.Balance:
					optString = EnumDisplayNames.GpsaBalance;
					break;
				case (int)PhaseNoiseOptions.BestSpurs:
					optString = EnumDisplayNames.GpsaBestSpurs;
					break;
				default:
					optString = "ERR";
					break;
			}

			String opStr1 = "PNO: ";

			// A leading "#" marks a manual setting, as in the other cells. For example, manual
			// Fast gives "#PNO: " followed by the Fast display name, and auto gives the same with
			// a leading space.
			String opStr2 = m_phNoiseAuto.Value ? " " : "#";

			tmpCellString.Append(opStr2);
			tmpCellString.Append(opStr1);
			tmpCellString.Append(optString);

			CellA3 = tmpCellString.ToString();
		}

		//Sweep Type or IF Gain changed
		private void IFGainStateChanged(object sender, EventArgs e) {
			// CellB3 shows the gain that applies to the current sweep type. Swept and SweptAndFFT
			// use the swept gain, FFT uses the FFT gain, and any other type gives " IFGain: ". For
			// example, swept with manual Low gain gives "#IFGain:Low".
			StringBuilder tmpCellString = new StringBuilder();

			String opStr1 = "IFGain:";
			String opStr2;
			String opStr3;
			if ((AcquisitionTech)m_swpTypeHW.Value == AcquisitionTech.Swept || (AcquisitionTech)m_swpTypeHW.Value == AcquisitionTech.SweptAndFFT) {
				opStr2 = m_sweptIFGainAuto.Value ? " " : "#";
				// Any swept gain value other than Low is shown as "High".
				opStr3 =  m_sweptIFGain.Value.Equals(LowHigh.Low) ? "Low" : "High";
			}
			else if ((AcquisitionTech)m_swpTypeHW.Value == AcquisitionTech.FFT) {
				opStr2 = m_fftIFGainAuto.Value ? " " : "#";
				switch ((FftIfGainUI)m_fftIFGain.Value) {
					case FftIfGainUI.Auto:
						opStr3 = "Auto";
						break;
					case FftIfGainUI.Low:
						opStr3 = "Low";
						break;
					case FftIfGainUI.High:
						opStr3 = "High";
						break;
					default:
						opStr3 = " ";
						break;
				}
			}
			else {
				opStr2 = " ";
				opStr3 = " ";
			}

			tmpCellString.Append(opStr2);
			tmpCellString.Append(opStr1);
			tmpCellString.Append(opStr3);

			CellB3 = tmpCellString.ToString();
		}

		/// <summary>
		/// While emulation is on, CellB3 is rewritten on every change to the default model name or
		/// to the custom string. Only the first change into emulation puts "Compatibility:" in A3
		/// and detaches the phase noise and IF gain handlers, so they stop overwriting A3 and B3.
		/// </summary>
		private void EmulationModelChanged(object sender, EventArgs args) {
			var meas = (LegacyEmulationMode)m_emulation.Value;
			if (meas != LegacyEmulationMode.Off) {
				var isDefaultText = m_data.SafeGet<IBooleanParameter>("LegacyUseDefaultString");
				if (isDefaultText.Value) {
					CellB3 = meas.ToString();
				}
				else {
					var legacyModelString = m_data.SafeGet<IStringParameter>("LegacyModelString");
				    var newLegacyString = legacyModelString.Value;

				    // Each doubled ampersand becomes a single one; for example "X&&Y" is shown as
				    // "X&Y".
				    if (newLegacyString.IndexOf("&&", StringComparison.Ordinal) >= 0)  {
				        newLegacyString = newLegacyString.Replace("&&", "&");
				    }
				    CellB3 = newLegacyString;
				}
				// m_rlbcOn starts false, so the BindData call detaches the handlers exactly once
				// when emulation is already active.
				if (m_rlbcOn == false) {
					m_rlbcOn = true;
					CellA3Style = FontStyle.Regular;
					CellA3 = "Compatibility:";
					if (m_phNoise != null) {
						m_phNoise.AfterValueChanged -= PhaseNoiseChanged;
					}
					if (m_phNoiseAuto != null) {
						m_phNoiseAuto.AfterValueChanged -= PhaseNoiseChanged;
					}
					m_swpTypeHW.AfterValueChanged -= IFGainStateChanged;
					m_sweptIFGain.AfterValueChanged -= IFGainStateChanged;
					m_sweptIFGainAuto.AfterValueChanged -= IFGainStateChanged;
					m_fftIFGain.AfterValueChanged -= IFGainStateChanged;
					m_fftIFGainAuto.AfterValueChanged -= IFGainStateChanged;
				}
			}
			else {
				// Reattaches only when leaving emulation, so a repeated Off value never subscribes
				// the handlers a second time. It then redraws A3 and B3, which still hold
				// emulation text.
				if (m_rlbcOn == true) {
					m_rlbcOn = false;
					CellA3Style = FontStyle.Bold;
					if (m_phNoise != null) {
						m_phNoise.AfterValueChanged += PhaseNoiseChanged;
					}
					if (m_phNoiseAuto != null) {
						m_phNoiseAuto.AfterValueChanged += PhaseNoiseChanged;
					}
					m_swpTypeHW.AfterValueChanged += IFGainStateChanged;
					m_sweptIFGain.AfterValueChanged += IFGainStateChanged;
					m_sweptIFGainAuto.AfterValueChanged += IFGainStateChanged;
					m_fftIFGain.AfterValueChanged += IFGainStateChanged;
					m_fftIFGainAuto.AfterValueChanged += IFGainStateChanged;
					PhaseNoiseChanged(this, null);
					IFGainStateChanged(this, null);
				}

			}
		}

		/// <summary>
		/// Posts the delay cell update to the UI thread; the delay value and the delay state both
		/// lead here.
		/// </summary>
		private void TriggerDelayChanged(object sender, EventArgs args) {
			MethodInvoker d = delegate()
			{
                UpdateTriggerDelayCell();
			};  //end of, "MethodInvoker d = delegate() ..."
			
            ControlsHelper.SafeBeginInvoke(this, d);
			return;
		}

		private void TriggerSourceChanged(object sender, EventArgs args) {
			MethodInvoker d = delegate()
			{
                UpdateTriggerSourceCell();
			};  //end of, "MethodInvoker d = delegate() ..."

            ControlsHelper.SafeBeginInvoke(this, d);	
			return;
		}

		/// <summary>
		/// The delay cell is refreshed as well, because its visibility depends on the source: a
		/// Free source hides the delay.
		/// </summary>
		protected virtual void UpdateTriggerSourceCell() {
			TriggerSource currSource = (TriggerSource)m_trigSource.Value;
			CellF0 = "Trig: " + GetLocalizedTrigger(currSource);
			UpdateTriggerDelayCell();
		}

		/// <summary>
		/// CellE0 is blank when the delay is off or the trigger runs free. Otherwise the formatted
		/// value is appended right after "Trig Delay", with no separator added here.
		/// </summary>
		protected virtual void UpdateTriggerDelayCell()
		{
			if (!m_trigDelayState.Value ||
					(TriggerSource)m_trigSource.Value == TriggerSource.Free) {
				CellE0 = " ";
			}
			else {
				CellE0 = "Trig Delay" + m_trigDelay.FormattedValue;
			}
		}


		protected virtual void UpdateDetectorCell() { }

        /// <summary>
        /// The null guard returns early if the parameter has not been bound. CellA2 shows the NFE
        /// label only for On.
        /// </summary>
        protected void OnNfeChanged(object sender, EventArgs e)
        {
            if (m_nfe == null)
                return;

            CellA2 = m_nfe.Value == OnOffValue.On ? NameStringMeasBar.Nfe : String.Empty;

        } //end of "OnNfeChanged"

		//attenuator changed
		protected override void AttenChanged(object sender, EventArgs e) {
			// Writes CellG0 from the attenuator fields, which BindData binds only when RF input
			// power ranging is unavailable. "#" appears when the electronic attenuator is off and
			// the mechanical one is manual. The electronic value is cast to int, so 6.5 dB reads
			// "(Elec 6)".
			StringBuilder tmpCellString = new StringBuilder();

			String opStr1 = " ";
			String opStr2 = "Atten: ";
			String opStr3 = m_totalAtten.FormattedValue;
			String opStr4 = " ";

			if (!m_elecAttenOn.Value && !m_mechAttenAuto.Value) {
				opStr1 = "#";
			}

			String format = m_singleAtten ? " (\"Elec\" " : " (Elec ";

			if (m_elecAttenOn.Value) {
				opStr4 = format + ((int)m_elecAtten.Value).ToString() + ")";
			}

			tmpCellString.Append(opStr1);
			tmpCellString.Append(opStr2);
			tmpCellString.Append(opStr3);
			tmpCellString.Append(opStr4);

			CellG0 = tmpCellString.ToString();
		}

		//range changed
		private void RangeChanged(object sender, EventArgs e) {
			// Shares CellG0 with AttenChanged, since BindData binds only one of the two groups;
			// for example it shows "Range: " plus the formatted dBm value.
			StringBuilder tmpCellString = new StringBuilder();

			String opStr1 = "Range: ";
			String opStr2 = m_rfInputPowerRange.FormattedValue;

			tmpCellString.Append(opStr1);
			tmpCellString.Append(opStr2);

			CellG0 = tmpCellString.ToString();
		}

		/// <summary>
		/// Posts the average type cell update to the UI thread; both the type and its auto flag
		/// lead here.
		/// </summary>
		private void AvgTypeChanged(object sender, EventArgs args) {
			MethodInvoker d = delegate()
			{
                UpdateAverageTypeCell();
			};  //end of, "MethodInvoker d = delegate() ..."
			
			ControlsHelper.SafeBeginInvoke(this, d);
			return;
		}

        /// <summary>
        /// Builds CellE1. For example, auto RMS gives " Avg Type: RMS" and manual log-power gives
        /// "#Avg Type: Log-Pwr". Unlisted types show only the label.
        /// </summary>
        protected virtual void UpdateAverageTypeCell()
        {
            StringBuilder tmpCellString = new StringBuilder();

            String opStr1 = " ";
            String opStr2 = "Avg Type: ";
            String opStr3;

            switch ((AverageType)m_avgType.Value)
            {
                case AverageType.Logarithmic:
                    opStr3 = "Log-Pwr";
                    break;
                case AverageType.Rms:
                    opStr3 = "RMS";
                    break;
                case AverageType.Voltage:
                    opStr3 = "Voltage";
                    break;
                default:
                    opStr3 = " ";
                    break;
            }

            if (!m_avgTypeAuto.Value)
            {
                opStr1 = "#";
            }

            tmpCellString.Append(opStr1);
            tmpCellString.Append(opStr2);
            tmpCellString.Append(opStr3);
            
            CellE1 = tmpCellString.ToString();
        }

		/// <summary>
		/// Posted to the UI thread because CounterSurpassed can also trigger it, along with the
		/// count, number and state parameters.
		/// </summary>
		private void AverCountChange(object sender, EventArgs e) {
			MethodInvoker d = delegate()
			{
				UpdateAverageCountCell();
			};  //end of, "MethodInvoker d = delegate()..."
			
			ControlsHelper.SafeBeginInvoke(this, d);
			return;
		}

        /// <summary>
        /// The text and format of CellF1 come entirely from Averaging.GetAvgHoldAnnotation for the
        /// parent measurement.
        /// </summary>
        protected virtual void UpdateAverageCountCell()
        {
            CellF1 = Averaging.GetAvgHoldAnnotation(m_parentMeas);
        }

		/// <summary>
		/// Holds the shared data lock while posting UpdateDetectorColorTheme to the UI thread.
		/// </summary>
		private void ThemeChanged(object sender, EventArgs e)
		{
			lock( Keysight.SA.Data.DataObject.SyncRoot )
			{
				MethodInvoker UpdateCellControls = UpdateDetectorColorTheme;
				ControlsHelper.SafeBeginInvoke(this, UpdateCellControls);
			}
		}

		private void ExtGainChanged(object sender, EventArgs args) {
			// Only an exact zero hides CellG1. Any other gain, for example 10 dB, shows "Ext Gain:
			// " followed by the formatted value.
			if (m_extGain.Value.Equals(0.0)) {
				CellG1 = " ";
			}
			else {
				CellG1 = "Ext Gain: " + m_extGain.FormattedValue;
			}
		}
	}
}
