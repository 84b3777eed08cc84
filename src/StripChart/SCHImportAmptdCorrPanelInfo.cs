/*
 * Builds the panel for choosing which amplitude correction to import and from which directory. A
 * branch key opens the panel that picks the correction slot. Two keys, user and preloaded, form a
 * one-of-N group bound to the "Emi Import Amptd Corr Def Directory" parameter, so choosing one
 * stores its ButtonData there. Each time the panel becomes active, the branch key's supplemental
 * text is refreshed from the selected-correction parameter. Pressing either directory key while it
 * is disabled posts a settings-conflict error.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.Instrument;
using Agilent.SA.Kernel;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;

#endregion

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Softkeyinfo class for strip chart import amplitude correction panel
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SCHImportAmptdCorrPanelInfo : SoftPanelInfo
    {
        #region Private and Protected Fields
        private IBranchSoftKeyInfo m_selectAmptdCorr;
        private IOneOfNSelectionSoftKeyInfo m_user;
        private IOneOfNSelectionSoftKeyInfo m_preloaded;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public SCHImportAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "SCHImportAmptdCorrPanelInfo";
            Title = SoftpanelResources.Correction;
            HelpContext = 2649;

            //Select Amptd Correction
            m_selectAmptdCorr = AddBranchKey(BranchStyle.TwoLevelIndirect, SoftpanelResources.SelectCorrection, null, null);
            // The branch opens SCHSelectAmptdCorrPanelInfo, which writes the
            // SCHImportSelectedAmptdCorr parameter that OnActiveContext later shows on this key.
            m_selectAmptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(SCHSelectAmptdCorrPanelInfo));
            m_selectAmptdCorr.Position = 0;
            m_selectAmptdCorr.HelpContext = 2649;

            // User
            m_user = AddOneOfnSelectionKey(ImmediateActionStyle.StatelessTransition, SoftpanelResources.Correction);
            m_user.SetMultilineSupplemental(SoftpanelResources.UserInBracket);
            // ButtonData is the value the group writes into the bound directory parameter when
            // this key is chosen, so it must be a member of that parameter's enum.
            m_user.ButtonData = DefaultDirectory.User;
            m_user.DisabledClick += OnDisabledClick;
            m_user.Position = 1;
            m_user.HelpContext = 32086;

            // Preloaded
            m_preloaded = AddOneOfnSelectionKey(ImmediateActionStyle.StatefulTransition, SoftpanelResources.PreloadedCorrections);
            m_preloaded.ButtonData = DefaultDirectory.Embedded;
            m_preloaded.DisabledClick += OnDisabledClick;
            m_preloaded.Position = 2;
            m_preloaded.HelpContext = 32086;

            // Grouping makes the two directory keys mutually exclusive, and the bound parameter
            // decides which one is shown as selected.
            OneOfNInfoList infoList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_user, m_preloaded });
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory");
            this.OneOfNInfoListCollection.Add(infoList);

            // Subscribed last because the handler reads m_selectAmptdCorr, which is assigned
            // above.
            this.ActiveContext += OnActiveContext;
        }
        #endregion

        #region Public Functions
        #endregion

        #region Protected and Private Functions

        /// <summary>
        /// OnActiveContext will update the displayed amptd corr
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Shows the enum's underlying integer rather than its name, so a selection whose value
            // is 3 is labelled "3".
            m_selectAmptdCorr.SupplementalText = ((int)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.SCHImportSelectedAmptdCorr).Value).ToString();
        }

        /// <summary>
        /// OnDisabledClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDisabledClick(object sender, EventArgs e)
        {
            // Both directory keys share this handler, so a disabled press on either posts the same
            // SettingsConflict message.
            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            msgService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, CommonResources.AvailableInSeqAnlSysLkr);
        }
        #endregion
    }
}
