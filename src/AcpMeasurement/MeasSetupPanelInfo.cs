/*
 * Builds the measurement setup soft panel. It holds averaging keys, a measurement-method choice, a
 * branch to the limits panel, standard and measurement preset keys, and an IF gain branch that is
 * added only where the platform supports IF gain. The constructor creates the keys and registers
 * OnActivated, which sets the IF gain readback from the IFGain parameter. While events are
 * connected, changes to IFGainAuto or IFGain post the same readback refresh through ParentControl.
 * The IF gain branch opens IfGainPanelInfo with OnIfGainKey as its argument, and OnIfGainKey sets
 * help IDs on that panel's keys.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.ApplicationFramework;
using Agilent.SA.FirmwareLoader;
using Agilent.SA.FirmwareLoader.PersonalityServices;
using Agilent.SA.FirmwareLoaderProxy.Service;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Utils.EmbeddedResource;
using Agilent.SA.DataInterface;
using Agilent.SA.DataInterface.Models;
using Agilent.SA.Measurements;
using Agilent.SA.Serialize;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    /// <summary>
    ///     Mesurement setup Panel in Spectrum App.
    /// </summary>
    internal class MeasSetupPanelInfo : SoftPanelInfo
    {
        #region Fields

        protected IActiveFunctionSoftKeyInfo m_AvgHoldNum;
        protected IRotarySoftKeyInfo m_AvgMode;
        protected IOneOfNMenuSoftKeyInfo m_measMethodKey;
        private IBranchSoftKeyInfo m_limitBranchKey;

        private IGreenSoftKeyInfo m_FlexCapMeasPreset;
        private IAutoOneOfNSoftKeyInfo m_IfGainButton;
        private IImmediateActionSoftKeyInfo m_standardSettingKey;

        #endregion

        #region Constructors

        public MeasSetupPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            InitializeSoftkeys();
            Name = "MeasSetupPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasSetup;
            HelpContext = 42136;
            ActiveContext = OnActivated;
        }

        #endregion

        private void InitializeSoftkeys()
        {
            //Avg 
            m_AvgHoldNum = SoftKeyInfoFactory.CreateInstance(m_AvgHoldNum);
            m_AvgHoldNum.ButtonStyle = ActiveFunctionStyle.Numeric;
            m_AvgHoldNum.LabelText1 = BtAcprResources.AvgHoldNumLabelText1;
            m_AvgHoldNum.BinaryLeftText = BtAcprResources.AvgHoldNumBinaryLeftText;
            m_AvgHoldNum.BinaryRightText = BtAcprResources.AvgHoldNumBinaryRightText;
            // Both parameters are read with the indexer and "as", so an entry of another type
            // leaves the binding null rather than throwing.
            m_AvgHoldNum.SelectedDataParameter = _dataDictionary["Average Number"] as IIntParameter;
            m_AvgHoldNum.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
            m_AvgHoldNum.Position = 0;

            m_AvgMode = SoftKeyInfoFactory.CreateInstance(m_AvgMode);
            m_AvgMode.ButtonStyle = RotaryStyle.Text;
            m_AvgMode.LabelText1 = BtAcprResources.AvgModeLabelText1;
            m_AvgMode.AddElement("Exp",ExpRepeatParameter.ExpRepeat.Exp);
            m_AvgMode.AddElement("Repeat",ExpRepeatParameter.ExpRepeat.Repeat);
            m_AvgMode.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;
            m_AvgMode.Position = 1;

            //Meas Method
            m_measMethodKey = SoftKeyInfoFactory.CreateInstance(m_measMethodKey);
            m_measMethodKey.ButtonStyle = OneOfNBranchStyle.Default;
            m_measMethodKey.AutoReturn = 1;
            m_measMethodKey.HelpContext = 42137;
            m_measMethodKey.LabelText1 = "Meas Method";
            m_measMethodKey.Param = _dataDictionary["MeasMethod"] as IEnumParameter;
            // Each measurement method is added with its own help ID.
            m_measMethodKey.Add(BluetoothEnums.MeasureMethod.Polar, 42180);
            m_measMethodKey.Add(BluetoothEnums.MeasureMethod.Rf, 42138);
            m_measMethodKey.Position = 0;
            Add(m_measMethodKey);

            //Limits
            m_limitBranchKey = SoftKeyInfoFactory.CreateInstance(m_limitBranchKey);
            m_limitBranchKey.ButtonStyle = BranchStyle.Default;
            m_limitBranchKey.HelpContext = 42140;
            m_limitBranchKey.LabelText1 = "Limits";
            m_limitBranchKey.Name = "m_limitBranchKey";
            m_limitBranchKey.Position = 3;
            // Pressing Limits opens LimitsPanelInfo through the branch context.
            m_limitBranchKey.BranchContext = new SoftPanelActivationInfo(typeof (LimitsPanelInfo));
            Add(m_limitBranchKey);

            // Preset
            m_standardSettingKey = SoftKeyInfoFactory.CreateInstance(m_standardSettingKey);
            m_standardSettingKey.ButtonStyle = ImmediateActionStyle.Split;
            m_standardSettingKey.HelpContext = 42145;
            m_standardSettingKey.LabelText1 = "Preset";
            m_standardSettingKey.LabelText2 = "Standard";
            m_standardSettingKey.Name = m_standardSettingKey.ToString();
            m_standardSettingKey.Click = StandardSetting_Clicked;
            m_standardSettingKey.UserEnabled = true ;
            m_standardSettingKey.Position = 4;
            Add(m_standardSettingKey);

            //Flex Meas Preset button
            m_FlexCapMeasPreset = SoftKeyInfoFactory.CreateInstance(m_FlexCapMeasPreset);
                m_FlexCapMeasPreset.ButtonStyle = GreenButtonStyle.Default;
                m_FlexCapMeasPreset.LabelText1 = "MeasPreset";
            m_FlexCapMeasPreset.Position = 5;
            m_FlexCapMeasPreset.Click = OnPresetClicked;
            m_FlexCapMeasPreset.HelpContext = 42146;
            Add(m_FlexCapMeasPreset);
		  
		  
		  // IF Gain
            // Check if IF gain is supported on the current platform
            if (IoUtils.IFGainIsAvailable)
            {
                // Add a button bar
                AddPageBreak();
            }

            // The IF gain key is created and configured on every platform, so UpdateIfGainReadback
            // always finds it. It is added and visible only when IoUtils.IFGainIsAvailable, placed
            // after a page break.
            m_IfGainButton = SoftKeyInfoFactory.CreateInstance(m_IfGainButton);
            m_IfGainButton.ButtonStyle = BranchStyle.Auto;
            m_IfGainButton.KeyState = SoftKeyStates.Normal;
            m_IfGainButton.HelpContext = 42147;
            m_IfGainButton.Name = "m_ifGainButton";
            m_IfGainButton.LabelText1 = "IF Gain";
            m_IfGainButton.SelectedKeyState = false; // must be false so the up-level button isn't highlighted
            m_IfGainButton.Readback1 = "Low Gain";
            m_IfGainButton.UserEnabled = false;
            m_IfGainButton.Visible = IoUtils.IFGainIsAvailable;
            // This is a direct cast, so a value of another type from SafeGet throws
            // InvalidCastException here.
            m_IfGainButton.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
            // The handler is passed as an argument to the opened IfGainPanelInfo; OnIfGainKey
            // expects that panel as sender.
            m_IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo),new object[]{new EventHandler(OnIfGainKey)});
            if (IoUtils.IFGainIsAvailable)
            {
                Add(m_IfGainButton);
            }
        }


        /// <summary>
        /// Looks up the current application from the service provider on every read; nothing is
        /// cached.
        /// </summary>
        protected Application.IApplication Application
        {
            get
            {
                IApplicationContainer applicationContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
                return applicationContainer.CurrentApplication as Application.IApplication;
            }
        }

        /// <summary>
        /// Null when there is no current application or when its current measurement is not a
        /// MeasurementBase.
        /// </summary>
        protected MeasurementBase Measurement
        {
            get
            {
                if (Application != null)
                {
                    return Application.CurrentMeasurement as MeasurementBase;
                }
                return null;
            }
        }

        #region Connect / Disconnect

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Both IFGainAuto and IFGain feed the same readback. A missing or non-boolean entry is
            // skipped rather than subscribed.
            var cal = _dataDictionary["IFGainAuto"] as IBooleanParameter;
            if (cal != null) cal.AfterValueChanged += OnIfGainValueChanged;
            var calpending = _dataDictionary["IFGain"] as IBooleanParameter ;
            if (calpending != null) calpending.AfterValueChanged += OnIfGainValueChanged ;
        }

        /// <summary>
        /// Looks both parameters up again by name and removes the handler that ConnectEvents added.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            var cal = _dataDictionary["IFGainAuto"] as IBooleanParameter;
            if (cal != null) cal.AfterValueChanged -= OnIfGainValueChanged;
            var calpending = _dataDictionary["IFGain"] as IBooleanParameter;
            if (calpending != null) calpending.AfterValueChanged -= OnIfGainValueChanged;
        }

        private void OnIfGainValueChanged(object sender, EventArgs e)
        {
            var self = this;
            // The readback update is posted through SafeBeginInvoke on ParentControl rather than
            // run directly in the parameter's event handler.
            ControlsHelper.SafeBeginInvoke(ParentControl,new MethodInvoker(() => self.UpdateIfGainReadback()));
        }
        #endregion

        protected void OnPresetClicked(object sender, EventArgs e)
        {
		
			// While AppHelpProvider.State is true the press returns at once. Otherwise a
			// FlexCapMeasPreset is requested, but only if a state manager service is registered.
			if(AppHelpProvider.State==true)
			{
			return;
			}
		IStateManager stateManager = InstrumentServiceProvider.GetService<IStateManager>();
            if (stateManager != null)
            {
                stateManager.Preset(PresetType.FlexCapMeasPreset);
            }
        }


        private void OnActivated(object sender, EventArgs ea)
        {
            UpdateIfGainReadback();
        }

        private void UpdateIfGainReadback()
        {
            // IFGain true shows "High Gain" and false shows "Low Gain". The value is read without
            // a null check, so IFGain must exist as a boolean parameter.
            var ifGainsel = _dataDictionary.SafeGet("IFGain") as IBooleanParameter;
            if (ifGainsel.Value) 
                m_IfGainButton.Readback1 = "High Gain";
            else
                m_IfGainButton.Readback1 = "Low Gain";
        }

        private void OnIfGainKey(object sender, EventArgs ea)
        {
            // Sets help IDs only when the sender is the opened IfGainPanelInfo; any other sender
            // is ignored.
            var afp = sender as IfGainPanelInfo;
            if (afp != null)
            {
                afp.HelpContext = 42148;
                afp.IfGainAuto.HelpContext = 42149;
                afp.HighGain.HelpContext = 42176;
                afp.LowGain.HelpContext = 42177;
            }
        }


              #region Virtual Methods
        /// <summary>
        /// Virtual, so a subclass can replace the standard preset action; the base version calls
        /// SenseStateFactory.StandSetting.
        /// </summary>
        protected virtual void StandardSetting_Clicked(object sender, EventArgs e)
        {
            SenseStateFactory.StandSetting();
        }
        #endregion

        private delegate void eventDelegate();
    }
}
