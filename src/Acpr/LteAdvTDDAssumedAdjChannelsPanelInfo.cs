/*
 * Builds the TDD "Assumed Adj" selection panel with four mutually exclusive keys: LTE and three
 * TD-SCDMA chip rates of 1.28, 3.84 and 7.68 Mcps, at positions 0 to 3. Each key's ButtonData is
 * an AssumedAdjChannels value from LteAdvTDDAcprStateFactory. The OneOfNInfoList bound to the
 * "AssumedAdjChannels" parameter ties the chosen key to that parameter. Each key returns to the
 * previous panel after it is chosen.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Acpr
{
    public class LteAdvTDDAssumedAdjChannelsPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _lte;
        private IOneOfNSelectionSoftKeyInfo _td1M28;
        private IOneOfNSelectionSoftKeyInfo _td3M84;
        private IOneOfNSelectionSoftKeyInfo _td7M68;

        public LteAdvTDDAssumedAdjChannelsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Title = "Assumed Adj";

            _lte = SoftKeyInfoFactory.CreateInstance(_lte);

            // ButtonData must be a value of the TDD AssumedAdjChannels enum, not the FDD one,
            // because the bound parameter and the setup panel's readback both cast to the TDD
            // type.
            _lte.ButtonData = LteAdvTDDAcprStateFactory.AssumedAdjChannels.LTE;
            _lte.ButtonStyle = ImmediateActionStyle.None;
            _lte.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _lte.Enabled = true;
            _lte.KeyState = SoftKeyStates.None;
            _lte.LabelText1 = "LTE";
            _lte.Name = "_lte";
            _lte.Position = 0;
            _lte.UserEnabled = true;
            _lte.Visible = true;

            _td1M28 = SoftKeyInfoFactory.CreateInstance(_td1M28);

            _td1M28.ButtonData = LteAdvTDDAcprStateFactory.AssumedAdjChannels.TDSCMA_1_28;
            // The TD-SCDMA keys use the Redirect button style, while the LTE key uses None.
            _td1M28.ButtonStyle = ImmediateActionStyle.Redirect;
            _td1M28.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _td1M28.Enabled = true;
            _td1M28.KeyState = SoftKeyStates.None;
            // The three TD-SCDMA keys share the first label line and differ only in ButtonData,
            // second label line, name and position.
            _td1M28.LabelText1 = "TD-SCDMA";
            _td1M28.LabelText2 = "1.28Mcps";
            _td1M28.Name = "_td1M28";
            _td1M28.Position = 1;
            _td1M28.UserEnabled = true;
            _td1M28.Visible = true;

            _td3M84 = SoftKeyInfoFactory.CreateInstance(_td3M84);

            _td3M84.ButtonData = LteAdvTDDAcprStateFactory.AssumedAdjChannels.TDSCMA_3_84;
            _td3M84.ButtonStyle = ImmediateActionStyle.Redirect;
            _td3M84.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _td3M84.Enabled = true;
            _td3M84.KeyState = SoftKeyStates.None;
            _td3M84.LabelText1 = "TD-SCDMA";
            _td3M84.LabelText2 = "3.84Mcps";
            _td3M84.Name = "_td3M84";
            _td3M84.Position = 2;
            _td3M84.UserEnabled = true;
            _td3M84.Visible = true;

            _td7M68 = SoftKeyInfoFactory.CreateInstance(_td7M68);

            _td7M68.ButtonData = LteAdvTDDAcprStateFactory.AssumedAdjChannels.TDSCMA_7_68;
            _td7M68.ButtonStyle = ImmediateActionStyle.Redirect;
            _td7M68.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _td7M68.Enabled = true;
            _td7M68.KeyState = SoftKeyStates.None;
            _td7M68.LabelText1 = "TD-SCDMA";
            _td7M68.LabelText2 = "7.68Mcps";
            _td7M68.Name = "_td7M68";
            _td7M68.Position = 3;
            _td7M68.UserEnabled = true;
            _td7M68.Visible = true;

            Add(_lte);
            Add(_td1M28);
            Add(_td3M84);
            Add(_td7M68);

            // The array lists all four keys so they form one exclusive group. A key added to the
            // panel but left out of this array would not be part of the group.
            var oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _lte, _td1M28, _td3M84, _td7M68 });
            // Looks up the same "AssumedAdjChannels" key that LteAdvTDDMeasSetupPanelInfo reads to
            // build its readback.
            var adjChannels = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("AssumedAdjChannels");
            oneOfNInfoList.BindParameter = adjChannels;
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }
    }
}
