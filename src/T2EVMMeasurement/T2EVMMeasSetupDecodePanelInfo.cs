/*
 * Builds the decode setup panel of five keys, each bound to a data dictionary parameter: a
 * decoding On/Off toggle, PLP index and BER bit count entries, and branches to the code rate and
 * BER count type sub-panels. Two handlers set the four dependent keys' Enabled state from the
 * "DecodingState" parameter. One runs when the panel becomes active and the other when the toggle
 * is clicked. In both, the code rate key stays disabled while the "DVB-T2 Auto Tune Flag" is true.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// User panel for T2 Measurement Setup Decode Panel
    /// </summary>
    public class T2EVMMeasSetupDecodePanelInfo : SoftPanelInfo
    {
        #region Fields
        private IRotarySoftKeyInfo m_decodingState;
        private IActiveFunctionSoftKeyInfo m_PLPIndex;
        private IOneOfNBranchSoftKeyInfo m_codeRate;
        private IOneOfNBranchSoftKeyInfo m_BERCountType;
        private IActiveFunctionSoftKeyInfo m_BERBitCount;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of EVM Measurement Setup Decoder Panel  
        /// </summary>
        public T2EVMMeasSetupDecodePanelInfo(IDataDictionary data)
            : base(data)
        {   
            InitializeComponent();
        }

        #endregion

        #region Interface Overrides
        /// <summary>
        /// Initialize Panel Info Components
        /// </summary>
        private void InitializeComponent()
        {
            HelpContext = 41566;

            m_decodingState = SoftKeyInfoFactory.CreateInstance(m_decodingState);
            m_PLPIndex = SoftKeyInfoFactory.CreateInstance(m_PLPIndex);
            m_codeRate = SoftKeyInfoFactory.CreateInstance(m_codeRate);
            m_BERCountType = SoftKeyInfoFactory.CreateInstance(m_BERCountType);
            m_BERBitCount = SoftKeyInfoFactory.CreateInstance(m_BERBitCount);

            ResourceManager rm = new ResourceManager(typeof(EVMMeasSetupPanelInfo));

            m_decodingState.ButtonStyle = RotaryStyle.OnOff;
            m_decodingState.LabelText1 = rm.GetString("DecodingStateLabelText1");
            m_decodingState.AddElement("On", true);
            m_decodingState.AddElement("Off", false);
            m_decodingState.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("DecodingState");
            m_decodingState.Click += OnDecodeClick;
            m_decodingState.Position = 0;
            m_decodingState.HelpContext = 41567;

            m_PLPIndex.ButtonStyle = ActiveFunctionStyle.Numeric;
            m_PLPIndex.LabelText1 = rm.GetString("PLPIndexLabelText1");
            m_PLPIndex.LabelText2 = rm.GetString("PLPIndexLabelText2");
            m_PLPIndex.UserEnabled = true;
            m_PLPIndex.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("PLPIDForBER");
            m_PLPIndex.Position = 1;
            m_PLPIndex.HelpContext = 41568;

            m_codeRate.ButtonStyle = OneOfNBranchStyle.UnitsEntry;
            m_codeRate.LabelText1 = rm.GetString("CodeRateLabelText1");
            m_codeRate.UserEnabled = true;
            m_codeRate.BranchContext = new SoftPanelActivationInfo(typeof(T2PLPCodeRatePanelInfo));
            m_codeRate.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("PLP Cod");
            m_codeRate.Position = 2;
            m_codeRate.HelpContext = 41569;

            m_BERCountType.ButtonStyle = OneOfNBranchStyle.Text;
            m_BERCountType.LabelText1 = rm.GetString("BERCountTypeLabelText1");
            m_BERCountType.LabelText2 = rm.GetString("BERCountTypeLabelText2");
            m_BERCountType.UserEnabled = true;
            m_BERCountType.BranchContext = new SoftPanelActivationInfo(typeof(T2BERTypePanelInfo));
            m_BERCountType.SelectedDataParameter = _dataDictionary.SafeGet<IEnumParameter>("BERCountType");
            m_BERCountType.Position = 3;
            m_BERCountType.HelpContext = 41570;

            m_BERBitCount.ButtonStyle = ActiveFunctionStyle.UnitsEntry;
            m_BERBitCount.LabelText1 = rm.GetString("BERBitCountLabelText1");
            m_BERBitCount.UserEnabled = true;
            m_BERBitCount.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("BERBitCount");
            m_BERBitCount.Position = 4;
            m_BERBitCount.HelpContext = 41573;

            //add as softkey
            Add(m_decodingState);
            Add(m_PLPIndex);
            Add(m_codeRate);
            Add(m_BERCountType);
            Add(m_BERBitCount);

            Title = rm.GetString("DecodeLabelText1");
            Name = "EVMMeasSetupDecodePanelInfo";

            ActiveContext += OnActiveContext;
        }

        /// <summary>
        /// When decoding is off, all four dependent keys are disabled. When it is on, they are
        /// enabled, except code rate while auto tune is set. Example: decoding on and auto tune on
        /// leave PLP index, BER type and bit count enabled and code rate disabled.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            if (_dataDictionary.SafeGet<IBooleanParameter>("DecodingState").Value == false)
            {
                m_PLPIndex.Enabled = false;
                m_codeRate.Enabled = false;
                m_BERCountType.Enabled = false;
                m_BERBitCount.Enabled = false;
            }
            else
            {
                m_PLPIndex.Enabled = true;
                m_BERCountType.Enabled = true;
                m_BERBitCount.Enabled = true;
                if (_dataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == true)
                {
                    m_codeRate.Enabled = false;
                }
                else
                {
                    m_codeRate.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The test is the reverse of OnActiveContext: if DecodingState reads true here, the
        /// dependent keys are disabled, and if it reads false they are enabled. The same auto tune
        /// rule applies to code rate.
        /// </summary>
        private void OnDecodeClick(object sender, EventArgs e)
        {
            if (_dataDictionary.SafeGet<IBooleanParameter>("DecodingState").Value == true)
            {
                m_PLPIndex.Enabled = false;
                m_codeRate.Enabled = false;
                m_BERCountType.Enabled = false;
                m_BERBitCount.Enabled = false;
            }
            else
            {
                m_PLPIndex.Enabled = true;
                m_BERCountType.Enabled = true;
                m_BERBitCount.Enabled = true;
                if (_dataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == true)
                {
                    m_codeRate.Enabled = false;
                }
                else
                {
                    m_codeRate.Enabled = true;
                }
            }
        }
        #endregion //IPanelInfo Interface Overrides
    }
}
