/*
 * Builds the Limit soft panel for the OBW measurement. It holds two keys, added in this order: a
 * rotary On/Off limit-test key bound to the "Limit State" boolean, and an Auto/Man bandwidth key
 * that edits the "Limit" frequency. The panel's title and help context are set after both keys.
 */
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.AppService;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW
{
	/// <summary>
	/// OBW Limit panel
	/// </summary>
    public class McObwLimitPanelInfo : SoftPanelInfo
    {
        private IRotarySoftKeyInfo _limitTestButton;
        private IActiveFunctionSoftKeyInfo _bandwidthButton;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dic"></param>
		/// <param name="args"></param>
		public McObwLimitPanelInfo(IDataDictionary dic, object[] args)
			: base (dic, args)
		{
			// Keys are created and added inside the constructor, so the panel is fully populated
			// as soon as the base constructor has supplied _dataDictionary.
			InitializeSoftkeys();
		}


        /// Initializes soft key objects on the soft panel
		void InitializeSoftkeys()
		{
            _limitTestButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_limitTestButton);
            _limitTestButton.ButtonStyle = AppCommon.RotaryStyle.UpDown;
            _limitTestButton.LabelText1 = "Limit Test";
            _limitTestButton.HelpContext = 6529;
            _limitTestButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Limit State");
            // The element order puts "On" first and "Off" second on the up/down rotary.
            _limitTestButton.AddElement("On", "Off");

            Add(_limitTestButton);

            _bandwidthButton = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_bandwidthButton);
            _bandwidthButton.ButtonStyle = ActiveFunctionStyle.Toggle | ActiveFunctionStyle.ToggleInUp;
            _bandwidthButton.LabelText1 = "Bandwidth";
            _bandwidthButton.BinaryLeftText = "Auto";
            _bandwidthButton.BinaryRightText = "Man";
            _bandwidthButton.HelpContext = 6565;
            _bandwidthButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Limit");
            // The key holds two parameters: the numeric value it edits, and the boolean that its
            // Auto/Man toggle flips.
            _bandwidthButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ObwLimitBWAutoMan");

            Add(_bandwidthButton);
            Title = "Limit";
            HelpContext = 6521;
		}
    }
}
