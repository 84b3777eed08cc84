/*
 * Provides the sweep setup soft panel for the ACP measurement, holding one rotary key that picks
 * normal or accuracy auto sweep time rules. The constructor builds the key, fills its choices and
 * hooks context events. On activation the panel binds the key to the "AcpAutoSweepTimeRules"
 * parameter and subscribes to sweep type and measurement method changes; deactivation and disposal
 * undo both. The two change handlers each set the panel's Enabled state, so whichever runs last
 * decides it.
 */
using System;
using Agilent.SA.MAC;
using Keysight.SA.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Acpr
{
    [DesignerCategory("")]
    public class SweepSetupPanel : AppCommon.SoftPanel
    {
        private IContainer components;
        /// <summary>
        /// Makes repeated Dispose calls return at once after the first completes.
        /// </summary>
        private bool m_isDisposed;
        private AppCommon.RotaryButton m_keyAutoSweepTimeRules;
        /// <summary>
        /// Read only in the Signal measurement method case, to get the measurement mode.
        /// </summary>
        private AcprMeasurement m_acprMeasurement;
        public SweepSetupPanel(InstInterfaces.IDataDictionary data, AcprMeasurement acprMeasurement)
            : base(data)
        {
            // Must run first, because BindData and the activation handlers use the key that it
            // creates.
            InitializeComponent();
            m_acprMeasurement = acprMeasurement;
            BindData();
            SubscribeEvents();
        }

        private void BindData()
        {
            // The order of AddElement calls sets the key's positions: Normal first, Accuracy
            // second.
            m_keyAutoSweepTimeRules.AddElement(SoftpanelResources.Norm, AutoSweepTimeRulesSelection.Normal);
            m_keyAutoSweepTimeRules.AddElement(SoftpanelResources.Accy, AutoSweepTimeRulesSelection.Accuracy);
        }

        private void SubscribeEvents()
        {
            // Current-context and previous-context events share the same handlers, so the panel
            // rebinds however it becomes active.
            ActiveContext += OnActivate;
            ActivePreviousContext += OnActivate;
            InActiveContext += OnInActivate;
            InActivePreviousContext += OnInActivate;
        }

        protected override void Dispose(bool disposing)
        {
            if (m_isDisposed)
                return;

            if (disposing)
            {
                #region Dispose Components
                if (components != null)
                {
                    components.Dispose();
                }
                #endregion Dispose Components

                #region Dispose UnManaged Components
                // Unsubscribes the handlers from the data dictionary parameters and clears the key
                // binding; it must come before the key is disposed and set to null, since it
                // writes to the key.
                OnInActivate(this, EventArgs.Empty);

                if (m_keyAutoSweepTimeRules != null)
                {
                    m_keyAutoSweepTimeRules.Dispose();
                    m_keyAutoSweepTimeRules = null;
                }
                #endregion Dispose UnManaged Components

            }

            components = null;
            base.Dispose(disposing);
            // Set only after base.Dispose, so the guard at the top covers later calls.
            m_isDisposed = true;
        }

        public AppCommon.RotaryButton AutoSweepTimeRulesKey
        {
            get { return m_keyAutoSweepTimeRules; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_keyAutoSweepTimeRules = new Agilent.SA.AppCommon.RotaryButton();
            this.SuspendLayout();
            // 
            // m_keyAutoSweepTimeRules
            // 
            this.m_keyAutoSweepTimeRules.BoolEnabled = false;
            this.m_keyAutoSweepTimeRules.BoolValue = false;
            this.m_keyAutoSweepTimeRules.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.RotaryLowerToUpper;
            this.m_keyAutoSweepTimeRules.DataEnabled = false;
            this.m_keyAutoSweepTimeRules.DataText = "DataText";
            this.m_keyAutoSweepTimeRules.EnumEnabled = false;
            this.m_keyAutoSweepTimeRules.EnumValue = null;
            this.m_keyAutoSweepTimeRules.HelpContext = -1;
            this.m_keyAutoSweepTimeRules.Hint = "";
            this.m_keyAutoSweepTimeRules.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_keyAutoSweepTimeRules.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unknown;
            this.m_keyAutoSweepTimeRules.LabelText1 = "Auto Sweep";
            this.m_keyAutoSweepTimeRules.LabelText2 = "Time Rules";
            this.m_keyAutoSweepTimeRules.Location = new System.Drawing.Point(1, 40);
            this.m_keyAutoSweepTimeRules.Name = "m_keyAutoSweepTimeRules";
            this.m_keyAutoSweepTimeRules.SelectedBooleanParameter = null;
            this.m_keyAutoSweepTimeRules.SelectedDataParameter = null;
            this.m_keyAutoSweepTimeRules.SelectedEnumParameter = null;
            this.m_keyAutoSweepTimeRules.SelectedKeyState = false;
            this.m_keyAutoSweepTimeRules.SupplementalText = "(Supplemental)";
            this.m_keyAutoSweepTimeRules.TabIndex = 0;
            this.m_keyAutoSweepTimeRules.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_keyAutoSweepTimeRules.UserEnabled = false;
            // 
            // SweepSetupPanel
            // 
            this.Controls.Add(this.m_keyAutoSweepTimeRules);
            this.Name = "SweepSetupPanel";
            this.Size = new System.Drawing.Size(156, 656);
            this.Title = "Sweep Setup";
            this.ResumeLayout(false);
        }
        #endregion

        private void OnActivate(object sender, EventArgs e)
        {
            // If the parameter is missing or not an enum parameter, the "as" cast yields null and
            // the key is left unbound.
            m_keyAutoSweepTimeRules.SelectedEnumParameter = m_data.SafeGet("AcpAutoSweepTimeRules") as IEnumParameter;
            
            IEnumParameter sweepType = m_data.SafeGet("MeasSweepTypeUI") as IEnumParameter;
            if (sweepType != null)
                sweepType.AfterValueChanged += OnSweepTypeChanged;

            IEnumParameter aclrMeasMethod = m_data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (aclrMeasMethod != null)
                aclrMeasMethod.AfterValueChanged += OnMeasMethodChanged;

            // Both handlers are called with null arguments so the enabled state matches the
            // current parameter values at once, not only after the next change.
            OnSweepTypeChanged(this, null);
            OnMeasMethodChanged(this, null);
        }

        private void OnInActivate(object sender, EventArgs e)
        {
            // Clears the binding so the key no longer shows or edits the parameter while inactive.
            m_keyAutoSweepTimeRules.SelectedEnumParameter = null;
            IEnumParameter sweepType = m_data.SafeGet("MeasSweepTypeUI") as IEnumParameter;
            if (sweepType != null)
                sweepType.AfterValueChanged -= OnSweepTypeChanged;

            IEnumParameter aclrMeasMethod = m_data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (aclrMeasMethod != null)
                aclrMeasMethod.AfterValueChanged -= OnMeasMethodChanged;
        }

        private void OnSweepTypeChanged(object sender, EventArgs e)
        {
            IEnumParameter sweepType = m_data.SafeGet("MeasSweepTypeUI") as IEnumParameter;
            if (sweepType != null)
            {
                // FFT breaks out to the line below and disables the panel; any other technique
                // enables it and returns, e.g. a non-FFT value sets Enabled to true.
                AcquisitionTech tech = (AcquisitionTech)sweepType.Value;
                switch (tech)
                {
                    case AcquisitionTech.FFT:
                        break;
                    default:
                        Enabled = true;
                        return;
                }
                Enabled = false;
            }
        }

        private void OnMeasMethodChanged(object sender, EventArgs e)
        {
            // The lambda rereads the parameter when it runs instead of capturing a value, so it
            // uses whatever the method is at that time.
            MethodInvoker enableSoftpanel = () =>
            {
                IEnumParameter measMethod = m_data.SafeGet("AcpMeasurementMethod") as IEnumParameter;
                if (measMethod != null)
                {
                    AclrEnum.MeasurementMethod val = (AclrEnum.MeasurementMethod)measMethod.Value;
                    switch (val)
                    {
                        // Nr5G, Evm and OtaTxportEvm enable both panel and key, the same result as
                        // the default case.
                        case AclrEnum.MeasurementMethod.Nr5G:
                            Enabled = true;
                            AutoSweepTimeRulesKey.Enabled = true;
                            break;
                        case AclrEnum.MeasurementMethod.Evm:
                            Enabled = true;
                            AutoSweepTimeRulesKey.Enabled = true;
                            break;
                        case AclrEnum.MeasurementMethod.OtaTxportEvm:
                            Enabled = true;
                            AutoSweepTimeRulesKey.Enabled = true;
                            break;
                        case AclrEnum.MeasurementMethod.Signal:
                            // Starts from the measurement mode; in Android mode it is replaced by
                            // the radio standard value, which is why the checks below compare
                            // against both MeasMode and RadioStandard values.
                            object mode = m_acprMeasurement.MeasurementMode;
                            if (m_acprMeasurement.MeasurementMode == MeasMode.Android)
                                mode = m_data.SafeGet<IEnumParameter>(Names.RadioStandard).Value;
                            // Example: Android mode with radio standard Nr5G matches
                            // RadioStandard.Nr5G, disables panel and key, and returns.
                            if (mode.Equals(MeasMode.Nr5G) || mode.Equals(RadioStandard.Nr5G))
                            {
                                Enabled = false;
                                AutoSweepTimeRulesKey.Enabled = false;
                                return;
                            }
                            else if (mode.Equals(MeasMode.Signal) || mode.Equals(RadioStandard.Signal))
                            {
                                Enabled = false;
                                AutoSweepTimeRulesKey.Enabled = false;
                                return;
                            }
                            // Any mode other than Nr5G or Signal enables panel and key.
                            Enabled = true;
                            AutoSweepTimeRulesKey.Enabled = true;
                            break;
                        // This method disables panel and key whatever the mode.
                        case AclrEnum.MeasurementMethod.OtaActiveAntennaSignal:
                            Enabled = false;
                            AutoSweepTimeRulesKey.Enabled = false;
                            break;
                        default:
                            Enabled = true;
                            AutoSweepTimeRulesKey.Enabled = true;
                            break;
                    }
                }
            };
            // The enable logic is handed to ControlsHelper.SafeBeginInvoke with this control
            // rather than run directly, since the handler is also raised from parameter change
            // events.
            ControlsHelper.SafeBeginInvoke(this, enableSoftpanel);
        }
    }
}
