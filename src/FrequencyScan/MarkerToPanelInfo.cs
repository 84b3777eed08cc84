/*
 * Builds the Marker To soft panel for the frequency scan measurement: seven immediate-action keys,
 * each routed to an action held in the shared data dictionary. Some handlers pass the selected
 * marker number to a MarkerToStateFactory method. Others look up a named ImmediateAction and
 * invoke its callback. The three handlers that add entries to the signal list first read the
 * signal count. When it equals 2000, they ask the user whether to clear the list; on OK they
 * delete every signal and then add, and on Cancel nothing happens.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

using SPResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

namespace Agilent.SA.Measurements.FrequencyScan
{
    /// <summary>
    /// A few controls (buttons) are placed on 'MarkerTo' TreeNodeSoftPanel
    /// </summary>
    public class MarkerToPanelInfo : SoftPanelInfo
    {
        #region Class members

        private FreqScanViewContainer m_vc;
        /// <summary>
        /// Used here only for its SignalListDataHandler, to empty the signal list before an add
        /// when the user agrees.
        /// </summary>
        private FreqScanMeasurement m_meas;

        // Button controls
        private IImmediateActionSoftKeyInfo m_markerToList;
        private IImmediateActionSoftKeyInfo m_mamToList;
        private IImmediateActionSoftKeyInfo m_markerToMeters;
        private IImmediateActionSoftKeyInfo m_metersToMarker;
        private IImmediateActionSoftKeyInfo m_metersToSignal;
        private IImmediateActionSoftKeyInfo m_metersToList;
        private IImmediateActionSoftKeyInfo m_snapToMeters;

        /// <summary>
        /// Resolved in the constructor; m_resources supplies the text of the MAM-not-ready error
        /// and msgService posts it.
        /// </summary>
        ISAResourceManagerFactory factory;
        ISAResourceManager m_resources = null;
        IMessageService msgService;

        /// <summary>
        /// Dialog text shared by MarkerToList, MAMToList and MetersToList, shown only when the
        /// signal count is exactly 2000.
        /// </summary>
        string message = "WARNING! There is not enough free space in Signal List.\n\n" +
            "Would you like to clear the Signal list before adding signals?\n\n" +
            "Press ENTER to continue or ESC to Cancel.\n";
        #endregion

        /// <summary>
        /// Constructor
        /// Inserts a new panel with buttons uner the main markers and menu system.
        /// </summary>
        /// <param name="data">IDataDictionary being used.</param>
        /// <param name="args">MarkerToPanelInfo takes two parameters. 
        /// args[0] = FreqScanMeasurement
        /// args[1] = FreqScanViewContainer
        /// </param>
        public MarkerToPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // store reference to the measurement and view container that were constructed before
            this.m_meas = (FreqScanMeasurement)args[0];
            // args must hold at least two elements of these exact types, or the constructor throws
            // an index or cast exception before any key is created.
            this.m_vc = (FreqScanViewContainer)args[1];

            Name = "MarkerToPanelInfo";
            Title = SPResources.MarkerTo;
            HelpContext = 32243;

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // The resource manager is requested under the name "EMIReceiver", the same prefix used
            // for the message key looked up in MAMToList_ButtonClick.
            m_resources = factory.GetResourceManager("EMIReceiver");
            msgService = InstrumentServiceProvider.GetService<IMessageService>();

            // Keys are created last, after the services they rely on have been resolved.
            InitializeComponent();
        }

        #region Initialize the Panel and buttons

        /// <summary>
        /// Positions 0 to 6 set the key order, and each key is wired to one handler below. Only the
        /// first key starts in the Standard style and the last in TwoLineIgnoreState; the others
        /// start in a disabled style.
        /// </summary>
        private void InitializeComponent()
        {
            //--- Adds a button under the main vertical group
            m_markerToList = AddImmediateActionKey(ImmediateActionStyle.Standard, SPResources.MkrToList);
            m_markerToList.HelpContext = 32244;
            m_markerToList.Position = 0;
            m_markerToList.Click += new EventHandler(MarkerToList_ButtonClick);

            m_mamToList = AddImmediateActionKey(ImmediateActionStyle.Disabled, SPResources.MeasatMkrResultToList);
            m_mamToList.HelpContext = 32245;
            m_mamToList.Position = 1;
            m_mamToList.Click += new EventHandler(MAMToList_ButtonClick);

            m_markerToMeters = AddImmediateActionKey(ImmediateActionStyle.Disabled, SPResources.MoveMeterstoMarkerFreq);
            m_markerToMeters.HelpContext = 33017;
            m_markerToMeters.Position = 2;
            m_markerToMeters.Click += new EventHandler(MarkerToMeters_ButtonClick);

            m_metersToMarker = AddImmediateActionKey(ImmediateActionStyle.Disabled, SPResources.MoveMarkertoMetersFreq);
            m_metersToMarker.HelpContext = 32398;
            m_metersToMarker.Position = 3;
            m_metersToMarker.Click += new EventHandler(MetersToMarker_ButtonClick);

            m_metersToSignal = AddImmediateActionKey(ImmediateActionStyle.TwoLineDisabled, SPResources.MetersToSignal);
            m_metersToSignal.SetMultilineSupplemental(SPResources.ReplaceInBracket);
            m_metersToSignal.HelpContext = 33001;
            m_metersToSignal.Position = 4;
            m_metersToSignal.Click += new EventHandler(MetersToSignal_ButtonClick);

            m_metersToList = AddImmediateActionKey(ImmediateActionStyle.TwoLineDisabled, SPResources.MetersToList);
            m_metersToList.SetMultilineSupplemental(SPResources.AppendInBracket);
            m_metersToList.HelpContext = 33002;
            m_metersToList.Position = 5;
            m_metersToList.Click += new EventHandler(MetersToList_ButtonClick);

            m_snapToMeters = AddImmediateActionKey(ImmediateActionStyle.TwoLineIgnoreState, SPResources.SnapToMeters);
            m_snapToMeters.SetMultilineSupplemental(SPResources.SelectClosestSignalInBracket);
            m_snapToMeters.HelpContext = 33023;
            m_snapToMeters.Position = 6;
            m_snapToMeters.Click += new EventHandler(SnapToMetets_ButtonClick);
        }


        #endregion

        #region Events

        private void SnapToMetets_ButtonClick(object sender, EventArgs e)
        {
            // If the action or its delegate is missing, the press does nothing; DynamicInvoke is
            // called with no arguments, so the callback must take none.
            ImmediateAction SnapToMetersAction = _dataDictionary.SafeGet<ImmediateAction>(Agilent.SA.Measurements.NameStrings.SnapToMeters);
            if (SnapToMetersAction != null && SnapToMetersAction.CallbackDelegate != null)
            {
                SnapToMetersAction.CallbackDelegate.DynamicInvoke();
            }
        }

        /// <summary>
        /// The marker number is read once, before any dialog. For example, with a count of 2000 and
        /// OK pressed, the list is emptied and then the marker is added; with Cancel, nothing is
        /// added. With 1999, or any value other than 2000, the marker is added at once without a
        /// prompt.
        /// </summary>
        private void MarkerToList_ButtonClick(object sender, EventArgs e)
        {
            var NumSignals = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
            var MarkerCount = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");

            if (NumSignals.Value == 2000)
            {
                if (MessageBox.Show(message, "Not enough free space in Signal List", 
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == 
                    DialogResult.OK)
                {
                    // Clearing comes first, so the marker is added to an empty list rather than
                    // the full one.
                    m_meas.SignalListDataHandler.DeleteAll(true);
                    _dataDictionary.SafeGet<MarkerToStateFactory>(NameStrings.MarkerToParamFactory).AddMarkerToList(MarkerCount.Value);
                }
            }
            else
            {
                _dataDictionary.SafeGet<MarkerToStateFactory>(NameStrings.MarkerToParamFactory).AddMarkerToList(MarkerCount.Value);
            }
        }

        private void MAMToList_ButtonClick(object sender, EventArgs e)
        {
            var NumSignals = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");

            // The readiness flag gates the whole action: when it is false, no prompt is shown and
            // no signal is added, only an execution error is posted.
            if (_dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MAMReady).Value)
            {
                if (NumSignals.Value == 2000)
                {
                    if (MessageBox.Show(message, "Not enough free space in Signal List", 
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == 
                        DialogResult.OK)
                    {
                        m_meas.SignalListDataHandler.DeleteAll(true);
                        // The action is looked up only after the list is cleared, and the same
                        // null checks apply as in the no-prompt branch.
                        ImmediateAction MAMToListAction = _dataDictionary.SafeGet<ImmediateAction>(Agilent.SA.Measurements.NameStrings.MAMToList);
                        if (MAMToListAction != null && MAMToListAction.CallbackDelegate != null)
                        {
                            MAMToListAction.CallbackDelegate.DynamicInvoke();
                        }
                    }
                }
                else
                {
                    ImmediateAction MAMToListAction = _dataDictionary.SafeGet<ImmediateAction>(Agilent.SA.Measurements.NameStrings.MAMToList);
                    if (MAMToListAction != null && MAMToListAction.CallbackDelegate != null)
                    {
                          MAMToListAction.CallbackDelegate.DynamicInvoke();
                    }
                }
            }
            else
            {
                msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.MAMNotReady"));
            }
        }

        private void MarkerToMeters_ButtonClick(object sender, EventArgs e)
        {
            // The marker number is passed unchecked to the factory.
            int MarkerCount = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker").Value;

            //---  The MarkerToParam will handle the range checks
            _dataDictionary.SafeGet<MarkerToStateFactory>(NameStrings.MarkerToParamFactory).AddMarkerToMeters(MarkerCount);
        }

        private void MetersToMarker_ButtonClick(object sender, EventArgs e)
        {
            // Same flow as MarkerToMeters_ButtonClick, but calls AddMetersToMarker, which moves in
            // the opposite direction.
            int MarkerCount = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker").Value;
           
            //---  The MarkerToParam will handle the range checks
            _dataDictionary.SafeGet<MarkerToStateFactory>(NameStrings.MarkerToParamFactory).AddMetersToMarker(MarkerCount);
        }

        private void MetersToSignal_ButtonClick(object sender, EventArgs e)
        {
            // Like the snap handler, a missing action or delegate turns the press into a no-op.
            ImmediateAction MetersToSignalAction = _dataDictionary.SafeGet<ImmediateAction>(Agilent.SA.Measurements.NameStrings.MetersToSignal);
            if (MetersToSignalAction != null && MetersToSignalAction.CallbackDelegate != null)
            {
                MetersToSignalAction.CallbackDelegate.DynamicInvoke();
            }
        }

        private void MetersToList_ButtonClick(object sender, EventArgs e)
        {

            // Follows the same full-list prompt as MarkerToList_ButtonClick, but appends the
            // meters through the MetersToList action instead of the factory.
            var NumSignals = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");

            if (NumSignals.Value == 2000)
            {
                if (MessageBox.Show(message, "Not enough free space in Signal List", 
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == 
                    DialogResult.OK)
                {
                    // If the user confirms, every signal is deleted before the action runs; a
                    // missing action after this point leaves the list empty.
                    m_meas.SignalListDataHandler.DeleteAll(true);
                    ImmediateAction MetersToListAction = _dataDictionary.SafeGet<ImmediateAction>(Agilent.SA.Measurements.NameStrings.MetersToList);
                    if (MetersToListAction != null && MetersToListAction.CallbackDelegate != null)
                    {
                        MetersToListAction.CallbackDelegate.DynamicInvoke();
                    }
                }
            }
            else
            {
                ImmediateAction MetersToListAction = _dataDictionary.SafeGet<ImmediateAction>(Agilent.SA.Measurements.NameStrings.MetersToList);
                if (MetersToListAction != null && MetersToListAction.CallbackDelegate != null)
                {
                    MetersToListAction.CallbackDelegate.DynamicInvoke();
                }
            }
        }
        #endregion  //  Events

    }

}
