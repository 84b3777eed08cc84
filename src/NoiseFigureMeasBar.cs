/*
 * Builds the status bar for the noise figure measurement. It shows text cells for preamp, loss
 * compensation, SNS, DUT type and sideband, DUT and system-downconverter LO/IF frequencies,
 * attenuation or range, and averaging progress, plus a side panel with ENR, calibration and
 * frequency-context states. The constructor looks up named parameters in the measurement's data
 * dictionary and fills the initial cell text. InitializeValueChangedEvents must then be called to
 * subscribe each handler and run it once, which syncs the display. Handlers post to the UI thread
 * through ControlsHelper.SafeBeginInvoke, and an Update method then rewrites one cell or panel
 * label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SA.Data;
using Agilent.SA.Types;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Framework;
using Agilent.SA.FrameworkInternal;
using Agilent.SA.Graph;
using Agilent.SA.DataProc;
using Agilent.SA.Application;
using Agilent.SA.Application.Graph;
using Agilent.SA.Application.Commands;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.SystemInternal;



namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Measurement bar of the noise figure measurement.
	/// </summary>
	[DesignerCategory("")]
	public class NoiseFigureMeasBar : MeasurementBar
	{
		#region Member variables
		/// <summary>
		/// Designer is using this.
		/// </summary>
		private System.ComponentModel.Container components;

		// status
		IBooleanParameter m_IntPreamp;
		/// <summary>
		/// Running sweep count; together with m_AverageNumber it forms the "count/total" part of
		/// the averaging cell G1.
		/// </summary>
		IIntParameter m_AverageCounter;
		IIntParameter m_AverageNumber;	
		IBooleanParameter m_AverageState;
		/// <summary>
		/// Reused text buffer that always keeps the "Average: " prefix at its start;
		/// UpdateAverageAnnot cuts everything after that prefix and appends the new figures.
		/// </summary>
		StringBuilder m_AverageInfoDisplay;
		/// <summary>
		/// Chooses whether cell E1 shows the DUT's fixed LO frequency (Fixed) or its IF frequency
		/// (any other mode).
		/// </summary>
		IEnumParameter m_LOFreqMode;
        IEnumParameter m_SysLOFreqMode;
		/// <summary>
		/// The two DUT frequency fields and m_DutSideband are reselected whenever the DUT type
		/// changes, because each DUT type owns its own parameters.
		/// </summary>
		IFrequencyParameter m_DutLOFixedFreq;
    	IFrequencyParameter m_DutIFFixedFreq;
    	IFrequencyParameter m_SysLOFixedFreq;
    	IFrequencyParameter m_SysIFFixedFreq;
		IEnumParameter m_DUT;
		IBooleanParameter m_SystDownConv;
		IEnumParameter m_SystDownConvSideband;
		IEnumParameter m_DutSideband;
		/// <summary>
		/// Shown in the side panel as "FREQ=" followed by its value.
		/// </summary>
		IEnumParameter m_Context;
		/// <summary>
		/// Read as an integer 0, 1 or 2 by UpdateENRState to pick the ENR label text and colour.
		/// </summary>
		IEnumParameter m_ENRStatus;
		IOnOffParameter m_ApplyCal;
		IBooleanParameter m_SNSAttached;
		IBooleanParameter m_CalDataInterpolated;
		IEnumParameter m_LossCompBeforeMode;
		IEnumParameter m_LossCompAfterMode;
		IEnumParameter m_CalType;
		IBooleanParameter m_ContinuousMode;
		IDoubleParameter m_MechanicalAttenuation;
	    /// <summary>
	    /// Side panel at the right edge holding the ENR, NF calibration and context labels with
	    /// their titles.
	    /// </summary>
	    SideAnnotationPanel m_ContextPanel;
		IDataDictionary m_Data;
		IBooleanParameter m_UsbPreampConnected;
		IStringParameter m_UsbPAModel;
		IStringParameter m_UsbPASerialNum;

		/// <summary>
		/// Prefix of cell A1A2A3 while a USB preamp is reported as connected.
		/// </summary>
		private const string USBPREAMP_Header = "USB Preamp: ";
	    /// <summary>
	    /// Fixed once in the constructor to "Range: " or "Atten: ", depending on whether RF input
	    /// power ranging is available; it prefixes cell G0.
	    /// </summary>
	    private readonly string AttenRangeAnnotation;

		/// <summary>
		/// Kept so that OnMixerTypeChanged can drop and re-add subscriptions after the DUT type
		/// changes.
		/// </summary>
		private EventConnectionManager m_EventConnectionManager;
		#endregion
	
		#region Constructor
	
		/// <summary>
		/// Constructor.
		/// </summary>
		public NoiseFigureMeasBar(IMeasurement theMeas) :

			base()
		{
			// m_Data must be set before InitializeDataObject, because GetDutLOFixedFreq and
			// GetDutIFFixedFreq read m_Data rather than the dictionary passed in.
			m_Data = theMeas.DataDictionary;
		    AttenRangeAnnotation = IoUtils.RFInputPowerRangingAvailable ? "Range: " : "Atten: ";
			InitializeComponent();
			// InitializeCells reads several of these parameters without null checks, so the
			// lookups must run first.
			InitializeDataObject(m_Data);
			// initial cell information
			InitializeCells();
			BackColor = SystemColors.Control;

			// To avoid shifting this measurement bar down and causing resetting the locations of other measurement bars,
			// Here DockStyle.Top is set AFTER the location is set, also set the DockStyle to None in MeasurementPanel when 
			// other measurement bars being displayed are loaded.
			Dock = DockStyle.Top;
			Location = new Point(0, 0);
		}
		#endregion

		#region Clean up
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			// Only the designer container is released here; everything else is left to the base
			// class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Value Changed Event Handlers
		/// <summary>
		/// Caches every parameter the bar displays. If any lookup throws, the error is logged and
		/// the fields not yet assigned stay null; InitializeValueChangedEvents checks each field
		/// for null before subscribing.
		/// </summary>
		private void InitializeDataObject(IDataDictionary dd)
		{
			try
			{
				m_IntPreamp = dd.SafeGet<IBooleanParameter>("Internal Preamp");
				m_AverageCounter = dd.SafeGet<IIntParameter>("Sweep Average Count");
				m_AverageNumber = dd.SafeGet<IIntParameter>("Sweep Average Number");
				m_AverageState = dd.SafeGet<IBooleanParameter>("Sweep Average State");
                m_MechanicalAttenuation = dd.SafeGet<IDoubleParameter>("Mechanical Atten");
		        m_LOFreqMode = dd.SafeGet<IEnumParameter>("LOFreqMode");
		        // The LO and IF parameters chosen here follow the DUT type current at
		        // construction; OnMixerTypeChanged replaces them later.
		        m_DutLOFixedFreq = GetDutLOFixedFreq();
		        m_DutIFFixedFreq = GetDutIFFixedFreq();
		        m_DUT = dd.SafeGet<IEnumParameter>("DUT");
		        m_SystDownConv = dd.SafeGet<IBooleanParameter>("SysDownConv");
                // May yield null; UpdateDUTAnnot and the subscription code both check for that.
                m_DutSideband = NoiseFigure.NoiseFigureFunctions.GetDUTSideband(m_Data);
                m_Context = dd.SafeGet<IEnumParameter>("Context");
				m_ApplyCal = dd.SafeGet<IOnOffParameter>("ApplyCal");
				m_CalType = dd.SafeGet<IEnumParameter>("CalibrationType");
				m_ENRStatus = dd.SafeGet<IEnumParameter>("ENRState");
				m_CalDataInterpolated = dd.SafeGet<IBooleanParameter>("CalDataInterpolated");
				m_SNSAttached = dd.SafeGet<IBooleanParameter>("SNS Attached");
				m_LossCompBeforeMode = dd.SafeGet<IEnumParameter>("Loss Before DUT Mode");
				m_LossCompAfterMode = dd.SafeGet<IEnumParameter>("Loss After DUT Mode");
				m_ContinuousMode = dd.SafeGet<IBooleanParameter>("Continuous Mode");
                m_SysLOFreqMode = dd.SafeGet<IEnumParameter>(Names.NFSysLOFreqMode);
		        m_SystDownConvSideband = dd.SafeGet<IEnumParameter>("SystDownConvSideband");
		        m_SysIFFixedFreq = dd.SafeGet<IFrequencyParameter>("IFFixedFreqSystDownConv");
		        m_SysLOFixedFreq = dd.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv");
                m_UsbPreampConnected = dd.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
                m_UsbPAModel = dd.SafeGet<IStringParameter>("USB Ext Preamp Model");
                m_UsbPASerialNum = dd.SafeGet<IStringParameter>("USB Ext Preamp Serial");
            }
			catch (Exception e)
			{
                // Failures are only logged, so construction continues with partly filled fields.
                MessageLogger.Instance.Publish("NoiseFigureMeasBar.InitializeDataObject", EventLogEntryType.Error, e.Message);
			}
		}

		/// <summary>
		/// Initialize value changed event methods.
		/// </summary>
		/// <param name="eventConnectManager"></param>
		public virtual void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
		{
			// Must be stored before any handler runs, because OnMixerTypeChanged uses it to rewire
			// the DUT-specific parameters.
			m_EventConnectionManager = eventConnectManager;

			if (m_IntPreamp != null)
			{
				eventConnectManager.Add(m_IntPreamp, OnIntPreampValueChanged);
				OnIntPreampValueChanged(m_IntPreamp, EventArgs.Empty);
			}

			if (m_DUT != null)
			{
				// DUT changes trigger two handlers: the first swaps the LO/IF/sideband parameter
				// references, and the second rebuilds the E0 text.
				eventConnectManager.Add(m_DUT, OnMixerTypeChanged);
				eventConnectManager.Add(m_DUT, OnDUTOrSidebandValueChanged);
				OnDUTOrSidebandValueChanged(m_DUT, EventArgs.Empty);
			}

			if (m_SystDownConv != null)
			{
				eventConnectManager.Add(m_SystDownConv, OnSidebandOrSysDownConvChanged);
				OnSidebandOrSysDownConvChanged(m_SystDownConv, EventArgs.Empty);
                // Toggling system downconversion also goes through OnMixerTypeChanged, which ends
                // by refreshing the system LO/IF cell F1.
                eventConnectManager.Add(m_SystDownConv, OnMixerTypeChanged);
			}

			if (m_DutLOFixedFreq != null)
			{
				// The DUT LO frequency, DUT IF frequency and LO mode all feed the same handler,
				// which recomputes cell E1.
				eventConnectManager.Add(m_DutLOFixedFreq, UpdateDutLOFreqModeAnnotEventHandler);
				UpdateDutLOFreqModeAnnotEventHandler(m_DutLOFixedFreq, EventArgs.Empty);
			}

			if (m_DutSideband != null)
			{
				eventConnectManager.Add(m_DutSideband, OnDUTOrSidebandValueChanged);
				OnDUTOrSidebandValueChanged(m_DutSideband, EventArgs.Empty);
			}

			if (m_DutIFFixedFreq != null)
			{
				eventConnectManager.Add(m_DutIFFixedFreq, UpdateDutLOFreqModeAnnotEventHandler);
				UpdateDutLOFreqModeAnnotEventHandler(m_DutIFFixedFreq, EventArgs.Empty);
			}

			if (m_LOFreqMode != null)
			{
				eventConnectManager.Add(m_LOFreqMode, UpdateDutLOFreqModeAnnotEventHandler);
				UpdateDutLOFreqModeAnnotEventHandler(m_LOFreqMode, EventArgs.Empty);
			}

			if (m_Context != null)
			{
				eventConnectManager.Add(m_Context, OnContextValueChanged);
				OnContextValueChanged(m_Context, EventArgs.Empty);
			}

			if (m_AverageState != null)
			{
				eventConnectManager.Add(m_AverageState, OnAverageValueChanged);
				OnAverageValueChanged(m_AverageState, EventArgs.Empty);
			}

			if (m_AverageNumber != null)
			{
				eventConnectManager.Add(m_AverageNumber, OnAverageValueChanged);
				OnAverageValueChanged(m_AverageNumber, EventArgs.Empty);
			}

			if (m_AverageCounter != null)
			{
				eventConnectManager.Add(m_AverageCounter, OnAverageValueChanged);
				OnAverageValueChanged(m_AverageCounter, EventArgs.Empty);
			}

			if (m_ApplyCal != null)
			{
				eventConnectManager.Add(m_ApplyCal, OnApplyCalValueChanged);
				OnApplyCalValueChanged(m_ApplyCal, EventArgs.Empty);
			}

			if (m_CalType != null)
			{
				eventConnectManager.Add(m_CalType, OnApplyCalValueChanged);
				OnApplyCalValueChanged(m_CalType, EventArgs.Empty);
			}

			if (m_SNSAttached != null)
			{
				eventConnectManager.Add(m_SNSAttached, OnSNSAttachedValueChanged);
				OnSNSAttachedValueChanged(m_SNSAttached, EventArgs.Empty);
			}

			if (m_CalDataInterpolated != null)
			{
				eventConnectManager.Add(m_CalDataInterpolated, OnCalDataInterpolatedValueChanged);
				// Initial sync uses OnApplyCalValueChanged, which queues the same
				// UpdateApplyCalAnnot that OnCalDataInterpolatedValueChanged would.
				OnApplyCalValueChanged(m_CalDataInterpolated, EventArgs.Empty);
			}

			if (m_ENRStatus != null)
			{
				eventConnectManager.Add(m_ENRStatus, OnENRStatusValueChanged);
				OnENRStatusValueChanged(m_ENRStatus, EventArgs.Empty);
			}

			if (m_MechanicalAttenuation != null)
			{
				eventConnectManager.Add(m_MechanicalAttenuation, AttenChanged);
				OnApplyCalValueChanged(m_MechanicalAttenuation, EventArgs.Empty);
			}

			if (m_LossCompAfterMode != null)
			{
				eventConnectManager.Add(m_LossCompAfterMode, OnLossCompStateChanged);
				OnLossCompStateChanged(m_LossCompAfterMode, EventArgs.Empty);
			}

			if (m_LossCompBeforeMode != null)
			{
				eventConnectManager.Add(m_LossCompBeforeMode, OnLossCompStateChanged);
				OnLossCompStateChanged(m_LossCompBeforeMode, EventArgs.Empty);
			}

			if (m_ContinuousMode != null)
			{
				eventConnectManager.Add(m_ContinuousMode, OnContinuousModeValueChanged);
				// Initial sync calls the average handler directly, so it is not gated on averaging
				// being on the way OnContinuousModeValueChanged is.
				OnAverageValueChanged(m_ContinuousMode, EventArgs.Empty);
			}

			if (m_SystDownConvSideband != null)
			{
				eventConnectManager.Add(m_SystDownConvSideband, OnSidebandOrSysDownConvChanged);
				OnSidebandOrSysDownConvChanged(m_SystDownConvSideband, EventArgs.Empty);
			}

			if (m_SysIFFixedFreq != null)
			{
				eventConnectManager.Add(m_SysIFFixedFreq, OnSysIFFixedFrequencyValueChanged);
				OnSysIFFixedFrequencyValueChanged(m_SysIFFixedFreq, EventArgs.Empty);
			}

			if (m_SysLOFixedFreq != null)
			{
				eventConnectManager.Add(m_SysLOFixedFreq, OnSysLOFixedFrequencyValueChanged);
				OnSysLOFixedFrequencyValueChanged(m_SysLOFixedFreq, EventArgs.Empty);
			}

			if (m_SysLOFreqMode != null)
			{
				eventConnectManager.Add(m_SysLOFreqMode, OnSysLOFreqModeValueChanged);
				OnSysLOFreqModeValueChanged(m_SysLOFreqMode, EventArgs.Empty);
			}
            if (m_UsbPreampConnected != null)
            {
                // No initial call here; InitializeCells already set cell A1A2A3 through
                // UpdateUsbPreampAnnot.
                eventConnectManager.Add(m_UsbPreampConnected, OnUsbPreampConnectedValueChanged);
            }
		}

		#endregion

		#region Initialize Cells

		/// <summary>
		/// Fills every cell with its starting text and bold style. Several cells get a placeholder
		/// that the Update call right after it overwrites with state-dependent text.
		/// </summary>
		public void InitializeCells()
		{
			// The "Average: " prefix written here is the part UpdateAverageAnnot preserves on
			// every later update.
			m_AverageInfoDisplay = new StringBuilder();
			m_AverageInfoDisplay.Append("Average: ");
			m_AverageInfoDisplay.Append(m_AverageCounter.Value);
			m_AverageInfoDisplay.Append("/");
			m_AverageInfoDisplay.Append(m_AverageNumber.Value);
			CellA1A2A3Style = FontStyle.Bold;
			CellB1Style = FontStyle.Bold;
			CellB2Style = FontStyle.Bold;
			CellB3Style = FontStyle.Bold;
			CellE0Style = FontStyle.Bold;
			CellE1Style = FontStyle.Bold;
			CellE2Style = FontStyle.Bold;
			CellF0Style = FontStyle.Bold;
			CellF1Style = FontStyle.Bold;
			CellF2Style = FontStyle.Bold;
			CellG0Style = FontStyle.Bold;
			CellG1Style = FontStyle.Bold;
			CellG2Style = FontStyle.Bold;
			CellABStyle = FontStyle.Bold;
			CellVisible = false;
			CellA1 = "";
			CellA2 = "";
			CellA3 = "";
			UseCellAB = true;
			CellAB = "PASS";
		    _useCellA1A2A3 = true;
		    CellA1A2A3 = string.Empty;
            UpdateUsbPreampAnnot();
            // Placeholder only; the first OnIntPreampValueChanged call from
            // InitializeValueChangedEvents sets it from the real preamp state.
            CellB1 = "PREAMP";
			CellB2 = "LOSS";
			UpdateLossCompAnnot();
			CellB3 = "SNS";
			UpdateSNSAttachedAnnot();
			// Plain DUT text; UpdateDUTAnnot later adds the sideband for DownConv and UpConv.
			CellE0 = "DUT: " + m_DUT.Value;
			CellE1 = "";
			UpdateDutLOFreqMode();
			CellE2 = "";
			CellF0 = "";
			CellF1 = "";
			UpdateSysLOFreqModeAnnot();
			CellF2 = "";
            // For example, an attenuation of 10 on a relative amplitude parameter gives "Atten: 10
            // dB"; otherwise the unit is " dBm".
            CellG0 = AttenRangeAnnotation + m_MechanicalAttenuation.Value + GetAttenRangeUnit();
			CellG1 = m_AverageInfoDisplay.ToString();
			CellG2 = "";
		}
		#endregion

		#region UpdateDetectorColorTheme
		/// <summary>
		/// Set colors for left/right annotation
		/// </summary>
		/// <param name="display"></param>
		public void UpdateDetectorColorTheme(DisplayBase display)
		{
			m_ContextPanel.BackPanelColor = display.Themes.BackColor;
			m_ContextPanel.ENRState.BackColor = display.Themes.BackColor;
			m_ContextPanel.NFState.BackColor = display.Themes.BackColor;
			m_ContextPanel.ContextState.BackColor = display.Themes.BackColor;

			m_ContextPanel.ENRStateTitle.BackColor = display.Themes.BackColor;
			m_ContextPanel.NFStateTitle.BackColor = display.Themes.BackColor;
			m_ContextPanel.ContextTitle.BackColor = display.Themes.BackColor;

			switch (display.Themes.CurrentValue)
			{
				case ColorThemes.Type.WhiteOnBlack:
					m_ContextPanel.ContextState.ForeColor = Color.White;
					// Re-running these restores the state colours (GreenYellow, Yellow or Red) on
					// the ENR and NF labels instead of a flat theme colour.
					UpdateENRState();
					UpdateApplyCalAnnot();
					m_ContextPanel.ENRStateTitle.BackColor = Parent.BackColor;
					m_ContextPanel.NFStateTitle.BackColor = Parent.BackColor;
					m_ContextPanel.ContextTitle.BackColor = Parent.BackColor;

					m_ContextPanel.ENRStateTitle.ForeColor = Color.Black;
					m_ContextPanel.NFStateTitle.ForeColor = Color.Black;
					m_ContextPanel.ContextTitle.ForeColor = Color.Black;

					break;
				case ColorThemes.Type.BlackOnWhite:
					m_ContextPanel.ENRState.ForeColor = Color.Gray;
					m_ContextPanel.NFState.ForeColor = Color.Gray;
					m_ContextPanel.ContextState.ForeColor = Color.Gray;
					m_ContextPanel.ENRStateTitle.BackColor = Parent.BackColor;
					m_ContextPanel.NFStateTitle.BackColor = Parent.BackColor;
					m_ContextPanel.ContextTitle.BackColor = Parent.BackColor;

					m_ContextPanel.ENRStateTitle.ForeColor = Color.Black;
					m_ContextPanel.NFStateTitle.ForeColor = Color.Black;
					m_ContextPanel.ContextTitle.ForeColor = Color.Black;
					break;
				// Green and DarkBlue use black text for every label and keep the theme back colour
				// for the titles.
				case ColorThemes.Type.Green:
					m_ContextPanel.ENRState.ForeColor = Color.Black;
					m_ContextPanel.NFState.ForeColor = Color.Black;
					m_ContextPanel.ContextState.ForeColor = Color.Black;
					m_ContextPanel.ENRStateTitle.ForeColor = Color.Black;
					m_ContextPanel.NFStateTitle.ForeColor = Color.Black;
					m_ContextPanel.ContextTitle.ForeColor = Color.Black;
					break;
				case ColorThemes.Type.DarkBlue:
					m_ContextPanel.ENRState.ForeColor = Color.Black;
					m_ContextPanel.NFState.ForeColor = Color.Black;
					m_ContextPanel.ContextState.ForeColor = Color.Black;
					m_ContextPanel.ENRStateTitle.ForeColor = Color.Black;
					m_ContextPanel.NFStateTitle.ForeColor = Color.Black;
					m_ContextPanel.ContextTitle.ForeColor = Color.Black;
					break;
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Places the side panel at x=890 in a 1021-pixel bar, anchored top-right so it follows the
		/// right edge on resize, and brings it and _activeFunction to the front of the z-order.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ContextPanel = new Agilent.SA.Measurements.SideAnnotationPanel();
			this.SuspendLayout();
			// 
			// m_ContextPanel
			// 
			this.m_ContextPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.m_ContextPanel.BackColor = SystemColors.Control;
			this.m_ContextPanel.BackPanelColor = Color.Black;
			this.m_ContextPanel.Location = new Point(890, 0);
			this.m_ContextPanel.Name = "m_ContextPanel";
			this.m_ContextPanel.Size = new Size(131, 51);
			this.m_ContextPanel.StateLock = null;
			this.m_ContextPanel.TabIndex = 1;
			// 
			// NoiseFigureMeasBar
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.m_ContextPanel);
			this.Name = "NoiseFigureMeasBar";
			this.Size = new System.Drawing.Size(1021, 58);

			// 
			// _activeFunction
			//
			this.Controls.SetChildIndex(this._activeFunction, 0);
			this.Controls.SetChildIndex(this.m_ContextPanel, 0);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Reads the DUT type from m_Data on each call and maps it to that type's fixed-LO
		/// parameter. Any type not listed falls back to the same parameter as UnExternalMixer.
		/// </summary>
		private IFrequencyParameter GetDutLOFixedFreq()
		{
			IEnumParameter mixerType = m_Data.SafeGet<IEnumParameter>("DUT");

			// The enum value is cast to DUTTypes so the switch can match named cases.
			switch ((DUTTypes)mixerType.Value)
			{
				case DUTTypes.UnExternalMixer:
					return (m_Data.SafeGet<IFrequencyParameter>(Names.NoiseFigureLOFixedFreqFake));				
				case DUTTypes.DownConv:
					return (m_Data.SafeGet<IFrequencyParameter>("LOFixedFreqDownConv"));
				case DUTTypes.UpConv:
					return (m_Data.SafeGet<IFrequencyParameter>("LOFixedFreqUpConv"));
				case DUTTypes.MultiStage:
					return (m_Data.SafeGet<IFrequencyParameter>(Names.NoiseFigureLOFixedFreqMultiStage));				
			}
			return (m_Data.SafeGet<IFrequencyParameter>(Names.NoiseFigureLOFixedFreqFake));				
		}

		/// <summary>
		/// Same mapping as GetDutLOFixedFreq but for the fixed-IF parameter; unlisted types fall
		/// back to the UnExternalMixer parameter.
		/// </summary>
		private IFrequencyParameter GetDutIFFixedFreq()
		{
			var mixerType = m_Data.SafeGet<IEnumParameter>("DUT");

			switch ((DUTTypes)mixerType.Value)
			{
				case DUTTypes.UnExternalMixer:
					return (m_Data.SafeGet<IFrequencyParameter>("IFFixedFreqAmplifier"));
				case DUTTypes.DownConv:
					return (m_Data.SafeGet<IFrequencyParameter>("IFFixedFreqDownConv"));
				case DUTTypes.UpConv:
					return (m_Data.SafeGet<IFrequencyParameter>("IFFixedFreqUpConv"));
				case DUTTypes.MultiStage:
					return (m_Data.SafeGet<IFrequencyParameter>(Names.NoiseFigureIFFixedFreqMultiStage));
			}
			return (m_Data.SafeGet<IFrequencyParameter>("IFFixedFreqAmplifier"));
		}

		#endregion

		#region Paint Event Handlers
		/// <summary>
		/// Handles paint events, updates the display.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The base class paints first, then the six E/F/G cells are drawn on top in a grid of
			// three rows by two columns near the right edge.
			base.OnPaint(e);
			Graphics g = e.Graphics;

			DrawCellE0(g);
			DrawCellE1(g);
			DrawCellF0(g);
			DrawCellF1(g);
			DrawCellG0(g);
			DrawCellG1(g);
		}

		/// <summary>
		/// Draws measurement cells.
		/// </summary>
		private void DrawCellE0(Graphics g)
		{
			// Off the UI thread the call is re-posted to the UI thread and this invocation returns
			// without drawing.
			if (this.InvokeRequired)
			{
				// Fix for the application crashing because of the exception
                ControlsHelper.SafeBeginInvoke(this, () => DrawCellE0(g));

				return;
			}

			// Nothing is drawn while the cell has no text or the bar has no parent.
			if (_cellE0 == null || Parent == null)
				return;

			bool dispose = false;
			// With no Graphics supplied, a temporary one is made from the control and disposed
			// after drawing.
			if (g == null)
			{
				g = this.CreateGraphics();
				dispose = true;
			}

			// _sf is shared across cells, so its alignment is reset on every draw.
			_sf.Alignment = StringAlignment.Near;
			float x = Width - _efgWidth * 3.0f;
			float x1 = _efgWidth * 1.1f;
			float y = 0.0f;
			// A fresh font is made and disposed on each draw, using this cell's current style.
			using (Font font = new Font("Arial", 11.0f, _cellE0Style))
			{
				DrawCell(g, _cellE0, font, _sf, Color.Black, new RectangleF(x, y, x1, _efgHeight));
			}

			if (dispose)
				g.Dispose();
		}

		/// <summary>
		/// Row one (y = 0), column two.
		/// </summary>
		private void DrawCellE1(Graphics g)
		{
			if (this.InvokeRequired)
			{
				// Fix for the application crashing because of the exception
                ControlsHelper.SafeBeginInvoke(this, () => DrawCellE1(g));

				return;
			}

			if (_cellE1 == null || Parent == null)
				return;

			bool dispose = false;
			if (g == null)
			{
				g = this.CreateGraphics();
				dispose = true;
			}

			_sf.Alignment = StringAlignment.Near;
			float x = Width - _efgWidth * 1.9f;
			float x1 = _efgWidth * 1.1f;
			float y = 0.0f;
			using (Font font = new Font("Arial", 11.0f, _cellE1Style))
			{
				DrawCell(g, _cellE1, font, _sf, Color.Black, new RectangleF(x, y, x1, _efgHeight));
			}

			if (dispose)
				g.Dispose();
		}


		/// <summary>
		/// Row two (y = _efgHeight), column one.
		/// </summary>
		private void DrawCellF0(Graphics g)
		{
			if (this.InvokeRequired)
			{
				// Fix for the application crashing because of the exception
                ControlsHelper.SafeBeginInvoke(this, () => DrawCellF0(g));

				return;
			}

			if (_cellF0 == null || Parent == null)
				return;

			bool dispose = false;
			if (g == null)
			{
				g = this.CreateGraphics();
				dispose = true;
			}

			_sf.Alignment = StringAlignment.Near;
			float x = Width - _efgWidth * 3.0f;
			float x1 = _efgWidth * 1.1f;
			float y = _efgHeight ;
			using (Font font = new Font("Arial", 11.0f, _cellF0Style))
			{
				DrawCell(g, _cellF0, font, _sf, Color.Black, new RectangleF(x, y, x1, _efgHeight));
			}

			if (dispose)
				g.Dispose();
		}

		/// <summary>
		/// Row two (y = _efgHeight), column two.
		/// </summary>
		private void DrawCellF1(Graphics g)
		{
			if (this.InvokeRequired)
			{
				// Fix for the application crashing because of the exception
                ControlsHelper.SafeBeginInvoke(this, () => DrawCellF1(g));
				return;
			}

			if (_cellF1 == null || Parent == null)
				return;

			bool dispose = false;
			if (g == null)
			{
				g = this.CreateGraphics();
				dispose = true;
			}

			_sf.Alignment = StringAlignment.Near;
			float x = Width - _efgWidth * 1.9f;
			float x1 = _efgWidth * 1.1f;
			float y = _efgHeight;
			using (Font font = new Font("Arial", 11.0f, _cellF1Style))
			{
				DrawCell(g, _cellF1, font, _sf, Color.Black, new RectangleF(x, y, x1, _efgHeight));
			}

			if (dispose)
				g.Dispose();

		}

		/// <summary>
		/// Row three (y = 2*_efgHeight), column one; shows the attenuation or range text.
		/// </summary>
		private void DrawCellG0(Graphics g)
		{
			if (this.InvokeRequired)
			{
				// Fix for the application crashing because of the exception
                ControlsHelper.SafeBeginInvoke(this, () => DrawCellG0(g));

			    return;
			}

			if (_cellG0 == null || Parent == null)
				return;

			bool dispose = false;
			if (g == null)
			{
				g = this.CreateGraphics();
				dispose = true;
			}

			_sf.Alignment = StringAlignment.Near;
			float x = Width - _efgWidth * 3.0f;
			float x1 = _efgWidth * 1.1f;
			float y = _efgHeight * 2.0f;
			using (Font font = new Font("Arial", 11.0f, _cellG0Style))
			{
				DrawCell(g, _cellG0, font, _sf, Color.Black, new RectangleF(x, y, x1, _efgHeight));
			}

			if (dispose)
				g.Dispose();

		}

		/// <summary>
		/// Row three, column two; shows the averaging progress.
		/// </summary>
		private void DrawCellG1(Graphics g)
		{
			if (this.InvokeRequired)
			{
				// Fix for the application crashing because of the exception
                ControlsHelper.SafeBeginInvoke(this, () => DrawCellG1(g));

				return;
			}

			if (_cellG1 == null || Parent == null)
				return;

			bool dispose = false;
			if (g == null)
			{
				g = this.CreateGraphics();
				dispose = true;
			}

			_sf.Alignment = StringAlignment.Near;
			float x = Width - _efgWidth * 1.9f;
			float x1 = _efgWidth * 1.1f;
			float y = _efgHeight * 2.0f;
			using (Font font = new Font("Arial", 11.0f, _cellG1Style))
			{
				DrawCell(g, _cellG1, font, _sf, Color.Black, new RectangleF(x, y, x1, _efgHeight));
			}

			if (dispose)
				g.Dispose();

		}
		#endregion

		#region UnInitializeEvents Method
		/// <summary>
		/// Detaches the DUT and system-downconverter handlers from their parameters'
		/// AfterValueChanged events after the base class unwinds its own subscriptions.
		/// </summary>
		protected override void UnInitializeEvents()
		{
			base.UnInitializeEvents();

			m_DutLOFixedFreq.AfterValueChanged -= UpdateDutLOFreqModeAnnotEventHandler;
			m_DutIFFixedFreq.AfterValueChanged -= UpdateDutLOFreqModeAnnotEventHandler;
			// The DUT sideband parameter is absent for some DUT types, hence the null check.
			if (m_DutSideband != null)
			{
				m_DutSideband.AfterValueChanged -= OnDUTOrSidebandValueChanged;
			}
			m_SystDownConvSideband.AfterValueChanged -= OnSidebandOrSysDownConvChanged;
			m_SysIFFixedFreq.AfterValueChanged -= OnSysIFFixedFrequencyValueChanged;
			m_SysLOFixedFreq.AfterValueChanged -= OnSysLOFixedFrequencyValueChanged;
		    m_SysLOFreqMode.AfterValueChanged -= OnSysLOFreqModeValueChanged;
		}
		#endregion

		#region Update Annotations
		// status
		private void OnIntPreampValueChanged(object sender, EventArgs e)
		{
			// Each On... handler only queues its Update method on the UI thread, because parameter
			// events may fire on other threads.
			ControlsHelper.SafeBeginInvoke(this, UpdateIntPreampAnnot);
		}

		private void UpdateIntPreampAnnot()
		{
			CellB1 = m_IntPreamp.Value ? "PREAMP" : "";
		}

		private void OnLossCompStateChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateLossCompAnnot);
		}

		private void UpdateLossCompAnnot()
		{
			// "LOSS" appears when either the before-DUT or the after-DUT compensation is Spot or
			// Swept; any other mode on both sides clears it.
			if ((LossCompMode) m_LossCompBeforeMode.Value == LossCompMode.Spot 
				|| (LossCompMode) m_LossCompBeforeMode.Value == LossCompMode.Swept 
				|| (LossCompMode) m_LossCompAfterMode.Value == LossCompMode.Spot
				|| (LossCompMode)m_LossCompAfterMode.Value == LossCompMode.Swept)
			{
				CellB2 = "LOSS";
			}
			else
			{
				CellB2 = "";
			}
		}

		protected override void AttenChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateAttenuationAnnot);
		}

		private void UpdateAttenuationAnnot()
		{
            // Same text as built in InitializeCells: prefix, attenuation value, then the unit from
            // GetAttenRangeUnit.
            CellG0 = AttenRangeAnnotation + m_MechanicalAttenuation.Value;
			CellG0 += GetAttenRangeUnit();
		}

		/// <summary>
		/// The unit depends on the parameter's runtime type: a relative amplitude parameter gives "
		/// dB", any other gives " dBm".
		/// </summary>
		private string GetAttenRangeUnit()
		{
			//this check for atten type is now handled in the distilled level by creating relative or normal atten parameter
			if (m_MechanicalAttenuation is IRelativeAmplitudeParameter)
			{
				return " dB";
			}
			else
			{
				return " dBm";
			}
		}

		private void OnContinuousModeValueChanged(object sender, EventArgs e)
		{
			// With averaging off, G1 is already empty, so a continuous-mode change needs no
			// refresh.
			if (m_AverageState.Value)
				this.OnAverageValueChanged(sender, e);
		}

		private void OnAverageValueChanged(object sender, EventArgs e)
		{
			// The parameter values are read inside the lambda, so they are the ones current when
			// the UI thread runs it, not when the event fired.
			ControlsHelper.SafeBeginInvoke(this, () => 
                UpdateAverageAnnot(m_AverageState.Value, m_AverageCounter.Value, m_AverageNumber.Value, m_ContinuousMode.Value));
		}

		private void UpdateAverageAnnot(bool avgState, int avgCounter, int avgNumber, bool continuousMode)
		{
			// Removes everything after the "Average: " prefix, leaving the prefix for the new
			// figures.
			m_AverageInfoDisplay.Remove("Average: ".Length, m_AverageInfoDisplay.Length - "Average: ".Length);

			if (avgState)
			{
				// Once the count reaches the target in continuous mode, a ">" is added; count 12
				// with target 10 shows "Average: >12/10".
				if (avgNumber <= avgCounter && continuousMode)
					m_AverageInfoDisplay.Append(">");
				m_AverageInfoDisplay.Append(avgCounter);
				m_AverageInfoDisplay.Append("/");
				m_AverageInfoDisplay.Append(avgNumber);
				CellG1 = m_AverageInfoDisplay.ToString();
			}
			else
				CellG1 = "";
		}

		private void OnCalDataInterpolatedValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateApplyCalAnnot);
		}

		private void OnApplyCalValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateApplyCalAnnot);
		}

		private void OnENRStatusValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateENRState);
		}

		private void UpdateENRState()
		{
			// 0 shows green "ENR", 1 shows yellow "~ENR", 2 shows red "ENR"; any other value
			// leaves the label unchanged.
			switch ((int) m_ENRStatus.Value)
			{
				case 0:
					m_ContextPanel.ENRState.Text = "ENR";
					m_ContextPanel.ENRState.ForeColor = Color.GreenYellow;
					break;
				case 1:
					m_ContextPanel.ENRState.Text = "~ENR";
					m_ContextPanel.ENRState.ForeColor = Color.Yellow;
					break;
				case 2:
					m_ContextPanel.ENRState.Text = "ENR";
					m_ContextPanel.ENRState.ForeColor = Color.Red;
					break;
			}
		}

		private void UpdateApplyCalAnnot()
		{
			// External calibration shows "~CAL" (interpolated data), "CAL", or red "UNCAL" when
			// apply-cal is off; any other calibration type shows "INT CAL".
			if ((CalType) m_CalType.Value == CalType.External)
			{
				if (m_ApplyCal.Value == OnOffValue.On)
				{
					if (m_CalDataInterpolated.Value)
					{
						m_ContextPanel.NFState.ForeColor = Color.Yellow;
						m_ContextPanel.NFState.Text = "~CAL";
					}
					else
					{
						m_ContextPanel.NFState.ForeColor = Color.GreenYellow;
						m_ContextPanel.NFState.Text = "CAL";
					}
				}
				else
				{
					m_ContextPanel.NFState.ForeColor = Color.Red;
					m_ContextPanel.NFState.Text = "UNCAL";
				}
			}
			else
			{
				m_ContextPanel.NFState.ForeColor = Color.GreenYellow;
				m_ContextPanel.NFState.Text = "INT CAL";
			}
		}

		private void UpdateDutLOFreqModeAnnotEventHandler(object sender, EventArgs e)
		{

			ControlsHelper.SafeBeginInvoke(this, UpdateDutLOFreqMode);
		}

		private void OnSysIFFixedFrequencyValueChanged(object sender, EventArgs e)
		{

			ControlsHelper.SafeBeginInvoke(this, UpdateSysLOFreqModeAnnot);
		}

		private void OnSysLOFixedFrequencyValueChanged(object sender, EventArgs e)
		{

			ControlsHelper.SafeBeginInvoke(this, UpdateSysLOFreqModeAnnot);
		}

		private void OnSysLOFreqModeValueChanged(object sender, EventArgs e)
		{

			ControlsHelper.SafeBeginInvoke(this, UpdateSysLOFreqModeAnnot);
		}

		private void UpdateDutLOFreqMode()
		{
			// For UnExternalMixer the LO/IF line is blank.
			if (m_DUT.Value.Equals(DUTTypes.UnExternalMixer))
			{
				CellE1 = string.Empty;
				return;
			}
			// Fixed LO mode shows the DUT's LO frequency; other modes show its IF frequency,
			// except MultiStage, which shows nothing in that case.
			ExtLOMode extLOMode = (ExtLOMode)m_LOFreqMode.Value;
			if (extLOMode == ExtLOMode.Fixed)
			{
				// The numeric part and the unit come from separate NumericStringFormatter calls on
				// the same value and are joined with a space.
				CellE1 = "LO: " + NumericStringFormatter.DoubleToFrequencyString(m_DutLOFixedFreq.Value) + " " + NumericStringFormatter.FreqUnitString(m_DutLOFixedFreq.Value);
			}
			else
			{
				if (m_DUT.Value.Equals(DUTTypes.MultiStage))
				{
					CellE1 = string.Empty;
					return;
				}
				CellE1 = "IF: " + NumericStringFormatter.DoubleToFrequencyString(m_DutIFFixedFreq.Value) + " " + NumericStringFormatter.FreqUnitString(m_DutIFFixedFreq.Value);
			}
		}

		private void UpdateSysLOFreqModeAnnot()
		{
			// Cell F1 is filled only when system downconversion is both on and enabled.
			if (!m_SystDownConv.Value || !m_SystDownConv.Enabled)
			{
				CellF1 = string.Empty;
				return;
			}
			ExtLOMode extLOMode = (ExtLOMode)m_SysLOFreqMode.Value;
			if (extLOMode == ExtLOMode.Fixed)
			{
				CellF1 = "LO: " + NumericStringFormatter.DoubleToFrequencyString(m_SysLOFixedFreq.Value) + " " + NumericStringFormatter.FreqUnitString(m_SysLOFixedFreq.Value);
			}
			else
			{
				CellF1 = "IF: " + NumericStringFormatter.DoubleToFrequencyString(m_SysIFFixedFreq.Value) + " " + NumericStringFormatter.FreqUnitString(m_SysIFFixedFreq.Value);
			}
		}

		private void OnDUTOrSidebandValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateDUTAnnot);
		}

		private void UpdateDUTAnnot()
		{
			// The sideband is appended only for DownConv and UpConv, and only when that parameter
			// exists, e.g. "DUT: DownConv (" + sideband + ")".
			DUTTypes selectedDUT = (DUTTypes) m_DUT.Value;
			string displayDUT = "DUT: " + selectedDUT;
			if (selectedDUT == DUTTypes.DownConv || selectedDUT == DUTTypes.UpConv)
				if (m_DutSideband != null)
					displayDUT += " (" + m_DutSideband.Value + ")";
			// The system downconversion cells F0 and F1 are refreshed too, since the sideband and
			// DUT handlers route through here.
			UpdateSystemDownConvAnnot();
			UpdateSysLOFreqModeAnnot();
			CellE0 = displayDUT;
		}

		private void OnSidebandOrSysDownConvChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateSystemDownConvAnnot);
		}

		private void UpdateSystemDownConvAnnot()
		{
			// Same on-and-enabled rule as cell F1, with the system sideband shown in parentheses.
			if (m_SystDownConv.Value && m_SystDownConv.Enabled)
				CellF0 = "SysDownconv (" + m_SystDownConvSideband.Value + ")";
			else
				CellF0 = "";
		}

		private void OnContextValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateContextAnnot);
		}

		private void UpdateContextAnnot()
		{
			m_ContextPanel.ContextState.Text = "FREQ=" + m_Context.Value;
		}

		private void OnSNSAttachedValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, UpdateSNSAttachedAnnot);
		}

		private void UpdateSNSAttachedAnnot()
		{
			if (m_SNSAttached.Value)
				CellB3 = "SNS";
			else
				CellB3 = "";
		}


		/// <summary>
		/// Runs on the event's thread without posting, so the parameter swap and resubscription
		/// finish before the queued display updates read the new references. It depends on
		/// m_EventConnectionManager, so it works only after InitializeValueChangedEvents.
		/// </summary>
		private void OnMixerTypeChanged(object sender, EventArgs e)
		{
			//unregister all previous value changed event handler
			m_EventConnectionManager.Remove(m_DutLOFixedFreq);
			m_EventConnectionManager.Remove(m_DutIFFixedFreq);
			if (m_DutSideband != null)
			{
				m_EventConnectionManager.Remove(m_DutSideband);
			}
			//get refrenece to new DUT parameters
			m_DutLOFixedFreq = GetDutLOFixedFreq();
			m_DutIFFixedFreq = GetDutIFFixedFreq();
			// May be null for DUT types without a sideband parameter, in which case nothing is
			// subscribed for it.
			m_DutSideband = NoiseFigure.NoiseFigureFunctions.GetDUTSideband(m_Data);
			//subscribe for value changed events for new DUT parameters
			m_EventConnectionManager.Add(m_DutLOFixedFreq, UpdateDutLOFreqModeAnnotEventHandler);
			m_EventConnectionManager.Add(m_DutIFFixedFreq, UpdateDutLOFreqModeAnnotEventHandler);
			if (m_DutSideband != null)
			{
				m_EventConnectionManager.Add(m_DutSideband, OnDUTOrSidebandValueChanged);
			}
			//update display
			UpdateDutLOFreqModeAnnotEventHandler(this, EventArgs.Empty);
			OnSysLOFreqModeValueChanged(this, EventArgs.Empty);

		}

		private void OnUsbPreampConnectedValueChanged(object sender, EventArgs e)
        {
            // Update the annotation
            ControlsHelper.SafeBeginInvoke(this, UpdateUsbPreampAnnot);
        }

        private void UpdateUsbPreampAnnot()
        {
            // Shows the header, model and serial in parentheses; model "X" with serial "123" gives
            // "USB Preamp: X (123)". With no preamp connected the cell is cleared.
            if (m_UsbPreampConnected.Value)
            {
                CellA1A2A3 = USBPREAMP_Header + m_UsbPAModel.Value 
                    + " (" + m_UsbPASerialNum.Value + ")";
            }
            else
            {
                CellA1A2A3 = string.Empty;
            }
        }
		#endregion
	}


}
