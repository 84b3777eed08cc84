/*
 * Builds the calibration setup soft panel for the noise figure measurement. The user and internal
 * calibration keys form a one-of-N group bound to the calibration type parameter, next to separate
 * apply-calibration and delete-user-calibration keys. Changes to the USB preamp and system
 * downconverter parameters re-evaluate the internal calibration key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.NoiseFigure
{
	/// <summary>
	/// Calibration Setup SoftPanel for the Noise Figure Measurement
	/// </summary>
	public class CalSetupPanelInfo : SoftPanelInfo
	{

        /// <summary>
        /// Branches to the user calibration panel and stands for CalType.User within the one-of-N
        /// group.
        /// </summary>
        protected IOneOfNSelectionBranchSoftKeyInfo m_UserCal;

        protected IOneOfNSelectionSoftKeyInfo m_IntCal;

        protected IRotarySoftKeyInfo m_ApplyCal;

        protected IImmediateActionSoftKeyInfo m_DeleteUserCal;

        private NoiseFigureMeasurement m_Meas;

        private IBooleanParameter m_UsbPreampConnected;
        private IBooleanParameter m_SystemDownconv;

		/// <summary>
		/// Constructor
		/// </summary>
        public CalSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd, object[] args)
            : base(dd, args)
		{
            // args[0] must be the owning NoiseFigureMeasurement, or the cast throws; the delete
            // key forwards its clicks to this object.
            m_Meas = (NoiseFigureMeasurement)args[0];
            m_UsbPreampConnected = dd.SafeGet<IBooleanParameter>("External Usb Preamp Connected");
            m_SystemDownconv = dd.SafeGet<IBooleanParameter>("SysDownConv");

            // Initialize component
            InitializeComponent();

            // Runs after InitializeComponent because the keys are created there, and until then
            // these fields are null.
            m_UserCal.ButtonData = CalType.User;
            m_IntCal.ButtonData = CalType.Internal;

            // Only the user and internal keys join the group, so the apply and delete keys are not
            // tied to the calibration type parameter.
            OneOfNInfoList betaOneOfNList = new OneOfNInfoList();
            betaOneOfNList.Add(m_UserCal);
            betaOneOfNList.Add(m_IntCal);
            {
                betaOneOfNList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.CalibrationType);
            }

            this.OneOfNInfoListCollection.Add(betaOneOfNList);

            this.Name = @"CalSetup";
            this.Title = SoftpanelResources.CalSetupTitle;
            this.HelpContext = 27463;

            // A change to either parameter re-runs UpdateInternalCalKey, so the internal key
            // follows the current hardware state.
            AddEventInfo(m_UsbPreampConnected, new EventHandler(UsbPreampConnectionValueChanged), "AfterValueChanged", true);
            AddEventInfo(m_SystemDownconv, new EventHandler(SysDownconvValueChanged), "AfterValueChanged", true);

		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		protected virtual void InitializeComponent()
		{
            this.m_UserCal = SoftKeyInfoFactory.CreateInstance(this.m_UserCal);
            this.m_IntCal = SoftKeyInfoFactory.CreateInstance(this.m_IntCal);
            this.m_ApplyCal = SoftKeyInfoFactory.CreateInstance(this.m_ApplyCal);
            this.m_UserCal.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Present;
            this.m_UserCal.Enabled = true;
            this.m_UserCal.HelpContext = 27464;
            this.m_UserCal.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Uncheckable;
            this.m_UserCal.SetMultilineLabels(SoftpanelResources.UserCal);
            this.m_UserCal.BranchContext = new SoftPanelActivationInfo(typeof(UserCalPanelInfo));
            this.m_UserCal.Name = "_userCal";
            this.m_UserCal.Position = 0;
            this.m_UserCal.UserEnabled = false;
            this.m_UserCal.Visible = true;
            base.Add(this.m_UserCal);
            this.m_IntCal.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Present;
            this.m_IntCal.Enabled = true;
            this.m_IntCal.HelpContext = 27468;
            this.m_IntCal.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Uncheckable;
            this.m_IntCal.SetMultilineLabels(SoftpanelResources.InternalCal);
            this.m_IntCal.Name = "_intCal";
            this.m_IntCal.Position = 1;
            this.m_IntCal.UserEnabled = true;
            this.m_IntCal.Visible = true;
            base.Add(this.m_IntCal);
            this.m_ApplyCal.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.OnOff;
            this.m_ApplyCal.Enabled = false;
            this.m_ApplyCal.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Unchecked;
            this.m_ApplyCal.SetMultilineLabels(SoftpanelResources.ApplyCalibration);
            this.m_ApplyCal.Name = "_applyCal";
            this.m_ApplyCal.Position = 2;
            this.m_ApplyCal.Visible = true;
            this.m_ApplyCal.HelpContext = 27470;

            IOnOffParameter applyCalParm = null;
            applyCalParm = _dataDictionary.SafeGet<IOnOffParameter>("ApplyCal");
            if (applyCalParm != null)
            {
                m_ApplyCal.AddElement(SoftpanelResources.On, OnOffValue.On);
                m_ApplyCal.AddElement(SoftpanelResources.Off, OnOffValue.Off);
                m_ApplyCal.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("ApplyCal");
                m_ApplyCal.Enabled = applyCalParm.Enabled;
            }

            base.Add(this.m_ApplyCal);
            this.m_DeleteUserCal = SoftKeyInfoFactory.CreateInstance(this.m_DeleteUserCal);
            this.m_DeleteUserCal.Name = "_deleteUserCal";
            this.m_DeleteUserCal.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Dangerous;
            this.m_DeleteUserCal.Position = 6;
            this.m_DeleteUserCal.SetMultilineLabels(SoftpanelResources.ClearUserCalData);
            this.m_DeleteUserCal.Click += this.DeleteUserCalClicked;
            this.m_DeleteUserCal.HelpContext = 27471;

            base.Add(this.m_DeleteUserCal);

		}

        private void DeleteUserCalClicked(object sender, EventArgs s)
        {
            // The panel does no clearing itself; the measurement passed in through args[0]
            // performs it.
            m_Meas.DoDeleteUserCal();
        }
        
        private void UsbPreampConnectionValueChanged(object sender, EventArgs e)
        {
            UpdateInternalCalKey();
        }

        private void SysDownconvValueChanged(object sender, EventArgs e)
        {
            UpdateInternalCalKey();
        }

        /// <summary>
        /// With RF input power ranging available, the internal key is disabled and hidden.
        /// Otherwise it is enabled only when internal calibration is valid and the system
        /// downconverter is off. For example, a valid calibration with the downconverter on still
        /// leaves the key disabled.
        /// </summary>
        private void UpdateInternalCalKey()
        {
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_IntCal.Enabled = false;
                m_IntCal.Visible = false;
            }
            else
            {
                m_IntCal.Enabled = (NoiseFigureFunctions.IsInternalCalValid(_dataDictionary) && !m_SystemDownconv.Value);
            }
        }

	}
}
