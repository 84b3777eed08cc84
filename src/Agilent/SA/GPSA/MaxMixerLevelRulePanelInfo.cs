/*
 * Builds the max mixer level rule menu from three one-of-N keys, each carrying its rule as
 * ButtonData and returning to the previous panel when pressed. The group is bound to the "Max
 * Mixer Level Rule" parameter only when that parameter exists.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    public class MaxMixerLevelRulePanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo _normal;
        IOneOfNSelectionSoftKeyInfo _toi;
        IOneOfNSelectionSoftKeyInfo _compression;
        public MaxMixerLevelRulePanelInfo(DataDictionary data)
            : base(data)
        {
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            HelpContext = 3014;
            Name = "maxmixerlevelrule";
            Title = ResourceCatalog.SoftpanelResources.MixerLvlRule;
            _normal = AddOneOfnSelectionKey(ImmediateActionStyle.Press, ResourceCatalog.SoftpanelResources.Normal);
            _normal.ButtonData = MaxMixerLevelRule.Normal;
            _normal.Click = (sender, args) =>
            {
                 Previous();
            };
            _toi = AddOneOfnSelectionKey(ImmediateActionStyle.Press, ResourceCatalog.SoftpanelResources.TOI);
            _toi.ButtonData = MaxMixerLevelRule.TOI;
            _toi.Click = (sender, args) =>
            {
                 Previous();
            };
            _compression = AddOneOfnSelectionKey(ImmediateActionStyle.Press, ResourceCatalog.SoftpanelResources.Compression);
            _compression.ButtonData = MaxMixerLevelRule.Compression;
            _compression.Click = (sender, args) =>
            {
                Previous();
            };

            OneOfNInfoList oneofnList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _normal, _toi, _compression });
            IEnumParameter maxMixerLevelRuleParam = _dataDictionary["Max Mixer Level Rule"] as IEnumParameter;

            if (maxMixerLevelRuleParam != null)
            {
                oneofnList.BindParameter = maxMixerLevelRuleParam;
            }
            OneOfNInfoListCollection.Add(oneofnList);            
        }
    }
}
