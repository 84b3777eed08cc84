// MeasQuick
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using System.Windows.Forms;


namespace Agilent.SA.Measurements {
    public class SignalListDeleteSignalsPanelInfo : SoftPanelInfo {

        #region constructor
        /// <summary>
        /// args[0] must be the grid control. InitializePanel has to run before AddHelpMapID,
        /// because the help IDs are written onto key fields that InitializePanel creates.
        /// </summary>
        public SignalListDeleteSignalsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args) {
            m_signalListTableControl = (ISignalListControl)args[0];
            InitializePanel();
            AddHelpMapID();
        }
        #endregion
        #region protected members
        /// <summary>
        /// Each of the four delete handlers returns focus to this control after running its action.
        /// </summary>
        protected ISignalListControl m_signalListTableControl;
        protected IActiveFunctionSoftKeyInfo m_selectSignal;
        protected IAlertImmediateActionSoftKeyInfo m_deleteSignal;
        protected IAlertImmediateActionSoftKeyInfo m_deleteAll;
        protected IAlertImmediateActionSoftKeyInfo m_deleteMarked;
        protected IAlertImmediateActionSoftKeyInfo m_deleteUnmarked;
        #endregion
        #region private
        /// <summary>
        /// Lays out five keys at positions 0 to 4, all created disabled. The first is a stepped
        /// select key; the other four are delete keys, each configured with an OK/Cancel
        /// exclamation message box that carries its own caption and message.
        /// </summary>
        private void InitializePanel() {
            m_selectSignal = AddActiveFunctionKey(ActiveFunctionStyle.stepped, SoftpanelResources.SelectSignal);
            // The key edits the IIntParameter stored under Selected Signal. The mark panel's
            // select key binds the same parameter, so both panels step one shared selection.
            m_selectSignal.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Selected Signal");
            m_selectSignal.KeyState = SoftKeyStates.Disabled;
            m_selectSignal.Position = 0;

            m_deleteSignal = AddAlertImmediateActionKey(ImmediateActionStyle.normal, SoftpanelResources.DeleteSignal);
            m_deleteSignal.KeyState = SoftKeyStates.Disabled;
            m_deleteSignal.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_deleteSignal.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_deleteSignal.MsgBoxCaption = SoftpanelResources.DeleteSignal;
            // Environment.NewLine is passed as format argument {0}, so any {0} in the resource
            // text becomes a line break. The other three prompts are built the same way.
            m_deleteSignal.MsgBoxMessage = String.Format(MessageResource.MsgDeleteSignal, System.Environment.NewLine);
            m_deleteSignal.Click = DeleteSignalButtonClick;
            m_deleteSignal.Position = 1;

            m_deleteAll = AddAlertImmediateActionKey(ImmediateActionStyle.normal, SoftpanelResources.DeleteAll);
            m_deleteAll.KeyState = SoftKeyStates.Disabled;
            m_deleteAll.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_deleteAll.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_deleteAll.MsgBoxCaption = SoftpanelResources.DeleteAll;
            m_deleteAll.MsgBoxMessage = String.Format(MessageResource.MsgDeleteAllSignal, System.Environment.NewLine);
            m_deleteAll.Click = DeleteAllButtonClick;
            m_deleteAll.Position = 2;

            m_deleteMarked = AddAlertImmediateActionKey(ImmediateActionStyle.normal, SoftpanelResources.DeleteMarked);
            m_deleteMarked.KeyState = SoftKeyStates.Disabled;
            m_deleteMarked.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_deleteMarked.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_deleteMarked.MsgBoxCaption = SoftpanelResources.DeleteMarked;
            m_deleteMarked.MsgBoxMessage = String.Format(MessageResource.MsgDeleteMarkSignal, System.Environment.NewLine);
            m_deleteMarked.Click = DeleteMarkedButtonClick;
            m_deleteMarked.Position = 3;

            // Unlike the other three delete keys, this one uses the alternate style and takes its
            // message box caption from DeleteUnmarkedTitle rather than from its own label
            // resource.
            m_deleteUnmarked = AddAlertImmediateActionKey(ImmediateActionStyle.alternate, SoftpanelResources.DeleteUnmarked);
            m_deleteUnmarked.ButtonStyle = ImmediateActionStyle.alternate;
            m_deleteUnmarked.KeyState = SoftKeyStates.Disabled;
            m_deleteUnmarked.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_deleteUnmarked.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_deleteUnmarked.MsgBoxCaption = SoftpanelResources.DeleteUnmarkedTitle;
            m_deleteUnmarked.MsgBoxMessage = String.Format(MessageResource.MsgDeleteUnMarkSignal, System.Environment.NewLine);
            m_deleteUnmarked.Click = DeleteUnmarkedButtonClick;
            m_deleteUnmarked.Position = 4;

            Name = "DeleteSignalsPanel";
            Title = SoftpanelResources.DeleteSignalsTitle;
            // Makes the select key the panel's active function; the null check leaves
            // ActiveFunction unchanged if no key was returned.
            if (m_selectSignal != null) {
                ActiveFunction = m_selectSignal;
            }
        }

        /// <summary>
        /// Virtual so a derived panel can assign other help IDs. It dereferences every key field,
        /// so it must run after InitializePanel.
        /// </summary>
        protected virtual void AddHelpMapID() {
            base.HelpContext = 47542;
            m_selectSignal.HelpContext = 47543;
            m_deleteSignal.HelpContext = 47544;
            m_deleteAll.HelpContext = 47545;
            m_deleteMarked.HelpContext = 47546;
            m_deleteUnmarked.HelpContext = 47547;
        }

        /// <summary>
        /// Looks up the Delete Current Signal action and invokes its callback with no arguments. A
        /// missing action or callback is skipped, and focus returns to the grid either way. An
        /// exception from the callback arrives wrapped in TargetInvocationException and skips the
        /// focus change.
        /// </summary>
        protected virtual void DeleteSignalButtonClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Delete Current Signal");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Same lookup, invoke and refocus pattern with the Delete All Signals action; being
        /// virtual, a derived panel can replace any of these steps.
        /// </summary>
        protected virtual void DeleteAllButtonClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Delete All Signals");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Same pattern with the Delete Marked Signals action.
        /// </summary>
        protected virtual void DeleteMarkedButtonClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Delete Marked Signals");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        /// <summary>
        /// Same pattern with the Delete Unmarked Signals action.
        /// </summary>
        protected virtual void DeleteUnmarkedButtonClick(object sender, EventArgs e) {
            ImmediateAction setter = _dataDictionary.SafeGet<ImmediateAction>("Delete Unmarked Signals");
            if (setter != null) {
                if (setter.CallbackDelegate != null) {
                    setter.CallbackDelegate.DynamicInvoke();
                }
            }
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        #endregion
    }
}
