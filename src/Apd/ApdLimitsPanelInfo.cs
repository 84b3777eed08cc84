/*
 * Adapts the shared limits soft panel to APD. The constructor sends the select-limit and
 * properties keys to APD panels, and AddHelpMapID gives every key its help ID. Deleting one limit
 * or all limits first asks for confirmation in a modal OK/Cancel box and does nothing on Cancel.
 * Edit rebuilds the edit key's branch target from the current "SelectedLimit", so the table editor
 * title names that limit. All shared state is read from the data dictionary by name.
 */
namespace Agilent.SA.Measurements.Apd
{
    using System;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.Display;
    using Agilent.SA.Graph;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    public class ApdLimitsPanelInfo : LimitsPanelInfo
    {
        public ApdLimitsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Select Limit opens the APD six-key chooser, whose keys just pop back after a choice.
            m_selectLimit.BranchContext = new SoftPanelActivationInfo(typeof(ApdSelectLimitPanelInfo));            
            // Only the properties panel gets m_vc as an extra activation argument.
            m_properties.BranchContext = new SoftPanelActivationInfo(typeof(ApdLimitPropertiesPanelInfo), m_vc);
        }

        protected override void AddHelpMapID()
        {
            HelpContext = 48065;
            m_selectLimit.HelpContext = 48066;
            m_limitState.HelpContext = 48067;
            m_properties.HelpContext = 48068;
            m_edit.HelpContext = 48073;
            m_testLimits.HelpContext = 48092;
            m_deleteLimit.HelpContext = 48094;
            m_deleteAllLimits.HelpContext = 48095;
        }

        /// <summary>
        /// Reads the limit number at click time, so the prompt and the deletion always refer to the
        /// same limit.
        /// </summary>
        protected override void OnDeleteLimitClick(object sender, EventArgs e)
        {
            int selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value;
            // Example: with "SelectedLimit" at 3, the prompt says "delete limit 3" and the box
            // title is "Delete Limit 3".
            string message = "Please press Enter or OK key to delete limit " + selectedLimit + ".\nPress Esc or Cancel to close this dialog.\n";
            DialogResult result = MessageBox.Show(message, "Delete Limit " + selectedLimit, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            // Cancel, Esc or closing the box leaves every limit unchanged.
            if (result == DialogResult.OK)
            {
                // Deletion goes through the limit factory by number, not through a named action as
                // Delete All does.
                LimitLineStateFactory lineFactory = _dataDictionary.SafeGet<LimitLineStateFactory>("LimitParamFactory");
                lineFactory.DeleteLimit(selectedLimit);
             }
        }

        protected override void OnDeleteAllLimitsClick(object sender, EventArgs e)
        {
            string message = "Please press Enter or OK key to delete all limits.\nPress Esc or Cancel to close this dialog.\n";
            DialogResult result = MessageBox.Show(message, "Delete All Limits", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK)
            {                
                ImmediateAction actDeleteAll = _dataDictionary.SafeGet<ImmediateAction>("Delete All Limits");
                // If the action or its callback is absent, the user has confirmed but nothing is
                // deleted and no error is shown.
                if (actDeleteAll != null)
                {
                    if (actDeleteAll.CallbackDelegate != null)
                    {
                        // DynamicInvoke is called with no arguments, so the callback must take no
                        // parameters; otherwise it throws.
                        actDeleteAll.CallbackDelegate.DynamicInvoke();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the edit key's branch target on each click instead of once in the constructor, so
        /// the editor label follows the current selected limit.
        /// </summary>
        protected override void OnEditClick(object sender, EventArgs e)
        {
            IBooleanParameter showTestLimitIsSelected = _dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState");
            CommonTableEditorView ctev = _dataDictionary.SafeGet<CommonTableEditorView>(NameStrings.LimitsTableEditorView);
            IIntParameter selectedLimitNumber = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            IEnumParameterArray apdMethods = _dataDictionary.SafeGet<IEnumParameterArray>("APD Method");
            int selectedLimit = selectedLimitNumber.Value;

            string editLimitText = "Edit Limit " + selectedLimit;
            // Example: with limit 2 selected, the editor opens with the text "Edit Limit 2",
            // showing the limits table with the "Frequency" argument.
            m_edit.BranchContext = new SoftPanelActivationInfo(typeof(ApdLimitTableEditPanelInfo), showTestLimitIsSelected, ctev, "Frequency", editLimitText);
        }

        /// <summary>
        /// OnUpdateDeltaLimitClick event handler
        /// </summary>
        private void OnUpdateDeltaLimitClick(object sender, EventArgs e)
        {            
            // Unlike the delete handlers, this runs the "Update Delta Limits" action at once with
            // no confirmation. It does nothing when the action or its callback is absent.
            ImmediateAction actUpdateDeltaLimit = _dataDictionary.SafeGet<ImmediateAction>("Update Delta Limits");
            if (actUpdateDeltaLimit != null)
            {
                if (actUpdateDeltaLimit.CallbackDelegate != null)
                {
                    actUpdateDeltaLimit.CallbackDelegate.DynamicInvoke();
                }
            }
        }
    }
}
