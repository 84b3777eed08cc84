/*
 * Defines the "Power Results" panel, which offers two mutually exclusive choices, Outer and Outer
 * with Inner, bound to the "MsrPowerResultSelection" parameter. The constructors only pass their
 * arguments to the base class. The keys, the group, the title and the help context are built in
 * InitializePanelInfo after the base initialization has run.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// This class defines the functionality of the Power Results Key.
    /// </summary>
    public class MsrAcprPowerResultsSoftPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _outerKey;
        private IOneOfNSelectionSoftKeyInfo _outerInnerKey;
        /// <summary>
        /// The single-argument constructor forwards null args.
        /// </summary>
        public MsrAcprPowerResultsSoftPanelInfo(IDataDictionary dic) : this(dic, null) { }
        public MsrAcprPowerResultsSoftPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        public override void InitializePanelInfo()
        {
            base.InitializePanelInfo();

            // This parameter becomes the group's BindParameter, so choosing a key is tied to that
            // key's PowerResultsSelection value.
            var param =
                 _dataDictionary.SafeGet<IEnumParameter>("MsrPowerResultSelection");

            _outerKey = SoftKeyInfoFactory.CreateInstance(_outerKey);
            _outerKey.SetMultilineLabels("Outer");
            _outerKey.ButtonData = PowerResultsSelection.Outer;
            _outerKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _outerKey.HelpContext = 7134;
            Add(_outerKey);

            _outerInnerKey = SoftKeyInfoFactory.CreateInstance(_outerInnerKey);
            _outerInnerKey.SetMultilineLabels("Outer && Inner");
            _outerInnerKey.ButtonData = PowerResultsSelection.OuterAndInner;
            _outerInnerKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // Both keys use help context 7134.
            _outerInnerKey.HelpContext = 7134;
            Add(_outerInnerKey);

            var group = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _outerKey, _outerInnerKey })
            {
                BindParameter = param
            };
            OneOfNInfoListCollection.Add(group);

            // The title and panel help context are set after the keys are added, at the end of
            // initialization.
            Title = "Power Results";
            HelpContext = 7071;
        }
    }
}
