/*
 * Meas Setup panel for the MSR occupied-bandwidth measurement. It keeps the base panel's keys and
 * slot order but puts a branch to MsrObwLimitPanelInfo in the slot where the base layout has its
 * inline limit key.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.OccupiedBW
{
    public class MsrObwMeasSetupPanelInfo : MeasSeupPanelInfo
    {      
        private IBranchSoftKeyInfo _msrLimitButton;

        public MsrObwMeasSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        protected override void AddSoftkeys()
        {
            // Created here, not in InitializePanel, because this override runs from the base
            // constructor. This panel is passed as the limit panel's activation argument.
            _msrLimitButton = SoftKeyInfoFactory.CreateInstance(_msrLimitButton);
            _msrLimitButton.BranchContext = new SoftPanelActivationInfo(typeof(MsrObwLimitPanelInfo), this);
            _msrLimitButton.ButtonStyle = BranchStyle.Normal;
            _msrLimitButton.HelpContext = 6521;
            _msrLimitButton.LabelText1 = "Limit";
         
            Add(AvgNumberButton);
            Add(AvgModeButton);
            AddBlankKey();
            Add(OBWPercentPwrButton);
            Add(PowerRefButton);
            Add(XdBButton);
            Add(IfGainButton);
            // Takes the seventh slot, which OBWLimtButton fills in the base layout.
            Add(_msrLimitButton);
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            Add(MeasPresetButton);
        }
    }
}
