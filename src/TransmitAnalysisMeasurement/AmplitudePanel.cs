/*
 * Binds a Y-axis amplitude scale panel's four controls (reference value, scale per division,
 * reference position and auto scaling) to the data-dictionary parameters of whichever result
 * window the view container reports as current. The constructor caches the container, the
 * packet-type parameter and the radio-mode parameter, then runs WindowChanged once. ConnectEvents
 * subscribes WindowChanged to window, packet-type and radio-mode changes, and DisconnectEvents
 * removes those same three handlers. BindPanel repeats the window switch, then binds or hides the
 * preselector adjust control before calling the base. When an attenuation panel is activated, its
 * two adjust buttons are set to user-enabled but not enabled.
 */
using System.Collections;
using Keysight.SA.Data;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    public class AmplitudePanel : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Taken from constructorArgs[0] with a hard cast, so the first constructor argument must
        /// be a TransmitAnalysisMeasViewContainer. Its CurrentWindow number drives every binding
        /// choice below.
        /// </summary>
        private TransmitAnalysisMeasViewContainer m_vc;
        /// <summary>
        /// Looked up with "as", so it is null if the entry is missing or of another type.
        /// ConnectEvents and DisconnectEvents use it without a null check, so the entry must exist.
        /// </summary>
        private IEnumParameter m_PacketType;
        /// <summary>
        /// Its value is cast to BtModeStateFactory.RadioStd in the Demod case to decide whether the
        /// scale controls are shown.
        /// </summary>
        private IEnumParameter m_RadioStd;
        public AmplitudePanel(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            m_vc = (TransmitAnalysisMeasViewContainer)constructorArgs[0];
            m_PacketType = _dataDictionary["DetectPacketType"] as IEnumParameter;
            m_RadioStd = _dataDictionary["RadioMode"] as IEnumParameter;            
            // Applies the bindings for the window that is current at construction. The connected
            // events only react to later changes, so without this call the panel would start out
            // unbound.
            WindowChanged(this, null);
        }

        protected override void Initialize()
        {
            // The four controls' help contexts are cleared here. WindowChanged and BindPanel then
            // assign window-specific values for windows 1 to 3.
            HelpContext = 36350;
            RefValue.HelpContext = 0;
            ScalePerDiv.HelpContext = 0;
            RefPosition.HelpContext = 0;
            AutoScaling.HelpContext = 0;
            _microwavePathControl.Visible = false;
        }

        /// <summary>
        /// Creates only these four scale controls, in this order.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }

        protected override void CreateAndInitRefPos()
        {
            base.CreateAndInitRefPos();
            // Default binding to the RF reference position. WindowChanged later rebinds it to the
            // parameter of the current window.
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition_RF");
        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_vc.ResultWindowChanged += WindowChanged;
            m_PacketType.AfterValueChanged += WindowChanged;
            m_RadioStd.AfterValueChanged += WindowChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_vc.ResultWindowChanged -= WindowChanged;
            m_PacketType.AfterValueChanged -= WindowChanged;
            m_RadioStd.AfterValueChanged -= WindowChanged;
        }

        /// <summary>
        /// Sender and EventArgs are ignored, which is why the constructor can call this with null.
        /// The outcome depends only on the window number and, for window 2, the radio mode.
        /// </summary>
        private void WindowChanged(object sender, System.EventArgs e)
        {         
            switch (m_vc.CurrentWindow)
            {
                // Window 1 binds all four controls to the "_RF" parameters and shows them.
                case 1:
                     RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_RF"] as INumericParameter;
                     ScalePerDiv.SelectedDataParameter = _dataDictionary["ScalePerDivision_RF"] as INumericParameter;
                     RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
                     AutoScaling.SelectedBooleanParameter= _dataDictionary["YAutoScale_RF"]as IBooleanParameter;

                     RefValue.Visible = true;
                     ScalePerDiv.Visible = true;
                     RefPosition.Visible = true;
                     AutoScaling.Visible = true;

                     RefValue.HelpContext = 36351;
                     ScalePerDiv.HelpContext = 36356;
                     RefPosition.HelpContext = 36360;
                     AutoScaling.HelpContext = 36364;
                     break;
                 case 2://Demod
                     // In window 2 the controls are visible only for BR or EDR radio modes. For
                     // example, with Bluetooth_EDR all four are shown with help contexts 36352 to
                     // 36365; with any other mode all four are hidden.
                     if (BtModeStateFactory.RadioStd.Bluetooth_BR == (BtModeStateFactory.RadioStd)m_RadioStd.Value ||
                          BtModeStateFactory.RadioStd.Bluetooth_EDR == (BtModeStateFactory.RadioStd)m_RadioStd.Value)
                     {
                         RefValue.Visible = true;
                         ScalePerDiv.Visible = true;
                         RefPosition.Visible = true;
                         AutoScaling.Visible = true;
                     }
                     else
                     {
                         RefValue.Visible = false;
                         ScalePerDiv.Visible = false;
                         RefPosition.Visible = false;
                         AutoScaling.Visible = false;
                     }
                     // The Demod bindings are applied whether or not the controls were just
                     // hidden, so hidden controls still point at the "_Demod" parameters.
                     RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_Demod"] as INumericParameter;
                     ScalePerDiv.SelectedDataParameter = _dataDictionary["ScalePerDivision_Demod"] as INumericParameter;
                     RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_Demod"] as IEnumParameter;
                     AutoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScale_Demod"] as IBooleanParameter;

                     RefValue.HelpContext = 36352;
                     ScalePerDiv.HelpContext = 36357;
                     RefPosition.HelpContext = 36361;
                     AutoScaling.HelpContext = 36365;
                     break;
                case 3://FFT
                     RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_FFT"] as INumericParameter;
                     ScalePerDiv.SelectedDataParameter = _dataDictionary["ScalePerDivision_FFT"] as INumericParameter;
                     RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_FFT"] as IEnumParameter;
                     AutoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScale_FFT"] as IBooleanParameter;

                     RefValue.Visible = true;
                     ScalePerDiv.Visible = true;
                     RefPosition.Visible = true;
                     AutoScaling.Visible = true;

                     RefValue.HelpContext = 36353;
                     ScalePerDiv.HelpContext = 36358;
                     RefPosition.HelpContext = 36362;
                     AutoScaling.HelpContext = 36366;
                     break;
                 // Window 4 only hides the controls. Their bindings and help contexts stay as the
                 // previously handled window left them.
                 case 4:     //History
                     RefValue.Visible = false;
                     ScalePerDiv.Visible = false;
                     RefPosition.Visible = false;
                     AutoScaling.Visible = false;
                     break;
                 // Any other window number hides only auto scaling. The other three controls keep
                 // their earlier visibility and bindings.
                 default:
                     AutoScaling.Visible = false;
                     break;
            }
        }

        public override void BindPanel(Agilent.SA.AppCommon.CommonSoftPanel sp, int page)
        {
            // Despite the name, this holds the window number (1 to 4), not a flag.
            int IsFFT = m_vc.CurrentWindow;
            // Pre-binds auto scaling to the RF parameter. Cases 1 to 3 overwrite this, but window
            // 4 keeps it.
            AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RF");

            switch (IsFFT)
            {
                case 1:
                    RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_RF"] as INumericParameter;
                    ScalePerDiv.SelectedDataParameter = _dataDictionary["ScalePerDivision_RF"] as INumericParameter;
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_RF"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScale_RF"] as IBooleanParameter;

                    RefValue.Visible = true;
                    ScalePerDiv.Visible = true;
                    RefPosition.Visible = true;
                    AutoScaling.Visible = true;

                    RefValue.HelpContext = 36351;
                    ScalePerDiv.HelpContext = 36356;
                    RefPosition.HelpContext = 36360;
                    AutoScaling.HelpContext = 36364;
                    break;
                case 2://Demod
                    if (BtModeStateFactory.RadioStd.Bluetooth_BR == (BtModeStateFactory.RadioStd)m_RadioStd.Value ||
                         BtModeStateFactory.RadioStd.Bluetooth_EDR == (BtModeStateFactory.RadioStd)m_RadioStd.Value)
                    {
                        RefValue.Visible = true;
                        ScalePerDiv.Visible = true;
                        RefPosition.Visible = true;
                        AutoScaling.Visible = true;
                    }
                    else
                    {
                        RefValue.Visible = false;
                        ScalePerDiv.Visible = false;
                        RefPosition.Visible = false;
                        AutoScaling.Visible = false;
                    }
                    RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_Demod"] as INumericParameter;
                    ScalePerDiv.SelectedDataParameter = _dataDictionary["ScalePerDivision_Demod"] as INumericParameter;
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_Demod"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScale_Demod"] as IBooleanParameter;

                    RefValue.HelpContext = 36352;
                    ScalePerDiv.HelpContext = 36357;
                    RefPosition.HelpContext = 36361;
                    AutoScaling.HelpContext = 36365;
                    break;
                case 3://FFT
                    RefValue.SelectedDataParameter = _dataDictionary["ReferenceLevel_FFT"] as INumericParameter;
                    ScalePerDiv.SelectedDataParameter = _dataDictionary["ScalePerDivision_FFT"] as INumericParameter;
                    RefPosition.SelectedEnumParameter = _dataDictionary["YRefPosition_FFT"] as IEnumParameter;
                    AutoScaling.SelectedBooleanParameter = _dataDictionary["YAutoScale_FFT"] as IBooleanParameter;

                    RefValue.Visible = true;
                    ScalePerDiv.Visible = true;
                    RefPosition.Visible = true;
                    AutoScaling.Visible = true;

                    RefValue.HelpContext = 36353;
                    ScalePerDiv.HelpContext = 36358;
                    RefPosition.HelpContext = 36362;
                    AutoScaling.HelpContext = 36366;
                    break;
                case 4:     //History
                    RefValue.Visible = false;
                    ScalePerDiv.Visible = false;
                    RefPosition.Visible = false;
                    AutoScaling.Visible = false;
                    break;
                default:
                    AutoScaling.Visible = false;
                    // Unlike WindowChanged, the default case returns early here. The preselector
                    // binding and base.BindPanel are then skipped for unknown window numbers.
                    return;
            }

            IFrequencyParameter preselAdjust = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            Hashtable platformSettings = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Unboxes the "PreselHwExists" entry. If the key is missing, the Hashtable indexer
            // returns null and the unboxing throws, so the platform database must carry a bool
            // under that key.
            bool bHasPresel = (bool)platformSettings["PreselHwExists"];
            if (bHasPresel)
            {
                PreselAdjust.SelectedDataParameter = (IParameter)preselAdjust;
            }
            else
            {
                // Without preselector hardware the adjust control is unbound and hidden; with it,
                // the control is bound to "Preselector Adjust".
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }
            base.BindPanel(sp, page);
        }

        /// <summary>
        /// The base handler runs first, so the button settings below are applied after whatever it
        /// sets.
        /// </summary>
        protected override void OnAttenOrRangePanelActivated(object sender, System.EventArgs ea)
        {
            base.OnAttenOrRangePanelActivated(sender, ea);
            AttenuationPanelInfo panel = sender as AttenuationPanelInfo;
            if (panel != null)
            {
                // These changes apply only when the sender is an AttenuationPanelInfo and this
                // panel was built with more than one constructor argument.
                if (ConstructorArgs.Length > 1)
                {
                    panel.AdjustAttenBtn.UserEnabled = true;
                    panel.PreAdjustAttenBtn.UserEnabled = true;

                    // Both adjust buttons stay user-enabled but are set to Enabled = false.
                    panel.AdjustAttenBtn.Enabled = false;
                    panel.PreAdjustAttenBtn.Enabled = false;
                }
            }
        }
    }
}
