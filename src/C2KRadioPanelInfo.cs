using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Panel with one rotary key that selects the radio device, base station or mobile, bound to
    /// the "Radio Device" enum parameter.
    /// </summary>
    public class C2KRadioPanelInfo : SoftPanelInfo
    {
        #region constructors

        /// <summary>
        /// initialize the radio panel with the device key
        /// </summary>
        public C2KRadioPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            _deviceButton = SoftKeyInfoFactory.CreateInstance(_deviceButton);

            _deviceButton.ButtonStyle = RotaryStyle.Panel;
            _deviceButton.LabelText1 = "Device";
            _deviceButton.AddElement("BTS", RadioDevice.BTS);
            _deviceButton.AddElement("MS", RadioDevice.MS);
            // The key name comes from its label, so renaming the label also renames the key.
            _deviceButton.Name = _deviceButton.LabelText1;
            _deviceButton.HelpContext = 26102;
            _deviceButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            Add(_deviceButton);

            // focus context - by some reason need this to make keys active
            HelpContext = 26101;
            Title = "Radio";
        }

        #endregion constructors

        #region fields

        // drop pointer for combo keys
        private IRotarySoftKeyInfo _deviceButton;

        #endregion fields
    }
}
