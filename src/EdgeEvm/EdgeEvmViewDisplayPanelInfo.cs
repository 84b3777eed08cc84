/*
 * Builds the view-selection panel with three one-of-N keys (IQ polar, IQ error and demodulated
 * bits), grouped and bound to the dictionary's "ViewSwitch" parameter, then three blank keys. The
 * IQ polar and IQ error keys are branch keys whose BranchContext names a settings panel type:
 * IqPolarViewSettingPanelInfo or IqErrorViewSettingPanelInfo. The demod-bits key is an
 * immediate-action key with no branch. InitializePanelViews must run before the OneOfNInfoList is
 * built, so that the group holds the created keys rather than nulls.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements.EdgeEvm
{
	public class EdgeEvmViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        public EdgeEvmViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
		{
			InitializePanelViews();
			// The group order matches the Add order below, and the as-cast on the next line leaves
			// BindParameter null if "ViewSwitch" is not an IParameter.
			OneOfNInfoList oneOfInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {_iqPolar, _iqError, _dmodBits});
			oneOfInfoList.BindParameter = dic["ViewSwitch"] as Keysight.SA.Data.IParameter;
			OneOfNInfoListCollection.Add(oneOfInfoList);
		}

		private void InitializePanelViews()
		{
            ResourceManager resourceMgr = new ResourceManager("Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.EdgeEvmViewDisplayPanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
            // The field's declared type (branch or plain one-of-N) decides the factory overload,
            // and the still-unassigned field is replaced by the result.
            _iqPolar = SoftKeyInfoFactory.CreateInstance(_iqPolar);
            _iqError = SoftKeyInfoFactory.CreateInstance(_iqError);
            _dmodBits = SoftKeyInfoFactory.CreateInstance(_dmodBits);

            _iqPolar.SetPropertiesFromResource("ViewDisplay.IqPolar.", resourceMgr);
            _iqError.SetPropertiesFromResource("ViewDisplay.IqError.", resourceMgr);
            _dmodBits.SetPropertiesFromResource("ViewDisplay.DemodBits.", resourceMgr);


		    // _iqPolar
			_iqPolar.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.OnePlanarOff;
			_iqPolar.Enabled = true;
			_iqPolar.HelpContext = 10576;
			_iqPolar.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_iqPolar.Name = "_iqPolar";
			_iqPolar.UserEnabled = false;
			_iqPolar.Visible = true;
			_iqPolar.ButtonData = ViewSelectType.ViewEvmIQPolar;
			// Passes the settings panel's type, not an instance.
			_iqPolar.BranchContext = new SoftPanelActivationInfo(typeof(IqPolarViewSettingPanelInfo));

            // _iqError
			_iqError.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.PlanarOff;
			_iqError.Enabled = true;
			_iqError.HelpContext = 10578;
			_iqError.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_iqError.Name = "_iqError";
			_iqError.UserEnabled = false;
			_iqError.Visible = true;
			_iqError.ButtonData = ViewSelectType.ViewEvmIQError;
			_iqError.BranchContext = new SoftPanelActivationInfo(typeof(IqErrorViewSettingPanelInfo));

            // _dmodBits
			_dmodBits.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			_dmodBits.Enabled = true;
			_dmodBits.HelpContext = 10579;
			_dmodBits.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_dmodBits.Name = "_dmodBits";
			_dmodBits.UserEnabled = false;
			_dmodBits.Visible = true;
			_dmodBits.ButtonData = ViewSelectType.ViewEvmDemodBits;

			// EvmViewDisplayPanel PlanarComposite
			Display.HelpContext = 3440;
			HelpContext = 10511;

			Add(_iqPolar);
			Add(_iqError);
			Add(_dmodBits);
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
		}

        #region Properties

        public IOneOfNSelectionBranchSoftKeyInfo IqPolar
        {
            get
            { return _iqPolar; }
        }

        public IOneOfNSelectionBranchSoftKeyInfo IqError
        {
            get
            { return _iqError; }
        }

        public IOneOfNSelectionSoftKeyInfo DmodBits
        {
            get
            { return _dmodBits; }
        }


        #endregion

        /// <summary>
        /// These fields are declared after the properties; all three are assigned in
        /// InitializePanelViews before the constructor builds the group.
        /// </summary>
        IOneOfNSelectionBranchSoftKeyInfo _iqPolar;
        IOneOfNSelectionBranchSoftKeyInfo _iqError;
        IOneOfNSelectionSoftKeyInfo _dmodBits;
    }
}
