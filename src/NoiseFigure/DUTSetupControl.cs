/*
 * Shows the device-under-test setup page of the noise figure measurement. It holds a parameter
 * group, a frequency group, a setup picture loaded from embedded WMF resources, and a painted
 * frequency-converter diagram. The constructor reads its parameters once from the data dictionary,
 * fills two lookup tables keyed by control, and subscribes to parameter change events; Dispose
 * removes those subscriptions through DisconnectEvents. When a box gets focus, the tables give the
 * soft-panel type and argument to activate. When the panel raises PanelInfoCreated, the matching
 * box is focused instead. Parameter events go through ControlsHelper.SafeBeginInvoke before any
 * control is touched, and Activate replays the handlers to bring the page back in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Names = Agilent.SA.Names;

namespace Agilent.SA.Measurements.NoiseFigure
{
	[DesignerCategory("")]
	public partial class DUTSetupControl : ResultControl
	{
		public DUTSetupControl(IDataDictionary dd, MeasurementViewContainer view)
			: base(dd)
		{
			// Kept because event handlers and the diagram code look up further parameters by name
			// long after construction.
			m_Data = dd;
			m_ParentView = view;

			// Must run first, because InitDataObjects and ConstructTables both reach into
			// m_ParameterGroup and m_FrequencyGroup, which are created here.
			InitializeComponent();
			InitDataObjects(dd);

			// Runs after InitDataObjects because the parameter table stores the m_SysIFFixedFreq
			// and m_SysLOFixedFreq references; built any earlier, it would store nulls.
			ConstructTables();
			
			// The eye picture is read once, and one Metafile instance is shared by the RF, LO and
			// IF eye controls.
			Stream stream = GetType().Assembly.GetManifestResourceStream(ImageFolder + EyeBall);
			Metafile metaFile = new Metafile(stream);
			stream.Close();
			m_FrequencyGroup.RFEye.Image = metaFile;
			m_FrequencyGroup.LOEye.Image = metaFile;
			m_FrequencyGroup.IFEye.Image = metaFile;
			
			// The painter must exist before any paint of m_FrequencyDiagram, since
			// FrequencyDiagramPaint calls it for mixer DUTs.
			m_FreqConverterDiagramPainter = new FreqConverterDiagramPainter(m_Data, m_FrequencyDiagram);

			// Subscriptions are made only after the tables, images and painter are ready, so an
			// early event finds everything in place.
			ConnectEvents();
			ConnectParameterBoxes();
			m_FrequencyGroup.Initialize();
            InitializeParameterGroup();

			// Chooses the first setup picture from the current DUT, downconversion, diagram and
			// USB preamp values.
			UpdateDiagram();
			DisableTabStops();
			// DUTBox is the first stop in the page; ProcessTabKey also wraps forward to it.
			m_ParameterGroup.DUTBox.Focus();
		}

		/// <summary>
		/// Looks up every parameter this control reads, once, by name. The DUT sideband comes from
		/// NoiseFigureFunctions.GetDUTSideband and can be null, which OnMixerChanged checks for and
		/// replaces later.
		/// </summary>
		private void InitDataObjects(IDataDictionary dd)
		{
			m_DUT = dd.SafeGet<IEnumParameter>("DUT");
			m_SystemDownconv = dd.SafeGet<IBooleanParameter>("SysDownConv");
            m_DUTSideband = NoiseFigureFunctions.GetDUTSideband(dd);
            m_DutLOMode = dd.SafeGet<IEnumParameter>("LOFreqMode");
            m_SysLOMode = dd.SafeGet<IEnumParameter>(Names.NFSysLOFreqMode);
			m_DUTLOControl = dd.SafeGet<IBooleanParameter>("LOControlOnOff");
			m_SysLOControl = dd.SafeGet<IBooleanParameter>(NameStrings.SysLOControlOnOff);
			m_FreqMode = dd.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
			m_FrequencyContext = dd.SafeGet<IEnumParameter>("Context");
            m_SysIFFixedFreq = dd.SafeGet<IFrequencyParameter>("IFFixedFreqSystDownConv");
            m_SysLOFixedFreq = dd.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv");
			m_Diagram = dd.SafeGet<IEnumParameter>("Diagram");
            m_2FPLicensed = dd.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);

			// The frequency group binds its own RF/LO/IF parameters from the same dictionary.
			m_FrequencyGroup.InitializeDataObjects(dd);
			m_FreqDiagramVisible = dd.SafeGet<IBooleanParameter>(NameStrings.FrequencyDiagramVisible);
			m_UsbPreampConnection = dd.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
		}

		/// <summary>
		/// Unsubscribes only on explicit disposal, so the parameters, which outlive this control,
		/// stop calling into it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisconnectEvents();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Fills two dictionaries keyed by the control object. The first maps a control to the
		/// soft-panel info type it activates. The second gives an optional argument for that panel.
		/// Dictionary.Add throws on a duplicate key, so each control may appear only once. Every
		/// control wired to TextBoxGotFocused must be in the first table, or its indexer throws
		/// KeyNotFoundException.
		/// </summary>
		private void ConstructTables()
		{
			//Construct hierarchical control to soft panel info
			m_ControlPanelInfoTable.Add(m_ParameterGroup.DUTBox, typeof(DUTPanelInfo));
			m_ControlPanelInfoTable.Add(m_ParameterGroup.SysDownConv, typeof(SysDownConvPanelInfo));
            m_ControlPanelInfoTable.Add(m_ParameterGroup.DUTSideband, typeof(SidebandPanelInfo));
            m_ControlPanelInfoTable.Add(m_ParameterGroup.SysSideband, typeof(SidebandPanelInfo));
            m_ControlPanelInfoTable.Add(m_ParameterGroup.DUTLOFreqMode, typeof(LOFreqModePanelInfo));
			m_ControlPanelInfoTable.Add(m_ParameterGroup.SysLOFreqMode, typeof(LOFreqModePanelInfo));
			m_ControlPanelInfoTable.Add(m_ParameterGroup.DUTLOCtl, typeof(LOControlPanelInfo));
			m_ControlPanelInfoTable.Add(m_ParameterGroup.SysLOCtl, typeof(LOControlPanelInfo));
			m_ControlPanelInfoTable.Add(m_ParameterGroup.FreqMode, typeof(FrequencyModePanelInfo));
			m_ControlPanelInfoTable.Add(m_ParameterGroup.FreqContext, typeof(ContextPanelInfo));
			m_ControlPanelInfoTable.Add(m_ParameterGroup.SysIFFixedFreq, typeof(FixedFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_ParameterGroup.SysLOFixedFreq, typeof(FixedFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_DiagramBox, typeof(DiagramPanelInfo));
			m_ControlPanelInfoTable.Add(m_FrequencyGroup.RFFixedBox, typeof(FixedFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_FrequencyGroup.RFStartBox, typeof(StartFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_FrequencyGroup.RFStopBox, typeof(StopFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_FrequencyGroup.LOFixedBox, typeof(FixedFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_FrequencyGroup.LOStartBox, typeof(StartFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_FrequencyGroup.LOStopBox, typeof(StopFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_FrequencyGroup.IFFixedBox, typeof(FixedFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_FrequencyGroup.IFStartBox, typeof(StartFrequencyPanelInfo));
			m_ControlPanelInfoTable.Add(m_FrequencyGroup.IFStopBox, typeof(StopFrequencyPanelInfo));

            //Construct hierarchical control to soft panel info parameter table
			m_ControlPanelInfoParamTable.Add(m_FrequencyGroup.RFStartBox, FrequencyContext.RF);
			m_ControlPanelInfoParamTable.Add(m_FrequencyGroup.RFStopBox, FrequencyContext.RF);
			m_ControlPanelInfoParamTable.Add(m_FrequencyGroup.RFFixedBox, FrequencyContext.RF);
			m_ControlPanelInfoParamTable.Add(m_FrequencyGroup.IFStartBox, FrequencyContext.IF);
			m_ControlPanelInfoParamTable.Add(m_FrequencyGroup.IFStopBox, FrequencyContext.IF);
			m_ControlPanelInfoParamTable.Add(m_FrequencyGroup.IFFixedBox, FrequencyContext.IF);
			m_ControlPanelInfoParamTable.Add(m_FrequencyGroup.LOStartBox, FrequencyContext.LO);
			m_ControlPanelInfoParamTable.Add(m_FrequencyGroup.LOStopBox, FrequencyContext.LO);
			m_ControlPanelInfoParamTable.Add(m_FrequencyGroup.LOFixedBox, FrequencyContext.LO);
            // Where the DUT and system boxes share a panel type (sideband, LO control, LO
            // frequency mode), false marks the DUT variant and true marks the system variant.
            m_ControlPanelInfoParamTable.Add(m_ParameterGroup.DUTSideband, false);
            m_ControlPanelInfoParamTable.Add(m_ParameterGroup.SysSideband, true);
            m_ControlPanelInfoParamTable.Add(m_ParameterGroup.DUTLOCtl, false);
			m_ControlPanelInfoParamTable.Add(m_ParameterGroup.SysLOCtl, true);
			m_ControlPanelInfoParamTable.Add(m_ParameterGroup.DUTLOFreqMode, false);
			m_ControlPanelInfoParamTable.Add(m_ParameterGroup.SysLOFreqMode, true);
			// The system fixed-frequency boxes pass the parameter object itself as the panel
			// argument, not a context value.
			m_ControlPanelInfoParamTable.Add(m_ParameterGroup.SysIFFixedFreq, m_SysIFFixedFreq);
			m_ControlPanelInfoParamTable.Add(m_ParameterGroup.SysLOFixedFreq, m_SysLOFixedFreq);
		}

        /// <summary>
        /// Shows each system fixed frequency as a number with its unit in a separate label, and
        /// mirrors the parameter's Enabled flag. It does not compute the derived read-only fields;
        /// UpdateSysDownconvFreqs does that later.
        /// </summary>
        private void InitializeParameterGroup()
        {
            m_ParameterGroup.SysIFFixedFreq.Text = Measurements.NumericStringFormatter.DoubleToFrequencyString(m_SysIFFixedFreq.Value);
            m_ParameterGroup.SysLOFixedFreq.Text = Measurements.NumericStringFormatter.DoubleToFrequencyString(m_SysLOFixedFreq.Value);
            m_ParameterGroup.SysIFFixedFreqUnit.Text = Measurements.NumericStringFormatter.FreqUnitString(m_SysIFFixedFreq.Value, true);
            m_ParameterGroup.SysLOFixedFreqUnit.Text = Measurements.NumericStringFormatter.FreqUnitString(m_SysLOFixedFreq.Value, true);
            m_ParameterGroup.SysIFFixedFreq.Enabled = m_SysIFFixedFreq.Enabled;
            m_ParameterGroup.SysLOFixedFreq.Enabled = m_SysLOFixedFreq.Enabled;
        }

		public void FocusFirstControl()
		{
			m_ParameterGroup.DUTBox.Focus();
		}

	    private void ConnectEvents()
		{	
			// The handlers are stored in locals so that the same delegate instances reach both
			// this control's events and the child groups.
			EventHandler onUpdateFreqDiagramEvent = UpdateFrequencyDiagram;
			EventHandler onTextBoxGotFocus = TextBoxGotFocused;
			KeyPressEventHandler onKeyPress = IgnoreKeyStrokes;

			// Passed untyped to FrequencyGroup.ConnectEvents, so the order of this array is the
			// order that group receives.
			object[] eventHandlers = new object[] {onUpdateFreqDiagramEvent, onTextBoxGotFocus, onKeyPress};

			m_FreqDiagramVisible.AfterValueChanged						   += FreqDiagramVisibleValueChanged;
			m_DUT.AfterValueChanged											   += DUTValueChanged;
			m_SystemDownconv.AfterValueChanged								   += SystemDownconvValueChanged;
			m_DutLOMode.AfterValueChanged									   += LOModeValueChanged;
			// DUT and system LO mode changes share both handlers: one redoes control visibility,
			// the other repaints the frequency diagram.
			m_SysLOMode.AfterValueChanged                                      += LOModeValueChanged;
			m_Diagram.AfterValueChanged										   += DiagramValueChanged;
			// m_DUT and m_SystemDownconv each get a second handler here, so a change both
			// refreshes the picture and rebinds the sideband and mixer parameters.
			m_DUT.AfterValueChanged											   += OnMixerChanged;
			m_SystemDownconv.AfterValueChanged								   += OnMixerChanged;
			m_DutLOMode.AfterValueChanged									   += onUpdateFreqDiagramEvent;
			m_SysLOMode.AfterValueChanged                                      += onUpdateFreqDiagramEvent;
            m_SysIFFixedFreq.AfterValueChanged                                 += SysIFFixedFreqValueAndEnabledChanged;
            m_SysLOFixedFreq.AfterValueChanged                                 += SysLOFixedFreqValueAndEnabledChanged;
            // Enabled changes matter as well as value changes, because the text boxes copy the
            // parameter's Enabled flag.
            m_SysLOFixedFreq.EnabledChanged                                    += SysLOFixedFreqValueAndEnabledChanged;
            m_SysIFFixedFreq.EnabledChanged                                    += SysIFFixedFreqValueAndEnabledChanged;
            // Sideband and measured frequency list are looked up again, not stored;
            // DisconnectEvents looks them up by the same names to unsubscribe.
            IEnumParameter sysSideband                                         = m_Data.SafeGet<IEnumParameter>("SystDownConvSideband");
            sysSideband.AfterValueChanged                                      += SysSidebandValueChanged;
            IListParameter measFreqList                                        = m_Data.SafeGet<IListParameter>(NameStrings.MeasFreqList);
            measFreqList.AfterValueChanged                                     += MeasFreqListValueChanged;
            m_FreqMode.AfterValueChanged                                       += FreqModeValueChanged;
			
			m_DiagramBox.GotFocus                                              += onTextBoxGotFocus;
			// The diagram combo ignores typed characters, so its value changes only through its
			// parameter; the selection is echoed back in DiagramValueChanged.
			m_DiagramBox.KeyPress                                              += IgnoreKeyStrokes;

			m_FrequencyGroup.ConnectEvents(eventHandlers);
			m_ParameterGroup.ConnectEvents(onTextBoxGotFocus, onKeyPress);
			m_2FPLicensed.AfterValueChanged                                    += TwoFPLicenseChanged;
			
			// Reverse path: when the panel creates soft-panel info, PanelFocusChanged focuses the
			// box it belongs to.
			m_ParentView.PanelBase.PanelInfoCreated						       += PanelFocusChanged;
		}

    /// <summary>
    /// Recomputes parameter-group visibility from three flags: system downconversion on, system LO
    /// mode Swept, and frequency mode equal to FixedIF. LOModeValueChanged and Activate repeat the
    /// same calculation.
    /// </summary>
    private void FreqModeValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                ExtLOMode prLOMode = (ExtLOMode)this.m_SysLOMode.Value;
                bool lo2fpSelected = (NoiseFigureEnums.FreqMode)this.m_FreqMode.Value == NoiseFigureEnums.FreqMode.FixedIF;
                this.m_ParameterGroup.ConfigureControlVisibility(m_SystemDownconv.Value, prLOMode == ExtLOMode.Swept, lo2fpSelected);
            });
        }

        /// <summary>
        /// The four system-downconversion handlers all queue the same refresh, since any of these
        /// inputs changes the shown frequencies.
        /// </summary>
        private void SysLOFixedFreqValueAndEnabledChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateSysDownconvFreqs);
        }

        private void SysIFFixedFreqValueAndEnabledChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateSysDownconvFreqs);
        }

        private void SysSidebandValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateSysDownconvFreqs);
        }
        
        private void MeasFreqListValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, UpdateSysDownconvFreqs);
        }

        /// <summary>
        /// Order matters: the first call copies the raw parameter values into the fixed boxes. In
        /// FixedIF mode the second call then overwrites the SysIFFixedFreq text with a resolved
        /// value and disables the box. Swapped, the raw value would remain.
        /// </summary>
        private void UpdateSysDownconvFreqs()
        {
            UpdateSysDownconvEnabledFreqs();
            UpdateSysDownconvDisabledFreqs();
        }

        private void UpdateSysDownconvEnabledFreqs()
        {
            m_ParameterGroup.SysLOFixedFreq.Text = Measurements.NumericStringFormatter.DoubleToFrequencyString(m_SysLOFixedFreq.Value);
            m_ParameterGroup.SysLOFixedFreqUnit.Text = Measurements.NumericStringFormatter.FreqUnitString(m_SysLOFixedFreq.Value, true);
            m_ParameterGroup.SysLOFixedFreq.Enabled = m_SysLOFixedFreq.Enabled;

            m_ParameterGroup.SysIFFixedFreq.Text = Measurements.NumericStringFormatter.DoubleToFrequencyString(m_SysIFFixedFreq.Value);
            m_ParameterGroup.SysIFFixedFreqUnit.Text = Measurements.NumericStringFormatter.FreqUnitString(m_SysIFFixedFreq.Value, true);
            m_ParameterGroup.SysIFFixedFreq.Enabled = m_SysIFFixedFreq.Enabled;
        }

        /// <summary>
        /// Fills the read-only system frequency fields using SystemDownconvResolveRule. ruleParams
        /// slot 0 carries the LO mode and slot 2 the system sideband; slot 1 stays null. Each
        /// Resolve call takes a DUT-side frequency, a system fixed frequency and these parameters.
        /// </summary>
        private void UpdateSysDownconvDisabledFreqs()
        {
            IFreqResolveRule rule = new SystemDownconvResolveRule();
            object[] ruleParams = new object[] { null, null, null };

            NoiseFigureEnums.FreqMode freqMode = (NoiseFigureEnums.FreqMode)m_FreqMode.Value;

            switch (freqMode)
            {
                case NoiseFigureEnums.FreqMode.FixedIF:
                    ruleParams[0] = ExtLOMode.Fixed;
                    // The sideband is read fresh from the dictionary on every call rather than
                    // cached.
                    ruleParams[2] = NoiseFigureFunctions.GetSysDownconvSideband(m_Data).Value; //only need for HW doing sys dc
                    double ifFixedFreq = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data).Value;
                    // A single resolved value from the current IF fixed frequency and the system
                    // LO fixed frequency; it is shown in the SysIFFixedFreq box, which is then
                    // locked.
                    double fixedLOFreq = rule.Resolve(ifFixedFreq, m_SysLOFixedFreq.Value, ruleParams);
                    m_ParameterGroup.SysIFFixedFreq.Text = Measurements.NumericStringFormatter.DoubleToFrequencyString(fixedLOFreq);
                    m_ParameterGroup.SysIFFixedFreqUnit.Text = Measurements.NumericStringFormatter.FreqUnitString(fixedLOFreq, true);
                    m_ParameterGroup.SysIFFixedFreq.Enabled = false;
                    break;

                case NoiseFigureEnums.FreqMode.LO2FP:
                case NoiseFigureEnums.FreqMode.RF2FP:
                    // With the system LO fixed, the range is resolved against the system LO fixed
                    // frequency. Only the first and last IF list entries are used: for a list of 3
                    // IF points, entries 0 and 2 give start and stop and entry 1 is ignored.
                    if ((ExtLOMode)m_SysLOMode.Value == ExtLOMode.Fixed) //sys LO is fixed, IF is varying
                    {
                        ruleParams[0] = ExtLOMode.Fixed;
                        ruleParams[2] = NoiseFigureFunctions.GetSysDownconvSideband(m_Data).Value;
                        IListParameter ifFreqList = m_Data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
                        double startSystemIFFreq = 0.0;
                        double stopSystemIFFreq = 0.0;
                        // An empty IF list leaves both ends at 0.0, so the fields show zero
                        // instead of indexing an empty array.
                        if (ifFreqList.Value.Length != 0)
                        {
                            startSystemIFFreq = rule.Resolve((double)ifFreqList.Value[0], m_SysLOFixedFreq.Value, ruleParams);
                            stopSystemIFFreq = rule.Resolve((double)ifFreqList.Value[ifFreqList.Value.Length - 1], m_SysLOFixedFreq.Value, ruleParams);
                        }
                        // Each box is briefly enabled while its text and unit are set, and ends
                        // disabled so the derived value cannot be edited.
                        m_ParameterGroup.SysIFStartFreq.Enabled = true;
                        m_ParameterGroup.SysIFStartFreq.Text = Measurements.NumericStringFormatter.DoubleToFrequencyString(startSystemIFFreq);
                        m_ParameterGroup.SysIFStartFreqUnit.Text = Measurements.NumericStringFormatter.FreqUnitString(startSystemIFFreq, true);
                        m_ParameterGroup.SysIFStartFreq.Enabled = false;
                        m_ParameterGroup.SysIFStopFreq.Enabled = true;
                        m_ParameterGroup.SysIFStopFreq.Text = Measurements.NumericStringFormatter.DoubleToFrequencyString(stopSystemIFFreq);
                        m_ParameterGroup.SysIFStopFreqUnit.Text = Measurements.NumericStringFormatter.FreqUnitString(stopSystemIFFreq, true);
                        m_ParameterGroup.SysIFStopFreq.Enabled = false;
                    }
                    else //sys IF is fixed, LO is varying
                    {
                        ruleParams[0] = ExtLOMode.Swept;
                        ruleParams[2] = NoiseFigureFunctions.GetSysDownconvSideband(m_Data).Value;
                        IListParameter ifFreqList = m_Data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
                        double startSystemLOFreq = 0.0;
                        double stopSystemLOFreq = 0.0;
                        if (ifFreqList.Value.Length != 0)
                        {
                            startSystemLOFreq = rule.Resolve((double)ifFreqList.Value[0], m_SysIFFixedFreq.Value, ruleParams);
                            stopSystemLOFreq = rule.Resolve((double)ifFreqList.Value[ifFreqList.Value.Length - 1], m_SysIFFixedFreq.Value, ruleParams);
                        }                        
                        m_ParameterGroup.SysLOStartFreq.Enabled = true;
                        m_ParameterGroup.SysLOStartFreq.Text = Measurements.NumericStringFormatter.DoubleToFrequencyString(startSystemLOFreq);
                        m_ParameterGroup.SysLOStartFreqUnit.Text = Measurements.NumericStringFormatter.FreqUnitString(startSystemLOFreq, true);
                        m_ParameterGroup.SysLOStartFreq.Enabled = false;
                        m_ParameterGroup.SysLOStopFreq.Enabled = true;
                        m_ParameterGroup.SysLOStopFreq.Text = Measurements.NumericStringFormatter.DoubleToFrequencyString(stopSystemLOFreq);
                        m_ParameterGroup.SysLOStopFreqUnit.Text = Measurements.NumericStringFormatter.FreqUnitString(stopSystemLOFreq, true);
                        m_ParameterGroup.SysLOStopFreq.Enabled = false;
                    }
                    break;

                // Other frequency modes leave the fields exactly as UpdateSysDownconvEnabledFreqs
                // set them.
                default:
                    return;
            }
        }

        /// <summary>
        /// Mirrors ConnectEvents. A fresh delegate for UpdateFrequencyDiagram still removes the
        /// earlier subscription, because delegates with the same target and method compare equal.
        /// </summary>
        private void DisconnectEvents()
		{	
			EventHandler onUpdateFreqDiagramEvent							   = UpdateFrequencyDiagram;

			m_FreqDiagramVisible.AfterValueChanged							   -= FreqDiagramVisibleValueChanged;
			m_DUT.AfterValueChanged											   -= DUTValueChanged;
			m_SystemDownconv.AfterValueChanged								   -= SystemDownconvValueChanged;
			m_DutLOMode.AfterValueChanged									   -= LOModeValueChanged;
			m_SysLOMode.AfterValueChanged									   -= LOModeValueChanged;
			m_FrequencyGroup.DisconnectEvents(onUpdateFreqDiagramEvent);
			m_DUT.AfterValueChanged											   -= OnMixerChanged;
			m_SystemDownconv.AfterValueChanged								   -= OnMixerChanged;
			m_DutLOMode.AfterValueChanged									   -= onUpdateFreqDiagramEvent;
			m_SysLOMode.AfterValueChanged									   -= onUpdateFreqDiagramEvent;
			m_SysIFFixedFreq.AfterValueChanged                                 -= SysIFFixedFreqValueAndEnabledChanged;
			m_SysLOFixedFreq.AfterValueChanged                                 -= SysLOFixedFreqValueAndEnabledChanged;
			m_SysLOFixedFreq.EnabledChanged                                    -= SysLOFixedFreqValueAndEnabledChanged;
			m_SysIFFixedFreq.EnabledChanged                                    -= SysIFFixedFreqValueAndEnabledChanged;
            IEnumParameter sysSideband                                         = m_Data.SafeGet<IEnumParameter>("SystDownConvSideband");
            sysSideband.AfterValueChanged                                      -= SysSidebandValueChanged;
            IListParameter measFreqList                                        = m_Data.SafeGet<IListParameter>(NameStrings.MeasFreqList);
            measFreqList.AfterValueChanged                                     -= MeasFreqListValueChanged;
            m_FreqMode.AfterValueChanged                                       -= FreqModeValueChanged;
			m_Diagram.AfterValueChanged											   -= DiagramValueChanged;
            m_ParentView.PanelBase.PanelInfoCreated							   -= PanelFocusChanged;
		}

		/// <summary>
		/// Designer layout. The three SetChildIndex(…, 0) calls run in sequence, so _border ends at
		/// index 0, the top of the z-order, with the diagram group below it and then the parameter
		/// group.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_DiagramGroup = new System.Windows.Forms.GroupBox();
            this.m_DiagramDisplay = new System.Windows.Forms.PictureBox();
            this.m_FrequencyGroup = new Agilent.SA.Measurements.NoiseFigure.FrequencyGroup();
            this.m_FrequencyDiagram = new System.Windows.Forms.PictureBox();
            this.m_DiagramLabel = new System.Windows.Forms.Label();
            this.m_DiagramBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_ParameterGroup = new Agilent.SA.Measurements.NoiseFigure.ParameterGroup();
            this.m_DiagramGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_DiagramDisplay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_FrequencyDiagram)).BeginInit();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(848, 640);
            this._border.TabStop = false;
            // 
            // m_DiagramGroup
            // 
            this.m_DiagramGroup.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_DiagramGroup.Controls.Add(this.m_DiagramDisplay);
            this.m_DiagramGroup.Controls.Add(this.m_FrequencyGroup);
            this.m_DiagramGroup.Controls.Add(this.m_FrequencyDiagram);
            this.m_DiagramGroup.Controls.Add(this.m_DiagramLabel);
            this.m_DiagramGroup.Controls.Add(this.m_DiagramBox);
            this.m_DiagramGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DiagramGroup.Location = new System.Drawing.Point(8, 168);
            this.m_DiagramGroup.Name = "m_DiagramGroup";
            this.m_DiagramGroup.Size = new System.Drawing.Size(832, 456);
            this.m_DiagramGroup.TabIndex = 1;
            this.m_DiagramGroup.TabStop = false;
            // 
            // m_DiagramDisplay
            // 
            this.m_DiagramDisplay.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_DiagramDisplay.Enabled = false;
            this.m_DiagramDisplay.Location = new System.Drawing.Point(108, 68);
            this.m_DiagramDisplay.Name = "m_DiagramDisplay";
            this.m_DiagramDisplay.Size = new System.Drawing.Size(490, 267);
            this.m_DiagramDisplay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_DiagramDisplay.TabIndex = 18;
            this.m_DiagramDisplay.TabStop = false;
            // 
            // m_FrequencyGroup
            // 
            this.m_FrequencyGroup.Location = new System.Drawing.Point(16, 308);
            this.m_FrequencyGroup.Name = "m_FrequencyGroup";
            this.m_FrequencyGroup.Size = new System.Drawing.Size(802, 143);
            this.m_FrequencyGroup.TabIndex = 1;
            // 
            // m_FrequencyDiagram
            // 
            this.m_FrequencyDiagram.Location = new System.Drawing.Point(655, 121);
            this.m_FrequencyDiagram.Name = "m_FrequencyDiagram";
            this.m_FrequencyDiagram.Size = new System.Drawing.Size(159, 165);
            this.m_FrequencyDiagram.TabIndex = 39;
            this.m_FrequencyDiagram.TabStop = false;
            this.m_FrequencyDiagram.Paint += new System.Windows.Forms.PaintEventHandler(this.FrequencyDiagramPaint);
            // 
            // m_DiagramLabel
            // 
            this.m_DiagramLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DiagramLabel.Location = new System.Drawing.Point(20, 23);
            this.m_DiagramLabel.Name = "m_DiagramLabel";
            this.m_DiagramLabel.Size = new System.Drawing.Size(81, 23);
            this.m_DiagramLabel.TabIndex = 19;
            this.m_DiagramLabel.Text = "Diagram:";
            // 
            // m_DiagramBox
            // 
            this.m_DiagramBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_DiagramBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DiagramBox.Location = new System.Drawing.Point(107, 20);
            this.m_DiagramBox.Name = "m_DiagramBox";
            this.m_DiagramBox.Parameter = null;
            this.m_DiagramBox.Size = new System.Drawing.Size(176, 28);
            this.m_DiagramBox.TabIndex = 0;
            // 
            // m_ParameterGroup
            // 
            this.m_ParameterGroup.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_ParameterGroup.Location = new System.Drawing.Point(8, 6);
            this.m_ParameterGroup.Name = "m_ParameterGroup";
            this.m_ParameterGroup.Size = new System.Drawing.Size(832, 164);
            this.m_ParameterGroup.TabIndex = 0;
            // 
            // DUTSetupControl
            // 
            this.Controls.Add(this.m_DiagramGroup);
            this.Controls.Add(this.m_ParameterGroup);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DUTSetupControl";
            this.Size = new System.Drawing.Size(848, 640);
            this.Controls.SetChildIndex(this.m_ParameterGroup, 0);
            this.Controls.SetChildIndex(this.m_DiagramGroup, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.m_DiagramGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_DiagramDisplay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_FrequencyDiagram)).EndInit();
            this.ResumeLayout(false);

		}

		//Event handler methods
		private void DUTValueChanged(object sender, EventArgs e)
		{
			// Brings the DUT combo, the system sideband combo, frequency-group visibility and the
			// setup picture in line with the DUT value. It does not read sender or e, so Activate
			// can call it with nulls.
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				m_ParameterGroup.DUTBox.SelectedItem = (DUTTypes)this.m_DUT.Value;
                m_ParameterGroup.SysSideband.SelectedItem = (SideBandTypes)NoiseFigureFunctions.GetSysDownconvSideband(this.DataDictionary).Value;
				m_FrequencyGroup.ConfigureControlVisibility();
				UpdateDiagram();
			});
		}
		
		private void SystemDownconvValueChanged(object sender, EventArgs e)
		{
			// Only the picture changes here; the sideband and mixer rebinding comes from
			// OnMixerChanged, also subscribed to this parameter.
			ControlsHelper.SafeBeginInvoke(this, UpdateDiagram);
		}

		/// <summary>
		/// Frequency-group visibility is updated first, then the parameter group's with the same
		/// three flags FreqModeValueChanged uses.
		/// </summary>
		private void LOModeValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				m_FrequencyGroup.ConfigureControlVisibility();
                ExtLOMode prLOMode = (ExtLOMode)this.m_SysLOMode.Value;
                bool lo2fpSelected = (NoiseFigureEnums.FreqMode)this.m_FreqMode.Value == NoiseFigureEnums.FreqMode.FixedIF;
                this.m_ParameterGroup.ConfigureControlVisibility(m_SystemDownconv.Value, prLOMode == ExtLOMode.Swept, lo2fpSelected);
			});
		}
		
		private void DiagramValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
				// Keeps the combo's selection in step with the parameter before the picture is
				// reloaded.
				m_DiagramBox.SelectedItem = (Diagram)this.m_Diagram.Value;
				UpdateDiagram();
			});
		}

		/// <summary>
		/// Maps the focused control to a soft-panel activation. If the second table has an entry,
		/// it goes as the one element of the argument array; otherwise the panel info gets no
		/// arguments.
		/// </summary>
		private void TextBoxGotFocused(object sender, EventArgs e)
		{
			if (m_ControlPanelInfoParamTable.ContainsKey(sender))
			{
                m_ParentView.PanelBase.SetContext(new SoftPanelActivationInfo(m_ControlPanelInfoTable[sender], new object[] { m_ControlPanelInfoParamTable[sender] }));
			}
			else
			{
                m_ParentView.PanelBase.SetContext(new SoftPanelActivationInfo(m_ControlPanelInfoTable[sender]));
			}
		}
		
		/// <summary>
		/// Compares exact runtime types, so a subclass of a listed panel info type focuses nothing.
		/// A type not listed here also leaves focus unchanged.
		/// </summary>
		private void PanelFocusChanged(object sender, PanelInfoCreatedEventArgs args)
		{
			if (args.SoftPanelInfo.GetType() == typeof(ContextPanelInfo))
			{
				m_ParameterGroup.FreqContext.Focus();
			}
			else if (args.SoftPanelInfo.GetType() == typeof(DiagramPanelInfo))
			{
				m_DiagramBox.Focus();
			}
			else if (args.SoftPanelInfo.GetType() == typeof(DUTPanelInfo))
			{
				m_ParameterGroup.DUTBox.Focus();
			}
			else if (args.SoftPanelInfo.GetType() == typeof(LOControlPanelInfo))
			{
				// LO control, LO frequency mode and sideband share a panel type between DUT and
				// system boxes, so the panel's Name decides. Note the defaults differ: here an
				// unmatched name goes to the DUT box.
				if (args.SoftPanelInfo.Name == "Sys LO Control")
				{
					m_ParameterGroup.SysLOCtl.Focus();
				}
				else
				{
					m_ParameterGroup.DUTLOCtl.Focus();
				}
			}
			else if (args.SoftPanelInfo.GetType() == typeof(LOFreqModePanelInfo))
			{
				// Here, and for sideband below, only the exact DUT name selects the DUT box; any
				// other name selects the system box.
				if (args.SoftPanelInfo.Name == "LO Mode")
				{
					m_ParameterGroup.DUTLOFreqMode.Focus();
				}
				else
				{
					m_ParameterGroup.SysLOFreqMode.Focus();
				}
			}
            else if (args.SoftPanelInfo.GetType() == typeof(SidebandPanelInfo))
            {
                if (args.SoftPanelInfo.Name == "Sideband")
                {
                    m_ParameterGroup.DUTSideband.Focus();
                }
                else
                {
                    m_ParameterGroup.SysSideband.Focus();
                }
            }
            else if (args.SoftPanelInfo.GetType() == typeof(SysDownConvPanelInfo))
            {
                m_ParameterGroup.SysDownConv.Focus();
            }
			else if (args.SoftPanelInfo.GetType() == typeof(FrequencyModePanelInfo))
			{
				m_ParameterGroup.FreqMode.Focus();
			}
			else if (args.SoftPanelInfo.GetType() == typeof(FixedFrequencyPanelInfo))
			{
				// Five fixed-frequency names are recognised; a name outside them moves no focus.
				if (args.SoftPanelInfo.Name == "RF Fixed")
				{
					m_FrequencyGroup.RFFixedBox.Focus();
				}
				else if (args.SoftPanelInfo.Name == "LO Fixed")
				{
					m_FrequencyGroup.LOFixedBox.Focus();
				}
				else if (args.SoftPanelInfo.Name == "IF Fixed")
				{
					m_FrequencyGroup.IFFixedBox.Focus();
				}
                else if (args.SoftPanelInfo.Name == "Sys LO Fixed")
                {
                    m_ParameterGroup.SysLOFixedFreq.Focus();
                }
                else if (args.SoftPanelInfo.Name == "Sys IF Fixed")
                {
                    m_ParameterGroup.SysIFFixedFreq.Focus();
                }
			}
			else if (args.SoftPanelInfo.GetType() == typeof(StartFrequencyPanelInfo))
			{
				// Start and stop test for RF and LO only; any other name falls through to the IF
				// box.
				if (args.SoftPanelInfo.Name == "RF Start")
				{
					m_FrequencyGroup.RFStartBox.Focus();
				}
				else if (args.SoftPanelInfo.Name == "LO Start")
				{
					m_FrequencyGroup.LOStartBox.Focus();
				}
				else
				{
					m_FrequencyGroup.IFStartBox.Focus();
				}
			}
			else if (args.SoftPanelInfo.GetType() == typeof(StopFrequencyPanelInfo))
			{
				if (args.SoftPanelInfo.Name == "RF Stop")
				{
					m_FrequencyGroup.RFStopBox.Focus();
				}
				else if (args.SoftPanelInfo.Name == "LO Stop")
				{
					m_FrequencyGroup.LOStopBox.Focus();
				}
				else
				{
					m_FrequencyGroup.IFStopBox.Focus();
				}
			}
		}

		/// <summary>
		/// Marks every typed character except Tab as handled, so the combos can't be changed by
		/// typing while Tab still moves between controls.
		/// </summary>
		private void IgnoreKeyStrokes(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar != '\t')
				e.Handled = true;
		}

        private void FrequencyDiagramPaint(object sender, PaintEventArgs e)
		{
			// Runs the drawing through Invoke on the control's own thread, using the Graphics from
			// this paint event.
			this.Invoke((MethodInvoker)(() =>
			{
				Graphics graphics = e.Graphics;
				DUTTypes type = (DUTTypes)m_DUT.Value;
				// Only mixer and external mixer DUTs draw the converter diagram; for other DUT
				// types the picture box paints nothing.
				switch (type)
				{
					case DUTTypes.Mixer:
						m_FreqConverterDiagramPainter.Draw(graphics);
						break;

					case DUTTypes.ExternalMixer:
						m_FreqConverterDiagramPainter.Draw(graphics);
						break;
				}
			}));
		}
		
		private void UpdateFrequencyDiagram(object sender, EventArgs e)
		{
			// Refresh repaints the picture box at once, which runs FrequencyDiagramPaint with the
			// latest LO and frequency values.
			ControlsHelper.SafeBeginInvoke(this, () => m_FrequencyDiagram.Refresh());
		}

		private void OnMixerChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () =>
			{
                // Fetched again on each DUT or downconversion change, rather than kept from
                // InitDataObjects, because the result may differ or be null.
                m_DUTSideband = NoiseFigureFunctions.GetDUTSideband(m_Data);
                if (m_DUTSideband != null)
				{
                    // When the lookup returns null, the box keeps its earlier binding and is only
                    // disabled.
                    m_ParameterGroup.DUTSideband.Parameter = m_DUTSideband;
				}
				else
				{
                    m_ParameterGroup.DUTSideband.Enabled = false;
				}
				
                // The frequency group rebinds its mixer parameters and hooks
                // UpdateFrequencyDiagram to them so the diagram follows their changes.
                m_FrequencyGroup.BindDynamicMixerParams(UpdateFrequencyDiagram);
			});
		}

		/// <summary>
		/// Unlike OnMixerChanged, this assigns the parameter even when it is null and then disables
		/// the box.
		/// </summary>
		private void ConnectDUTSidebandParameter()
		{
			IEnumParameter sidebandParam = NoiseFigureFunctions.GetDUTSideband(DataDictionary);
            m_ParameterGroup.DUTSideband.Parameter = sidebandParam;
            if (sidebandParam == null)
			{
                m_ParameterGroup.DUTSideband.Enabled = false;
			}
		}

		/// <summary>
		/// Builds an embedded resource name as ImageFolder, then "Usb" if a USB preamp is
		/// connected, then a file picked by DUT type, downconversion and diagram. Example: Preamp,
		/// no downconversion, Measure, USB connected gives ImageFolder + "Usb" + "AmpMeas.wmf". A
		/// converter DUT with downconversion and a non-Measure diagram gives ImageFolder +
		/// "SysDownConvCal.wmf".
		/// </summary>
		private void UpdateDiagram()
		{
            string diagramPrefix = string.Empty;
            if (m_UsbPreampConnection.Value)
            {
                diagramPrefix = UsbPrefix;
            }

            string imageName = ImageFolder + diagramPrefix;

			if ((DUTTypes)m_DUT.Value == DUTTypes.Preamp)
			{
				if (!m_SystemDownconv.Value)
				{
					// Any diagram value other than Measure selects the calibration picture, which
					// preamp and converter DUTs share.
					if ((Diagram)m_Diagram.Value == Diagram.Measure)
					{
						imageName +=AmpMeas;
					}
					else
					{
						imageName += Cal;
					}
				}
                else
                {
					if ((Diagram)m_Diagram.Value == Diagram.Measure)
					{
						imageName += AmpSysDownConvMeas;
					}
					else
					{
						imageName += SysDownConvCal;
					}
                }
			}
			else
			{
				if (!m_SystemDownconv.Value)
				{
					if ((Diagram)m_Diagram.Value == Diagram.Measure)
					{
						imageName += ConvMeas;
					}
					else
					{
						imageName += Cal;
					}
				}
				else
				{
					if ((Diagram)m_Diagram.Value == Diagram.Measure)
					{
						imageName += ConvSysDownConvMeas;
					}
					else
					{
						imageName +=SysDownConvCal;
					}
				}
			}

			// Every combination, with and without the USB prefix, must exist as an embedded
			// resource; a name with no match gives a null stream.
			Stream stream = GetType().Assembly.GetManifestResourceStream(imageName);
			Metafile metaFile = new Metafile(stream);
			stream.Close();
			m_DiagramDisplay.Image = metaFile;
		}

		/// <summary>
		/// Replays the change handlers with placeholder arguments, so the page matches parameter
		/// values that may have changed while it was not active.
		/// </summary>
		protected override void Activate()
		{
			base.Activate();
			this.FreqDiagramVisibleValueChanged(this, EventArgs.Empty);
            SysIFFixedFreqValueAndEnabledChanged(this, EventArgs.Empty);
            SysLOFixedFreqValueAndEnabledChanged(this, EventArgs.Empty);
			this.DUTValueChanged(null, null);
			this.OnMixerChanged(null, null);
			m_FrequencyGroup.ConfigureControlVisibility();
            ExtLOMode prLOMode = (ExtLOMode)this.m_SysLOMode.Value;
            bool lo2fpSelected = (NoiseFigureEnums.FreqMode)this.m_FreqMode.Value == NoiseFigureEnums.FreqMode.FixedIF;
            this.m_ParameterGroup.ConfigureControlVisibility(m_SystemDownconv.Value, prLOMode == ExtLOMode.Swept, lo2fpSelected);
		}

		/// <summary>
		/// When the page is hidden, any open drop-down lists are closed. This covers the diagram
		/// combo and the combos one level inside the parameter group's group boxes; combos nested
		/// deeper, or placed directly in the parameter group, are not closed.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (Visible)
			{
				return;
			}
			
			m_DiagramBox.DroppedDown = false;

			foreach (Control control in m_ParameterGroup.Controls)
			{
				GroupBox groupBox = control as GroupBox;
				if (groupBox != null)
				{
					foreach (Control childControl in groupBox.Controls)
					{
						ComboBox comboBox = childControl as ComboBox;
						if (comboBox != null)
						{
							comboBox.DroppedDown = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// base.ProcessTabKey returns false when there is no next control in that direction, and
		/// tabbing then wraps. Forward wraps to DUTBox. Backward picks the last enabled box in
		/// order IF stop, IF fixed, LO stop, LO fixed, RF stop, falling back to RF fixed even if it
		/// is disabled. Example: with the IF boxes disabled and LO stop enabled, Shift+Tab from the
		/// first control lands on LO stop.
		/// </summary>
		protected override bool ProcessTabKey(bool forward)
		{
			bool bReturn = base.ProcessTabKey(forward);

			if (forward && !bReturn)
			{
				m_ParameterGroup.DUTBox.Focus();
				return true;
			}

			if (!forward && !bReturn)
			{
				if (m_FrequencyGroup.IFStopBox.Enabled)
				{
					m_FrequencyGroup.IFStopBox.Focus();
				}
				else if (m_FrequencyGroup.IFFixedBox.Enabled)
				{
					m_FrequencyGroup.IFFixedBox.Focus();
				}
				else if (m_FrequencyGroup.LOStopBox.Enabled)
				{
					m_FrequencyGroup.LOStopBox.Focus();
				}
				else if (m_FrequencyGroup.LOFixedBox.Enabled)
				{
					m_FrequencyGroup.LOFixedBox.Focus();
				}
				else if (m_FrequencyGroup.RFStopBox.Enabled)
				{
					m_FrequencyGroup.RFStopBox.Focus();
				}
				else
				{
					m_FrequencyGroup.RFFixedBox.Focus();
				}
				return true;
			}

			return bReturn;
		}

		private void DisableTabStops()
		{
			foreach(Control control in this.Controls)
			{
				if(control.GetType()!=typeof(ComboBox) || control.GetType() != typeof(TextBox))
				{
                    control.TabStop = false;
				}
			}
		}

		/// <summary>
		/// Shows or hides the converter diagram according to its visibility parameter.
		/// </summary>
		private void FreqDiagramVisibleValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, () => m_FrequencyDiagram.Visible = m_FreqDiagramVisible.Value);
		}

		#region member data
        /// <summary>
        /// Control to soft-panel info type; read by TextBoxGotFocused.
        /// </summary>
        private Dictionary<object, Type> m_ControlPanelInfoTable = new Dictionary<object, Type>();
        /// <summary>
        /// Control to the single argument for its panel: a frequency context, a DUT/system flag, or
        /// a frequency parameter.
        /// </summary>
        private Dictionary<object, object> m_ControlPanelInfoParamTable = new Dictionary<object, object>();

		private PictureBox m_FrequencyDiagram;
		private IFrequencyDiagramPainter m_FreqConverterDiagramPainter;
		private IDataDictionary m_Data;
		private IEnumParameter m_DUT;
		private IBooleanParameter m_SystemDownconv;
		private IEnumParameter m_DutLOMode;
        private IEnumParameter m_SysLOMode;
		private IBooleanParameter m_DUTLOControl;
		private IBooleanParameter m_SysLOControl;
        /// <summary>
        /// May be null, and is replaced whenever OnMixerChanged runs.
        /// </summary>
        private IEnumParameter m_DUTSideband;
        private IEnumParameter m_FreqMode;
        private IEnumParameter m_FrequencyContext;
        private IEnumParameter m_Diagram;
		private IBooleanParameter m_FreqDiagramVisible;

        /// <summary>
        /// System downconversion fixed frequencies; their value and Enabled changes drive
        /// UpdateSysDownconvFreqs.
        /// </summary>
        private IFrequencyParameter m_SysIFFixedFreq;
        private IFrequencyParameter m_SysLOFixedFreq;

        private MeasurementViewContainer m_ParentView;

        private GroupBox m_DiagramGroup;
		private ParameterComboBox m_DiagramBox;
		private Label m_DiagramLabel;
		private PictureBox m_DiagramDisplay;
        private ParameterGroup m_ParameterGroup;
        private FrequencyGroup m_FrequencyGroup;

        /// <summary>
        /// When true, UpdateDiagram puts UsbPrefix before the picture's file name.
        /// </summary>
        private IBooleanParameter m_UsbPreampConnection;
        private IBooleanParameter m_2FPLicensed;

		/// <summary>
		/// Resource-name prefix; the file names below, optionally preceded by UsbPrefix, are
		/// appended to it.
		/// </summary>
		private const string ImageFolder = "Agilent.SA.MeasPresentation.NoiseFigure.Images.";
		private const string EyeBall = "Eyeball.wmf";
        private const string UsbPrefix = "Usb";
        private const string Cal = "Cal.wmf";
		private const string AmpMeas = "AmpMeas.wmf";
		private const string ConvMeas = "ConvMeas.wmf";
		private const string ConvSysDownConvMeas = "ConvSysDownConvMeas.wmf";
		private const string SysDownConvCal = "SysDownConvCal.wmf";
		private const string AmpSysDownConvMeas = "AmpSysDownConvMeas.wmf";
		#endregion
	}
}
