/*
 * Builds the report-mode soft panel: up to three one-of-N keys that each stand for a ReportMode
 * value, grouped into one OneOfNInfoList bound to the ReportModeSelection enum parameter from the
 * data dictionary. The All Spurs and Limit Test keys are added unconditionally. The minimum-margin
 * key is configured and added only when the LicenseZeroSpanDelayComp feature is licensed. Each
 * configured key starts in the Disable state, uses ReturnToPrevious as its branch context and
 * shares the panel's help context.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// Contains information for the Report Mode side panel.
    /// </summary>
    public class ReportModePanelInfo: SoftPanelInfo
    {
        #region Private Fields

        private IOneOfNSelectionSoftKeyInfo _allSpursButton;
        private IOneOfNSelectionSoftKeyInfo _limitTestButton;
        private IOneOfNSelectionSoftKeyInfo _minimumMergeButton;

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportModePanelInfo"/> class.
        /// </summary>
        /// <param name="dic">The dataDictionary associated with this object.</param>
        /// <param name="args">Optional parameters.</param>
        public ReportModePanelInfo(IDataDictionary dic, Object[] args) : base (dic,args)
        { 
            // All three keys go through CreateInstance up front, before the licence check, so each
            // field has been assigned before the OneOfNInfoList below reads it.
            _allSpursButton = SoftKeyInfoFactory.CreateInstance(_allSpursButton);
            _limitTestButton = SoftKeyInfoFactory.CreateInstance(_limitTestButton);
            _minimumMergeButton = SoftKeyInfoFactory.CreateInstance(_minimumMergeButton);

            _allSpursButton.ButtonStyle = ImmediateActionStyle.Normal;
            _allSpursButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AllSpurs);
            _allSpursButton.KeyState = SoftKeyStates.Disable;
            _allSpursButton.Name = "_allSpursButton";
            // ButtonData is the ReportMode value this key stands for within the one-of-N group
            // bound below; the other two keys carry LimitTest and MinMergetable.
            _allSpursButton.ButtonData = ReportMode.AllSpurs;
            _allSpursButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _allSpursButton.HelpContext = FrameworkHelp.SceIRASoftkeys;
            Add(_allSpursButton);
         
            
            _limitTestButton.ButtonStyle = ImmediateActionStyle.Normal;
            _limitTestButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.LimitTest);
            _limitTestButton.KeyState = SoftKeyStates.Disable;
            _limitTestButton.Name = "_limitTestButton";
            _limitTestButton.ButtonData = ReportMode.LimitTest;
            _limitTestButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _limitTestButton.HelpContext = FrameworkHelp.SceIRASoftkeys;
            Add(_limitTestButton);

            // Without this licence the third key is still created and still passed to the
            // OneOfNInfoList, but it gets no style, label, data or name and is not added to the
            // panel.
            if (LicenseUtil.IsFeatureLicensed("LicenseZeroSpanDelayComp"))
            {
                _minimumMergeButton.ButtonStyle = ImmediateActionStyle.Toggle;
                _minimumMergeButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MinimumMargin);
                _minimumMergeButton.KeyState = SoftKeyStates.Disable;
                _minimumMergeButton.Name = "_minimumMergeButton";
                _minimumMergeButton.ButtonData = ReportMode.MinMergetable;
                _minimumMergeButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
                _minimumMergeButton.HelpContext = FrameworkHelp.SceIRASoftkeys;
                Add(_minimumMergeButton);
            }

            // Create and add the OneOfNInfo List Collection.
            OneOfNInfoList content = new OneOfNInfoList(_allSpursButton, _limitTestButton, _minimumMergeButton);
            //Get the bind parameter, and assign it to the OneOfNInfoList;
            content.BindParameter = _dataDictionary.SafeGet<IEnumParameter>((SpuriousEmissionNameStrings.ReportModeSelection));
            OneOfNInfoListCollection.Add(content);

            // Panel name, title and help context are set last; the help context is the same one
            // given to every key above.
            this.Name = "ReportModePanelInfo";
            this.Title = ResourceCatalog.SoftpanelResources.ReportModeTitle;
            this.HelpContext = FrameworkHelp.SceIRASoftkeys;
        }


        #endregion

    }
}
