/*
 * Builds a five-key soft panel for decoding settings and enables or disables some of those keys
 * from live parameter values. The constructor looks up the Radio Std, Demod Type and DecodingFlag
 * parameters before it creates and configures the keys, so those references exist before any
 * handler reads them. ConnectEvents and DisconnectEvents attach and detach three parameter change
 * handlers. The decoding flag drives the BER count type and BER bit count keys, while radio
 * standard and demod type drive the interleave level key. The same two refresh routines also run
 * whenever the panel becomes the active context.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    public class DecodePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Kept so the handlers can re-read DecodingFlag by name when an event arrives, rather than
        /// only through the cached field.
        /// </summary>
        private IDataDictionary m_data;
        private IEnumParameter m_radioStd;
        private IEnumParameter m_demodType;
        private IBooleanParameter m_decodingFlag;

        /// <summary>
        /// These stay null until InitializeComponent runs. The public properties below return these
        /// same instances.
        /// </summary>
        protected IRotarySoftKeyInfo _decodingFlagBtn;
        protected IRotarySoftKeyInfo _payloadFlagBtn;
        protected IOneOfNBranchSoftKeyInfo _berCountTypeBtn;
        protected IActiveFunctionSoftKeyInfo _berBitCountBtn;
        protected IRotarySoftKeyInfo _interleaveLevelBtn;

        public DecodePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data) // pass data to Base so it can get to IMeasurement.
        {
            m_data = data;
            m_radioStd = m_data.SafeGet<IEnumParameter>("Radio Std");
            m_demodType = m_data.SafeGet<IEnumParameter>("Demod Type");
            m_decodingFlag = m_data.SafeGet<IBooleanParameter>("DecodingFlag");

            InitializeComponent();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Handlers are attached after the base wiring and removed before it in
            // DisconnectEvents, so the two methods mirror each other. Each += needs a matching -=,
            // or the parameter keeps holding a reference to this panel.
            m_radioStd.AfterValueChanged += RadioStd_ValueChanged;
            m_demodType.AfterValueChanged += DemodType_ValueChanged;
            m_decodingFlag.AfterValueChanged += DecodingFlag_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            m_radioStd.AfterValueChanged -= RadioStd_ValueChanged;
            m_demodType.AfterValueChanged -= DemodType_ValueChanged;
            m_decodingFlag.AfterValueChanged -= DecodingFlag_ValueChanged;

            base.DisconnectEvents();
        }

        /// <summary>
        /// Builds the keys from this type's resource strings. Positions 0 to 4 set the key order.
        /// All five keys are added before ActiveContext, Title, Name and HelpContext are set on the
        /// panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(DecodePanelInfo));

            _decodingFlagBtn = SoftKeyInfoFactory.CreateInstance(_decodingFlagBtn);
            _payloadFlagBtn = SoftKeyInfoFactory.CreateInstance(_payloadFlagBtn);
            _berCountTypeBtn = SoftKeyInfoFactory.CreateInstance(_berCountTypeBtn);
            _berBitCountBtn = SoftKeyInfoFactory.CreateInstance(_berBitCountBtn);
            _interleaveLevelBtn = SoftKeyInfoFactory.CreateInstance(_interleaveLevelBtn);


            _decodingFlagBtn.ButtonStyle = RotaryStyle.Style1;
            _decodingFlagBtn.LabelText1 = rm.GetString("_decodingFlagBtnLabelText1");
            _decodingFlagBtn.AddElement("On", true);
            _decodingFlagBtn.AddElement("Off", false);
            _decodingFlagBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("DecodingFlag");
            _decodingFlagBtn.Position = 0;
            _decodingFlagBtn.Visible = true;
            _decodingFlagBtn.Click = OnDecodeClick;
            _decodingFlagBtn.HelpContext = 0xA321;

            _payloadFlagBtn.ButtonStyle = RotaryStyle.Style2;
            _payloadFlagBtn.LabelText1 = rm.GetString("_payloadFlagBtnLabelText1");
            _payloadFlagBtn.AddElement("NullPacket", enumPayload.NullPacket);
            _payloadFlagBtn.AddElement("Data", enumPayload.Data);
            _payloadFlagBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("PayloadType");
            _payloadFlagBtn.Position = 1;
            _payloadFlagBtn.Visible = true;
            _payloadFlagBtn.HelpContext = 0xA322;
            
            _berCountTypeBtn.ButtonStyle = OneOfNBranchStyle.Style2B;
            _berCountTypeBtn.LabelText1 = rm.GetString("_berCountTypeBtnLabelTest1");
            _berCountTypeBtn.LabelText2 = rm.GetString("_berCountTypeBtnLabelTest2");
            _berCountTypeBtn.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("BERCountType");
            _berCountTypeBtn.BranchContext = new SoftPanelActivationInfo(typeof(BerCountTypePanelInfo));            
            _berCountTypeBtn.Position = 2;
            _berCountTypeBtn.Visible = true;
            _berCountTypeBtn.UserEnabled = true;
            _berCountTypeBtn.HelpContext = 0xA323;

            _berBitCountBtn.ButtonStyle = ActiveFunctionStyle.Style1;
            _berBitCountBtn.LabelText1 = rm.GetString("_berBitCountBtnLabelText1");
            _berBitCountBtn.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("BitsCountBERTarget");
            _berBitCountBtn.Position = 3;
            _berBitCountBtn.Visible = true;
            _berBitCountBtn.UserEnabled = true;
            _berBitCountBtn.HelpContext = 0xA326;

            _interleaveLevelBtn.ButtonStyle = RotaryStyle.Style3;
            _interleaveLevelBtn.LabelText1 = rm.GetString("_interleaveLevelBtnLabelTest1");
            _interleaveLevelBtn.LabelText2 = rm.GetString("_interleaveLevelBtnLabelTest2");
            _interleaveLevelBtn.AddElement(" 1", enumInterleaveLevel.Level1);
            _interleaveLevelBtn.AddElement(" 2", enumInterleaveLevel.Level2);
            _interleaveLevelBtn.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("InterleaverLevel");
            _interleaveLevelBtn.Position = 4;
            _interleaveLevelBtn.Visible = true;
            _interleaveLevelBtn.UserEnabled = true;
            _interleaveLevelBtn.HelpContext = 0xA366;

            Add(_decodingFlagBtn);
            Add(_payloadFlagBtn);
            Add(_berCountTypeBtn);
            Add(_berBitCountBtn);
            Add(_interleaveLevelBtn);

            ActiveContext = OnActiveContext;
            Title = rm.GetString("Title");
            Name = "DecodePanelInfo";
            HelpContext = 0xA320;

        }

        public IRotarySoftKeyInfo DecodingFlagBtn
        {
            get
            {
                return _decodingFlagBtn;
            }
        }

        public IRotarySoftKeyInfo PayloadFlagBtn
        {
            get
            {
                return _payloadFlagBtn;
            }        
        }

        public IOneOfNBranchSoftKeyInfo BerCountTypeBtn
        {
            get
            {
                return _berCountTypeBtn;
            }
        }

        public IActiveFunctionSoftKeyInfo BerBitCountBtn
        {
            get
            {
                return _berBitCountBtn;
            }
        }

        

        /// <summary>
        /// Callback method for the active context. Updates the state of softkeys to show the status 
        /// of each key
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">windos argument</param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Update the states of the soft keys
            DecodingState_ValueChanged();
            // Running both refreshes here, not only in the change handlers, sets the key states
            // from the current values at activation without waiting for a change event.
            InterleaveLevelKeyStateCoupling();
        }

        private void DecodingState_ValueChanged()
        {
            // Disables both BER keys when DecodingFlag is false and enables them when it is true.
            // The interleave key is left untouched.
            if (!m_data.SafeGet<IBooleanParameter>("DecodingFlag").Value)
            {
                _berCountTypeBtn.Enabled = false;
                _berBitCountBtn.Enabled = false;
                return;
            }
            else
            {
                _berCountTypeBtn.Enabled = true;
                _berBitCountBtn.Enabled = true;
            }
        }

        void OnDecodeClick(object sender, EventArgs e)
        {
            // Reads DecodingFlag as it stands when the click is delivered and sets the two BER
            // keys the opposite way from DecodingState_ValueChanged: true disables them and false
            // enables them.
            if (m_data.SafeGet<IBooleanParameter>("DecodingFlag").Value)
            {
                _berCountTypeBtn.Enabled = false;
                _berBitCountBtn.Enabled = false;
                return;
            }
            else
            {
                _berCountTypeBtn.Enabled = true;
                _berBitCountBtn.Enabled = true;
            }

        }

        private void RadioStd_ValueChanged(object sender, EventArgs e)
        {
            InterleaveLevelKeyStateCoupling();
        }

        private void DemodType_ValueChanged(object sender, EventArgs e)
        {
            InterleaveLevelKeyStateCoupling();
        }

        private void DecodingFlag_ValueChanged(object sender, EventArgs e)
        {
            DecodingState_ValueChanged();
        }

        /// <summary>
        /// Enables the interleave level softkey according to the radio standard and demod type
        /// </summary>
        private void InterleaveLevelKeyStateCoupling()
        {
            // Casts the stored enum value to the radio standard type. ITU_T and EuroDocsis disable
            // the interleave key. DVB_C enables it only for Annex_B256QAM or Annex_A256QAM, so
            // DVB_C with any other demod type disables it. A value that matches none of the three
            // cases leaves Enabled as it was.
            switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value)
            {
                case DigitalCATVModeParamStateFactory.enumRadioStd.ITU_T:
                    _interleaveLevelBtn.Enabled = false;
                    break;
                case DigitalCATVModeParamStateFactory.enumRadioStd.DVB_C:
                    if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.Annex_B256QAM ||
                        (DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.Annex_A256QAM)
                    {
                        _interleaveLevelBtn.Enabled = true;
                    }
                    else
                    {
                        _interleaveLevelBtn.Enabled = false;
                    }
                    break;
                case DigitalCATVModeParamStateFactory.enumRadioStd.EuroDocsis:
                    _interleaveLevelBtn.Enabled = false;
                    break;
            }
        }

    }
}
