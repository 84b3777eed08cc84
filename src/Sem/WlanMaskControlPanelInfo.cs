/*
 * Builds the WLAN Mask Control soft panel. It has a rotary Mask State key bound to LimitState and
 * a Standard branch key that shows LimitStandard and opens the WLAN limit type panel; both keys
 * are visible, but neither is user-enabled.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Keysight.SA.Data.Limit;

namespace Agilent.SA.Measurements.Sem
{
    public class WlanMaskControlPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo _maskStateButton;
        private IOneOfNBranchSoftKeyInfo _maskTypeButton;

        public WlanMaskControlPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            _maskStateButton = SoftKeyInfoFactory.CreateInstance(_maskStateButton);
            _maskStateButton.ButtonStyle = RotaryStyle.NORMAL;
            _maskStateButton.HelpContext = 9116;
            _maskStateButton.KeyState = SoftKeyStates.NORMAL;
            _maskStateButton.LabelText1 = "Mask State";
            _maskStateButton.SelectedKeyState = false;
            _maskStateButton.UserEnabled = false;
            _maskStateButton.Visible = true;
            _maskStateButton.AddElement(_dataDictionary.SafeGet<IEnumParameter>("LimitState"));
            _maskStateButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("LimitState");
            this.Add(_maskStateButton);


            _maskTypeButton = SoftKeyInfoFactory.CreateInstance(_maskTypeButton);
            _maskTypeButton.ButtonStyle = OneOfNBranchStyle.NORMALMANUAL;
            _maskTypeButton.HelpContext = 9117;
            _maskTypeButton.KeyState = SoftKeyStates.NORMAL;
            _maskTypeButton.LabelText1 = "Standard";
            _maskTypeButton.UserEnabled = false;
            _maskTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(WlanLimitTypePanelInfo));
            
            _maskTypeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("LimitStandard");

            _maskTypeButton.Visible = true;
            this.Add(_maskTypeButton);


            this.Title = "Mask Control";
            this.Name = "Mask Control";
            this.HelpContext = 9115;

        }
    }
}
