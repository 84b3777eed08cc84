/*
 * Builds the "Radio" soft-key panel: Band and Intermod branch keys, a hidden device rotary key,
 * and an assumed-adjacent-channels one-of-N key at positions 0 to 3. It follows the same sequence
 * as the Intermod panel: fetch parameters, create keys through the factory, apply shared defaults,
 * then configure and add each key. The Intermod branch key opens MsrIntermodPanelInfo.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System.Collections.Generic;

namespace Agilent.SA.Measurements
{
	public class MsrRadioPanelInfo : SoftPanelInfo
	{
        IBranchSoftKeyInfo BandKey { get; set; }
        IRotarySoftKeyInfo DeviceKey { get; set; }
        IOneOfNMenuSoftKeyInfo AssumedAdjChanKey { get; set; }
        IBranchSoftKeyInfo IntermodKey { get; set; }

        IEnumParameter<Agilent.SA.Types.RadioDevice> Device { get; set; }
		IEnumParameter AssuedAdjChannels { get; set; }

		public MsrRadioPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public MsrRadioPanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
        {
            // A null dictionary leaves the panel untitled and empty.
            if (dic == null)
            {
                return;
            }

            Title = "Radio";
            HelpContext = 45043;

            // instrument properties
            AssuedAdjChannels = dic.SafeGet<IEnumParameter>("AssumedAdjChan");
			Device = dic.SafeGet<IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device");

            // sub-menus first
            BandKey = SoftKeyInfoFactory.CreateInstance((IBranchSoftKeyInfo)BandKey);
            // Casting the null property fixes the interface type used to choose the factory
            // overload.
            DeviceKey = SoftKeyInfoFactory.CreateInstance((IRotarySoftKeyInfo)DeviceKey);            
            AssumedAdjChanKey = SoftKeyInfoFactory.CreateInstance((Agilent.SA.Application.IOneOfNMenuSoftKeyInfo)AssumedAdjChanKey);
            IntermodKey = SoftKeyInfoFactory.CreateInstance((IBranchSoftKeyInfo)IntermodKey);

			// init btn states
            InitializeSofkeyInfo(BandKey, 45044);
            InitializeSofkeyInfo(DeviceKey, 45049);
            InitializeSofkeyInfo(AssumedAdjChanKey, 45050);
            InitializeSofkeyInfo(IntermodKey, 45051);

            // band
            BandKey.Position = 0;
            BandKey.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
            BandKey.LabelText1 = "Band";
            // Names MsrBandPanelInfo as this branch key's target panel.
            BandKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrBandPanelInfo));
            Add(BandKey);

            // device selection            
            DeviceKey.SelectedEnumParameter = Device;
            DeviceKey.Position = 1;
            // This overrides the Visible = true set by InitializeSofkeyInfo earlier, so the helper
            // call must stay before this line or the key would show.
            DeviceKey.Visible = false;
            DeviceKey.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Normal;
            DeviceKey.LabelText1 = "Device";
            DeviceKey.RotaryTexts = new List<string> { "BTS", "MS" };            
            Add(DeviceKey);

            // assumed adj chans
            AssumedAdjChanKey.Param = (IParameter)AssuedAdjChannels;
            AssumedAdjChanKey.Position = 2;
			// Auto and Manual are the two menu entries, and both are passed 0 as the second
			// argument.
			AssumedAdjChanKey.Add(Msr.AssumedAdjChan.Auto, 0);
			AssumedAdjChanKey.Add(Msr.AssumedAdjChan.Manual, 0);            
            AssumedAdjChanKey.LabelText1 = "Assumed Adj";
			AssumedAdjChanKey.LabelText2 = "Channels";
			AssumedAdjChanKey.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Normal;
            Add(AssumedAdjChanKey);

            // intermod
            IntermodKey.Position = 3;
            IntermodKey.LabelText1 = "Intermod";
			IntermodKey.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
			// Branches to the Intermod panel, whose own HelpContext matches the 45051 given to
			// this key.
			IntermodKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrIntermodPanelInfo));
            Add(IntermodKey);
        }
        private static void InitializeSofkeyInfo(ISoftKeyInfo info, int helpContext)
        {
            info.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Upkey;
            info.HelpContext = helpContext;
            info.UserEnabled =
                info.Enabled =
                info.Visible = true;
            info.SelectedKeyState = false;
        }
    }
}
