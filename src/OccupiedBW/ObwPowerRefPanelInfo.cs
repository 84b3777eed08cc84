/*
 * Builds a two-key soft panel for picking the power reference, either total power or OBW power,
 * and binds the pair as a one-of-N list to the "Power Ref Type" enum parameter. Each key is an
 * immediate key that carries its PowerRef value as button data and returns to the previous panel
 * when pressed. Only the constructor taking just the dictionary calls InitializePanel; the
 * constructor taking args does not call it itself.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.OccupiedBW
{
    internal class ObwPowerRefPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _totalPower;
        private IOneOfNSelectionSoftKeyInfo _obwPower;
        protected IEnumParameter _powerRef;

        public ObwPowerRefPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        public ObwPowerRefPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            InitializePanel();
        }

        /// <summary>
        /// Virtual so a subclass can change the panel. The parameter is fetched first because the
        /// one-of-N list at the end binds to it.
        /// </summary>
        protected virtual void InitializePanel()
        {
            Title = SoftpanelResources.PowerRef;
            Name = "PowerRef";
            HelpContext = 6566;
            _powerRef = _dataDictionary.SafeGet<IEnumParameter>("Power Ref Type");

            // The factory receives the field while it is still null, and its result replaces the
            // field.
            _totalPower = SoftKeyInfoFactory.CreateInstance(_totalPower);
            _obwPower = SoftKeyInfoFactory.CreateInstance(_obwPower);

            ((IImmediateActionSoftKeyInfo)_totalPower).ButtonStyle = ImmediateActionStyle.Immediate;
            _totalPower.SetMultilineLabels(SoftpanelResources.TotalPower);
            _totalPower.Name = "_totalPower";
            _totalPower.UserEnabled = true;
            ((IOneOfNSelectionInfo)_totalPower).ButtonData = PowerRef.TotalPower;
            ((IBranchInfo)_totalPower).BranchContext = SoftPanelInfo.ReturnToPrevious;
            _totalPower.HelpContext = 6566;
            Add(_totalPower);

            ((IImmediateActionSoftKeyInfo)_obwPower).ButtonStyle = ImmediateActionStyle.Immediate;
            _obwPower.SetMultilineLabels(SoftpanelResources.OBWPower);
            _obwPower.Name = "_obwPower";
            _obwPower.UserEnabled = true;
            ((IOneOfNSelectionInfo)_obwPower).ButtonData = PowerRef.ObwPower;
            ((IBranchInfo)_obwPower).BranchContext = SoftPanelInfo.ReturnToPrevious;
            _obwPower.HelpContext = 6566;
            Add(_obwPower);

            // The keys are created and added before they are grouped, so the list refers to the
            // same key objects the panel shows.
            OneOfNInfoList powerRefList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _totalPower, _obwPower });
            powerRefList.BindParameter = _powerRef;
            OneOfNInfoListCollection.Add(powerRefList);
        }
    }
}
