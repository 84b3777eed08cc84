/*
 * Shows the sync pattern editor as a modal dialog while the panel is active, with soft keys
 * labelled A to F and Done. Connecting creates the frmSyncPattern dialog on first use and hides
 * the active-function input field. It then starts a BackgroundWorker so the caller is not blocked.
 * The worker hands the ShowDialog call back to the soft panel, and once the dialog closes it steps
 * back to the previous panel. Disconnecting disposes the dialog and restores the input field, so
 * each visit gets a new dialog.
 */
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.UI.VSA.Common;

using Agilent.SA.APP.UI.Util;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DemodDig
{
	/// <summary>
	/// Summary description for HexEntryPanel.
	/// </summary>
	internal class HexEntryPanel : VsaPanelBase
	{
		public HexEntryPanel(IDataDictionary data) : base(data)
		{}
		protected override void InitializePanel()
		{
            base.InitializePanel();

            ResourceManager rm = ResourceMgr;

            // Each key carries its label as ButtonData; this panel attaches no Click handler.
            _btnA.ButtonStyle = ImmediateActionStyle.Normal;
            _btnA.ButtonData = "A";
            this.Add(_btnA);

            _btnB.ButtonStyle = ImmediateActionStyle.Normal;
            _btnB.ButtonData = "B";
            this.Add(_btnB);

            _btnC.ButtonStyle = ImmediateActionStyle.Normal;
            _btnC.ButtonData = "C";
            this.Add(_btnC);

            _btnD.ButtonStyle = ImmediateActionStyle.Normal;
            _btnD.ButtonData = "D";
            this.Add(_btnD);

            _btnE.ButtonStyle = ImmediateActionStyle.Normal;
            _btnE.ButtonData = "E";
            this.Add(_btnE);

            _btnF.ButtonStyle = ImmediateActionStyle.Normal;
            _btnF.ButtonData = "F";
            this.Add(_btnF);

            // Done is added last, after the six hex digit keys.
            _btnDone.ButtonStyle = ImmediateActionStyle.Normal;
            _btnDone.ButtonData = "Done";
            this.Add(_btnDone);

            
        }
		protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MeasSetupPanel)); } }

        private IImmediateActionSoftKeyInfo _btnA;
        private IImmediateActionSoftKeyInfo _btnB;
        private IImmediateActionSoftKeyInfo _btnC;
        private IImmediateActionSoftKeyInfo _btnD;
        private IImmediateActionSoftKeyInfo _btnE;
        private IImmediateActionSoftKeyInfo _btnF;
        private IImmediateActionSoftKeyInfo _btnDone;
        /// <summary>
        /// Created in ConnectEvents, then disposed and cleared in DisconnectEvents, so it is null
        /// between visits.
        /// </summary>
        private frmSyncPattern _syncPat;


        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Create the child dialog, and connect to it
            if (_syncPat == null)
                _syncPat = new frmSyncPattern(_dataDictionary, SoftPanel);
            // Turn off display of current function input field
            SoftPanelContainer parent = ParentControl as SoftPanelContainer;
            if (parent != null)
            {
                parent.ActiveFunction.ParameterVisible = false;
            }
            // Don't want to block the caller, so use BackgroundWorker to create a thread
            var bw = new BackgroundWorker();
            // ShowDialog runs on the worker thread and only queues the dialog call, so the
            // worker's own job ends as soon as that call is queued.
            bw.DoWork += ShowDialog;
            bw.RunWorkerAsync();
        }

        private delegate void _ShowDialog(object sender, DoWorkEventArgs e);
        private void ShowDialog(object sender, DoWorkEventArgs e)
        {
            // SoftPanel is the invoke target, so the dialog is shown through that control rather
            // than on the worker thread.
            var parent = SoftPanel;
            // Don't return until the dialog closes
            ControlsHelper.SafeBeginInvoke(parent,
                                           new MethodInvoker(() =>
                                               {
                                                   // The container form from the service provider
                                                   // becomes the dialog's owner; if the service is not
                                                   // an IWin32Window, the cast gives null.
                                                   var container = InstrumentServiceProvider.GetService<IContainerForm>() as IWin32Window;
                                                   _syncPat.ShowDialog(container);
                                                   // This panel doesn't make sense without the child panel
                                                   // so get out of here.
                                                   Previous();
                                               }));
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Destroy child dialog
            if (_syncPat != null)
            {
                // The dialog is disposed before the reference is cleared, and the next
                // ConnectEvents then builds a new one.
                _syncPat.Dispose();
                _syncPat = null;
            }
            // Turn current function input field back on
            SoftPanelContainer parent = ParentControl as SoftPanelContainer;
            if (parent != null)
            {
                // Undoes the hiding done in ConnectEvents.
                parent.ActiveFunction.ParameterVisible = true;
            }

        }
    }
}
