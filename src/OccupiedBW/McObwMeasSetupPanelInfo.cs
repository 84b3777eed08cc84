using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.OccupiedBW
{
    /// <summary>
    /// This class is the panel info for software fronpanel for McTdscdmaObwMeasurement measurement.
    /// </summary>
    public class McObwMeasSetupPanelInfo : MeasSeupPanelInfo
    {
        private IBranchSoftKeyInfo _limitButton;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dic">Data Dictionary</param>
        /// <param name="args">Arguments</param>
        public McObwMeasSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        /// <summary>
        /// Add the softkeys to the soft panel
        /// </summary>
        protected override void AddSoftkeys()
        {
            // The Limit key is built before the Add calls because the key order below sets its
            // place on the panel.
            _limitButton = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(_limitButton);
            _limitButton.BranchContext = new SoftPanelActivationInfo(typeof(McObwLimitPanelInfo), new object[] { this });
            _limitButton.ButtonStyle = AppCommon.BranchStyle.BranchInUp;
            _limitButton.HelpContext = 6521;
            _limitButton.LabelText1 = "Limit";

            Add(AvgNumberButton);
            Add(AvgModeButton);
            // Blank keys keep the remaining keys in fixed slots; moving an Add shifts every key
            // after it.
            AddBlankKey();
            Add(OBWPercentPwrButton);
            Add(PowerRefButton);
            Add(XdBButton);
            Add(IfGainButton);
            Add(_limitButton);

            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            // Three blanks push Meas Preset into the last slot.
            Add(MeasPresetButton);
        }
    }
}
