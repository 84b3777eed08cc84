/*
 * Builds the gate setup soft-key panel, bound to the measurement's gate parameters.
 * InitializePanel runs the base setup first. It then adds a two-label rotary key tied to the
 * gate-enable boolean, and two active-function keys tied to the gate length and gate delay
 * parameters from the data dictionary. Labels are read through ResourceMgr.
 */
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
	internal class GateSetupPanel : VsaPanelBase
	{

		#region Data members
		//soft keys
		private IRotarySoftKeyInfo _gateEnable;
		private IActiveFunctionSoftKeyInfo _gateLen;
		private IActiveFunctionSoftKeyInfo _gateDelay;
		#endregion

		#region Constructor / Destructor

		public GateSetupPanel(IDataDictionary data)
			:
			base(data)
		{
		}
		#endregion
		#region Protected methods

		protected override void InitializePanel()
		{
			base.InitializePanel();

			// Read once into a local because each ResourceMgr access constructs a new
			// ResourceManager.
			ResourceManager resMgr = ResourceMgr;

			// Add the soft keys
			HelpContext = 25858; // Gate Setup
			// Enable
			_gateEnable.ButtonStyle = RotaryStyle.Normal;
			_gateEnable.AddElement(ResString(resMgr, "_gateEnable_LeftLabel"),
				ResString(resMgr, "_gateEnable_RightLabel"));
			_gateEnable.SelectedBooleanParameter = _dataDictionary[NameStringMeas.GateEnable]
				as IBooleanParameter;
			_gateEnable.HelpContext = 25721; //Gate
			Add(_gateEnable);

			// Length
			_gateLen.ButtonStyle = ActiveFunctionStyle.Normal;
			_gateLen.SelectedDataParameter = _dataDictionary[NameStringMeas.GateLength]
				as IParameter;
			_gateLen.HelpContext = 25722;//Length
			Add(_gateLen);

			// Delay
			_gateDelay.ButtonStyle = ActiveFunctionStyle.Normal;
			_gateDelay.SelectedDataParameter = _dataDictionary[NameStringMeas.GateDelay]
				as IParameter;
			_gateDelay.HelpContext = 25723;//Delay
			Add(_gateDelay);

		}

		#endregion

		#region Protected properties

		protected ResourceManager ResourceMgr
		{
			get
			{
				// Strings come from the SweepControlPanel resource set, so every key name used
				// here must exist there; a fresh manager is built on every get.
				return new ResourceManager(typeof(SweepControlPanel));
			}
		}
		#endregion
	}
}
