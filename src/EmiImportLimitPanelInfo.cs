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
	/// EmiImportLimitPanelInfo creates/retains the SoftPanel information
	/// </summary>
	/// <remarks>
	/// It creates the base SoftPanel (iterating thru soft keys on creation).
	/// It defined the actions performed when one of the self created key are processed.
	/// </remarks>
	public class EmiImportLimitPanelInfo : SoftPanelInfo
	{
		#region DataMembers
        protected IBranchSoftKeyInfo m_selectLimit;
		protected IOneOfNSelectionSoftKeyInfo m_user;
		protected IOneOfNSelectionSoftKeyInfo m_preloaded;
		#endregion

		#region Constructor
		public EmiImportLimitPanelInfo(IDataDictionary data)
			: base(data)
		{
			Name = "EmiImportLimitPanelInfo";
			Title = SoftpanelResources.Limit;
			HelpContext = 32020;

            m_selectLimit = AddBranchKey(BranchStyle.Standard, SoftpanelResources.SelectLimit);  
			// Standard branch style, unlike the correction panel's AlwaysNew, and no arguments are
			// passed; the limit panel reads its parameter itself.
			m_selectLimit.BranchContext = new SoftPanelActivationInfo(typeof(EmiSelectLimitsPanelInfo));
			m_selectLimit.Position = 0;
			m_selectLimit.HelpContext = 32020;

			// User and Preloaded keys share one exclusive list bound to "Emi Import Limit Def
			// Directory"; ButtonData supplies each value.
			m_user = AddOneOfnSelectionKey(ImmediateActionStyle.ImmediateUpdateFontLabel, SoftpanelResources.Limit);
			m_user.SetMultilineSupplemental(SoftpanelResources.UserInBracket);
			m_user.ButtonData = DefaultDirectory.User;
            // Pressing a disabled key posts a settings-conflict error instead of doing nothing.
            m_user.DisabledClick = new EventHandler(OnDisabledClick);
			m_user.Position = 1;
            m_user.HelpContext = 32087;  
            			
			m_preloaded = AddOneOfnSelectionKey(ImmediateActionStyle.SameTextFontLabel, SoftpanelResources.PreloadedLimits);
			m_preloaded.ButtonData = DefaultDirectory.Preloaded;
            m_preloaded.DisabledClick = new EventHandler(OnDisabledClick);
			m_preloaded.Position = 2;
            m_preloaded.HelpContext = 32087;     

			OneOfNInfoList list = new OneOfNInfoList(m_user, m_preloaded);
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Limit Def Directory");
			OneOfNInfoListCollection.Add(list);

			// Refreshing on activation keeps the branch label current after a choice made in the
			// limit sub-panel.
			ActiveContext += OnActiveContext;
		}

       #endregion

		#region EventHandlers
		/// <summary>
		/// When this SoftPanel becomes active, update the supplemental text of the branch key
		/// to be the limit id of the currently selected limit
		/// </summary>
		/// <param name="sender">Event Sender</param>
		/// <param name="e">Event Arguments</param>
		private void OnActiveContext(object sender, EventArgs e)
		{
            IEnumParameter selectedLimit = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Selected Limit");
            // The enum value is cast to int so the label shows the limit number, for example 2,
            // not the enum name.
            m_selectLimit.SupplementalText = ((int)((IDataObject)selectedLimit).Value).ToString();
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
