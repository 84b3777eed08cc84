/*
 * Builds a soft-key panel with three keys for marking duplicate signals: All, Upper and Lower.
 * Each key's click handler looks up a named ImmediateAction in the shared data dictionary. It runs
 * that action's callback if one is registered, then returns focus to the signal list grid passed
 * in as args[0]. The keys start disabled at positions 0 to 2, and help IDs are attached only after
 * all three exist.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements
{
	public class MarkDuplicatesPanelInfo : SoftPanelInfo 
	{
        protected IImmediateActionSoftKeyInfo m_markAll;
        protected IImmediateActionSoftKeyInfo m_markUpper;
        protected IImmediateActionSoftKeyInfo m_markLower;
        protected ISignalListControl m_signalListTableControl;

		/// <summary>
		/// args[0] must be the ISignalListControl whose grid the handlers refocus; a null or empty
		/// args array, or another type there, makes the constructor throw before any key is built.
		/// </summary>
		public MarkDuplicatesPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
            m_signalListTableControl = (ISignalListControl)args[0];
            Title = SoftpanelResources.MarkDuplicatesTitle;
            m_markAll = AddImmediateActionKey(ImmediateActionStyle.normal, 
                                           SoftpanelResources.All);
            m_markAll.KeyState = SoftKeyStates.Disabled;
            m_markAll.Position = 0;
            m_markAll.Click = MarkAllDupsClick;
            
            m_markUpper = AddImmediateActionKey(ImmediateActionStyle.normal,
                                             SoftpanelResources.Upper);
            m_markUpper.KeyState = SoftKeyStates.Disabled;
            m_markUpper.Position = 1;
            m_markUpper.Click = MarkUpperDupsClick;
            
            m_markLower = AddImmediateActionKey(ImmediateActionStyle.normal,
                                                 SoftpanelResources.Lower);
            m_markLower.KeyState = SoftKeyStates.Disabled;
            m_markLower.Position = 2;
            m_markLower.Click = MarkLowerDupsClick;

            // Runs last because it sets HelpContext on all three key fields, which stay null until
            // the keys above have been added.
            AddHelpMapID();
		}

        protected virtual void AddHelpMapID() {
            base.HelpContext = 47538;
            m_markAll.HelpContext = 47634;
            m_markUpper.HelpContext = 47635;
            m_markLower.HelpContext = 47636;
        }

        private void MarkAllDupsClick(object sender, EventArgs e) {
            // When no action is stored under this key, or it has no callback, nothing is marked
            // but focus still goes back to the grid. DynamicInvoke passes no arguments, so the
            // callback must take none.
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Mark Duplicates Signal");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        private void MarkUpperDupsClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Emi Mark Upper Duplicates Signal");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        private void MarkLowerDupsClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Emi Mark Lower Duplicates Signal");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

	}
}
