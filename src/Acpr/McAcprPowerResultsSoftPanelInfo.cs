/*
 * Builds a two-key one-of-N panel for choosing between outer and outer/inner power results. Each
 * key carries its results-selection value as button data and returns to the previous panel when
 * pressed. The list binds both keys to the PowerResultSelection parameter, which links the keys to
 * the stored selection.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PowerRefTypeStateFactory;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    public class McAcprPowerResultsSoftPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _outerKey;
        private IOneOfNSelectionSoftKeyInfo _outerInnerKey;

        public McAcprPowerResultsSoftPanelInfo(IDataDictionary dic): this(dic, null) { }        
        public McAcprPowerResultsSoftPanelInfo(IDataDictionary dic, object[] args): base(dic, args){}

        public override void InitializePanelInfo()
        {
            base.InitializePanelInfo();
            
            // Fetched before the keys are built so the one-of-N list below can bind to it; the
            // keys themselves only hold the enum value each stands for.
            IEnumParameter pwrResultSelection = _dataDictionary.SafeGet<IEnumParameter>("PowerResultSelection");

            ////////////////
            // Outer key
            ////////////////
            _outerKey = SoftKeyInfoFactory.CreateInstance(_outerKey);
            _outerKey.SetMultilineLabels(LteAdvResources.Outer);
            _outerKey.ButtonData = McPowerResultsSelection.Outer;
            // Choosing a result sends the user back to the panel that branched here.
            _outerKey.BranchContext = ReturnToPrevious;
            _outerKey.HelpContext = 7134;
            
            Add(_outerKey);

            ////////////////
            // Outer/Inner key
            ////////////////
            _outerInnerKey = SoftKeyInfoFactory.CreateInstance(_outerInnerKey);
            _outerInnerKey.SetMultilineLabels(LteAdvResources.OuterInner);
            _outerInnerKey.ButtonData = McPowerResultsSelection.OuterInner;
            _outerInnerKey.BranchContext = ReturnToPrevious;
            // Shares help context 7134 with the outer key.
            _outerInnerKey.HelpContext = 7134;
            
            Add(_outerInnerKey);


            ////////////////
            // OneOfN set up
            ////////////////

            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _outerKey, _outerInnerKey })
                {
                    // The binding connects each key's button data to the value stored in the
                    // selection parameter.
                    BindParameter = pwrResultSelection
                };

            OneOfNInfoListCollection.Add(list);

            
            /////////////
            //Panel Frame
            /////////////
            Title = LteAdvResources.PowerResults;
            HelpContext = 7071;
        }

    }
}
