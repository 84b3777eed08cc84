/*
 * Builds the CMMB View/Display panel with two mutually exclusive keys: RF Spectrum, which branches
 * to CMMBRFSpectrumPanelInfo, and Shoulder Attenuation, an immediate action. Each key carries its
 * enumViewSelectCMMB value in ButtonData. BindData groups both keys in a one-of-N list bound to
 * the View Selection parameter. Whenever the panel becomes the active context, UpdateKeyState
 * highlights the key matching the current view.
 */
using System;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class CMMBViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        // oneofn soft key for rf spectrum
        protected IOneOfNSelectionBranchSoftKeyInfo _rfSpectrumBtn;
      
        // oneofn soft key for shoulder attenuation
        protected IOneOfNSelectionSoftKeyInfo _shoulderAttenBtn;

        public CMMBViewDisplayPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // InitializeComponent creates the keys that BindData and Initialize then use, so these
            // three calls must stay in this order.
            InitializeComponent();
            BindData();
            Initialize();
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(CMMBViewDisplayPanelInfo));

            _rfSpectrumBtn = SoftKeyInfoFactory.CreateInstance(_rfSpectrumBtn);
            _shoulderAttenBtn = SoftKeyInfoFactory.CreateInstance(_shoulderAttenBtn);
            

            // 
            // CMMBViewDisplayPanelInfo._rfSpectrumBtn
            // 
            _rfSpectrumBtn.ButtonStyle = BranchStyle.Labelonly;
            _rfSpectrumBtn.LabelText1 = rm.GetString("RfSpectrumBtnLabelText1");
            _rfSpectrumBtn.SelectedKeyState = false;
            _rfSpectrumBtn.UserEnabled = false;
            _rfSpectrumBtn.Position = 1;
            _rfSpectrumBtn.ButtonData = enumViewSelectCMMB.RfSpectrum;
            _rfSpectrumBtn.BranchContext = new SoftPanelActivationInfo(typeof(CMMBRFSpectrumPanelInfo));

            // 
            // CMMBViewDisplayPanelInfo._ShoulderAttenBtn
            // 
            _shoulderAttenBtn.ButtonStyle = ImmediateActionStyle.TwoLines;
            _shoulderAttenBtn.LabelText1 = rm.GetString("ShoulderAttenLabelText1");
            _shoulderAttenBtn.LabelText2 = rm.GetString("ShoulderAttenLabelText2");
            _shoulderAttenBtn.SelectedKeyState = false;
            _shoulderAttenBtn.UserEnabled = false;
            _shoulderAttenBtn.Position = 2;
            _shoulderAttenBtn.ButtonData = enumViewSelectCMMB.ShoulderAttenuation;
            _shoulderAttenBtn.BranchContext = null;
            
            // Add the softkeys
            this.Add(_rfSpectrumBtn);
       
            this.Add(_shoulderAttenBtn);
           
            // 
            // CMMBViewDisplayPanelInfo
            // 
            this.Title = rm.GetString("Title");
            this.Name = "View/Display";
            this.ActiveContext += new EventHandler(this.OnActiveContext);
        }

        #region Data binding methods

        /// <summary>
        /// This function is used to bind parameters to soft key objects.
        /// </summary>
        private void BindData()
        {
            // Update radio button state based on the selected Measurement
            OneOfNInfoList groupList = new OneOfNInfoList();
            groupList.Add(_rfSpectrumBtn);
          
            groupList.Add(_shoulderAttenBtn);
           

            // Bind all of the buttons in the group pane container to a parameter
            groupList.BindParameter = _dataDictionary["View Selection"] as IParameter;

            // Add the soft key group list to our own collection so it can get cleaned up correctly
            OneOfNInfoListCollection.Add(groupList);

        }

        private void Initialize()
        {
            this.HelpContext = 6046;
            // _display is not declared in this class, so it comes from the base panel; it gets its
            // own help context alongside the two keys added here.
            _display.HelpContext = 6047;
            _rfSpectrumBtn.HelpContext = 6022;
            _shoulderAttenBtn.HelpContext = 6027;
            
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Refreshing on each activation keeps the highlighted key matching View Selection even
            // if the view changed while the panel was inactive.
            UpdateKeyState();
        }

        #endregion


        #region slection mehtod

        private void UpdateKeyState()
        {
            // Each guard skips the whole update, leaving both key states as they were, when the
            // dictionary or the View Selection parameter is absent.
            if (_dataDictionary != null)
            {
                IEnumParameter viewSelectionParam = _dataDictionary.SafeGet<IEnumParameter>("View Selection");
                if (viewSelectionParam != null)
                {
                    // Both keys are reset to Normal before the switch, so at most one ends up
                    // Selected. With ShoulderAttenuation, RF Spectrum stays Normal and Shoulder
                    // Attenuation becomes Selected; any value outside the two cases leaves both
                    // keys Normal.
                    _rfSpectrumBtn.KeyState = SoftKeyStates.Normal;
                    _shoulderAttenBtn.KeyState = SoftKeyStates.Normal;

                    switch ((enumViewSelectCMMB)viewSelectionParam.Value)
                    {
                        case enumViewSelectCMMB.RfSpectrum:
                            _rfSpectrumBtn.KeyState = SoftKeyStates.Selected;
                            break;
                        case enumViewSelectCMMB.ShoulderAttenuation:
                            _shoulderAttenBtn.KeyState = SoftKeyStates.Selected;
                            break;
                    }

                }
            }
        }
        #endregion
    }
}
