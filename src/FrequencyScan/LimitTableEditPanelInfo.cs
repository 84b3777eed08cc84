/*
 * Extends the table-edit soft panel for limit tables with keys that copy another limit into the
 * selected one, build it from a trace, open an offset panel and scale the x axis. ConnectEvents
 * turns on the selected limit's display, limit testing and the display of its test trace. When
 * edit mode is off, it also sets units and impedance on limits not relative to reference level and
 * watches the container's PanelInfoCreated. The LimitsTableEditorState flag marks edit mode:
 * ConnectTable sets it and subscribes, and DisconnectTable clears it, drops the cell cursor and
 * unsubscribes. Edit mode ends on navigation to a panel outside the limit-table family, and on
 * disconnect unless the container's current context is a TermPanelInfo.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public class LimitTableEditPanelInfo : TableEditPanelInfo
    {
        IBranchSoftKeyInfo m_offset;
        IBranchSoftKeyInfo m_copyFrom;
        IBranchSoftKeyInfo m_buildFrom;
        IImmediateActionSoftKeyInfo m_scaleXAxis;

        string[] _limitKeyNames;
        string[] _traceKeyNames;

        public LimitTableEditPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            this.HelpContext = 32301;
            this.AddPageBreak();
            m_Navigate.HelpContext = 33044;
            m_SoftkeyOne.HelpContext = 33045;
            m_SoftkeyTwo.HelpContext = 33046;
            m_InsertPoint.HelpContext = 33047;
            m_DeletePoint.HelpContext = 33048;

            // Choosing one of these six names in the chooser panel leads to CopyFromLimit with an
            // int index.
            if (_limitKeyNames == null)
            {
                _limitKeyNames = new string[] { 
			        "Limit 1", 
			        "Limit 2",
			        "Limit 3",
			        "Limit 4",
			        "Limit 5",
			        "Limit 6"};
            }

            m_copyFrom = AddBranchKey(BranchStyle.Branch, SoftpanelResources.CopyfromLimit, null, null);
            m_copyFrom.HelpContext = 32302;
           	// Passes a label, the key names, the int callback and this panel to
           	// LimitImmediateActionPanelInfo.
           	m_copyFrom.BranchContext = new SoftPanelActivationInfo(typeof(LimitImmediateActionPanelInfo), new object[] { "Copy From", _limitKeyNames, new ImmediateActionPanelInfo.delegate_int(CopyFromLimit), this});

            if (_traceKeyNames == null)
            {
                _traceKeyNames = new string[] { 
			        "Trace 1", 
			        "Trace 2", 
			        "Trace 3"};
            }
            m_buildFrom = AddBranchKey(BranchStyle.Branch, SoftpanelResources.BuildfromTrace, null, null);
            m_buildFrom.HelpContext = 32303;
            m_buildFrom.BranchContext = new SoftPanelActivationInfo(typeof(LimitImmediateActionPanelInfo), new object[] { "Build From", _traceKeyNames, new ImmediateActionPanelInfo.delegate_int(BuildFromTrace), this });

            m_offset = AddBranchKey(BranchStyle.NoBranch, SoftpanelResources.Offset, null, null);
            m_offset.HelpContext = 32304;
            // The offset panel receives this panel instance as its only argument.
            m_offset.BranchContext = new SoftPanelActivationInfo(typeof(LimitOffsetPanelInfo), new object[]{this});
            m_offset.Position = 2;

            m_scaleXAxis = AddImmediateActionKey(ImmediateActionStyle.NoBranch, SoftpanelResources.ScaleXAxis);
            m_scaleXAxis.HelpContext = 32308;
            m_scaleXAxis.Position = 3;
            m_scaleXAxis.Click = new EventHandler(ScaleXAxis);
        }

        protected override void ConnectEvents()
        {
            // turn on the display of the selected limit
            int selLimit = ((_dataDictionary["SelectedLimit"] as IIntParameter).Value - 1);
            IBooleanParameter limitDisplay = (_dataDictionary["LimitDisplay"] as IBooleanParameterArray)[selLimit];
            // Written only when off, so an already-on value is not written again.
            if (!limitDisplay.Value)
                limitDisplay.Value = true;

            // turn on limit testing and the display of the selected trace
            IBooleanParameter limitTest = _dataDictionary["LimitTest"] as IBooleanParameter;
            if (!limitTest.Value)
                limitTest.Value = true;

            // LimitTrace holds 1-based trace numbers, so trace 3 maps to Trace Display element 2.
            int traceIndex = (_dataDictionary["LimitTrace"] as IIntParameterArray)[selLimit].Value - 1;
            IBooleanParameterArray traceDisplay = _dataDictionary["Trace Display"] as IBooleanParameterArray;
            if (!traceDisplay[traceIndex].Value)
                traceDisplay[traceIndex].Value = true;


            // force units and impedence to what the table header display
            IBooleanParameter LimitsTableEditorState = _dataDictionary["LimitsTableEditorState"] as IBooleanParameter;
            // Runs only when not already editing, so units and the subscription are set once per
            // entry into edit mode.
            if (!LimitsTableEditorState.Value)
            {
                IListParameterArray limitTable = _dataDictionary["LimitUpper"] as IListParameterArray;
                IAmplitudeUnitParameter unit = _dataDictionary["Y Axis Unit"] as IAmplitudeUnitParameter;
                IImpedanceParameter impd = _dataDictionary["Impedance"] as IImpedanceParameter;
                IBooleanParameterArray limitRelToRL = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL");
                for (int i = 0; i < limitTable.Size; i++)
                {
                    // Limits relative to reference level keep their own amplitude settings; the
                    // others get the y-axis unit and impedance so their values match the table
                    // header.
                    if (!limitRelToRL[i].Value)
                    {
                        IAmplitudeParameter ap = limitTable[i].ElementType as IAmplitudeParameter;
                        ap.AmplitudeUnit = unit;
                        ap.Impedance = impd;
                    }
                }
                // stop editing if user navigates away from this panel
                (ParentControl as SoftPanelContainer).PanelInfoCreated -=
                     new SoftPanelContainer.CreatePanelInfoEventHandler(this.SoftPanelContainer_PanelInfoCreated);
                (ParentControl as SoftPanelContainer).PanelInfoCreated +=
                     new SoftPanelContainer.CreatePanelInfoEventHandler(this.SoftPanelContainer_PanelInfoCreated);
            }

            // install event handlers for table edit functionality
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            // If the container's current context is a TermPanelInfo, edit mode stays on; any other
            // context ends it.
            if (container != null
                && container.CurrentContextInfo.GetType() != typeof(TermPanelInfo))
            {
                DisconnectTable();
            }

            // Base handlers are removed whichever branch ran above.
            base.BaseDisconnectEvents();
        }

        private void SoftPanelContainer_PanelInfoCreated(object sender, PanelInfoCreatedEventArgs ea)
        {
            // Editing continues while moving among LimitTableEditPanelInfo, LimitOffsetPanelInfo,
            // LimitImmediateActionPanelInfo and TermPanelInfo; any other panel ends it.
            if (!IsLimitTableEditPanel(ea.SoftPanelInfo))
            {
                DisconnectTable();
            }
        }

        void ScaleXAxis(object sender, EventArgs e)
        {
            // Delegates the scaling to the EmiLimitUiFunctionality object held in the dictionary.
            _dataDictionary.SafeGet<EmiLimitUiFunctionality>("LimitFunctionality").ScaleXAxis();
        }

        /// <summary>
        /// Removing the handler before adding it keeps a repeated call from leaving two
        /// subscriptions, because C# removes one matching delegate per removal.
        /// </summary>
        internal void ConnectTable()
        {
            // if editing is currently not on, then...
            IBooleanParameter LimitsTableEditorState = _dataDictionary["LimitsTableEditorState"] as IBooleanParameter;
            // The guard keeps edit mode from being entered twice; DisconnectTable drops the
            // PanelInfoCreated subscription whatever the flag.
            if (!LimitsTableEditorState.Value)
            {
                // stop editing if user navigates away from this panel
                (ParentControl as SoftPanelContainer).PanelInfoCreated -=
                    new SoftPanelContainer.CreatePanelInfoEventHandler(this.SoftPanelContainer_PanelInfoCreated);
                (ParentControl as SoftPanelContainer).PanelInfoCreated +=
                    new SoftPanelContainer.CreatePanelInfoEventHandler(this.SoftPanelContainer_PanelInfoCreated);
                // go to edit mode
                LimitsTableEditorState.Value = true;
            }
        }

        internal void DisconnectTable()
        {
            // The unsubscribe below runs even when editing is already off, so calling this twice
            // does no harm.
            IBooleanParameter LimitsTableEditorState = _dataDictionary["LimitsTableEditorState"] as IBooleanParameter;
            // stop watching for navigation away from this panel
            (ParentControl as SoftPanelContainer).PanelInfoCreated -=
                new SoftPanelContainer.CreatePanelInfoEventHandler(this.SoftPanelContainer_PanelInfoCreated);
            // if editing is on, then...
            if (LimitsTableEditorState.Value)
            {
                // stop editing after exiting
                LimitsTableEditorState.Value = false;
                // remove the cell cursor indicator
                (ParentControl as SoftPanelContainer).ActiveFunction.SelectedObject = null;
            }
        }

        #region private helpers

        private static bool IsLimitTableEditPanel(SoftPanelInfo spi)
        {
            return spi is LimitTableEditPanelInfo ||
                spi is LimitOffsetPanelInfo ||
                spi is LimitImmediateActionPanelInfo ||
                spi is TermPanelInfo;
        }

        private void CopyFromLimit(int index)
        {
            // The destination stays the 1-based SelectedLimit value, unlike the 0-based array
            // indexes elsewhere; the chosen index is cast to LimitLines as the source.
            int destIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value;
            _dataDictionary.SafeGet<EmiLimitUiFunctionality>("LimitFunctionality").CopyLimit(destIndex, (LimitLines)index);
        }

        private void BuildFromTrace(int index)
        {
            int destIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value;
            // Uses the same 1-based destination, and passes the trace index through as the chooser
            // supplied it.
            _dataDictionary.SafeGet<EmiLimitUiFunctionality>("LimitFunctionality").BuildFromTrace(destIndex, index);
        }
        #endregion private helpers
	}
}
