using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW
{

    /// <summary>
    /// This SoftPanelInfo class contains  softkey definitions for
    /// the Limit menu for the OCCBW measurement
    /// </summary>
    public class MsrObwLimitPanelInfo : SoftPanelInfo
    {
        // Private Member Data
        private IRotarySoftKeyInfo _limitTestButton;
        /// <summary>
        /// The Auto/Man binary text is set, but with the Normal style only the Limit value is
        /// edited here.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _bandwidthButton;



        #region  Constructors

        /// <summary>
        /// Construct all Softkeys for this panel
        /// </summary>
        /// <param name="dic">Data Dictionary for MsrObwMeasurement</param>
        /// <param name="args"></param> No Arguments are required for this panel
        public MsrObwLimitPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // No args are used; the keys bind straight to the Limit State and Limit parameters.
            InitializeSoftkeys();
        }
        #endregion

        private void InitializeSoftkeys()
        {
            _limitTestButton = SoftKeyInfoFactory.CreateInstance(_limitTestButton);
            _limitTestButton.ButtonStyle = RotaryStyle.Normal;
            _limitTestButton.LabelText1 = "Limit Test";
            _limitTestButton.HelpContext = 6529;
            _limitTestButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Limit State");
            // The rotary lists On and Off and is driven by the Limit State boolean.
            _limitTestButton.AddElement("On", "Off");
            Add(_limitTestButton);

            _bandwidthButton = SoftKeyInfoFactory.CreateInstance(_bandwidthButton);
            _bandwidthButton.ButtonStyle = ActiveFunctionStyle.Normal;
            _bandwidthButton.LabelText1 = "Bandwidth";
            _bandwidthButton.BinaryLeftText = "Auto";
            _bandwidthButton.BinaryRightText = "Man";
            _bandwidthButton.HelpContext = 6530;
            _bandwidthButton.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("Limit");
            Add(_bandwidthButton);

            Title = "Limit";
            HelpContext = 6521;
        }
    }
}
