/*
 * Builds the view and display soft panel with three keys at positions 1 to 3: Burst, Rise & Fall
 * and Ramp Line. Burst and Rise & Fall each carry a ViewSelect value in ButtonData and are grouped
 * in a OneOfN list bound to the "ViewSwitch" parameter. Ramp Line is a rotary key on the
 * "PVT_RampLineState" boolean.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanPvT
{
	public class PvTViewDisplayPanelInfo : ViewDisplayPanelInfo
	{
		IOneOfNSelectionBranchSoftKeyInfo _burst;
		IOneOfNSelectionSoftKeyInfo _riseAndFall;
		IRotarySoftKeyInfo _rampLine;

		public PvTViewDisplayPanelInfo(IDataDictionary dic,
				object[] args)
			: base(dic, args)
		{
			Initialize();
		}
		
		private void Initialize()
		{
			_burst = SoftKeyInfoFactory.CreateInstance(_burst);
			_riseAndFall = SoftKeyInfoFactory.CreateInstance(_riseAndFall);
			_rampLine = SoftKeyInfoFactory.CreateInstance(_rampLine);

			_burst.ButtonStyle = BranchStyle.Normal;
			_burst.Enabled = true;
			_burst.HelpContext = 46058;
			_burst.KeyState = SoftKeyStates.Normal;
			_burst.Name = "Burst";
			_burst.LabelText1 = "Burst";
			_burst.UserEnabled = false;
			_burst.Visible = true;
			_burst.Position = 1;
			_burst.ButtonData = ViewSelect.Burst;
			// Besides selecting the burst view, this key branches to the burst view display
			// subpanel.
			_burst.BranchContext = new SoftPanelActivationInfo(typeof(PvTBurstViewDisplayPanelInfo));

			_riseAndFall.ButtonStyle = ImmediateActionStyle.Normal;
			_riseAndFall.Enabled = true;
			_riseAndFall.HelpContext = 46060;
			_riseAndFall.KeyState = SoftKeyStates.Normal;
			_riseAndFall.Name = "RiseAndFall";
			_riseAndFall.LabelText1 = "Rise && Fall";
			_riseAndFall.UserEnabled = false;
			_riseAndFall.Visible = true;
			_riseAndFall.Position = 2;
			_riseAndFall.ButtonData = ViewSelect.RiseAndFall;

			_rampLine.Enabled = true;
			_rampLine.HelpContext = 46061;
			_rampLine.KeyState = SoftKeyStates.Normal;
			_rampLine.Name = "RampLine";
			_rampLine.LabelText1 = "Ramp  Line";
			_rampLine.UserEnabled = false;
			_rampLine.Visible = true;
			_rampLine.ButtonStyle = RotaryStyle.NextAboveBelow;
			_rampLine.Position = 3;
			// The two elements label the on and off states of the bound "PVT_RampLineState"
			// boolean.
			_rampLine.AddElement("On","Off");
			_rampLine.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PVT_RampLineState");

			Add(_burst);
			Add(_riseAndFall);
			Add(_rampLine);

			HelpContext = 46055;
			Display.HelpContext = 46057;

			// Create a list of OneOfN's that are updated based on the selected parameter.
			OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[]
						{ _burst, _riseAndFall })
			{ BindParameter = _dataDictionary.SafeGet<IParameter>("ViewSwitch") };
			// The list is registered in OneOfNInfoListCollection with "ViewSwitch" as its bound
			// parameter, and each key's ButtonData holds its ViewSelect value.
			OneOfNInfoListCollection.Add(list);
		}
    }
}
