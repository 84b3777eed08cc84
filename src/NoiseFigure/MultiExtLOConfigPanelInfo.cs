/*
 * Builds the softkey panel for configuring a list of external LOs in the noise figure measurement,
 * and handles its keys. The constructor takes the view container from its arguments and creates
 * and adds five keys. It then decides which of the two setup-branch keys is enabled, from the
 * m_2FPLicense and DUT parameters, and those parameters' change events repeat that decision while
 * the panel's events are connected. Delete asks for confirmation before removing the pool's
 * current device. Verify runs the controller's connection check on a thread pool thread and holds
 * its key pressed until the controller reports completion.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.UserControls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class MultiExtLOConfigPanelInfo : SoftPanelInfo
    {
        #region private members

        /// <summary>
        /// Branch key that opens the LO setup panel with true as its second argument. When
        /// m_2FPLicense is false, UpdateSetupKeys enables it only for non-amplifier DUTs.
        /// </summary>
        private IBranchSoftKeyInfo m_DUTLOSetupKey;
        /// <summary>
        /// Opens the same setup panel type with false as its second argument. When m_2FPLicense is
        /// false, UpdateSetupKeys enables it only for an Amplifier DUT.
        /// </summary>
        private IBranchSoftKeyInfo m_SysDownconvLOSetupKey;
        private IImmediateActionSoftKeyInfo m_DeleteExtLOKey;
        private IBranchSoftKeyInfo m_AddExtLOToListKey;
        private IImmediateActionSoftKeyInfo m_VerifyConnectionKey;
        private IBooleanParameter m_2FPLicense;
        private IEnumParameter m_DUT;
        /// <summary>
        /// Shared pool taken from NoiseFigureExtLOPool.Instance. This panel uses it only to delete
        /// the pool's current device.
        /// </summary>
        private NoiseFigureExtLOPool m_ExtLOPool;
        private MeasurementViewContainer m_MeasView;

        #endregion

        /// <summary>
        /// args[0] must be a NoiseFigureViewContainer, or the cast throws. The view is stored
        /// before CreateSoftkeys runs, because the branch keys copy m_MeasView into their
        /// activation arguments.
        /// </summary>
        public MultiExtLOConfigPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            this.m_2FPLicense = dic.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense);
            this.m_DUT = dic.SafeGet<IEnumParameter>("DUT");
            if (args != null)
            {
                m_MeasView = (NoiseFigureViewContainer)args[0];
            }
            m_ExtLOPool = NoiseFigureExtLOPool.Instance;

            // The keys must exist before AddKeys adds them and before UpdateSetupKeys sets their
            // Enabled flags, so these calls stay in this order.
            this.CreateSoftkeys();
            this.AddKeys();

            this.Title = Application.ResourceCatalog.SoftpanelResources.ExtLOConfigTitle;
            // Clears the selection held by the view's active function while the panel is being
            // built.
            m_MeasView.ActiveFunction.SelectedObject = null;
            UpdateSetupKeys();
            this.HelpContext = 27405;
        }

        #region private methods
        /// <summary>
        /// Without the license the choice follows the DUT type: an Amplifier enables only the
        /// system downconverter LO key, and any other type enables only the DUT LO key. With the
        /// license set, neither key is touched and both keep their current Enabled state.
        /// </summary>
        private void UpdateSetupKeys()
        {
            if (!m_2FPLicense.Value)
            {
                if ((DUTTypes)m_DUT.Value == DUTTypes.Amplifier)
                {
                    m_SysDownconvLOSetupKey.Enabled = true;
                    m_DUTLOSetupKey.Enabled = false;
                }
                else
                {
                    m_SysDownconvLOSetupKey.Enabled = false;
                    m_DUTLOSetupKey.Enabled = true;
                }
            }

        }

        private void AddKeys()
        {
            this.Add(this.m_DUTLOSetupKey);
            this.Add(this.m_SysDownconvLOSetupKey);
            this.Add(this.m_DeleteExtLOKey);
            this.Add(this.m_AddExtLOToListKey);
            this.Add(this.m_VerifyConnectionKey);
        }

        private void CreateSoftkeys()
        {

            // Each field is still null when it is passed in. The factory's returned instance
            // replaces it, and every setup line below relies on that instance.
            this.m_DUTLOSetupKey = SoftKeyInfoFactory.CreateInstance(this.m_DUTLOSetupKey);
            this.m_SysDownconvLOSetupKey = SoftKeyInfoFactory.CreateInstance(this.m_SysDownconvLOSetupKey);
            this.m_DeleteExtLOKey = SoftKeyInfoFactory.CreateInstance(this.m_DeleteExtLOKey);
            this.m_AddExtLOToListKey = SoftKeyInfoFactory.CreateInstance(this.m_AddExtLOToListKey);
            this.m_VerifyConnectionKey = SoftKeyInfoFactory.CreateInstance(this.m_VerifyConnectionKey);

            //m_DUTLOSetupKey
            m_DUTLOSetupKey.Name = "m_DUTLOSetupKey";
            m_DUTLOSetupKey.ButtonStyle = BranchStyle.ExecuteThenActivateNamedPanel;

            m_DUTLOSetupKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.DUTLOSetup);

            // The true flag is the only thing that separates this branch from the system
            // downconverter branch, which opens the same panel type with false.
            m_DUTLOSetupKey.BranchContext = new SoftPanelActivationInfo(typeof(MultiExtLOSetupPanelInfo), new object[] { m_MeasView, true });
            // The Position values order the keys: add at 0, delete at 1, verify at 2, DUT LO setup
            // at 4 and system downconverter LO setup at 5.
            m_DUTLOSetupKey.Position = 4;
            m_DUTLOSetupKey.HelpContext = 28069;


            //m_SysDownconvLOSetupKey
            m_SysDownconvLOSetupKey.Name = "m_DUTLOSetupKey";
            m_SysDownconvLOSetupKey.ButtonStyle = BranchStyle.ExecuteThenActivateNamedPanel;

            m_SysDownconvLOSetupKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.SysDownconvLOSetup);


            m_SysDownconvLOSetupKey.BranchContext = new SoftPanelActivationInfo(typeof(MultiExtLOSetupPanelInfo), new object[] { m_MeasView, false });
            m_SysDownconvLOSetupKey.Position = 5;
            m_SysDownconvLOSetupKey.HelpContext = 28070;

            //m_DeleteExtLOKey
            m_DeleteExtLOKey.Name = "m_DeleteExtLOKey";
            m_DeleteExtLOKey.ButtonStyle = ImmediateActionStyle.Action;

            m_DeleteExtLOKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.DeleteHighlightedExtLO);

            // Deletion happens only through OnDeleteClicked, which asks the user for confirmation
            // first.
            m_DeleteExtLOKey.Click += new EventHandler(OnDeleteClicked);
            m_DeleteExtLOKey.Position = 1;
            m_DeleteExtLOKey.HelpContext = 28067;

            //m_AddExtLOToListKey
            m_AddExtLOToListKey.Name = "m_AddExtLOToListKey";
            m_AddExtLOToListKey.ButtonStyle = BranchStyle.ExecuteThenActivateNamedPanel;

            m_AddExtLOToListKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.AddExtLOToList);

            // Opens the add panel with only the view container as its argument.
            m_AddExtLOToListKey.BranchContext = new SoftPanelActivationInfo(typeof(MultiExtLOAddExtLOPanelInfo), new object[] { m_MeasView });
            m_AddExtLOToListKey.Position = 0;
            m_AddExtLOToListKey.HelpContext = 28053;

            //m_VerifyConnectionKey
            m_VerifyConnectionKey.Name = "m_VerifyConnectionKey";
            m_VerifyConnectionKey.ButtonStyle = ImmediateActionStyle.Action;

            m_VerifyConnectionKey.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.VerifyCurrentExtLOConnection);

            // Starts the connection check in the background. The key stays pressed until
            // OnVerifyCompleted resets it.
            m_VerifyConnectionKey.Click +=new EventHandler(OnVerifyClicked);
            m_VerifyConnectionKey.Position = 2;
            m_VerifyConnectionKey.HelpContext = 28068;


        }

        /// <summary>
        /// Attaches to the controller's completion event only when the measurement is a
        /// NoiseFigureMeasurement whose ExtLOController is a NoiseFigureMultiExtLOController.
        /// Otherwise only the two parameter handlers are attached.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            var meas = m_MeasView.Measurement as NoiseFigure.NoiseFigureMeasurement;
            if (meas != null)
            {
                var ctrl = meas.ExtLOController as NoiseFigureMultiExtLOController;
                if (ctrl != null)
                {
                    ctrl.VerifyConnectionCompleted += new EventHandler(OnVerifyCompleted);
                }
            }

            m_2FPLicense.AfterValueChanged += new EventHandler(TwoFPLicenseChanged);
            m_DUT.AfterValueChanged += new EventHandler(DUTValueChanged);
        }


        private void DUTValueChanged(object sender, EventArgs e)
        {
            UpdateSetupKeys();
        }
        private void TwoFPLicenseChanged(object sender, EventArgs e)
        {
            UpdateSetupKeys();
        }
        /// <summary>
        /// Mirrors ConnectEvents. Removing a newly created EventHandler works because delegates
        /// compare equal by target and method, so each handler added there is removed here.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            var meas = m_MeasView.Measurement as NoiseFigure.NoiseFigureMeasurement;
            if (meas != null)
            {
                var ctrl = meas.ExtLOController as NoiseFigureMultiExtLOController;
                if (ctrl != null)
                {
                    ctrl.VerifyConnectionCompleted -= new EventHandler(OnVerifyCompleted);
                }
            }

            m_2FPLicense.AfterValueChanged -= new EventHandler(TwoFPLicenseChanged);
            m_DUT.AfterValueChanged -= new EventHandler(DUTValueChanged);
        }

        private void OnDeleteClicked(object sender, EventArgs e)
        {
            // Each format placeholder in the message resource receives a line break, and one more
            // line break is appended after the formatted text.
            string msg = string.Format(MessageResource.MsgDeleteExtLO,
                                        System.Environment.NewLine,
                                        System.Environment.NewLine,
                                        System.Environment.NewLine) + System.Environment.NewLine;
            // Only OK deletes. Cancel leaves the pool unchanged, but focus still returns to the
            // list below.
            if (System.Windows.Forms.MessageBox.Show(msg, MessageResource.MsgDeleteExtLOHeader, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                m_ExtLOPool.DeleteCurrentDevice();
            }

            // Focus goes back to the list only when the current window is an ExtLOSetupControl.
            var ctrl = m_MeasView.CurrentView.CurrentWindow as ExtLOSetupControl;
            if (ctrl != null)
            {
                ctrl.SetListViewFocus();
            }
        }
        private void OnVerifyClicked(object sender, EventArgs e)
        {
            var meas = m_MeasView.Measurement as NoiseFigure.NoiseFigureMeasurement;
            if (meas != null)
            {
                var ctrl = meas.ExtLOController as NoiseFigureMultiExtLOController;
                if (ctrl != null)
                {
                    // VerifyConnection runs on a thread pool thread with a null state argument, so
                    // the check does not run on the thread that handled the click.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ctrl.VerifyConnection));
                }
            }
            // The key shows as pressed until the controller raises VerifyConnectionCompleted,
            // which OnVerifyCompleted handles.
            SetSoftKeyState(m_VerifyConnectionKey, SoftKeyStates.Pressed);

            var ctl = m_MeasView.CurrentView.CurrentWindow as ExtLOSetupControl;
            if (ctl != null)
            {
                ctl.SetListViewFocus();
            }            
        }

        private void OnVerifyCompleted(object sender, EventArgs e)
        {
            SetSoftKeyState(m_VerifyConnectionKey, SoftKeyStates.Normal);
        }


        /// <summary>
        /// Changes the visual state only when the key's control is an ImmediateActionButton. Any
        /// other control is left as it is.
        /// </summary>
        private void SetSoftKeyState(ISoftKeyInfo keyInfo, SoftKeyStates state)
        {
            ImmediateActionButton button = keyInfo.SoftKey as ImmediateActionButton;
            if (button != null)
            {
                button.KeyState = state;
            }
        }    
        #endregion

    }
}
