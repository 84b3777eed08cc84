/*
 * Builds the soft-key panels for a QPSK EVM measurement: an Advanced setup panel with its IF gain
 * branch, a view panel with its polar-graph settings and vector/constellation leaf, and X scale
 * panels for three trace types. Each panel class builds its keys in a private AddKeys called from
 * its constructor. Each key is created through SoftKeyInfoFactory, labelled, bound to a named
 * parameter from the shared data dictionary and added in display order. Branch keys carry a
 * SoftPanelActivationInfo naming the panel type to open, so the Advanced panel leads to
 * EvmIfGainPanelInfo and the view panel leads to ViewSettingsPanelInfo, which leads on to
 * VecConstlnPanelInfo. XScalePanelInfo creates four unbound keys that its three subclasses bind to
 * their own parameters and help ids.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.AppCommon.MeasPanels.Finalize;
using Agilent.SA.AppCommon.MeasPanels.Setup;
using Agilent.SA.AppCommon.MeasPanels.View;
using Agilent.SA.AppCommon.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WcdmaEnums;
using Agilent.SA.Utils;
using Keysight.SA.Ccl.Framework.Converters;
using Keysight.SA.Ccl.Framework.Panels;
using Keysight.SA.Ccl.Resources;

namespace Agilent.SA.Measurements.QpskEvm {
    /// <summary>
    /// This is the Advanced softpanel for QPSK EVM measurement.
    /// </summary>
    internal class MeasSetupAdvancedPanelInfo : SoftPanelInfo {

        #region Member Declarations

        /// <summary>
        /// Active-function key bound to the "Alpha" double parameter; it is hidden in conformance
        /// test mode together with the RRC filter key.
        /// </summary>
        IActiveFunctionSoftKeyInfo m_AlphaButton;

        /// <summary>
        /// Active-function key bound to the "ChipRate" frequency parameter; unlike the two filter
        /// keys, its visibility does not depend on the measurement mode.
        /// </summary>
        IActiveFunctionSoftKeyInfo m_ChipRateButton;

        /// <summary>
        /// IF gain key: its selection is bound to "IFGainAuto", while OnUpdateIfGain rewrites its
        /// readback text from the separate "IFGain" on/off parameter.
        /// </summary>
        IAutoOneOfNSoftKeyInfo m_IfGainButton;

        /// <summary>
        /// Two-element rotary key that writes an EvmResultIqOffsetType value to
        /// "QpskEvmResultIqOffsetFp".
        /// </summary>
        IRotarySoftKeyInfo m_keyEvmResultIqOffset;

        /// <summary>
        /// On/Off rotary key bound to the dictionary entry whose key is the
        /// SoftpanelResources.RrcFilter text.
        /// </summary>
        IRotarySoftKeyInfo m_keyRrcFilter;

        /// <summary>
        /// Owning measurement; AddKeys reads its QpskMeasMode to decide whether the filter keys are
        /// shown.
        /// </summary>
        private QpskEvmMeasurement _theMeasurement;

        /// <summary>
        /// High/low gain flag that drives the IF gain readback; every use checks it for null, so a
        /// dictionary without "IFGain" still yields a working panel.
        /// </summary>
        readonly IBooleanParameter _ifgainOnOff;

        #endregion Member Declarations

        #region Public Interface

        /// <summary>
        /// Constructor for the MeasSetupAdvancedPanelInfo which expects an IDataDictionary and measurement
        /// object in order to make the Advanced softkey panel.
        /// </summary>
        /// <param name="data">The IDataDictionary in order to get the correct parameters for making AF buttons and RDTs.</param>
        /// <param name="meas">The measurement that owns the panel.</param>
        public MeasSetupAdvancedPanelInfo(IDataDictionary data, QpskEvmMeasurement meas)
            : base(data, new Object[] { data, meas }) {
            // The measurement must be stored before AddKeys runs, because AddKeys reads its mode.
            _theMeasurement = meas;
            _ifgainOnOff = _dataDictionary.SafeGet<IBooleanParameter>("IFGain");
            // AddKeys must run before the handlers below are hooked up, since OnUpdateIfGain
            // writes to m_IfGainButton and only AddKeys creates it.
            AddKeys();

            // Refreshes the IF gain readback after each change of the gain parameter; this is
            // skipped when the parameter is absent.
            if (_ifgainOnOff != null)
                AddEventInfo(_ifgainOnOff, OnUpdateIfGain, "AfterValueChanged", true);

            // The same refresh is also assigned as the ActiveContext handler, so the readback is
            // set from the current value on that path as well, not only on value changes; until
            // then it shows the "Low Gain" default set in AddKeys.
            ActiveContext = (sender, e) => OnUpdateIfGain(sender, e);
        }

        /// <summary>
        /// Maps the boolean gain flag to readback text: true gives "High Gain" and false gives "Low
        /// Gain". When the parameter was not found it does nothing, so the previous readback stays.
        /// </summary>
        private void OnUpdateIfGain(object sender, EventArgs e) {
            if (_ifgainOnOff != null) {
                m_IfGainButton.Readback1 = (_ifgainOnOff.Value == true) ? "High Gain" : "Low Gain";
            }
        }

        /// <summary>
        /// Creates the Advanced keys in display order: I/Q offset, RRC filter, alpha, chip rate, a
        /// blank slot and IF gain. It then assigns help ids to the panel and to each key. Each key
        /// is fully configured before Add, so it enters the panel with its labels and binding
        /// already in place.
        /// </summary>
        private void AddKeys() {
            this.Name = "MeasSetupAdvanced";
            Title = SoftpanelResources.AdvancedTitle;

            {
                // The field is still null when it is passed to the factory; the returned instance
                // replaces it.
                m_keyEvmResultIqOffset = SoftKeyInfoFactory.CreateInstance(m_keyEvmResultIqOffset);
                m_keyEvmResultIqOffset.Name = "m_keyEvmResultIqOffset";
                m_keyEvmResultIqOffset.ButtonStyle = RotaryStyle.Horizontal;
                m_keyEvmResultIqOffset.LabelText1 = "EVM Result";
                m_keyEvmResultIqOffset.LabelText2 = "I/Q Offset";
                // Each element pairs its label with the EvmResultIqOffsetType value that the key
                // writes to the bound enum parameter.
                m_keyEvmResultIqOffset.AddElement("Std",EvmResultIqOffsetType.Std);
                m_keyEvmResultIqOffset.AddElement("Exclude", EvmResultIqOffsetType.Exclude);
                m_keyEvmResultIqOffset.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("QpskEvmResultIqOffsetFp");
                Add(m_keyEvmResultIqOffset);
            }
            {
                m_keyRrcFilter = SoftKeyInfoFactory.CreateInstance(m_keyRrcFilter);
                m_keyRrcFilter.Name = "m_keyRrcFilter\t";
                m_keyRrcFilter.ButtonStyle = RotaryStyle.Vertical;
                m_keyRrcFilter.LabelText1 = SoftpanelResources.RrcFilter;
                m_keyRrcFilter.AddElement("On", "Off");
                m_keyRrcFilter.SelectedBooleanParameter = (IBooleanParameter)this._dataDictionary[SoftpanelResources.RrcFilter];
                Add(m_keyRrcFilter);
                // Both filter keys are hidden in conformance test mode. The mode is read once,
                // here in the constructor path, so visibility reflects the mode at construction
                // time.
                if (_theMeasurement.QpskMeasMode == MeasMode.ConformanceTest)
                    m_keyRrcFilter.Visible = false;
                else
                    m_keyRrcFilter.Visible = true;
            }
            {
                m_AlphaButton = SoftKeyInfoFactory.CreateInstance(m_AlphaButton);
                m_AlphaButton.Name = "m_AlphaButton";
                m_AlphaButton.ButtonStyle = ActiveFunctionStyle.Vertical;
                m_AlphaButton.LabelText1 = "Filter Alpha";
                m_AlphaButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("Alpha");
                Add(m_AlphaButton);
                // Same conformance-test rule as the RRC filter key, so the two filter settings
                // appear or disappear together.
                if (_theMeasurement.QpskMeasMode == MeasMode.ConformanceTest)
                    m_AlphaButton.Visible = false;
                else
                    m_AlphaButton.Visible = true;
            }
            {
                m_ChipRateButton = SoftKeyInfoFactory.CreateInstance(m_ChipRateButton);
                m_ChipRateButton.Name = "m_ChipRateButton";
                m_ChipRateButton.ButtonStyle = ActiveFunctionStyle.Vertical;
                m_ChipRateButton.LabelText1 = "Chip Rate";
                m_ChipRateButton.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IFrequencyParameter>("ChipRate");
                Add(m_ChipRateButton);
            }
            // Leaves an empty key slot between the chip rate key and the IF gain key.
            AddBlankKey();
            {
                m_IfGainButton = SoftKeyInfoFactory.CreateInstance(m_IfGainButton);
                m_IfGainButton.Name = "m_IfGainButton";
                m_IfGainButton.LabelText1 = SoftpanelResources.IfGain;
                // Default readback that is shown until OnUpdateIfGain reads the actual gain
                // parameter.
                m_IfGainButton.Readback1 = "Low Gain";
                // Pressing this key opens EvmIfGainPanelInfo, the branch panel holding the
                // IfGainAuto, HighGain and LowGain keys.
                m_IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(EvmIfGainPanelInfo)); ;
                m_IfGainButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
                // The key is shown only when IoUtils reports IF gain as available; the readback
                // handlers are hooked up either way.
                m_IfGainButton.Visible = IoUtils.IFGainIsAvailable;
                Add(m_IfGainButton);
            }
            // Help ids are assigned only after every key exists, because each line below
            // dereferences a key created above.
            HelpContext = 17581;
            m_keyEvmResultIqOffset.HelpContext = 17536;
            m_IfGainButton.HelpContext = 17582;
            m_keyRrcFilter.HelpContext = 17557;
            m_AlphaButton.HelpContext = 17539;
            m_ChipRateButton.HelpContext = 17540;
        }
        #endregion Public Interface

    }

    /// <summary>
    /// The branch soft panel info to IF Gain soft panel.
    /// 
    /// For QPSK EVM
    /// </summary>
    internal class EvmIfGainPanelInfo : IfGainPanelInfo {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">The QPSK EVM Data Dictionary which will provide the mapping for the RDT's.</param>
        public EvmIfGainPanelInfo(IDataDictionary data)
            : base(data) {
            // The base constructor has already created the IfGainAuto, HighGain and LowGain keys,
            // so only help ids are set here. The panel id matches the IF gain key on the Advanced
            // panel, and the high and low keys share one id.
            HelpContext = 17582;

            IfGainAuto.HelpContext = 17537;
            HighGain.HelpContext = 17538;
            LowGain.HelpContext = 17538;
        }
    }

    /// <summary>
    /// The panel to specify the View related softkeys for QPSK EVM
    /// </summary>
    internal class EvmViewDisplayPanelInfo : ViewDisplayPanelInfo {

        #region Member Declarations

        /// <summary>
        /// Immediate-action key for the I/Q error view; AddKeys gives it the ViewSelect.Error data.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_ErrorButton;

        /// <summary>
        /// Double-height key that both selects the I/Q measured view and branches to
        /// ViewSettingsPanelInfo for the polar-graph options.
        /// </summary>
        IOneOfNSelectionBranchSoftKeyInfo m_IQPolarButton;

        #endregion Member Declarations

        #region Public Interface

        /// <summary>
        /// Constructor sets up the panel for the QPSK EVM
        /// </summary>
        /// <param name="data">The dictionary used for the QPSK EVM.</param>
        /// <param name="view">The Measurement View container.</param>
        public EvmViewDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer view)
            : base(data, view) {
            AddKeys();
        }

        #endregion Public Interface

        #region Helpers

        /// <summary>
        /// Adds the two view keys, then links them into one mutually exclusive group bound to the
        /// "ViewSwitch" enum parameter through their ButtonData values.
        /// </summary>
        private void AddKeys() {
            {
                m_IQPolarButton = SoftKeyInfoFactory.CreateInstance(m_IQPolarButton);
                m_IQPolarButton.Name = "m_IQPolarButton";
                m_IQPolarButton.ButtonStyle = BranchStyle.Double;
                m_IQPolarButton.LabelText1 = "I/Q Measured";
                m_IQPolarButton.LabelText2 = "Polar Graph";
                m_IQPolarButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsPanelInfo));
                this.Add(m_IQPolarButton);
            }

            {
                m_ErrorButton = SoftKeyInfoFactory.CreateInstance(m_ErrorButton);
                m_ErrorButton.Name = "m_ErrorButton";
                m_ErrorButton.ButtonStyle = ImmediateActionStyle.Single;
                m_ErrorButton.LabelText1 = "I/Q Error";
                this.Add(m_ErrorButton);
            }

            HelpContext = 17521;
            m_IQPolarButton.HelpContext = 17546;
            m_ErrorButton.HelpContext = 17585;

            // Used only below, as the binding of the one-of-N group.
            IEnumParameter initialViewSelect = _dataDictionary.SafeGet<IEnumParameter>("ViewSwitch");

            // Each ButtonData holds the ViewSelect value the group associates with that key:
            // IQMeasured for the polar key and Error for the error key.
            m_IQPolarButton.ButtonData = (ViewSelect)ViewSelect.IQMeasured;
            m_ErrorButton.ButtonData = (ViewSelect)ViewSelect.Error;

            // The list order follows the order in which the keys were added to the panel.
            var listOfButtons = new OneOfNInfoList(m_IQPolarButton, m_ErrorButton);

            listOfButtons.BindParameter = (IParameter)initialViewSelect;

            this.OneOfNInfoListCollection.Add(listOfButtons);
        }

        #endregion Helpers
    }

    /// <summary>
    /// This is the leaf panel for the I/Q Polar Graph button.  It consists of Vec/Constln,
    /// Interpolation, I/Q Chips, Chip Offset, 45 Degree Rotation, and Vector keys that
    /// are applicable to the Polar Graph.
    /// </summary>
    internal class ViewSettingsPanelInfo : SoftPanelInfo {
        #region Member Declarations

        /// <summary>
        /// On/Off rotary key bound to the "Interpolation" boolean parameter.
        /// </summary>
        IRotarySoftKeyInfo m_Interpolation;

        /// <summary>
        /// On/Off rotary key bound to the boolean parameter named "45DegRot".
        /// </summary>
        IRotarySoftKeyInfo m_fortyfiveDegRot;

        /// <summary>
        /// Active-function key bound to the "ChipOffset" integer parameter.
        /// </summary>
        IActiveFunctionSoftKeyInfo m_ChipOffset;

        /// <summary>
        /// Active-function key bound to the "IqChips" integer parameter.
        /// </summary>
        IActiveFunctionSoftKeyInfo m_IqChips;

        /// <summary>
        /// On/Off rotary key bound to "FullVector", labelled on two lines.
        /// </summary>
        IRotarySoftKeyInfo m_FullVector;

        /// <summary>
        /// Branch key bound to the shared "VecAndConstln" enum; pressing it opens
        /// VecConstlnPanelInfo to change that choice.
        /// </summary>
        IOneOfNBranchSoftKeyInfo m_IqPolarVecConstln;

        #endregion Member Declarations

        #region Public Interface

        /// <summary>
        /// Constructor for ViewSettingsPanel panel.  It uses the QPSK EVM data for the 
        /// Chip Offset, I/Q Chips, and Interpolation buttons.
        /// </summary>
        /// <param name="data">The QPSK EVM Dictionary.</param>
        public ViewSettingsPanelInfo(IDataDictionary data)
            : base(data) {
            AddKeys();
        }

        #endregion Public Interface

        #region Helpers

        /// <summary>
        /// Builds the polar-graph keys in this order: Vec/Constln branch, chip offset, I/Q chips,
        /// interpolation, +45° rotation and full vector. Each key is bound to its own dictionary
        /// parameter, and help ids are assigned at the end.
        /// </summary>
        private void AddKeys() {
            Title = "View Settings";
            Name = "_viewSettings";

            {
                m_IqPolarVecConstln = SoftKeyInfoFactory.CreateInstance(m_IqPolarVecConstln);
                m_IqPolarVecConstln.Name = "m_IqPolarVecConstln";
                m_IqPolarVecConstln.ButtonStyle = OneOfNBranchStyle.Double;
                m_IqPolarVecConstln.LabelText1 = "I/Q Polar";
                m_IqPolarVecConstln.LabelText2 = "Vec/Constln";
                // Readback starts empty; the key's selection comes from the bound enum parameter.
                m_IqPolarVecConstln.Readback1 = "";
                m_IqPolarVecConstln.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("VecAndConstln");
                m_IqPolarVecConstln.BranchContext = new SoftPanelActivationInfo(typeof(VecConstlnPanelInfo));
                Add(m_IqPolarVecConstln);
            }
            {
                m_ChipOffset = SoftKeyInfoFactory.CreateInstance(m_ChipOffset);
                m_ChipOffset.Name = "m_ChipOffset";
                m_ChipOffset.ButtonStyle = ActiveFunctionStyle.Vertical;
                m_ChipOffset.LabelText1 = "Chip Offset";
                m_ChipOffset.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>("ChipOffset");
                Add(m_ChipOffset);
            }
            {
                m_IqChips = SoftKeyInfoFactory.CreateInstance(m_IqChips);
                m_IqChips.Name = "m_IqChips";
                m_IqChips.ButtonStyle = ActiveFunctionStyle.Vertical;
                m_IqChips.LabelText1 = "I/Q Chips";
                m_IqChips.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IIntParameter>("IqChips");
                Add(m_IqChips);
            }
            {
                m_Interpolation = SoftKeyInfoFactory.CreateInstance(m_Interpolation);
                m_Interpolation.Name = "m_Interpolation";
                m_Interpolation.ButtonStyle = RotaryStyle.Vertical;
                m_Interpolation.LabelText1 = "Interpolation";
                m_Interpolation.AddElement("On", "Off");
                m_Interpolation.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Interpolation");
                Add(m_Interpolation);
            }
            {
                m_fortyfiveDegRot = SoftKeyInfoFactory.CreateInstance(m_fortyfiveDegRot);
                m_fortyfiveDegRot.Name = "m_fortyfiveDegRot";
                m_fortyfiveDegRot.ButtonStyle = RotaryStyle.Vertical;
                m_fortyfiveDegRot.LabelText1 = "+45° Rotation";
                m_fortyfiveDegRot.AddElement("On", "Off");
                m_fortyfiveDegRot.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("45DegRot");
                Add(m_fortyfiveDegRot);
            }
            {
                m_FullVector = SoftKeyInfoFactory.CreateInstance(m_FullVector);
                m_FullVector.Name = "m_FullVector";
                m_FullVector.ButtonStyle = RotaryStyle.Horizontal;
                m_FullVector.LabelText1 = "Full Vector";
                m_FullVector.LabelText2 = "(Background)";
                m_FullVector.AddElement("On", "Off");
                m_FullVector.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FullVector");
                Add(m_FullVector);
            }
            HelpContext = 17522;
            // The Vec/Constln key shares the panel's help id, as every key on VecConstlnPanelInfo
            // does.
            m_IqPolarVecConstln.HelpContext = 17522;
            m_IqChips.HelpContext = 17523;
            m_ChipOffset.HelpContext = 17524;
            m_Interpolation.HelpContext = 17525;
            m_fortyfiveDegRot.HelpContext = 17526;
            m_FullVector.HelpContext = 17527;
        }

        #endregion Helpers
    }

    /// <summary>
    /// This is the leaf panel for the Vec/Constln button.  It consists of Vector &amp;
    /// Constellation, Vector and Constellation buttons.
    /// </summary>
    internal class VecConstlnPanelInfo : SoftPanelInfo {

        #region Member Declarations

        IOneOfNSelectionSoftKeyInfo m_Vector;

        IOneOfNSelectionSoftKeyInfo m_VecAndConstln;

        IOneOfNSelectionSoftKeyInfo m_Constln;

        /// <summary>
        /// The same enum parameter the Vec/Constln key on ViewSettingsPanelInfo binds to. When it
        /// is missing, the keys are still added but get no button data or binding.
        /// </summary>
        readonly IEnumParameter _vectConstln;

        #endregion Member Declarations

        #region Public Interface

        /// <summary>
        /// This is the constructor.  It does nothing more than call the base class'
        /// constructor and AddKeys().
        /// </summary>
        /// <param name="data">This is the data dictionary to reference when getting
        /// parameter values.</param>
        public VecConstlnPanelInfo(IDataDictionary data)
            : base(data) {
            // Fetched before AddKeys, because AddKeys uses it to decide whether to assign button
            // data and bind the group.
            _vectConstln = data.SafeGet<IEnumParameter>("VecAndConstln");
            AddKeys();
        }

        #endregion Public Interface

        #region Helpers

        /// <summary>
        /// Adds three mutually exclusive display-mode keys. Each key's click calls Previous() to
        /// leave this leaf panel, while the group bound below ties the keys to the enum parameter.
        /// </summary>
        private void AddKeys() {
            Title = "Vec/Constln";
            Name = "_vectConstln";
            HelpContext = 17522;
            {
                m_VecAndConstln = SoftKeyInfoFactory.CreateInstance(m_VecAndConstln);
                m_VecAndConstln.Name = "m_VecAndConstln";
                m_VecAndConstln.ButtonStyle = ImmediateActionStyle.Double;
                m_VecAndConstln.LabelText1 = "Vector &&";
                m_VecAndConstln.LabelText2 = "Constellation";
                m_VecAndConstln.Click = (s, e) => Previous();
                m_VecAndConstln.HelpContext = 17522;
                Add(m_VecAndConstln);
            }
            {
                m_Vector = SoftKeyInfoFactory.CreateInstance(m_Vector);
                m_Vector.Name = "m_Vector";
                m_Vector.ButtonStyle = ImmediateActionStyle.Single;
                m_Vector.LabelText1 = "Vector";
                m_Vector.Click = (s, e) => Previous(); ;
                m_Vector.HelpContext = 17522;
                Add(m_Vector);
            }
            {
                m_Constln = SoftKeyInfoFactory.CreateInstance(m_Constln);
                m_Constln.Name = "m_Constln";
                m_Constln.ButtonStyle = ImmediateActionStyle.Single;
                m_Constln.LabelText1 = "Constellation";
                m_Constln.Click = (s, e) => Previous();
                m_Constln.HelpContext = 17522;
                Add(m_Constln);
            }

            // Button data and binding are both skipped when the parameter is missing; the group
            // itself is added either way.
            if (_vectConstln != null) {
                // Each key carries the VecConstlnEnum value that matches its label.
                m_VecAndConstln.ButtonData = (VecConstlnEnum)VecConstlnEnum.VecAndConstln;
                m_Vector.ButtonData = (VecConstlnEnum)VecConstlnEnum.Vector;
                m_Constln.ButtonData = (VecConstlnEnum)VecConstlnEnum.Constln;
            }

            // The group order matches the order the keys were added: combined first, then vector,
            // then constellation.
            var vecConstGroup = new OneOfNInfoList(m_VecAndConstln, m_Vector, m_Constln);
            if (_vectConstln != null) {
                vecConstGroup.BindParameter = (IParameter)_vectConstln;
            }
            OneOfNInfoListCollection.Add(vecConstGroup);
        }

        #endregion Helpers
    }

    /// <summary>
    /// This is the branch panel for the X scale setting of EVM and magnitute error.
    /// </summary>
    internal class XScalePanelInfo : SoftPanelInfo {

        #region Member Declarations
        /// <summary>
        /// Protected so subclasses can bind these keys and set their help ids after the base
        /// constructor has built them.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_ScalePerDiv;

        protected IActiveFunctionSoftKeyInfo m_RefValue;

        protected IRotarySoftKeyInfo m_RefPosition;

        protected IRotarySoftKeyInfo m_AutoScale;

        #endregion Member Declarations

        #region Public Interface

        /// <summary>
        /// This is the constructor.  It calls the base class' constructor and
        /// AddKeys().
        /// </summary>
        /// <param name="data">This is the data dictionary from which the hookups should happen for parameters.</param>
        public XScalePanelInfo(IDataDictionary data)
            : base(data) {

            AddKeys();
        }

        #endregion Public Interface

        #region Helpers

        /// <summary>
        /// Creates the reference value, scale per division, reference position and auto scale keys
        /// with labels only. Parameter bindings and key help ids are left for the subclasses to
        /// set.
        /// </summary>
        private void AddKeys() {
            Title = SoftpanelResources.XScale;
            Name = "_xscale";
            {
                m_RefValue = SoftKeyInfoFactory.CreateInstance(m_RefValue);
                m_RefValue.Name = "m_RefValue";
                m_RefValue.ButtonStyle = ActiveFunctionStyle.Vertical;
                m_RefValue.LabelText1 = SoftpanelResources.RefValue;

                Add(m_RefValue);
            }
            {
                m_ScalePerDiv = SoftKeyInfoFactory.CreateInstance(m_ScalePerDiv);
                m_ScalePerDiv.Name = "m_ScalePerDiv";
                m_ScalePerDiv.ButtonStyle = ActiveFunctionStyle.Vertical;
                m_ScalePerDiv.LabelText1 = SoftpanelResources.ScalePerDiv;

                Add(m_ScalePerDiv);
            }
            {
                m_RefPosition = SoftKeyInfoFactory.CreateInstance(m_RefPosition);
                m_RefPosition.Name = "m_RefPosition";
                m_RefPosition.ButtonStyle = RotaryStyle.Double;
                m_RefPosition.LabelText1 = SoftpanelResources.ReferencePosition;
                // The three elements map to XRefPosition.Left, Center and Right; the Center label
                // is shortened to "Ctr".
                m_RefPosition.AddElement("Left", XRefPosition.Left);
                m_RefPosition.AddElement("Ctr", XRefPosition.Center);
                m_RefPosition.AddElement("Right", XRefPosition.Right);

                Add(m_RefPosition);
            }
            {
                m_AutoScale = SoftKeyInfoFactory.CreateInstance(m_AutoScale);
                m_AutoScale.Name = "m_AutoScale";
                m_AutoScale.ButtonStyle = RotaryStyle.Vertical;
                m_AutoScale.LabelText1 = "Auto Scale";
                m_AutoScale.AddElement("On", "Off");

                Add(m_AutoScale);
            }
            
        }

        #endregion Helpers
    }

    /// <summary>
    /// This is the X scale panel for the EVM
    /// </summary>
    internal class XScaleEvmPanelInfo : XScalePanelInfo {
        /// <summary>
        /// This is the constructor.  It calls the base class' constructor and
        /// AddKeys().
        /// </summary>
        /// <param name="data">This is the data dictionary from which the hookups should happen for parameters.</param>
        public XScaleEvmPanelInfo(IDataDictionary data)
            : base(data) {
            // Runs after the base constructor's AddKeys, so all four protected keys already exist.
            // All three subclasses share this panel help id but use their own per-key ids; this
            // one binds the keys to the parameters whose names end in "Evm".
            HelpContext = 17565;

            m_RefValue.HelpContext = 17502;
            m_ScalePerDiv.HelpContext = 17505;
            m_RefPosition.HelpContext = 17508;
            m_AutoScale.HelpContext = 17511;

            // Scale per division and reference value are double parameters, the position is an
            // enum and auto scale is a boolean, matching the key kinds the base class created.
            m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(
                "XScaleDivEvm");
            m_RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(
                "XScaleRefEvm");
            m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(
                "XScaleRefPosEvm"); 
            m_AutoScale.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(
                "XScaleAutoEvm");
        }
    }

    /// <summary>
    /// This is the X scale panel for the magnitude error
    /// </summary>
    internal class XScaleMagPanelInfo : XScalePanelInfo {
        /// <summary>
        /// This is the constructor.  It calls the base class' constructor and
        /// AddKeys().
        /// </summary>
        /// <param name="data">This is the data dictionary from which the hookups should happen for parameters.</param>
        public XScaleMagPanelInfo(IDataDictionary data)
            : base(data) {
            // Same layout as the EVM panel, but bound to the parameters whose names end in "Mag".
            HelpContext = 17565;

            m_RefValue.HelpContext = 17500;
            m_ScalePerDiv.HelpContext = 17503;
            m_RefPosition.HelpContext = 17506;
            m_AutoScale.HelpContext = 17509;
            
            m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(
                "XScaleDivMag");
            m_RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(
                "XScaleRefMag");
            m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(
                "XScaleRefPosMag");
            m_AutoScale.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(
                "XScaleAutoMag");
        }
    }

    /// <summary>
    /// This is the X scale panel for the phase error
    /// </summary>
    internal class XScalePhasePanelInfo : XScalePanelInfo {
        /// <summary>
        /// This is the constructor.  It calls the base class' constructor and
        /// AddKeys().
        /// </summary>
        /// <param name="data">This is the data dictionary from which the hookups should happen for parameters.</param>
        public XScalePhasePanelInfo(IDataDictionary data)
            : base(data) {
            // Same layout again, bound to the parameters whose names end in "Phase".
            HelpContext = 17565;

            m_RefValue.HelpContext = 17501;
            m_ScalePerDiv.HelpContext = 17504;
            m_RefPosition.HelpContext = 17507;
            m_AutoScale.HelpContext = 17510;
                                                                      
            m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(
                "XScaleDivPhase");
            m_RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(
                "XScaleRefPhase");
            m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(
                "XScaleRefPosPhase");
            m_AutoScale.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(
                "XScaleAutoPhase");
        }
    }
}
