using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// EmiImportAmptdCorrPanelInfo creates/retains the SoftPanel information
	/// </summary>
	/// <remarks>
	/// It creates the base SoftPanel (iterating thru soft keys on creation).
	/// It defined the actions performed when one of the self created key are processed.
	/// </remarks>
	public class EmiImportAmptdCorrPanelInfo : SoftPanelInfo
	{
		#region DataMembers
		private IBranchSoftKeyInfo m_selectAmptdCorr;
		private IOneOfNSelectionSoftKeyInfo m_user;
        private IOneOfNSelectionSoftKeyInfo m_preloaded;
		private IIntParameter m_corrRecallSelection;
		private IIntParameter m_mapCorrRecallSelection;
		#endregion

		#region Constructor
		public EmiImportAmptdCorrPanelInfo(IDataDictionary data) : base(data)
		{
			Name = "EmiImportAmptdCorrPanelInfo";
			Title = SoftpanelResources.Correction;
            HelpContext = 2649;
			
			// Both parameters are fetched before the branch key is built because they are passed
			// by reference into the selection panel's constructor arguments.
			m_corrRecallSelection =_dataDictionary.SafeGet<IIntParameter>("AmpcorSelected");
			m_mapCorrRecallSelection = _dataDictionary.SafeGet<IIntParameter>("MPAdapterAmpcorRecallSelection");

			// These factory instances are replaced by the Add calls below; only the later
			// assignments reach the panel.
			m_selectAmptdCorr = SoftKeyInfoFactory.CreateInstance(m_selectAmptdCorr);
			m_user = SoftKeyInfoFactory.CreateInstance(m_user);
			m_preloaded = SoftKeyInfoFactory.CreateInstance(m_preloaded);


            //help IDs to pass to panels below
            int helpSelectCorr = 2649;
            int helpCorrSelect = 2650;
		

			//measurement correction
			m_selectAmptdCorr = AddBranchKey(BranchStyle.AlwaysNew, SoftpanelResources.SelectCorrection);
            // The argument order (dictionary, selection, mapped selection, two help ids) must
            // match what AmptdCorrSelectPanelInfo expects from its activation arguments.
            m_selectAmptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(AmptdCorrSelectPanelInfo), new object[] { _dataDictionary,
                                                                                                                            m_corrRecallSelection,
                                                                                                                            m_mapCorrRecallSelection,
                                                                                                                            helpSelectCorr,
                                                                                                                            helpCorrSelect});
			m_selectAmptdCorr.Position = 0;
            m_selectAmptdCorr.HelpContext = 2649;


			m_user = AddOneOfnSelectionKey(ImmediateActionStyle.ImmediateUpdateFontLabel, SoftpanelResources.Correction);
			m_user.SetMultilineSupplemental(SoftpanelResources.UserInBracket);
			m_user.ButtonData = DefaultDirectory.User;
            // A disabled key still reports presses here, so the user gets a settings-conflict
            // error rather than silence.
            m_user.DisabledClick = new EventHandler(OnDisabledClick);
			m_user.Position = 1;
            m_user.HelpContext = 32086;
			
			m_preloaded = AddOneOfnSelectionKey(ImmediateActionStyle.CreateNewBranchFontLabel, SoftpanelResources.PreloadedCorrections);
			m_preloaded.ButtonData = DefaultDirectory.Preloaded;
            m_preloaded.DisabledClick = new EventHandler(OnDisabledClick);
			m_preloaded.Position = 2;
            m_preloaded.HelpContext = 32086;

			// User and Preloaded are exclusive choices bound to the default-directory enum; their
			// ButtonData must match that enum's values.
			OneOfNInfoList list = new OneOfNInfoList(m_user, m_preloaded);
			list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory");
			OneOfNInfoListCollection.Add(list);
			

			// The branch label is refreshed on each activation because the selection can change in
			// the sub-panel while this panel is hidden.
			ActiveContext += OnActiveContext;
		}
        
		#endregion

		#region EventHandlers
		/// <summary>
		/// When this SoftPanel becomes active, update the supplemental text of the branch key
		/// to be the correction id of the currently selected correction
		/// </summary>
		/// <param name="sender">Event Sender</param>
		/// <param name="e">Event Arguments</param>
		private void OnActiveContext(object sender, EventArgs e)
		{
			IIntParameter selected = _dataDictionary.SafeGet<IIntParameter>("AmpcorSelected");
			// Shows the selected correction number, for example 3, as the branch key's
			// supplemental text.
			m_selectAmptdCorr.SupplementalText = selected.Value.ToString();
		}

        /// <summary>
        /// Posts an error message when a disabled key is pressed
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void OnDisabledClick(Object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.MessageCodeText0858);
        }
        #endregion

    }
}
