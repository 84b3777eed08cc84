/*
 * Drives the carrier method soft panel, where the user picks integrated bandwidth or RRC-weighted
 * measurement for the selected carrier. The two keys form a one-of-N group whose bound parameter
 * is an element of a per-carrier method array. UpdatePanel chooses the base-station or
 * mobile-station arrays from the measurement mode and Radio Device, using AcpSelectedCarrier as a
 * 1-based index. ConnectEvents subscribes to measurement method, radio device and selected carrier
 * changes, then runs both handlers once so the panel reflects current values. The RRC key also
 * branches to an RRC filter panel and shows the carrier's alpha as indirect text.
 */
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.MAC;
using System;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Acpr
{
    class CarrierMethodPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Taken from the first constructor argument when it is an AcprMeasurement, otherwise null.
        /// UpdatePanel reads its MeasurementMode.
        /// </summary>
        private AcprMeasurement _theMeas;

        private IOneOfNSelectionSoftKeyInfo _integBw;
        private IOneOfNSelectionBranchSoftKeyInfo _rrcWeight;

        /// <summary>
        /// One-of-N group holding both keys. UpdatePanel rebinds it to the selected carrier's
        /// method element.
        /// </summary>
        private OneOfNInfoList _selections;
        private String _type;

        public CarrierMethodPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            if (args != null && args.Length > 0)
                _theMeas = args[0] as AcprMeasurement;
			
            InitializePanel();

            // Built after InitializePanel, because only then do both key fields hold instances.
            _selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _integBw, _rrcWeight });
            this.OneOfNInfoListCollection.Add(_selections);
        }

        private void InitializePanel()
        {
            Name = "CarrierMethodPanel";
            Title = SoftpanelResources.MethodTitle;
            HelpContext = 7026;
            // Passed with the measurement to RRCFilterPanelInfo as its second argument.
            _type = "ConfigCarrierPanel";

            _integBw = SoftKeyInfoFactory.CreateInstance(_integBw);
            _rrcWeight = SoftKeyInfoFactory.CreateInstance(_rrcWeight);

            // The value this key stands for within the one-of-N group bound to the carrier method
            // parameter.
            _integBw.ButtonData = CarrierMethod.IntegratedBw;
            _integBw.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Close;
            // The Close style and the ReturnToPrevious context take this key straight back to the
            // previous panel.
            _integBw.BranchContext = ReturnToPrevious;
            _integBw.Enabled = true;
            _integBw.HelpContext = 7026;
            _integBw.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NonLatching;
            _integBw.SetMultilineLabels(SoftpanelResources.IntegBw);
            _integBw.Name = "_integBw";
            _integBw.Position = 0;
            _integBw.UserEnabled = true;
            _integBw.Visible = true;
            _integBw.Click += new EventHandler(IntegBWBtn_Click);

            // Built before _theMeas is read anywhere else. A null measurement is passed through as
            // it is.
            _rrcWeight.BranchContext = new SoftPanelActivationInfo(typeof(RRCFilterPanelInfo), new object[] { _theMeas, _type});
            _rrcWeight.ButtonData = CarrierMethod.RRCWeighted;
            _rrcWeight.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.IndirectText;
            _rrcWeight.Enabled = true;
            _rrcWeight.HelpContext = 7026;
            // Placeholder text until SetupPanelWithBS or SetupPanelWithMS writes the carrier's
            // actual alpha.
            _rrcWeight.IndirectText = SoftpanelResources.AlphaIndirect;
            _rrcWeight.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NonLatching;
            _rrcWeight.SetMultilineLabels(SoftpanelResources.RrcWeighted);
            _rrcWeight.Name = "_rrcWeight";
            _rrcWeight.Position = 1;
            _rrcWeight.UserEnabled = true;
            _rrcWeight.Visible = true;
            _rrcWeight.Click += new EventHandler(RRCWeightBtn_Click);

            Add(_integBw);
            Add(_rrcWeight);
        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter measMethodParam = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
            if (measMethodParam != null)
            {
                measMethodParam.AfterValueChanged += OnMeasMethodChanged;
            }

            IEnumParameter<RadioDevice> radioDeviceParam = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioDeviceParam != null)
            {
                // Radio device and selected carrier both feed UpdatePanel, since either one
                // changes which array element is bound.
                radioDeviceParam.AfterValueChanged += UpdatePanel;
            }

            IIntParameter carrierNumParam = _dataDictionary["AcpSelectedCarrier"] as IIntParameter;
            if (carrierNumParam != null)
            {
                carrierNumParam.AfterValueChanged += UpdatePanel;
            }

            OnMeasMethodChanged(this, null);
            UpdatePanel(this, null);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter measMethodParam = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
            if (measMethodParam != null)
            {
                measMethodParam.AfterValueChanged -= OnMeasMethodChanged;
            }

            IEnumParameter radioDeviceParam = _dataDictionary["Radio Device"] as IEnumParameter;
            if (radioDeviceParam != null)
            {
                radioDeviceParam.AfterValueChanged -= UpdatePanel;
            }

            IIntParameter carrierNumParam = _dataDictionary["AcpSelectedCarrier"] as IIntParameter;
            if (carrierNumParam != null)
            {
                carrierNumParam.AfterValueChanged -= UpdatePanel;
            }
        }

        private void IntegBWBtn_Click(object sender, EventArgs e)
        {
            // After a click, exactly one of the two keys is ContextActive.
            _integBw.KeyState = SoftKeyStates.ContextActive;
            _rrcWeight.KeyState = SoftKeyStates.NonLatching;
        }

        private void RRCWeightBtn_Click(object sender, EventArgs e)
        {
            _integBw.KeyState = SoftKeyStates.NonLatching;
            _rrcWeight.KeyState = SoftKeyStates.ContextActive;

        }

        private void OnMeasMethodChanged(Object sender, EventArgs e)
        {
            // The parameter is read again inside the delegate, so the switch uses the value
            // current when it runs.
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(delegate ()
           {
               IEnumParameter measMethodParam = _dataDictionary["AcpMeasurementMethod"] as IEnumParameter;
               if (measMethodParam != null)
               {
                   switch ((AclrEnum.MeasurementMethod)measMethodParam.Value)
                   {
                       // Fast leaves the enabled states unchanged.
                       case AclrEnum.MeasurementMethod.Fast:

                           break;
                       case AclrEnum.MeasurementMethod.Normal:
                       case AclrEnum.MeasurementMethod.OCBW:
                       case AclrEnum.MeasurementMethod.MS:
                       case AclrEnum.MeasurementMethod.Fpow:
                           _integBw.Enabled = true;
                           _rrcWeight.Enabled = true;
                           break;
                       // ScalarStep disables both choices.
                       case AclrEnum.MeasurementMethod.ScalarStep:
                           _integBw.Enabled = false;
                           _rrcWeight.Enabled = false;
                           break;
                   }
               }
           }));
        }

        private void UpdatePanel(Object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(delegate ()
           {
               //update carrier method settings based on the selected carrier
               IIntParameter selectedCarrierNumberParam = _dataDictionary["AcpSelectedCarrier"] as IIntParameter;
               if (selectedCarrierNumberParam != null)
               {
                   // AcpSelectedCarrier is 1-based. For example, carrier 1 maps to array index 0.
                   int index = selectedCarrierNumberParam.Value - 1;

                   MeasMode curMeasMode = _theMeas.MeasurementMode;
                   switch (curMeasMode)
                   {
                       // These modes always use the base-station arrays, whatever the Radio Device
                       // value.
                       case MeasMode.AutoMode:
                       case MeasMode.NRBSCategory:
                       case MeasMode.CsaCategory0:
                       case MeasMode.GsmEdge:
                           SetupPanelWithBS(index);
                           break;
                       case MeasMode.Custom:
                       case MeasMode.W3gpp:
                       case MeasMode.Nr:
                       case MeasMode.Tdscdma:
                       case MeasMode.Category1:
                       case MeasMode.AcprFast:
                       case MeasMode.CsaCategory1:
                       case MeasMode.UeCategoryA:
                       case MeasMode.UeCategoryB:
                       case MeasMode.UeCategoryD:
                           // The remaining listed modes follow Radio Device: BTS uses the
                           // base-station arrays and MS the mobile-station ones. Modes not listed,
                           // or other device values, leave the binding unchanged.
                           IEnumParameter<RadioDevice> radioDeviceParam = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                           if (radioDeviceParam != null)
                           {
                               switch (radioDeviceParam.Value)
                               {
                                   case RadioDevice.BTS:
                                       SetupPanelWithBS(index);
                                       break;
                                   case RadioDevice.MS:
                                       SetupPanelWithMS(index);
                                       break;
                               }
                           }
                           break;
                   }
               }
           }));
        }

        /// <summary>
        /// Binds the one-of-N group to this carrier's base-station method element, so selecting a
        /// key writes that element and its value shows which key is selected.
        /// </summary>
        private void SetupPanelWithBS(Int32 index)
        {
            IEnumParameterArray carrierMethodArrayParam = _dataDictionary["AcpCarrierMethodArray_BS"] as IEnumParameterArray;
            IDoubleParameterArray carrierAlphaArrayParam = _dataDictionary["AcpCarrierFilterAlphaArray_BS"] as IDoubleParameterArray;
            if (carrierMethodArrayParam != null)
            {
                _selections.BindParameter = carrierMethodArrayParam[index];

                // Example: an alpha of 0.22 produces "[", the Alpha resource text, a space, "0.22"
                // and "]". The number is formatted by double.ToString.
                _rrcWeight.IndirectText = "[" + SoftpanelResources.Alpha + " " + carrierAlphaArrayParam[index].ToString() + "]";
            }
        }

        /// <summary>
        /// Same as SetupPanelWithBS, but reads the mobile-station method and alpha arrays.
        /// </summary>
        private void SetupPanelWithMS(Int32 index)
        {
            IEnumParameterArray carrierMethodArrayParam = _dataDictionary["AcpCarrierMethodArray_MS"] as IEnumParameterArray;
            IDoubleParameterArray carrierAlphaArrayParam = _dataDictionary["AcpCarrierFilterAlphaArray_MS"] as IDoubleParameterArray;
            if (carrierMethodArrayParam != null)
            {
                _selections.BindParameter = carrierMethodArrayParam[index];

                _rrcWeight.IndirectText = "[" + SoftpanelResources.Alpha + " " + carrierAlphaArrayParam[index].ToString() + "]";
            }
        }
    }

}
