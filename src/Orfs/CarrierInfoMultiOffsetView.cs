/*
 * Builds a docked result view around one carrier-info control, fills it from named parameters in
 * an IDataDictionary, and keeps its metrics panel in step with parameter changes. The data
 * constructor first runs the parameterless one, which creates and lays out the control, then binds
 * every parameter field. Only after that does it subscribe to change events and set the initial
 * row visibility, since both read those fields. Each change handler queues a small refresh of
 * MetricsWindow through SafeBeginInvoke. UpdateResultsMetrics is the public entry that rebuilds
 * the whole per-carrier table and then raises TraceRefreshed.
 */
namespace Agilent.SA.Measurements.Orfs
{
    #region using directives ...

    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using System;
    using System.Globalization;
    using Agilent.SA.Measurements.Orfs; 
    using Agilent.SA.MAC.Orfs;
    using Agilent.SA.Types;
    using DrawEngine = Agilent.SA.Graph.DrawEngine;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Agilent.SA.FrameworkPresentation;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.Utils;

    #endregion

    /// <summary>
    /// Summary description for CarrierInfoMultiOffsetView.
    /// </summary>
    [DesignerCategory("")]
    public class CarrierInfoMultiOffsetView : ExpandedSingleResultView
    {
        /// <summary>
        /// Builds the layout only; no parameters are bound here, so this alone gives a view whose
        /// data-driven members must not be called until the dictionary constructor has run.
        /// </summary>
        public CarrierInfoMultiOffsetView()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // The control has to exist before the property settings below, and before
            // MetricsWindow is read, because that property forwards to this control.
            m_orfsCarrierInfoMultiOffsetControl = new OrfsCarrierInfoMultiOffsetControl();

            ((ISupportInitialize)_dockingManager).BeginInit();
            this.SuspendLayout();
            _dockingManager.SetEnableDocking(_subView, true);
            _subView.Name = "_subView";
            _subView.Size = new Size(854, 592);
            _dockingManager.SetEnableDocking(_mainView, true);
            _mainView.Name = "_mainView";
            _mainView.Size = new Size(854, 592);
            _dockingManager.SetDockLabel(_subView, "_subView");
            _dockingManager.SetDockIcon(_subView, -1);
            _dockingManager.SetFloatOnly(_subView, false);
            _dockingManager.SetAutoHideOnLoad(_subView, false);
            // The sub view starts hidden and the main view starts shown, so on load only the main
            // view holds the result.
            _dockingManager.SetHiddenOnLoad(_subView, true);
            _dockingManager.SetDockLabel(_mainView, "_mainView");
            _dockingManager.SetDockIcon(_mainView, -1);
            _dockingManager.SetFloatOnly(_mainView, false);
            _dockingManager.SetAutoHideOnLoad(_mainView, false);
            _dockingManager.SetHiddenOnLoad(_mainView, false);
            m_orfsCarrierInfoMultiOffsetControl.Caption = "";
            m_orfsCarrierInfoMultiOffsetControl.DefaultGraph = null;
            m_orfsCarrierInfoMultiOffsetControl.DesiredSize = new Size(120, 232);
            m_orfsCarrierInfoMultiOffsetControl.Location = new Point(0, 0);
            m_orfsCarrierInfoMultiOffsetControl.Name = "m_orfsCarrierInfoMultiOffsetControl";
            m_orfsCarrierInfoMultiOffsetControl.ResultName = "OrfsCarrierInfoMultiOffsetControl";
            m_orfsCarrierInfoMultiOffsetControl.Size = new Size(880, 680);
            m_orfsCarrierInfoMultiOffsetControl.TabIndex = 0;
            this.Name = "CarrierInfoMultiOffsetView";
            this.Size = new Size(888, 672);
            ((ISupportInitialize)_dockingManager).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the control and docking exist first. BindData
        /// must precede InitializeEvent and UpdateTransmitPowerAndPclVisible, because both read the
        /// parameter fields it fills.
        /// </summary>
        public CarrierInfoMultiOffsetView(IDataDictionary data)
            : this()
        {
            m_data = data;
            BindData();
            InitializeEvent();
            UpdateTransmitPowerAndPclVisible();

            // Points the main view's default metrics at the same panel that the rest of this class
            // updates.
            _mainView.DefaultMetrics = MetricsWindow;

            // Starts with the Modulation label text; UpdateResultsMetrics rewrites it to the
            // Switching ratio when that measurement type is active.
            MetricsWindow.VbwRbwRatioLabelText = @"VBW/RBW Ratio: 1";
            MainResult = m_orfsCarrierInfoMultiOffsetControl;
        }
        /// <summary>
        /// Looks up each parameter once by its dictionary key and caches it in a field; every later
        /// handler and UpdateResultsMetrics reads these fields, not the dictionary.
        /// </summary>
        void BindData()
        {
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            m_measType = m_data.SafeGet < IEnumParameter >("MeasType");

            m_numOfCarriers = m_data.SafeGet < IIntParameter >("NumOfCarriers");

            m_btsClass = m_data.SafeGet < IEnumParameter >("BtsClass");

            m_refCarrier = m_data.SafeGet < IIntParameter >("RefCarrier");

            m_pwrRefCarrierType = m_data.SafeGet < IEnumParameter >("PowRefCarrierType");

            m_carrierPwrPresentArray = m_data.SafeGet <IEnumParameterArray >("CarrierPwrPresentArray");

            m_modCarrierRbwAuto = m_data.SafeGet < IBooleanParameter >("ModCarrierRbwAuto");

            m_transCarrierRbw = m_data.SafeGet < IFrequencyParameter >("TransCarrierRbw");

            m_actualRefCarrier = m_data.SafeGet < IIntParameter >("ActualRefCarrier");

            m_actualTransRefCarrier = m_data.SafeGet < IIntParameter >("ActualTransRefCarrier");

            m_isActualRefCarrierValid = m_data.SafeGet<IBooleanParameter>("IsActualRefCarrierValid");

            m_isActualTransRefCarrierValid = m_data.SafeGet < IBooleanParameter >("IsActualTransRefCarrierValid");

            m_carrPowerArray = m_data.SafeGet < IAmplitudeParameterArray >("CarrPowerArray");

            m_modCarrRefPowerArray = m_data.SafeGet < IAmplitudeParameterArray >("ModCarrRefPowerArray");

            m_modCarrRefPowerFor100kHzRbwArray = m_data.SafeGet < IAmplitudeParameterArray >("ModCarrRefPowerFor100kRbwArray");

            m_modCarrRefPowerFor300kHzRbwArray = m_data.SafeGet < IAmplitudeParameterArray >("ModCarrRefPowerFor300kRbwArray");

            m_transCarrRefPowerArray = m_data.SafeGet < IAmplitudeParameterArray >("TransCarrRefPowerArray");

            m_offsetFreqFromRef = m_data.SafeGet < IFrequencyParameter >("OffsetFreqFromRef");

            m_multiOffsetFreqList = m_data.SafeGet < IEnumParameter >("MultiOffsetFreqList");

            m_centerFrequency = m_data.SafeGet < IFrequencyParameter >("Center Frequency");

            m_offsetFreqFromRef = m_data.SafeGet <IFrequencyParameter>("OffsetFreqFromRef");

            m_modCarrierRbw = m_data.SafeGet < IFrequencyParameter >("ModCarrierRbw");

            m_transOffsetResBw = m_data.SafeGet < IFrequencyParameterArray >("TransOffsetRbw");

            m_modOffsetFrequency = m_data.SafeGet < IFrequencyParameterArray >("ModOffsetFrequency");

            m_modOffsetResBw = m_data.SafeGet< IFrequencyParameterArray >("ModOffsetRbw");

            m_powerControlLevel = m_data.SafeGet < IIntParameter >("PwrCtrlLvl");

            m_powerControlLevelStateAutorange = m_data.SafeGet < IBooleanParameter >("PwrCtrlLvlStateAutorange");

            m_totalPower = m_data.SafeGet < IAmplitudeParameter >("Total Power");

            m_dirtyMarkerFlag = m_data.SafeGet < IBooleanParameter >("DirtyMarker");

            m_frequencyParameterArray = m_data.SafeGet < IFrequencyParameterArray >("RefCarrierFreqArray");

        }

        /// <summary>
        /// Forwards to the hosted control, so every update in this class lands on that control's
        /// display panel.
        /// </summary>
        public OrfsCarrierInfoMultiOffsetDisplay MetricsWindow
        {
            get
            {
                return m_orfsCarrierInfoMultiOffsetControl.MetricsWindow;
            }
        }

        /// <summary>
        /// Radio device and BTS class share one handler because both feed the same visibility
        /// decision. The two power control level parameters share another because UpdatePcl shows
        /// both values together.
        /// </summary>
        void InitializeEvent()
        {
            this.EventConnectionManager.Add(m_radioDevice, RadioDeviceParams_ValueChanged);
            this.EventConnectionManager.Add(m_btsClass, RadioDeviceParams_ValueChanged);
            this.EventConnectionManager.Add(m_powerControlLevel, PowerControlLevel_ValueChanged);
            this.EventConnectionManager.Add(m_powerControlLevelStateAutorange, PowerControlLevel_ValueChanged);
            this.EventConnectionManager.Add(m_measType, MeasType_ValueChanged);
            this.EventConnectionManager.Add(m_totalPower, TotalPower_ValueChanged);
            this.EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
        }

        private void RadioDeviceParams_ValueChanged(object sender, EventArgs e)
        {
            // Queues the refresh through SafeBeginInvoke rather than touching the window from
            // inside the change notification.
            this.SafeBeginInvoke(new MethodInvoker(delegate { UpdateTransmitPowerAndPclVisible(); }));
        }

        private void MeasType_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate { UpdateTransmitPowerAndPclVisible(); }));
        }

        /// <summary>
        /// BTS and any device value not listed share the first branch: the power control level is
        /// hidden, and the BTS class row appears only when the license check passes, the class is
        /// not the combined Class I/IV value, and the measurement is not Switching. MS shows the
        /// power control level and always hides the BTS class row.
        /// </summary>
        void UpdateTransmitPowerAndPclVisible()
        {
            switch (m_radioDevice.Value)
            {
                case RadioDevice.BTS:
                default:
                    {
                        MetricsWindow.PowerControlLevelVisible = false;
                        if (GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed())
                        {
                            if (m_btsClass.Value == (int)GsmBtsClass.ClassI_GSM850_GSM900____ClassIV_GSM1800_GSM1900 ||
                                m_measType.Value == (int)MeasType.Switching)
                            {
                                MetricsWindow.MCBtsClassVisible = false;
                                                           
                            }
                            else
                            {
                                MetricsWindow.MCBtsClassVisible = true;                              
                            }
                        }
                        else
                        {
                            MetricsWindow.MCBtsClassVisible = false;    
                        }
                        break;
                    }
                case RadioDevice.MS:
                    {                        
                        MetricsWindow.PowerControlLevelVisible = true;
                        MetricsWindow.MCBtsClassVisible = false;
                        break;
                    }
            }            
        }

        private void PowerControlLevel_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate { UpdatePcl(); }));
        }

        /// <summary>
        /// The state text is the AutoRange resource string when autoranging is on, otherwise empty,
        /// so the level number is shown either way.
        /// </summary>
        void UpdatePcl()
        {
            MetricsWindow.PowerControlLevel = this.m_powerControlLevel.Value;
            MetricsWindow.PowerControlLevelStateText = this.m_powerControlLevelStateAutorange.Value ? Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AutoRangePascalCase : @"";
        }

        private void TotalPower_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate { UpdateTotalPower(); }));
        }

        void UpdateTotalPower()
        {
            MetricsWindow.TotalPower = this.m_totalPower.Value;
        }

        void OnDirtyMarkerFlag_ValueChanged(object sender, System.EventArgs e)
        {
            this.SafeBeginInvoke(new MethodInvoker(delegate
            {
                // Visibility mirrors the flag directly. Invalidate(false) repaints only the panel
                // itself, not its child controls.
                MetricsWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                MetricsWindow.Invalidate(false);
            }));
        }

        /// <summary>
        /// Runs in three stages: set the VBW/RBW and reference power labels for the measurement
        /// type, build one table row per shown carrier, then push the rows, select the reference
        /// row and notify listeners. RBW values in Hz round to the nearest kHz as Floor(x/1000 +
        /// 0.5): 30,000 Hz gives 30, and 299,600 Hz gives Floor(300.1) = 300.
        /// </summary>
        public void UpdateResultsMetrics()
        {
            if (m_measType.Value == (Int32)MeasType.Modulation)
            {
                MetricsWindow.VbwRbwRatioLabelText = @"VBW/RBW Ratio: 1";

                // With auto RBW and a list setting other than ValueFrom100kHzRbw, the label names
                // all three RBWs. This matches the loop below, which fills the second and third
                // reference power columns under the same condition.
                if (m_modCarrierRbwAuto.Value && (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value != MultiOffsetFreqencyList.ValueFrom100kHzRbw)
                {
                    MetricsWindow.RefCarrierPowerLabelText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RefPwrRBW + @" 30kHz, 100kHz, 300kHz";
                }
                else
                {
                    int carrierRbw_kHz;
                    // In the ValueFrom100kHzRbw mode the reference RBW comes from element 0 of the
                    // offset RBW array, not from the carrier RBW parameter.
                    if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.ValueFrom100kHzRbw)
                        carrierRbw_kHz = (int)Math.Floor(m_modOffsetResBw[0].Value / 1000.0 + 0.5);    
                    else
                        carrierRbw_kHz = (int)Math.Floor(m_modCarrierRbw.Value / 1000.0 + 0.5);

                    string refCarrierPwrLabelText = string.Format(CultureInfo.CurrentCulture,
                    Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RefPwrRBWFormatString, carrierRbw_kHz);
                    MetricsWindow.RefCarrierPowerLabelText = refCarrierPwrLabelText;
                    
                }

            }
            else if (m_measType.Value == (Int32)MeasType.Switching)
            {
                MetricsWindow.VbwRbwRatioLabelText = @"VBW/RBW Ratio: 3";
                int carrierRbw_kHz = 0;
                if ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value == MultiOffsetFreqencyList.ValueFrom100kHzRbw)
                    carrierRbw_kHz = (int)Math.Floor(m_transOffsetResBw[0].Value / 1000.0 + 0.5);
                else
                    carrierRbw_kHz = (int)Math.Floor(m_transCarrierRbw.Value / 1000.0 + 0.5);

                string refCarrierPwrLabelText = string.Format(CultureInfo.CurrentCulture,
                    Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RefPwrRBWFormatString, carrierRbw_kHz);
                MetricsWindow.RefCarrierPowerLabelText = refCarrierPwrLabelText;
               
            }

            // The combined Class I/IV BTS class shows one row, referenced to carrier 1. Any other
            // class shows NumOfCarriers rows, referenced to the user's RefCarrier.
            double refCarrierFrequency;
            int numOfCarriersToShow;

            //when BTS, show 1 row  
            if (m_btsClass.Value == (int)GsmBtsClass.ClassI_GSM850_GSM900____ClassIV_GSM1800_GSM1900)
            {
                refCarrierFrequency = m_frequencyParameterArray[0].Value;  //setting the first BTS carrier center frequency is the reference
                numOfCarriersToShow = 1;
            }
            else
            {
                // RefCarrier is 1-based: a value of 3 reads element 2 of the frequency array.
                refCarrierFrequency = m_frequencyParameterArray[m_refCarrier.Value - 1].Value;
                numOfCarriersToShow = m_numOfCarriers.Value;
            }

		    // Row count follows the branch above; a count of 0 gives an empty table, and the loop
		    // below does not run.
		    OrfsCarrierInfoTableMember[] info = new OrfsCarrierInfoTableMember[numOfCarriersToShow];
		    // Label placed only on the reference row, chosen by the power reference type: RefCarr
		    // shows the reference-carrier text, and any other value shows the max-power text.
		    string pwrRefCarrierType = (PowRefCarrierType)m_pwrRefCarrierType.Value == PowRefCarrierType.RefCarr ? Agilent.SA.Application.ResourceCatalog.SoftpanelResources.RefCarr : Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MaxPwr;

            // The 100 kHz and 300 kHz arrays are set only for Modulation and stay null for
            // Switching. The loop therefore reads them only outside the Switching branch, and only
            // after a null check.
            IAmplitudeParameterArray carrPwrArray = null;
            IAmplitudeParameterArray modCarrRefPwrArray2 = null;
            IAmplitudeParameterArray modCarrRefPwrArray3 = null;
            IIntParameter actualRefCarr;
            IBooleanParameter isActualRefCarrierValid;
            
            // Unlisted measurement types fall into the Modulation branch, so actualRefCarr and
            // isActualRefCarrierValid are assigned on every path before the loop reads them.
            switch((MeasType)m_measType.Value )                    
            {
                case MeasType.Modulation:
                default:
                    {
                        carrPwrArray = m_modCarrRefPowerArray;
                        modCarrRefPwrArray2 = m_modCarrRefPowerFor100kHzRbwArray;
                        modCarrRefPwrArray3 = m_modCarrRefPowerFor300kHzRbwArray;
                        actualRefCarr = m_actualRefCarrier;
                        isActualRefCarrierValid = m_isActualRefCarrierValid;
                        MetricsWindow.TitleLabelText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ModulationCarrierInfo;
                        break;
                    }
                case MeasType.Switching:
                    {
                        carrPwrArray = m_transCarrRefPowerArray;
                        actualRefCarr = m_actualTransRefCarrier;
                        isActualRefCarrierValid = m_isActualTransRefCarrierValid;
                        MetricsWindow.TitleLabelText = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SwitchingCarrierInfo;
                        break;
                    }
            }

		    for(int i = 0; i < numOfCarriersToShow; i++)
		    {
                string previousFormat = m_offsetFreqFromRef.FormatString;
                // Offset is the carrier's table frequency minus the reference: 935.4 MHz against
                // 935.2 MHz gives 200 kHz. The shown carrier frequency is the center frequency
                // plus that offset, so 900 MHz plus 200 kHz shows 900.2 MHz.
                double offsetFreqFromRef = m_frequencyParameterArray[i].Value - refCarrierFrequency;
                m_offsetFreqFromRef.Value = offsetFreqFromRef;
			    string offsetFreq = m_offsetFreqFromRef.FormattedValue;

                //Carrier Frequency
                m_offsetFreqFromRef.Value = m_centerFrequency.Value + offsetFreqFromRef;
                string carrFreq = m_offsetFreqFromRef.FormattedValue;

                m_offsetFreqFromRef.FormatString = previousFormat;

                string pwrPresent = m_carrierPwrPresentArray[i].Value.ToString();

                // The width specifier right-aligns the 1-based index to two characters, giving "
                // 1:" through "12:", so the colons line up.
                info[i].Index = string.Format("{0, 2}:", i + 1);

                // "---" is the default for any power cell that the branches below leave unset.
                string carrPwr = "---";
                string modCarrRefPwr = "---";
                string modCarrRefPwrFor100kRbw = "---";
                string modCarrRefPwrFor300kRbw = "---";

                //Carrier Power
                carrPwr = m_carrPowerArray[i].FormattedValue;

                //Mod / Ref Power 
                modCarrRefPwr = carrPwrArray[i].FormattedValue;
                // Switching rows fill only the carrier and reference power columns; the extra RBW
                // columns are blanked.
                if ((MeasType)m_measType.Value == MeasType.Switching) //no access to empty array
                {
                    info[i].CarrierPwr = carrPwr;
                    info[i].RefCarrierPwr = modCarrRefPwr;
                    modCarrRefPwrFor100kRbw = "";
                    modCarrRefPwrFor300kRbw = "";
                }
                else
                {

                    if (m_modCarrierRbwAuto.Value && (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value != MultiOffsetFreqencyList.ValueFrom100kHzRbw && modCarrRefPwrArray2 != null)
                    {
                        //In MSRA, when freq is equal or above 1.5MHz, 100kHz ModCarrRefPowerFor100kHzRbwArray of each carrier is set to 999 
                        if (Math.Abs(modCarrRefPwrArray2[i].Value) != 999.0)
                        {
                            modCarrRefPwrFor100kRbw = modCarrRefPwrArray2[i].FormattedValue;
                        }

                        //In MSRA, when freq is equal or above 1.5MHz, 300kHz ModCarrRefPowerFor300kHzRbwArray of each carrier is also set to 999 
                        if (Math.Abs(modCarrRefPwrArray3[i].Value) != 999.0)
                        {
                            modCarrRefPwrFor300kRbw = modCarrRefPwrArray3[i].FormattedValue;
                        }
                    }
                    else
                    {
                        // Blank rather than "---" because these columns do not apply when the
                        // three-RBW label is not in use.
                        modCarrRefPwrFor100kRbw = "";
                        modCarrRefPwrFor300kRbw = "";
                    }

                    info[i].CarrierPwr = carrPwr;
                    info[i].RefCarrierPwr = modCarrRefPwr;
                    info[i].RefCarrierPwr2 = modCarrRefPwrFor100kRbw;
                    info[i].RefCarrierPwr3 = modCarrRefPwrFor300kRbw;                    
                }
                
                info[i].OffsetFreq = offsetFreq;
                info[i].CarrierFreq = carrFreq;
                info[i].PwrPresent = pwrPresent;
                // The reference-type label goes on one row only, and only when the validity flag
                // is set: an actual reference carrier of 2 marks the row at index 1.
                info[i].CarrierPwrRefType = (isActualRefCarrierValid.Value && i == actualRefCarr.Value - 1) ? pwrRefCarrierType : "";                
            }

		    // The table gets all rows in one call, after the loop has filled every member.
		    MetricsWindow.AddCarrierInfo(info);

            // Selection uses the same rule as the row count: row 0 for the combined Class I/IV
            // value, otherwise the 1-based RefCarrier converted to an index.
            if (m_btsClass.Value == (int)GsmBtsClass.ClassI_GSM850_GSM900____ClassIV_GSM1800_GSM1900)
            {
                MetricsWindow.SelectItemInResultsTable(0);
            }
            else
            {
                MetricsWindow.SelectItemInResultsTable(m_refCarrier.Value - 1);
            }
            
            MetricsWindow.Invalidate(false);
            // TraceRefreshed is a public delegate field with no subscribers by default, so it is
            // checked for null before being raised.
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

        #region disable components added by the designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; parameter subscriptions go through
            // EventConnectionManager from the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }		

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            
        }
        #endregion
        #endregion

        /// <summary>
        /// Dictionary from which BindData takes every parameter field below.
        /// </summary>
        private IDataDictionary m_data;
        private IEnumParameter<RadioDevice> m_radioDevice;
        IEnumParameter m_measType;

        private IIntParameter m_numOfCarriers;
        private IEnumParameter m_btsClass;
        private IIntParameter m_refCarrier;
        private IEnumParameter m_pwrRefCarrierType;
        private IEnumParameterArray m_carrierPwrPresentArray;
        private IBooleanParameter m_modCarrierRbwAuto;
        private IFrequencyParameter m_transCarrierRbw;
        private IIntParameter m_actualRefCarrier;
        private IIntParameter m_actualTransRefCarrier;
        private IBooleanParameter m_isActualRefCarrierValid;
        private IBooleanParameter m_isActualTransRefCarrierValid;
        private IAmplitudeParameterArray m_carrPowerArray;
        private IAmplitudeParameterArray m_modCarrRefPowerArray;
        private IAmplitudeParameterArray m_transCarrRefPowerArray;
        private IAmplitudeParameterArray m_modCarrRefPowerFor100kHzRbwArray;
        private IAmplitudeParameterArray m_modCarrRefPowerFor300kHzRbwArray;
        private IFrequencyParameterArray m_frequencyParameterArray;

        private IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// Bound as a parameter but reused in UpdateResultsMetrics as a scratch formatter for both
        /// offset and absolute frequencies.
        /// </summary>
        private IFrequencyParameter m_offsetFreqFromRef;
        private IFrequencyParameter m_modCarrierRbw;
        private IFrequencyParameterArray m_transOffsetResBw;
        private IFrequencyParameterArray m_modOffsetFrequency;
        private IFrequencyParameterArray m_modOffsetResBw;
        private IEnumParameter m_multiOffsetFreqList;

        private IAmplitudeParameter m_totalPower;
        private IIntParameter m_powerControlLevel;
        private IBooleanParameter m_powerControlLevelStateAutorange;

        /// <summary>
        /// Hosted result control; it owns the MetricsWindow panel and is assigned as MainResult.
        /// </summary>
        OrfsCarrierInfoMultiOffsetControl m_orfsCarrierInfoMultiOffsetControl ;
        private IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// Raised at the end of each UpdateResultsMetrics call, after the table has been refilled
        /// and repainted.
        /// </summary>
        public EventHandler TraceRefreshed;

        private System.ComponentModel.IContainer components;
    }
}
