/*
 * Adapts the shared signal-list delete panel to APD. The constructor binds the select-signal key
 * to the "Selected Signal" parameter. Each delete handler looks up a named action in the data
 * dictionary, runs its callback only when both exist, and then returns focus to the signal list
 * grid. Unlike limit deletion, none of these handlers asks for confirmation.
 */
namespace Agilent.SA.Measurements.Apd
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Utility;
    using Keysight.SA.Data;

    public class ApdSignalListDeleteSignalsPanelInfo : SignalListDeleteSignalsPanelInfo
    {
        public ApdSignalListDeleteSignalsPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Binding the key to "Selected Signal" decides which row Delete Signal acts on.
            m_selectSignal.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Selected Signal");
        }

        protected override void AddHelpMapID()
        {
            // The panel and its select, delete, delete all, delete marked and delete unmarked keys
            // get consecutive IDs from 48050 to 48055.
            HelpContext = 48050;
            m_selectSignal.HelpContext = 48051;
            m_deleteSignal.HelpContext = 48052;
            m_deleteAll.HelpContext = 48053;
            m_deleteMarked.HelpContext = 48054;
            m_deleteUnmarked.HelpContext = 48055;
        }

        protected override void DeleteSignalButtonClick(object sender, EventArgs e)
        {
            //Delete a current signal.
            ImmediateAction actDeleteSignal = _dataDictionary.SafeGet<ImmediateAction>("Delete Current Signal");
            // A missing action is skipped silently, with no error for the user.
            if (actDeleteSignal != null)
            {
                if (actDeleteSignal.CallbackDelegate != null)
                {
                    // The callback is invoked with no arguments, so it must take no parameters.
                    actDeleteSignal.CallbackDelegate.DynamicInvoke();
                }
            }

            // Focus moves back to the grid even when no deletion ran.
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        protected override void DeleteAllButtonClick(object sender, EventArgs e)
        {
            //Delete all signals.
            ImmediateAction actDeleteAll = _dataDictionary.SafeGet<ImmediateAction>("Delete All Signals");
            // Same guard as single delete: nothing happens if "Delete All Signals" or its callback
            // is absent.
            if (actDeleteAll != null)
            {
                if (actDeleteAll.CallbackDelegate != null)
                {
                    actDeleteAll.CallbackDelegate.DynamicInvoke();
                }
            }

            // Focus returns to the grid after the list may have been emptied.
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        protected override void DeleteMarkedButtonClick(object sender, EventArgs e)
        {
            //Delete marked signals.
            ImmediateAction actDelMarked = _dataDictionary.SafeGet<ImmediateAction>("Delete Marked Signals");
            // This runs only the action registered as "Delete Marked Signals". Which signals count
            // as marked is decided by that callback.
            if (actDelMarked != null)
            {
                if (actDelMarked.CallbackDelegate != null)
                {
                    actDelMarked.CallbackDelegate.DynamicInvoke();
                }
            }

            // Focus returns to the grid whether or not the callback ran.
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }

        protected override void DeleteUnmarkedButtonClick(object sender, EventArgs e)
        {
            //Delete unmarked signals.
            ImmediateAction actDeleteUnmarked = _dataDictionary.SafeGet<ImmediateAction>("Delete Unmarked Signals");
            // This is the complement of the marked case and follows the same null checks.
            if (actDeleteUnmarked != null)
            {
                if (actDeleteUnmarked.CallbackDelegate != null)
                {
                    actDeleteUnmarked.CallbackDelegate.DynamicInvoke();
                }
            }

            // Focus returns to the grid whether or not the callback ran.
            m_signalListTableControl.ChangeFocusOnDataGrid();
        }
    }
}
