/*
 * Defines the View/Display panel for the digital video measurement, with three mutually exclusive
 * view keys for RF spectrum, shoulder attenuation and spectrum with mask. The constructor builds
 * the keys from resource strings and groups them in a one-of-N list bound to the "View Selection"
 * parameter. It then assigns help contexts. When the panel becomes active, UpdateKeyState marks
 * the key matching the current view as Active and the others as Enabled. The RF spectrum and mask
 * keys branch to their own panels.
 */
using System;
using System.Text;
using System.Resources;

using Agilent.SA.Application;

using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class DigitalVideoViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        #region Auto-Created GUI Objects
        protected IOneOfNSelectionBranchSoftKeyInfo m_RfSpectrum = null;
        protected IOneOfNSelectionSoftKeyInfo m_ShoulderAtten = null;
        protected IOneOfNSelectionBranchSoftKeyInfo m_SpectrumMask = null;
        #endregion

        #region Construction and Initialization
        public DigitalVideoViewDisplayPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            InitializeComponent();
            // Must follow InitializeComponent because it writes help contexts onto the keys
            // created there.
            Initialize();
        }


        private void InitializeComponent()
        {
            //Create softkeys
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DigitalVideoViewDisplayPanelInfo));
            m_RfSpectrum = SoftKeyInfoFactory.CreateInstance(m_RfSpectrum);
            m_ShoulderAtten = SoftKeyInfoFactory.CreateInstance(m_ShoulderAtten);
            m_SpectrumMask = SoftKeyInfoFactory.CreateInstance(m_SpectrumMask);

            // 
            // m_RfSpectrum
            // 
            m_RfSpectrum.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.ImmediateStyle;
            m_RfSpectrum.LabelText1 = resources.GetString("RfSpectrumLabelText1");
            m_RfSpectrum.BranchContext = new SoftPanelActivationInfo(typeof(RfSpectrumPanelInfo));
            m_RfSpectrum.Position = 1;
            m_RfSpectrum.ButtonData = enumViewSelectDVBTH.RfSpectrum;
            m_RfSpectrum.SelectedKeyState = false;
            m_RfSpectrum.UserEnabled = false;
            // 
            // m_ShoulderAtten
            // 
            m_ShoulderAtten.ButtonStyle = ImmediateActionStyle.ToggleButtonStyle;
            m_ShoulderAtten.LabelText1 = resources.GetString("ShoulderAttenLabelText1");
            m_ShoulderAtten.LabelText2 = resources.GetString("ShoulderAttenLabelText2");
            m_ShoulderAtten.Position = 2;
            m_ShoulderAtten.ButtonData = enumViewSelectDVBTH.ShoulderAtten;
            m_ShoulderAtten.SelectedKeyState = false;
            m_ShoulderAtten.UserEnabled = false;
            m_ShoulderAtten.BranchContext = null;
            // 
            // m_SpectrumMask
            // 
            m_SpectrumMask.ButtonStyle = BranchStyle.DialogStyle;
            m_SpectrumMask.LabelText1 = resources.GetString("SpectrumMaskLabelText1");
            m_SpectrumMask.LabelText2 = resources.GetString("SpectrumMaskLabelText2");
            m_SpectrumMask.BranchContext = new SoftPanelActivationInfo(typeof(SpectrumWithMaskPanelInfo));
            m_SpectrumMask.Position = 3;
            m_SpectrumMask.ButtonData = enumViewSelectDVBTH.SpectrumMask;
            m_SpectrumMask.SelectedKeyState = false;
            m_SpectrumMask.UserEnabled = false;

            Add((ISoftKeyInfo)this.m_RfSpectrum);
            Add((ISoftKeyInfo)this.m_ShoulderAtten);
            Add((ISoftKeyInfo)this.m_SpectrumMask);
            // 
            // DigitalVideoViewDisplayPanelInfo
            //
            this.Title = resources.GetString("Title");
            this.Name = "View/Display";
            this.ActiveContext = new EventHandler(OnActiveContext);

            #region One Of N Integration
            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            oneOfNList.Add(this.m_RfSpectrum);
            oneOfNList.Add(this.m_ShoulderAtten);
            oneOfNList.Add(this.m_SpectrumMask);
            oneOfNList.BindParameter = _dataDictionary["View Selection"] as Keysight.SA.Data.IParameter;
            this.OneOfNInfoListCollection.Add(oneOfNList);
            #endregion
        }
        private void Initialize()
        {
            this.HelpContext = 6046;
            this._display.HelpContext = 6047;
            this.m_RfSpectrum.HelpContext = 6022;
            this.m_ShoulderAtten.HelpContext = 6027;
            this.m_SpectrumMask.HelpContext = 6063;
        }
        #endregion

        #region Properties to expose member variables (softkeys)
        public IOneOfNSelectionBranchSoftKeyInfo RfSpectrumButton
        {
            get { return m_RfSpectrum; }
        }

        public IOneOfNSelectionSoftKeyInfo ShoulderAtten
        {
            get { return m_ShoulderAtten; }
        }
        public IOneOfNSelectionBranchSoftKeyInfo SpectrumMaskButton
        {
            get { return m_SpectrumMask; }
        }
        #endregion

        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateKeyState();
        }

        /// <summary>
        /// If the dictionary or the parameter is missing, key states are left unchanged; a value
        /// matching none of the three cases leaves all three keys Enabled.
        /// </summary>
        private void UpdateKeyState()
        {
            if (_dataDictionary != null)
            {
                Keysight.SA.Data.IEnumParameter viewSelectionParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
                if (viewSelectionParam != null)
                {
                    // All three keys are reset first so that a key left Active by an earlier view
                    // does not stay Active.
                    m_RfSpectrum.KeyState = SoftKeyStates.Enabled;
                    m_ShoulderAtten.KeyState = SoftKeyStates.Enabled;
                    m_SpectrumMask.KeyState = SoftKeyStates.Enabled;
                    switch ((enumViewSelectDVBTH)viewSelectionParam.Value)
                    {
                        case enumViewSelectDVBTH.RfSpectrum:
                            m_RfSpectrum.KeyState = SoftKeyStates.Active;
                            break;
                        case enumViewSelectDVBTH.ShoulderAtten:
                            m_ShoulderAtten.KeyState = SoftKeyStates.Active;
                            break;
                        case enumViewSelectDVBTH.SpectrumMask:
                            m_SpectrumMask.KeyState = SoftKeyStates.Active;
                            break;
                    }
                }
            }
        }
  

    }


}
