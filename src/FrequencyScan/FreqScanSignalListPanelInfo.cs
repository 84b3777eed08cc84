/*
 * Builds the top-level Frequency Scan signal list soft panel. It points the Navigate, Mark, Delete
 * and Sort keys at the Frequency Scan subpanels in this namespace, and adds Signal Zoom and Zoom
 * Out keys in InitializePanel1. Three stop flags gate the four branch keys and the comment key.
 * Two zoom parameters separately control whether the zoom keys are enabled. Zoom presses run an
 * ImmediateAction callback taken from the data dictionary, then return focus to the signal list
 * data grid through the view container passed as the first constructor argument.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

using Keysight.SA.Data;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// Frequency Scan signal list table panel 1.
    /// </summary>
    public class FreqScanSignalListPanelInfo : SignalListPanelInfo
    {
        /// <summary>
        /// Created in InitializePanel1. Until then it is null, and OnFullZoomChanged dereferences
        /// it.
        /// </summary>
        IImmediateActionSoftKeyInfo m_signalZoom = null;
        /// <summary>
        /// Created in InitializePanel1. Until then it is null, and OnSignalZoomNumChanged
        /// dereferences it.
        /// </summary>
        IImmediateActionSoftKeyInfo m_zoomOut = null;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        /// <summary>
        /// View container taken from args[0], used after zoom presses to move focus to the signal
        /// list grid.
        /// </summary>
        private FreqScanViewContainer m_fsvc;

        /// <summary>
        /// Frequency Scan signal list table control panel 1 constructor
        /// </summary>
        /// <param name="data">Data dictionary</param>
        /// <param name="args">Arguments</param>
        public FreqScanSignalListPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // args must have at least one element, and its first element must be a
            // FreqScanViewContainer; otherwise indexing or the cast throws.
            m_fsvc = (FreqScanViewContainer)args[0];
            // Resource manager
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
            // Navigate
            m_navigate.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanSignalListScrollPanelInfo), new object[] { m_signalListControl, true });
            // Mark signals
            m_markSignals.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanSignalListMarkPanelInfo), new object[] { m_signalListControl, true });
            // Delete signals
            m_deleteSignals.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanSignalListDeletePanelInfo), new object[] { m_signalListControl });
            // Sort signals
            m_sortSignals.BranchContext = new SoftPanelActivationInfo(typeof(FreqScanSignalListSortPanelInfo));

            // One handler serves both the branch keys and the zoom keys. It tells them apart by
            // the scan-state flags and by the label of the pressed key.
            m_navigate.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_markSignals.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_deleteSignals.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_sortSignals.DisabledClick = new EventHandler(OnButton_DisabledClick);
            m_comment.DisabledClick = new EventHandler(OnButton_DisabledClick);

            // Data dictionary events
            AddEventInfo(_dataDictionary[NameStrings.SignalAtFullZoom], new EventHandler(OnFullZoomChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.SignalZoomNum], new EventHandler(OnSignalZoomNumChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsScanStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.IsFMStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
            // All three stop flags share one handler, so a change in any of them recomputes the
            // combined running state.
            AddEventInfo(_dataDictionary[NameStrings.IsRemeasStopped], new EventHandler(OnScanSequenceStateChanged), "AfterValueChanged", true);
        }

        /// <summary>
        /// Panel1 initialization. Called when a new menu is built on panel 1.
        /// </summary>
        protected override void InitializePanel1()
        {
            // The base builds the inherited keys first. The zoom keys are then placed at positions
            // 4 and 5 on the same panel.
            base.InitializePanel1();

            // More
#pragma warning disable 618
            m_signalZoom = AddImmediateActionKey(ImmediateActionStyle.Keystroke, SoftpanelResources.SignalZoom);
#pragma warning restore 618
            m_signalZoom.HelpContext = 33024;
            m_signalZoom.Position = 4;
            m_signalZoom.Click = new EventHandler(SignalZoom_ButtonClick);
            m_signalZoom.DisabledClick = new EventHandler(OnButton_DisabledClick);
            
            // Zoom Out
#pragma warning disable 618
            m_zoomOut = AddImmediateActionKey(ImmediateActionStyle.Keystroke, SoftpanelResources.ZoomOut);
#pragma warning restore 618
            m_zoomOut.HelpContext = 33025;
            m_zoomOut.Position = 5;
            m_zoomOut.Click = new EventHandler(ZoomOut_ButtonClick);
            m_zoomOut.DisabledClick = new EventHandler(OnButton_DisabledClick);
        
            // The select-signal key is made the active function each time panel 1 is rebuilt.
            ActiveFunction = m_selectSignal;
        }

        /// <summary>
        /// AddHelpMapID is used to add the help ID for each labeled menu key.
        /// This method is required be defined.
        /// </summary>
        protected override void AddHelpMapID()
        {
            // Menu panel help
            HelpContext = 32399;
            // Update signals
            m_selectSignal.HelpContext = 32247;
            // Navigate
            m_navigate.HelpContext = 33018;
            // Mark signals
            m_markSignals.HelpContext = 32330;
            // Delete signals
            m_deleteSignals.HelpContext = 32346;
            // Sort signals
            m_sortSignals.HelpContext = 32337;
            // Comment
            m_comment.HelpContext = 33049;
        }

        #region Data Dictionary Event handlers
        private void OnScanSequenceStateChanged(object sender, EventArgs e)
        {
            IBooleanParameter sweepStateCtrl = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter FMStateCtrl = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter REMEASStateCtrl = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;

            bool condition1 = sweepStateCtrl.Value;
            bool condition2 = FMStateCtrl.Value;
            bool condition3 = REMEASStateCtrl.Value;
            // Any false stop flag means a sequence is running. For example, IsRemeasStopped false
            // with the others true disables all five keys below.
            bool isScanStarted = (!condition1 || !condition2 || !condition3);
            // The zoom keys are not touched here; their Enabled state comes only from the zoom
            // handlers.
            m_navigate.Enabled = !isScanStarted;
            m_markSignals.Enabled = !isScanStarted;
            m_deleteSignals.Enabled = !isScanStarted;
            m_sortSignals.Enabled = !isScanStarted;
            m_comment.Enabled = !isScanStarted;

        }

        private void OnSignalZoomNumChanged(object sender, EventArgs e)
        {
            IIntParameter mSignalZoomNum = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SignalZoomNum);
            // Only an exact 0 disables Zoom Out; any other value, including a negative one,
            // enables it.
            if (mSignalZoomNum.Value == 0)
                m_zoomOut.Enabled = false;
            else
                m_zoomOut.Enabled = true;
        }

        private void OnFullZoomChanged(object sender, EventArgs e)
        {
            IBooleanParameter mFullZoom = _dataDictionary[NameStrings.SignalAtFullZoom] as IBooleanParameter;
            // Signal Zoom is disabled while the signal is at full zoom and re-enabled as soon as
            // that flag clears.
            m_signalZoom.Enabled = !mFullZoom.Value;
        }
        #endregion

        #region private methods
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            IBooleanParameter sweepStateCtrl = _dataDictionary[NameStrings.IsScanStopped] as IBooleanParameter;
            IBooleanParameter FMStateCtrl = _dataDictionary[NameStrings.IsFMStopped] as IBooleanParameter;
            IBooleanParameter REMEASStateCtrl = _dataDictionary[NameStrings.IsRemeasStopped] as IBooleanParameter;

            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            //Check if sweep/Query is currently running
            if (messageService != null)
            {
                // With every stop flag true, no sequence is running, so the key was disabled for a
                // zoom reason and the running advisory is not posted.
                if ((sweepStateCtrl.Value == true) &&
                    (FMStateCtrl.Value == true) &&
                    (REMEASStateCtrl.Value == true))
                {
                    if (((SoftKey)sender).LabelText1 == SoftpanelResources.SignalZoom)
                    {
#pragma warning disable 618
                        string commentLabel = ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.SignalZoomFullScale);
#pragma warning restore 618
                    }
                    else if (((SoftKey)sender).LabelText1 == SoftpanelResources.ZoomOut)
                    {
#pragma warning disable 618
                        string commentLabel = ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.SignalZoomOutFullScale);
#pragma warning restore 618
                    }
                }
                else
                {
                    // At least one flag is false, so a sequence is running and the
                    // measurement-running advisory is shown.
                    messageService.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
                }
            }
        }

        private void SignalZoom_ButtonClick(object sender, EventArgs e)
        {
            // SafeGet may return null, so a missing action simply skips the callback.
            ImmediateAction actionCtrl = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.SelectedSignalZoom);
            if (actionCtrl != null)
            {
                if (actionCtrl.CallbackDelegate != null)
                {
                    // The callback is invoked with an empty argument array, so the stored delegate
                    // must take no parameters.
                    actionCtrl.CallbackDelegate.DynamicInvoke(new object[] { });
                }
            }

            // After key is pressed, shift focus to graph view as to accept new key inputs.
            m_fsvc.FSGraphView.SignalListTableControl.ChangeFocusOnDataGrid();
        }

        private void ZoomOut_ButtonClick(object sender, EventArgs e)
        {
            // Uses the SignalZoomOut action; otherwise this follows the same steps as
            // SignalZoom_ButtonClick.
            ImmediateAction actionCtrl = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.SignalZoomOut);
            if (actionCtrl != null)
            {
                if (actionCtrl.CallbackDelegate != null)
                {
                    actionCtrl.CallbackDelegate.DynamicInvoke(new object[] { });
                }

            }
            // After key is pressed, shift focus to graph view as to accept new key inputs.
            m_fsvc.FSGraphView.SignalListTableControl.ChangeFocusOnDataGrid();
        }
        #endregion
    }
}
