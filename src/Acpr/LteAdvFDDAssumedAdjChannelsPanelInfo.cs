/*
 * Builds the "Assumed Adj" selection panel, with two mutually exclusive soft keys, LTE and WCDMA,
 * all set up in the constructor. Each key carries an AssumedAdjChannels enum value as its
 * ButtonData. Grouping the keys in a OneOfNInfoList bound to the "AssumedAdjChannels" parameter
 * links the chosen key to that parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Acpr
{
    public class LteAdvFDDAssumedAdjChannelsPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _lte;
        private IOneOfNSelectionSoftKeyInfo _wcdma;

        public LteAdvFDDAssumedAdjChannelsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Title = "Assumed Adj";

            _lte = SoftKeyInfoFactory.CreateInstance(_lte);

            // ButtonData is the enum value this key stands for in the bound group, so it has to be
            // a value the AssumedAdjChannels parameter accepts.
            _lte.ButtonData = LteAdvFDDAcprStateFactory.AssumedAdjChannels.LTE;
            _lte.ButtonStyle = ImmediateActionStyle.None;
            // ReturnToPrevious makes the panel go back to the one that opened it once a choice is
            // made.
            _lte.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _lte.Enabled = true;
            _lte.KeyState = SoftKeyStates.None;
            _lte.LabelText1 = "LTE";
            _lte.Name = "_lte";
            _lte.Position = 0;
            _lte.UserEnabled = true;
            _lte.Visible = true;

            _wcdma = SoftKeyInfoFactory.CreateInstance(_wcdma);

            _wcdma.ButtonData = LteAdvFDDAcprStateFactory.AssumedAdjChannels.WCDMA;
            _wcdma.ButtonStyle = ImmediateActionStyle.None;
            _wcdma.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _wcdma.Enabled = true;
            _wcdma.KeyState = SoftKeyStates.None;
            _wcdma.LabelText1 = "WCDMA";
            _wcdma.Name = "_wcdma";
            _wcdma.Position = 1;
            _wcdma.UserEnabled = true;
            _wcdma.Visible = true;

            Add(_lte);
            Add(_wcdma);

            // Only keys listed in this array form the exclusive group. The parameter is looked up
            // by the same "AssumedAdjChannels" key that LteAdvFDDMeasSetupPanelInfo reads for its
            // readback.
            var oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _lte, _wcdma });
            var adjChannels = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("AssumedAdjChannels");
            oneOfNInfoList.BindParameter = adjChannels;
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }
    }
}
