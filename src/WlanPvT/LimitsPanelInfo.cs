/*
 * Builds the Limits panel: numeric entry keys for maximum ramp-down and ramp-up time, a Fail key
 * that opens LimitFailPanelInfo, and two blank keys. Each numeric key is tied to its
 * "PvT_MaxRampDownTime" or "PvT_MaxRampUpTime" parameter. The Fail key follows the "PvT_Fail" enum
 * that LimitFailPanelInfo also binds. The constructor stores the first argument as the measurement
 * and then builds the keys.
 */
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanPvT
{
    /// <summary>
    /// Interface object for Limits panel.
    /// </summary>
    public class LimitsPanelInfo : SoftPanelInfo
    {
        #region Customer fields
        private IActiveFunctionSoftKeyInfo _MaxRampUpTime;
        private IActiveFunctionSoftKeyInfo _MaxRampDownTime;
        /// <summary>
        /// Branching key that opens LimitFailPanelInfo and shows the current "PvT_Fail" selection.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _Fail;

        /// <summary>
        /// Holds the measurement passed as the first constructor argument.
        /// </summary>
        private MeasurementBase _theMeas;
      #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of LimitsPanelInfo class.
        /// </summary>
        /// <param name="dic">Dictionary provided from WirelessMeasurement</param>
        /// <param name="args">Arguments may have been used to create the SoftPanelInfo</param>
        public LimitsPanelInfo(IDataDictionary dic, object[] args )
            : base(dic, args)
        {
            // Precondition: args must be non-null and must hold a MeasurementBase at index 0, or
            // the cast or the indexing throws before any key is built.
            _theMeas = (MeasurementBase) args[0];
            InitializePanel();
        }

        /// <summary>
        /// Initialize the panel.
        /// </summary>
        private void InitializePanel()
        {
            // The keys are added below in this same order, so Max Ramp Down Time is the first key
            // and Max Ramp Up Time the second.
            _MaxRampDownTime = SoftKeyInfoFactory.CreateInstance(_MaxRampDownTime);
            _MaxRampUpTime = SoftKeyInfoFactory.CreateInstance(_MaxRampUpTime);
            _Fail = SoftKeyInfoFactory.CreateInstance(_Fail);

            // _MaxRampDownTime button initialization
            _MaxRampDownTime.ButtonStyle = ActiveFunctionStyle.StandardNoDrilldown;
            _MaxRampDownTime.Enabled = true;
            _MaxRampDownTime.HelpContext = 46032;
            _MaxRampDownTime.KeyState = SoftKeyStates.Unlit;
            _MaxRampDownTime.Name = "_MaxRampDownTime";
			_MaxRampDownTime.LabelText1 = "Max Ramp";
            _MaxRampDownTime.LabelText2 = "Down Time";
            _MaxRampDownTime.UserEnabled = false;
            _MaxRampDownTime.Visible = true;

            // The numeric parameter is cast to IParameter to fit SelectedDataParameter.
            _MaxRampDownTime.SelectedDataParameter
                = (IParameter)this._dataDictionary.SafeGet<INumericParameter>("PvT_MaxRampDownTime");

            // _MaxRampUpTime button initialization
            _MaxRampUpTime.ButtonStyle = ActiveFunctionStyle.StandardNoDrilldown;
            _MaxRampUpTime.Enabled = true;
            _MaxRampUpTime.HelpContext = 46031;
            _MaxRampUpTime.KeyState = SoftKeyStates.Unlit;
            _MaxRampUpTime.Name = "_MaxRampUpTime";
            _MaxRampUpTime.LabelText1 = "Max Ramp";
            _MaxRampUpTime.LabelText2 = "Up Time";
            _MaxRampUpTime.UserEnabled = false;
            _MaxRampUpTime.Visible = true;

            // Up time uses help context 46031 and down time uses 46032.
            _MaxRampUpTime.SelectedDataParameter
                = (IParameter)this._dataDictionary.SafeGet<INumericParameter>("PvT_MaxRampUpTime");

            // _Fail button initialization
            _Fail.ButtonStyle = OneOfNBranchStyle.StandardOnly;
            _Fail.HelpContext = 46033;
            _Fail.LabelText1 = "Fail";
            _Fail.Name = "Fail";
            _Fail.Readback1 = " ";

            // Pressing Fail opens LimitFailPanelInfo, whose keys all branch back here.
            _Fail.BranchContext = new SoftPanelActivationInfo(typeof(LimitFailPanelInfo));
            // This uses the same "PvT_Fail" parameter that LimitFailPanelInfo's one-of-N list is
            // bound to.
            _Fail.SelectedEnumParameter 
                = this._dataDictionary.SafeGet<IEnumParameter>("PvT_Fail");

            this.Add(_MaxRampDownTime);
            this.Add(_MaxRampUpTime);
            this.Add(_Fail);
            // The three keys plus two blank keys give the panel five slots.
            this.AddBlankKey();
            this.AddBlankKey();
            
            Title = "Limits";
            Name = "Limits";
            HelpContext = 46030;
        }
        #endregion
	}
}
