/*
 * Builds a soft-key panel for RMS RCE limits: an Off/On key for the overall limit state, a
 * composite limit key with Auto/Man and a number, and seven numeric limit keys. The panel's key
 * objects are created once, in the constructor. The keys are then pointed at the "Radio Device"
 * entry of per-device parameter arrays in the data dictionary. ConnectEvents binds the keys
 * immediately and re-binds them whenever the radio device changes. DisconnectEvents stops that
 * re-binding.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Implementation of RmsRceLimitPanelInfo
    /// </summary>
    public class RmsRceLimitPanelInfo : SoftPanelInfo
    {
        #region Instance Data

        /// <summary>
        /// Key objects live for the panel's lifetime, but BindData replaces the parameters they are
        /// bound to whenever the radio device changes.
        /// </summary>
        private IRotarySoftKeyInfo m_rmsRCELimitOnOffButton;
        private IActiveFunctionSoftKeyInfo m_compositeRmsRCELimitButton;
        private IActiveFunctionSoftKeyInfo m_QPSK1by2LimitButton;
        private IActiveFunctionSoftKeyInfo m_QPSK3by4LimitButton;
        private IActiveFunctionSoftKeyInfo m_16QAM1by2LimitButton;
        private IActiveFunctionSoftKeyInfo m_16QAM3by4LimitButton;
        private IActiveFunctionSoftKeyInfo m_64QAM1by2LimitButton;
        private IActiveFunctionSoftKeyInfo m_64QAM2by3LimitButton;
        private IActiveFunctionSoftKeyInfo m_64QAM3by4LimitButton;
        #endregion

        #region Construction

        /// <summary>Constructor</summary>
        public RmsRceLimitPanelInfo(IDataDictionary data) : base(data)
        {
            // The keys must exist before BindData runs, because BindData writes to every key field
            // without a null check.
            InitializeComponent();
        }

        #endregion

        #region Public Methods
        #endregion

        #region Protected Members

        /////////////////////////////////////
        //Overriden Function@RmsRceLimitPanelInfo
        /////////////////////////////////////
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // This subscription makes a device change re-point every key at that device's entries.
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            radioDevice.AfterValueChanged += radioDevice_ValueChanged;

            // The keys are bound once here so that they reflect the device selected before the
            // handler was attached.
            BindData();
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // The same handler that ConnectEvents attached is removed here, so the panel stops
            // re-binding while it is disconnected.
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            radioDevice.AfterValueChanged -= radioDevice_ValueChanged;
        }

        #endregion

        #region Private Methods

        /////////////////////////////////
        //Function@RmsRceLimitPanelInfo
        /////////////////////////////////
        private void BindData()
        {
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            // The enum value, cast to int, indexes every per-device array below. For example,
            // device value 2 selects element [2] of each of the nine arrays. Each array therefore
            // needs an entry for every device value.
            int radioDeviceIndex = (int)radioDevice.Value;
            m_rmsRCELimitOnOffButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("SetupRmsRceLimitState").Value[radioDeviceIndex] as IBooleanParameter;
            // The composite key takes two bindings: a boolean for its Auto/Man state and a double
            // for its numeric limit.
            m_compositeRmsRCELimitButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("SetupRmsRceCompositeLimitState").Value[radioDeviceIndex] as IBooleanParameter;
            m_compositeRmsRCELimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupRmsRceCompositeLimit").Value[radioDeviceIndex] as IDoubleParameter;
            // Each of the seven remaining keys is bound only to a double, which matches their
            // NumericOnly style.
            m_QPSK1by2LimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupRmsRceQpsk1by2Limit").Value[radioDeviceIndex] as IDoubleParameter;
            m_QPSK3by4LimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupRmsRceQpsk3by4Limit").Value[radioDeviceIndex] as IDoubleParameter;
            m_16QAM1by2LimitButton.SelectedDataParameter =_dataDictionary.SafeGet<IDoubleParameterArray>("SetupRmsRce16Qam1by2Limit").Value[radioDeviceIndex] as IDoubleParameter;
            m_16QAM3by4LimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupRmsRce16Qam3by4Limit").Value[radioDeviceIndex] as IDoubleParameter;
            m_64QAM1by2LimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupRmsRce64Qam1by2Limit").Value[radioDeviceIndex] as IDoubleParameter;
            m_64QAM2by3LimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupRmsRce64Qam2by3Limit").Value[radioDeviceIndex] as IDoubleParameter;
            m_64QAM3by4LimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameterArray>("SetupRmsRce64Qam3by4Limit").Value[radioDeviceIndex] as IDoubleParameter;
        }

        /// <summary>InitializeComponent</summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(RmsRceLimitPanelInfo));
            m_rmsRCELimitOnOffButton = SoftKeyInfoFactory.CreateInstance(m_rmsRCELimitOnOffButton);
            m_compositeRmsRCELimitButton = SoftKeyInfoFactory.CreateInstance(m_compositeRmsRCELimitButton);
            m_QPSK1by2LimitButton = SoftKeyInfoFactory.CreateInstance(m_QPSK1by2LimitButton);
            m_QPSK3by4LimitButton = SoftKeyInfoFactory.CreateInstance(m_QPSK3by4LimitButton);
            m_16QAM1by2LimitButton = SoftKeyInfoFactory.CreateInstance(m_16QAM1by2LimitButton);
            m_16QAM3by4LimitButton = SoftKeyInfoFactory.CreateInstance(m_16QAM3by4LimitButton);
            m_64QAM1by2LimitButton = SoftKeyInfoFactory.CreateInstance(m_64QAM1by2LimitButton);
            m_64QAM2by3LimitButton = SoftKeyInfoFactory.CreateInstance(m_64QAM2by3LimitButton);
            m_64QAM3by4LimitButton = SoftKeyInfoFactory.CreateInstance(m_64QAM3by4LimitButton);
            m_rmsRCELimitOnOffButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.OffOn;
            m_rmsRCELimitOnOffButton.HelpContext = 20259;
            m_rmsRCELimitOnOffButton.LabelText1 = rm.GetString("m_rmsRCELimitOnOffButton.LabelText1");
            m_rmsRCELimitOnOffButton.Name = "m_rmsRCELimitOnOffButton";
            m_rmsRCELimitOnOffButton.AddElement("On", "Off");
            m_compositeRmsRCELimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Both;
            m_compositeRmsRCELimitButton.BinaryLeftText = "Auto";
            m_compositeRmsRCELimitButton.BinaryRightText = "Man";
            m_compositeRmsRCELimitButton.HelpContext = 20260;
            m_compositeRmsRCELimitButton.LabelText1 = rm.GetString("m_compositeRmsRCELimitButton.LabelText1");
            m_compositeRmsRCELimitButton.Name = "m_compositeRmsRCELimitButton";
            m_QPSK1by2LimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumericOnly;
            m_QPSK1by2LimitButton.HelpContext = 20261;
            m_QPSK1by2LimitButton.LabelText1 = rm.GetString("m_QPSK1by2LimitButton.LabelText1");
            m_QPSK1by2LimitButton.Name = "m_QPSK1by2LimitButton";
            m_QPSK3by4LimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumericOnly;
            m_QPSK3by4LimitButton.HelpContext = 20262;
            m_QPSK3by4LimitButton.LabelText1 = rm.GetString("m_QPSK3by4LimitButton.LabelText1");
            m_QPSK3by4LimitButton.Name = "m_QPSK3by4LimitButton";
            m_16QAM1by2LimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumericOnly;
            m_16QAM1by2LimitButton.HelpContext = 20263;
            m_16QAM1by2LimitButton.LabelText1 = rm.GetString("m_16QAM1by2LimitButton.LabelText1");
            m_16QAM1by2LimitButton.Name = "m_16QAM1by2LimitButton";
            m_16QAM3by4LimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumericOnly;
            m_16QAM3by4LimitButton.HelpContext = 20264;
            m_16QAM3by4LimitButton.LabelText1 = rm.GetString("m_16QAM3by4LimitButton.LabelText1");
            m_16QAM3by4LimitButton.Name = "m_16QAM3by4LimitButton";
            m_64QAM1by2LimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumericOnly;
            m_64QAM1by2LimitButton.HelpContext = 20265;
            m_64QAM1by2LimitButton.LabelText1 = rm.GetString("m_64QAM1by2LimitButton.LabelText1");
            m_64QAM1by2LimitButton.Name = "m_64QAM1by2LimitButton";
            m_64QAM2by3LimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumericOnly;
            m_64QAM2by3LimitButton.HelpContext = 20266;
            m_64QAM2by3LimitButton.LabelText1 = rm.GetString("m_64QAM2by3LimitButton.LabelText1");
            m_64QAM2by3LimitButton.Name = "m_64QAM2by3LimitButton";
            m_64QAM3by4LimitButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumericOnly;
            m_64QAM3by4LimitButton.HelpContext = 20267;
            m_64QAM3by4LimitButton.LabelText1 = rm.GetString("m_64QAM3by4LimitButton.LabelText1");
            m_64QAM3by4LimitButton.Name = "m_64QAM3by4LimitButton";

            Add(m_rmsRCELimitOnOffButton);
            Add(m_compositeRmsRCELimitButton);
            Add(m_QPSK1by2LimitButton);
            Add(m_QPSK3by4LimitButton);
            Add(m_16QAM1by2LimitButton);
            Add(m_16QAM3by4LimitButton);
            Add(m_64QAM1by2LimitButton);
            Add(m_64QAM2by3LimitButton);
            Add(m_64QAM3by4LimitButton);
            HelpContext = 20377;
            Name = "RmsRceLimitPanelInfo";
            Title = rm.GetString("$this.Title");
        }

        /// <summary>
        /// The event arguments are ignored, because BindData reads the current device straight from
        /// the dictionary.
        /// </summary>
        private void radioDevice_ValueChanged(object sender, EventArgs e)
        {
            BindData();
        }

        #endregion
    }
}
