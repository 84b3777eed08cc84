/*
 * Builds the fail-mask selection panel for the Basic PSD offset limits, with four keys, one for
 * each way of combining the absolute and relative limit tests. The constructor looks up the
 * fail-mask enum parameter and lets InitializePanel create and configure the keys. Only after that
 * does it group the four keys into one OneOfNInfoList bound to that parameter. That group replaces
 * anything already held in OneOfNInfoListCollection. Each key returns to the panel it was opened
 * from when pressed.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Sem;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class BasicPSDOffsetFailPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each of the four keys carries one FailMask member as its ButtonData. The keys stay null
        /// until InitializePanel runs.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _absolute;
        private IOneOfNSelectionSoftKeyInfo _relative;
        private IOneOfNSelectionSoftKeyInfo _and;
        private IOneOfNSelectionSoftKeyInfo _or;

        protected Keysight.SA.Data.IEnumParameter offsetLimitFailMask;

        public BasicPSDOffsetFailPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // The parameter is looked up under the same name BasicPSDOffsetLimitsKeyPanelInfo uses
            // for its fail-mask key, so both panels refer to one parameter.
            offsetLimitFailMask = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Basic PSD Offset Limit Fail Mask");
            InitializePanel();

            // This must come after InitializePanel, because the array copies the field references
            // as they are now. Built earlier, the group would hold four nulls. The order is
            // absolute, relative, and, or, the same as the Add order.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _absolute, _relative, _and, _or });
            oneOfNList.BindParameter = offsetLimitFailMask;

            // Clearing first leaves exactly one selection group, the one bound to the fail-mask
            // parameter.
            OneOfNInfoListCollection.Clear();
            OneOfNInfoListCollection.Add(oneOfNList);
        }

        private void InitializePanel()
        {
            // Each key is created by the factory and stored back into its field before any
            // property is set on it. Setting ReturnToPrevious as its branch context sends the user
            // back to the calling panel after the choice.
            _absolute = SoftKeyInfoFactory.CreateInstance(_absolute);
            _absolute.BranchContext = ReturnToPrevious;
            _absolute.ButtonData = Agilent.SA.MAC.Sem.FailMask.Absolute;
            _absolute.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.LongTextLeft;
            _absolute.SetMultilineLabels(SoftpanelResources.Absolute);
            _absolute.Enabled = true;
            _absolute.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _absolute.Name = "_absolute";
            _absolute.HelpContext = 10000;

            _relative = SoftKeyInfoFactory.CreateInstance(_relative);
            _relative.BranchContext = ReturnToPrevious;
            _relative.ButtonData = Agilent.SA.MAC.Sem.FailMask.Relative;
            _relative.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.LongTextLeft;
            _relative.SetMultilineLabels(SoftpanelResources.Relative);
            _relative.Enabled = true;
            _relative.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _relative.Name = "_relative";
            _relative.HelpContext = 10000;

            _and = SoftKeyInfoFactory.CreateInstance(_and);
            _and.BranchContext = ReturnToPrevious;
            // Only the two combined masks get a supplemental line besides the label. The absolute
            // and relative keys have a label alone.
            _and.ButtonData = Agilent.SA.MAC.Sem.FailMask.AbsAndRel;
            _and.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.LongTextLeft;
            _and.SetMultilineLabels(SoftpanelResources.AbsAndRel);
            _and.SetMultilineSupplemental(SoftpanelResources.FailIfBothFail);
            _and.Enabled = true;
            _and.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _and.Name = "_and";
            _and.HelpContext = 10000;

            _or = SoftKeyInfoFactory.CreateInstance(_or);
            _or.BranchContext = ReturnToPrevious;
            _or.ButtonData = Agilent.SA.MAC.Sem.FailMask.AbsOrRel;
            _or.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.LongTextLeft;
            _or.SetMultilineLabels(SoftpanelResources.AbsOrRel);
            _or.SetMultilineSupplemental(SoftpanelResources.FailIfEitherFails);
            _or.Enabled = true;
            _or.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _or.Name = "_or";
            _or.HelpContext = 10000;

            // Keys are added in the same order used for the selection group built in the
            // constructor.
            Add(_absolute);
            Add(_relative);
            Add(_and);
            Add(_or);

            Name = "BasicPSDOffsetFailPanel";
            Title = SoftpanelResources.FailMaskTitle;
            HelpContext = 10000;
        }
    }
}
