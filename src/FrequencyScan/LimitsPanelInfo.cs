/*
 * Builds the two-page Limits softpanel for the frequency scan. Page one selects one of six limits
 * and offers its display state, margin, properties, table editing and search criteria. Page two
 * holds keys for testing all limits, updating delta limits and deleting limits. Whenever
 * SelectedLimit changes, UpdateContext rebinds the keys that depend on the chosen limit, using the
 * 1-based limit number as a 0-based index into per-limit parameter arrays. The Search Criteria
 * key's supplemental text follows the SearchCriteria enum parameter, and both delete keys ask for
 * confirmation in a modal message box before calling the LimitFunctionality object from the data
 * dictionary.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Contains information about the softpanel that creates it.
    /// </summary>
    public class LimitsPanelInfo : SoftPanelInfo
    {
        private IOneOfNMenuSoftKeyInfo m_selectLimit;
        private IRotarySoftKeyInfo m_limitOnOff;
        private IBranchSoftKeyInfo m_properties;
        private IActiveFunctionSoftKeyInfo m_margin;
        private IBranchSoftKeyInfo m_edit;
        private IBranchSoftKeyInfo m_searchCriteria;
        private IRotarySoftKeyInfo m_testAllLimits;
        private IImmediateActionSoftKeyInfo m_updateDeltaLimits;
        private IImmediateActionSoftKeyInfo m_deleteLimit;
        private IImmediateActionSoftKeyInfo m_deleteAllLimits;
        /// <summary>
        /// This is the view container taken from args[0] and forwarded to the properties panel; it
        /// stays null when args[0] is null.
        /// </summary>
        private FreqScanViewContainer m_vc;


        /// <summary>
        /// Initializes a new instance of the LimitsPanelInfo class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <param name="args">A parameters array.</param>
        public LimitsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Title = SoftpanelResources.Limits;

            HelpContext = 32286; 

            // args is indexed without a length check, so callers must pass at least one element,
            // even if that element is null.
            if (args[0] != null)
            {
                m_vc = (FreqScanViewContainer)args[0];
            }
            // Keys added before AddPageBreak form the first page and keys added after it form the
            // second, so these two calls must stay in this order.
            ConfigurePage1();
            AddPageBreak();
            ConfigurePage2();


            // Subscribe to change events
            AddEventInfo(_dataDictionary["SelectedLimit"], OnSelectedLimitNumberChanged, "AfterValueChanged", true);
            // Keeps the Search Criteria key's supplemental text in step with the SearchCriteria
            // parameter; the SelectedLimit subscription above rebinds the per-limit keys through
            // UpdateContext.
            AddEventInfo(_dataDictionary[NameStrings.SearchCriteria], UpdateSearchCriteria, "AfterValueChanged", true);

        }

        private void ConfigurePage1()
        {
            // This key is created through the factory and then added explicitly with Add, while
            // the other keys on this panel are added by the Add*Key helpers.
            m_selectLimit = SoftKeyInfoFactory.CreateInstance(m_selectLimit);
            m_selectLimit.MenuTitle = SoftpanelResources.SelectLimitTitle;
            m_selectLimit.ButtonStyle = OneOfNBranchStyle.Normal;
            // Binding to SelectedLimit means that choosing an item writes its limit number to the
            // parameter, which raises AfterValueChanged and so runs UpdateContext.
            m_selectLimit.Param = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            m_selectLimit.HelpContext = 32287;
            m_selectLimit.Position = 0;
            m_selectLimit.SetMultilineLabels(SoftpanelResources.SelectLimit);
            // Item values are the 1-based limit numbers 1 to 6; UpdateContext subtracts 1 from
            // them, so limit 6 reads element 5 of each per-limit array.
            m_selectLimit.Add(1, SoftpanelResources.Limit + " 1");
            m_selectLimit.Add(2, SoftpanelResources.Limit + " 2");
            m_selectLimit.Add(3, SoftpanelResources.Limit + " 3");
            m_selectLimit.Add(4, SoftpanelResources.Limit + " 4");
            m_selectLimit.Add(5, SoftpanelResources.Limit + " 5");
            m_selectLimit.Add(6, SoftpanelResources.Limit + " 6");

            Add(m_selectLimit);

            // No parameter is bound here; UpdateContext attaches the selected limit's element of
            // LimitDisplay.
            m_limitOnOff = AddRotaryKey(RotaryStyle.Normal, SoftpanelResources.Limit);
            m_limitOnOff.Position = 1;
            m_limitOnOff.AddElement(SoftpanelResources.On, true);
            m_limitOnOff.AddElement(SoftpanelResources.Off, false);
            m_limitOnOff.HelpContext = 32288;

            m_properties = AddBranchKey(BranchStyle.Normal, SoftpanelResources.Properties);
            m_properties.Position = 2;
            // m_vc is captured when the panel is constructed, so the properties panel receives
            // whatever args[0] held, possibly null.
            m_properties.BranchContext = new SoftPanelActivationInfo(typeof(LimitPropertiesPanelInfo), new object[] { m_vc });
            m_properties.HelpContext = 32289;

            // Both the on/off state and the value of this key are bound later by UpdateContext,
            // from LimitMarginState and LimitMarginVal.
            m_margin = AddActiveFunctionKey(ActiveFunctionStyle.BinaryOneOfN, SoftpanelResources.Margin);
            m_margin.Position = 3;
            m_margin.KeyState = SoftKeyStates.Normal; 
            m_margin.HelpContext = 32300;
            m_margin.BinaryLeftText = SoftpanelResources.On;
            m_margin.BinaryRightText = SoftpanelResources.Off;

            m_edit = AddBranchKey(BranchStyle.Normal, SoftpanelResources.Edit);
            m_edit.Position = 4;
            // Unlike Properties, the Edit key's branch context is built in OnEditClick, so the
            // editor title and point lists match the limit selected at the moment of the click.
            m_edit.Click = OnEditClick;
            m_edit.HelpContext = 32301;

            // The supplemental text for this key is filled in by UpdateSearchCriteria.
            m_searchCriteria = AddBranchKey(BranchStyle.Normal_Gray_Supplemental, SoftpanelResources.SearchCriteria);
            m_searchCriteria.Position = 5;
            m_searchCriteria.HelpContext = 33052;
            m_searchCriteria.BranchContext = new SoftPanelActivationInfo(typeof(SearchCriteriaPanelInfo));
        }


        private void ConfigurePage2()
        {
            // Bound to the single LimitTest parameter rather than a per-limit array, so this key
            // does not change with the selected limit.
            m_testAllLimits = AddRotaryKey(RotaryStyle.NormalBoolean, SoftpanelResources.TestLimits);
            m_testAllLimits.SetMultilineSupplemental(SoftpanelResources.AllLimits);
            m_testAllLimits.Position = 1;
            m_testAllLimits.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LimitTest");
            m_testAllLimits.AddElement(SoftpanelResources.On, true);
            m_testAllLimits.AddElement(SoftpanelResources.Off, false);
            m_testAllLimits.HelpContext = 32310;

            m_updateDeltaLimits = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.UpdateDeltaLimit);
            m_updateDeltaLimits.Position = 2;
            m_updateDeltaLimits.Click = OnUpdateDeltaLimitClick;
            m_updateDeltaLimits.HelpContext = 33012;
            
            m_deleteLimit = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.DeleteLimit);
            m_deleteLimit.Position = 4;
            m_deleteLimit.Click = OnDeleteLimitClick;
            m_deleteLimit.HelpContext = 32309;

            m_deleteAllLimits = AddImmediateActionKey(ImmediateActionStyle.Immediate, SoftpanelResources.DeleteAllLimits);
            m_deleteAllLimits.Position = 5;
            m_deleteAllLimits.Click = OnDeleteAllLimitsClick;
            m_deleteAllLimits.HelpContext = 32311;
        }

        /// <summary>
        /// Each lookup goes through an 'as' cast, so a missing or differently typed entry leaves
        /// that key's earlier binding in place. For example, SelectedLimit 4 gives index 3 for
        /// LimitDisplay, LimitMarginState and LimitMarginVal.
        /// </summary>
        private void UpdateContext()
        {
            var selectedIndexParam = _dataDictionary["SelectedLimit"] as IIntParameter;
            if(selectedIndexParam != null)
            {
                var index = selectedIndexParam.Value - 1;    //  Value is 1-based and index is 0-based

                var limitDisplay = _dataDictionary["LimitDisplay"] as IBooleanParameterArray;
                if (limitDisplay != null) {
                    m_limitOnOff.SelectedBooleanParameter = limitDisplay[index];
                }

                var limitMarginState = _dataDictionary["LimitMarginState"] as IBooleanParameterArray;
                if (limitMarginState != null) {
                    m_margin.SelectedBooleanParameter = limitMarginState[index];
                    // The margin key becomes the active function only when margin is on for this
                    // limit; when it is off, the current active function is left unchanged.
                    if (m_margin.SelectedBooleanParameter.Value) {
                        ActiveFunction = m_margin;
                    }
                }

                var limitMarginVal = _dataDictionary["LimitMarginVal"] as IRelativeAmplitudeParameterArray;
                if (limitMarginVal != null) {
                    m_margin.SelectedDataParameter = limitMarginVal[index];
                }

            }

        }

        private void OnSelectedLimitNumberChanged(object sender, EventArgs e)
        {
            UpdateContext();
        }

        private void UpdateSearchCriteria(object sender, EventArgs e)
        {
            // Based on the limit search state, update the text in the softkey panel
            var param = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SearchCriteria);
            // The enum parameter's value is cast to SearchCriteria so it can be matched against
            // the three cases below.
            var limitSearch = (SearchCriteria)param.Value;

            // Any value other than the three listed leaves the previous supplemental text
            // unchanged.
            switch (limitSearch)
            {
                case SearchCriteria.PeakCriteriaOnly:
                    m_searchCriteria.SupplementalText = "Peak Criteria Only";
                    break;

                case SearchCriteria.PeakCritAndLimits:
                    m_searchCriteria.SupplementalText = "Peak Crit && Limits";
                    break;

                case SearchCriteria.SubrngAndLimits:
                    m_searchCriteria.SupplementalText = "Subrng && Limits";
                    break;
            }
        }

        /// <summary>
        /// Builds the Edit panel's activation arguments when the key is clicked. They are passed by
        /// position: editor state, editor view, the display names of the x and y point lists from
        /// LimitsXY, and a title such as "Edit Limit 2".
        /// </summary>
        private void OnEditClick(object sender, EventArgs e)
        {
            var tableEditState = _dataDictionary["LimitsTableEditorState"] as IBooleanParameter;
            var tableEditView = _dataDictionary["LimitsTableEditorView"] as CommonTableEditorView;
            IListParameter xPointsParameter, yPointsParameter;
            FreqScanViewContainer.LimitsXY(_dataDictionary, out xPointsParameter, out yPointsParameter);
            var selectedIndexParam = _dataDictionary["SelectedLimit"] as IIntParameter;
            var title = "Edit Limit " + selectedIndexParam.Value;
            m_edit.BranchContext = new SoftPanelActivationInfo(typeof(LimitTableEditPanelInfo), new object[] {
                tableEditState,
                tableEditView,
                xPointsParameter.DisplayName, yPointsParameter.DisplayName,
                title
            });
        }

        private void OnDeleteLimitClick(object sender, EventArgs e)
        {
            // Update the safety MsgBox to include the limit number
            var selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            // The limit number is read once, so the message, the dialog title and the DeleteLimit
            // call all refer to the same limit.
            var limitNumber = selectedLimit.Value;
            var safetyMsg = "Please press Enter or OK key to delete limit " + limitNumber + ".\n" +
                            "Press Esc or Cancel to close this dialog.\n";
            // Only OK deletes the limit; Cancel, Esc or closing the dialog return without any
            // change.
            switch (MessageBox.Show(safetyMsg, "Delete Limit " + limitNumber, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
            {
                case DialogResult.OK:
                    var limitFunctionality = _dataDictionary.SafeGet<Agilent.SA.Measurements.EmiLimitUiFunctionality>("LimitFunctionality");
                    // ReSharper disable once PossibleNullReferenceException
                    limitFunctionality.DeleteLimit(limitNumber);
                    break;
            }
        }


        /// <summary>
        /// Runs the callback held by the UpdateDeltaLimits action with no arguments, and does
        /// nothing if either the action or its delegate is missing.
        /// </summary>
        private void OnUpdateDeltaLimitClick(object sender, EventArgs e)
        {
            var updateDeltaLimits = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.UpdateDeltaLimits);
            if (updateDeltaLimits != null && updateDeltaLimits.CallbackDelegate != null)
            {
                updateDeltaLimits.CallbackDelegate.DynamicInvoke();
            }
        }
        
        /// <summary>
        /// Uses the same OK/Cancel confirmation as single-limit deletion, but calls
        /// DeleteAllLimits, which takes no limit number.
        /// </summary>
        private void OnDeleteAllLimitsClick(object sender, EventArgs e)
        {
            var safetyMsg = "Please press Enter or OK key to delete all limits.\n" +
                            "Press Esc or Cancel to close this dialog.\n";
            switch (MessageBox.Show(safetyMsg, "Delete All Limits", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
            {
                case DialogResult.OK:
                    var limitFunctionality = _dataDictionary.SafeGet<Agilent.SA.Measurements.EmiLimitUiFunctionality>("LimitFunctionality");
                    // ReSharper disable once PossibleNullReferenceException
                    limitFunctionality.DeleteAllLimits();
                    break;
           }
        }

    }
}
