/*
 * Builds two soft-key panels for keeping a list of remote analyzers. The first panel's keys act on
 * the highlighted list entry: select, delete and verify. Its other keys delete the whole list,
 * release the current analyzer, or branch to the second panel to add an entry. All of these
 * actions go to the shared IRemoteConnectionInfoManager service. The second panel edits an IP
 * address and a SCPI socket port held in the system data service, then inserts them as one
 * "address:port" string. Pressing Add Analyzer sets the static _disableView flag, and the add
 * panel clears it again when its events are disconnected.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.Inclusion;
using Agilent.SA.Types;
using Agilent.SA.Core;
using Agilent.SA.Vsa;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph.Windows.Forms;
using System.Windows;
using Agilent.SA.Application;
using Agilent.SA.RemoteCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.MeasurementProvider;

#region System
namespace Agilent.SA.Application {
    /// <summary>
    /// Constructed with args[0] holding the ApplicationView. The services are fetched once, in the
    /// constructor, and kept for the life of the panel.
    /// </summary>
    public class RemoteConfigPanelInfo : SoftPanelInfo {

 
        private IImmediateActionSoftKeyInfo _select;
        private IImmediateActionSoftKeyInfo _delete;
        private IImmediateActionSoftKeyInfo _deleteAll;
        private IBranchSoftKeyInfo _add;
        private IImmediateActionSoftKeyInfo _verify;
        private IImmediateActionSoftKeyInfo _release;
        IMessageService _messageService;

        ApplicationView _appView;
        /// <summary>
        /// Static, so every instance and AddRemotePanelInfo share one value: AddRemoteBtn_Click
        /// sets it to true and AddRemotePanelInfo.DisconnectEvents sets it back to false.
        /// </summary>
        static public bool _disableView;
        IRemoteConnectionInfoManager _remoteConnInfoManager;
        public IDataDictionary _data;

        public RemoteConfigPanelInfo(IDataDictionary data, object[] args)
            : base(data, args) {
            _data = data;
            _remoteConnInfoManager = InstrumentServiceProvider.GetService<IRemoteConnectionInfoManager>();
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // The cast throws if args is empty or if args[0] is not an ApplicationView, so callers
            // must pass the view first.
            _appView = (ApplicationView)args[0];
            // Clears the active function's selected object each time the panel is constructed.
            _appView.ActiveMeasurementView.ActiveFunction.SelectedObject = null;

            Initialize();
        }

        void Initialize() {
            /*** Panel Name ***/
            Name = "RemoteConfigPanelInfo";

            /*** Panel Title ***/
            Title = "Analyzer Config";

            // Each field is still null here; its declared type decides which soft-key instance the
            // factory returns.
            _select = SoftKeyInfoFactory.CreateInstance(_select);
            _delete = SoftKeyInfoFactory.CreateInstance(_delete);
            _deleteAll = SoftKeyInfoFactory.CreateInstance(_deleteAll);
            _add = SoftKeyInfoFactory.CreateInstance(_add);
            _verify = SoftKeyInfoFactory.CreateInstance(_verify);
            _release = SoftKeyInfoFactory.CreateInstance(_release);

            _select.ButtonStyle = ImmediateActionStyle.UpperText;
            _select.LabelText1 = "Select";
            _select.LabelText2 = "Highlighted";
            _select.LabelText3 = "Analyzer";
            _select.HelpContext = 3625;
            _select.Click = new EventHandler(SelectRemoteBtn_Click);

            _delete.ButtonStyle = ImmediateActionStyle.UpperText;
            _delete.LabelText1 = "Delete";
            _delete.LabelText2 = "Highlighted";
            _delete.LabelText3 = "Analyzer";
            _delete.HelpContext = 3625;
            _delete.Click = new EventHandler(DeleteRemoteBtn_Click);

            _deleteAll.ButtonStyle = ImmediateActionStyle.LowerText;
            _deleteAll.LabelText1 = "Delete All";
            _deleteAll.LabelText2 = "Analyzers";
            _deleteAll.HelpContext = 3625;
           _deleteAll.Click = new EventHandler(DeleteAllRemoteBtn_Click);

            _add.ButtonStyle = BranchStyle.TextOverBars;
            _add.LabelText1 = "Add Analyzer";
            _add.LabelText2 = "To List";
            // Pressing this key both branches to AddRemotePanelInfo and runs AddRemoteBtn_Click.
            _add.BranchContext = new SoftPanelActivationInfo(typeof(AddRemotePanelInfo));
            _add.HelpContext = 3625;
            _add.Click = new EventHandler(AddRemoteBtn_Click);

            _verify.ButtonStyle = ImmediateActionStyle.UpperText;
            _verify.LabelText1 = "Verify";
            _verify.LabelText2 = "Highlighted";
            _verify.LabelText3 = "Analyzer";
            _verify.HelpContext = 3625;
            _verify.Click = new EventHandler(VerifyRemoteBtn_Click);

            _release.ButtonStyle = ImmediateActionStyle.LowerText;
            _release.LabelText1 = "Release Current";
            _release.LabelText2 = "Analyzer";
            _release.HelpContext = 3625;
            _release.Click = new EventHandler(ReleaseRemoteBtn_Click);

            /*** Adding fillers to the List of Soft Keys ***/
            Add(_select);
            // The keys take their slots in the order they are added, so the blank key keeps Delete
            // from sitting directly under Select: Select, blank, Delete, Delete All, Add, Verify,
            // Release.
            AddBlankKey();
            Add(_delete);
            Add(_deleteAll);
            Add(_add);
            Add(_verify);
            Add(_release);
        }

        private void SelectRemoteBtn_Click(object sender, EventArgs e) {

            _remoteConnInfoManager.SelectRemote("");
        }

        private void DeleteRemoteBtn_Click(object sender, EventArgs e) {

            // Modal confirmation; any result other than OK, such as Cancel or closing the box,
            // returns without deleting anything.
            MessageBoxResult result = MessageBox.Show("The highlighted analyzer will be permanently deleted from the list.  Are you sure you want to do this?  Press Enter to proceed, or Cancel (ESC) to cancel.", "Comfirmation", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
            if (result != MessageBoxResult.OK) {
                return;
            }
            _remoteConnInfoManager.DeleteRemote("");
        }


        private void DeleteAllRemoteBtn_Click(object sender, EventArgs e) {
            // Same confirmation rule as a single delete: only OK reaches DeleteAllRemote.
            MessageBoxResult result = MessageBox.Show("All analyzers will be permanently deleted from the list.  Are you sure you want to do this?  Press Enter to proceed, or Cancel (ESC) to cancel.", "Comfirmation", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
            if (result != MessageBoxResult.OK) {
                return;
            }
            _remoteConnInfoManager.DeleteAllRemote();
        }

        private void AddRemoteBtn_Click(object sender, EventArgs e) {
            // Only sets the shared flag; the panel switch itself comes from the key's
            // BranchContext.
            _disableView = true;
        }
        private void VerifyRemoteBtn_Click(object sender, EventArgs e) {
            _remoteConnInfoManager.VerifyRemote("", -1);
        }

        private void ReleaseRemoteBtn_Click(object sender, EventArgs e) {
            _remoteConnInfoManager.ReleaseRemote();

        }

    }


    /// <summary>
    /// Panel opened from RemoteConfigPanelInfo's Add key. Two value keys edit system-data strings,
    /// and an Add key commits them and returns to the previous panel.
    /// </summary>
    public class AddRemotePanelInfo : SoftPanelInfo {

        IActiveFunctionSoftKeyInfo _remoteIp;
        IActiveFunctionSoftKeyInfo _remoteScpiSocketPort;
        IImmediateActionSoftKeyInfo _remoteAdd;

        Keysight.SA.Data.IStringParameter _remoteIpString;
        Keysight.SA.Data.IStringParameter _remoteScpiSocketPortString;
        ISystemDataService _isd;
        IRemoteConnectionInfoManager _remoteConnInfoManager;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Dictionary of common objects</param>        
        public AddRemotePanelInfo(IDataDictionary data): base(data) {
            _isd = InstrumentServiceProvider.GetService<ISystemDataService>();
            _remoteConnInfoManager = InstrumentServiceProvider.GetService<IRemoteConnectionInfoManager>();
            // These casts throw if either system-data entry is missing a string parameter type.
            // The same entries are bound to the keys in Initialize, so edits made on the keys are
            // what AddRemoteBtn_Click reads.
            _remoteIpString = (Keysight.SA.Data.IStringParameter)_isd["RemoteIPAddress"];
            _remoteScpiSocketPortString = (Keysight.SA.Data.IStringParameter)_isd["RemoteScpiSocketPort"];
            Initialize();
            // Must follow Initialize, because _remoteIp is created there; the panel opens with the
            // IP address key active.
            ActiveFunction = _remoteIp;
        }

        /// <summary>
        /// Initialize softkeyinfos
        /// </summary>
        void Initialize() {

            /*** Panel Name ***/
            Name = "AddRemotePanelInfo";

            /*** Panel Title ***/
            Title = "Add Analzyer";

            _remoteIp = SoftKeyInfoFactory.CreateInstance(_remoteIp);
            _remoteScpiSocketPort = SoftKeyInfoFactory.CreateInstance(_remoteScpiSocketPort);
            _remoteAdd = SoftKeyInfoFactory.CreateInstance(_remoteAdd);

            _remoteIp.ButtonStyle = ActiveFunctionStyle.BinaryLeftChoices;
            _remoteIp.LabelText1 = "IP Address";
            _remoteIp.HelpContext = 3625;
            _remoteIp.SelectedDataParameter = (Keysight.SA.Data.IStringParameter)_isd["RemoteIPAddress"];

            _remoteScpiSocketPort.ButtonStyle = ActiveFunctionStyle.OneOfNSelectionValueOnly;
            _remoteScpiSocketPort.LabelText1 = "SCPI";
            _remoteScpiSocketPort.LabelText2 = "Socket Port";
            _remoteScpiSocketPort.HelpContext = -1;
            _remoteScpiSocketPort.SelectedDataParameter = (Keysight.SA.Data.IStringParameter)_isd["RemoteScpiSocketPort"];

            _remoteAdd.ButtonStyle = ImmediateActionStyle.Executive;
            _remoteAdd.LabelText1 = "Add";
            _remoteAdd.HelpContext = 3625;
            _remoteAdd.Click = new EventHandler(AddRemoteBtn_Click);
            // After the click handler runs, the panel goes back to the one that opened it.
            _remoteAdd.BranchContext = SoftPanelInfo.ReturnToPrevious;

            Add(_remoteIp);
            Add(_remoteScpiSocketPort);
            Add(_remoteAdd);
        }

        /// <summary>
        /// Subscribe to events
        /// </summary>
        protected override void ConnectEvents() {
            base.ConnectEvents();
        }

        /// <summary>
        /// Unsubscribe events
        /// </summary>
        protected override void DisconnectEvents() {
            base.DisconnectEvents();
            // enable MeasProviderContainer when exit panelInfo
            RemoteConfigPanelInfo._disableView = false;
        }

        private void AddRemoteBtn_Click(object sender, EventArgs e) {

            _remoteConnInfoManager.InsertRemoteIp(_remoteIpString.Value + ":" + _remoteScpiSocketPortString.Value, true);
        }
    }
}
#endregion
