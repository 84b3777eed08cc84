/*
 * Builds a Y-scale soft-key panel on top of the amplitude Y-scale panel it extends.
 * CreateYScaleSoftkeyInfo first creates the reference value, scale-per-division,
 * reference-position, auto-scale and scale-type keys. UpdateDataParamters then binds each key to
 * the data-dictionary parameter that matches the current display view and focused window.
 * InitializePanel2 lays out a second page of keys in fixed slots and puts blank keys where a key
 * is missing. The scale-type key is shown only for the IQ window of the IQ error view, and its
 * click handler rebinds the value and per-division keys between the MER and EVM parameter pairs.
 */
using System;
using System.Windows.Forms;
using System.Xaml;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data.NonScpi;
using Agilent.SA.Dsp;
using Agilent.SA.Framework.SystemCoupling;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Utility;
using Agilent.SA.MeasurementUIX;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.VSA.ResourceCatalog;
using Agilent.SA.Measurements.ColorfulToolTip;
using Keysight.SA.Data;
using AppAccess = Agilent.SA.Measurements.AppAccess;
using AmplitudeYScalePanelInfo = Agilent.SA.Measurements.AmplitudeYScalePanelInfo;
using PowerReferenceTypes = Agilent.SA.Physics.PowerReferenceTypes;
using InstConfInterfaces = Agilent.SA.Framework.InstConfInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.VSA.LTE.UI.PropertyEditor;
using Agilent.SA.VSA.LTE.UI.ObjectModel;
using Agilent.SA.Measurements.InactiveDetector;
using Agilent.SA.Vsa.Interop;
using Agilent.SA.Types.Interop;
using Agilent.SA.Measurements.ViewModels.TraceControl;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.MeasurementUIX.ViewModels.TraceControl;
using Agilent.SA.MeasurementUIX.Services;
using Agilent.SA.Displays;
using Agilent.Sa.System.Components;
using Agilent.SA.Vsa.LTE.UI;
using Keysight.BlockSegmentationManagerDll.Blocks;
using Keysight.NativeServices;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    public class YScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// Rotary key that chooses between MER and EVM scaling. It is created in
        /// CreateAndInitScaleType, and InitializePanel2 checks it for null before adding it.
        /// </summary>
        private IRotarySoftKeyInfo m_YScaleType;
        /// <summary>
        /// Chains to the two-argument constructor with no arguments, so no callback is invoked and
        /// the help context keeps whatever the base constructor set.
        /// </summary>
        public YScalePanelInfo(IDataDictionary data) : this(data, null) { }
        public YScalePanelInfo(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            // Index 0, when non-null, is treated as an EventHandler and invoked with this panel
            // after the base constructor has run. Index 3, when present and positive, is cast to
            // int and becomes the panel's help context. A zero or negative value there leaves the
            // help context unchanged.
            if (constructorArgs != null && constructorArgs.Length > 0 &&
                constructorArgs[0] != null)
            {
                EventHandler spinnerControlInitialized = constructorArgs[0] as EventHandler;
                spinnerControlInitialized(this, EventArgs.Empty);
                if (constructorArgs.Length > 3 && ((int)constructorArgs[3]) > 0)
                {
                    this.HelpContext = ((int)constructorArgs[3]);
                }
            };
        }
        /// <summary>
        /// Empty override, so whatever the base Initialize does is not done for this panel.
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// The five CreateAndInit calls must come before UpdateDataParamters, because that method
        /// dereferences _refValue, _scalePerDiv, _refPosition and _autoScaling and sets their
        /// bindings.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            //YScaleRefValueButton
            CreateAndInitRefValue();

            //YScalePerDivButton
            CreateAndInitDivValue();

            // YScaleRefPosButton
            CreateAndInitRefPos();

            // AutoScaleButton
            CreateAndInitAutoScaling();

            CreateAndInitScaleType();

            UpdateDataParamters();
        }

        /// <summary>
        /// Offers Top, Ctr and Bot positions but binds no parameter here. UpdateDataParamters later
        /// picks the enum parameter behind this key according to the active view.
        /// </summary>
        protected override void CreateAndInitRefPos()
        {
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.LabelText1 = SoftpanelResources.ReferencePosition;

            _refPosition.AddElement(YRefPosition.Top.ToString(), YRefPosition.Top);
            _refPosition.AddElement(YRefPosition.Ctr.ToString(), YRefPosition.Ctr);
            _refPosition.AddElement(YRefPosition.Bot.ToString(), YRefPosition.Bot);
        }

        protected void CreateAndInitScaleType()
        {
            m_YScaleType = SoftKeyInfoFactory.CreateInstance(m_YScaleType);
            m_YScaleType.ButtonStyle = RotaryStyle.TEXTSTYLE;
            m_YScaleType.LabelText1 = SoftpanelResources.ScaleType;
            m_YScaleType.UserEnabled = true;
            // The MER entry is added first and EVM second, which sets the order the rotary key
            // steps through.
            m_YScaleType.AddElement(ScaleType.MER.ToString(), ScaleType.MER);
            m_YScaleType.AddElement(ScaleType.EVM.ToString(), ScaleType.EVM);
            m_YScaleType.Click = new EventHandler(OnYScaleTypeClick);
            // Binds the key to the shared YScaleType parameter, so its displayed choice follows
            // the stored value.
            m_YScaleType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YScaleType");
            m_YScaleType.HelpContext = 31220;

            // Visibility is decided once, when the key is built. Only the IQ-focused window of the
            // IQError view shows it; for example, the Spectrum window of IQError hides it.
            if ((_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.IQError) &&
                _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value.Equals(IqErrorQuadWindowTypeEnum.IQ))){
                    m_YScaleType.Visible = true;

            }else{
                    m_YScaleType.Visible = false;
            }

        }

        /// <summary>
        /// Builds the second page. Slots are filled in a fixed order: scale type, reference offset,
        /// microwave path control, internal preamp, reference position, then auto scaling. A blank
        /// key stands in for any missing key so that the keys after it keep their positions.
        /// </summary>
        protected override void InitializePanel2()
        {
            _internalPreamp = SoftKeyInfoFactory.CreateInstance(_internalPreamp);
            _internalPreamp.LabelText1 = SoftpanelResources.Internal;
            _internalPreamp.LabelText2 = SoftpanelResources.Preamp;
            _internalPreamp.ButtonStyle = BranchStyle.TERMINATED_WITH_EARLY_TERMINATION;
            _internalPreamp.Enabled = true;
            _internalPreamp.KeyState = SoftKeyStates.Normal;
            _internalPreamp.Name = "_internalPreamp";
            _internalPreamp.UserEnabled = true;
            // The preamp key is visible only when neither front-end gain nor RF input power
            // ranging is available.
            _internalPreamp.Visible = !IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable;
            _internalPreamp.BranchContext = new SoftPanelActivationInfo(typeof(InternalPreAmpPanelInfo));
            _internalPreamp.HelpContext = 3036;

            //YScale Type
            if (m_YScaleType != null)
            {
                this.Add(m_YScaleType);
            }
            else
            {
                AddBlankKey();
            }

            if (_refOffset != null)
            {
                this.Add(_refOffset);
            }
            else
            {
                AddBlankKey();
            }

            // MicroWavePathControl
            if (_dataDictionary.Contains("Microwave Path Control"))
            {
                // This key exists only when the dictionary holds the parameter. Its Enabled and
                // Visible states copy the parameter's Enabled flag as it stands when the panel is
                // built; they are not updated here later.
                IEnumParameter microWavePath = _dataDictionary.SafeGet<IEnumParameter>("Microwave Path Control");

                _microwavePathControl = SoftKeyInfoFactory.CreateInstance(_microwavePathControl);
                _microwavePathControl.LabelText1 = SoftpanelResources.MicroWavePathCtrl;
                _microwavePathControl.ButtonStyle = OneOfNBranchStyle.TRIPLET;
                _microwavePathControl.Enabled = microWavePath.Enabled;
                _microwavePathControl.KeyState = SoftKeyStates.Normal;
                _microwavePathControl.Name = _microwavePathControl.ToString();
                _microwavePathControl.Visible = microWavePath.Enabled;
                _microwavePathControl.SelectedEnumParameter = microWavePath;
                _microwavePathControl.BranchContext = new SoftPanelActivationInfo(typeof(MicrowavePathControlPanelInfo));
                _microwavePathControl. HelpContext = 4027;
                this.Add(_microwavePathControl);
            }
            else
            {
                AddBlankKey();
            }

            // Added unconditionally, even when hidden, so the preamp always occupies its slot
            // between the microwave path key and the reference position key.
            this.Add(_internalPreamp);

            // YRefPos
            if (_refPosition != null)
            {
                this.Add(_refPosition);
            }
            else
            {
                AddBlankKey();
            }

            //YAutoScale
            if (_autoScaling != null)
            {
                this.Add(_autoScaling);
            }
            else
            {
                AddBlankKey();
            }
        }

        /// <summary>
        /// Binds the value, per-division, reference-position and auto-scale keys to the parameter
        /// set of the active view. For views listed as having no adjustable scale, the keys are
        /// hidden instead. Burst, and any view type not listed, leave the current bindings
        /// untouched. Nothing here sets Visible back to true.
        /// </summary>
        protected virtual void UpdateDataParamters()
        {
            switch (_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value)
            {
                case ViewType.FlatnessDiff:
                case ViewType.SpectralFlatness:
                case ViewType.FreqErrorVsSymbol:
                    _refValue.Visible = false;
                    _scalePerDiv.Visible = false;
                    _refPosition.Visible = false;
                    _autoScaling.Visible = false;
                    break;
                case ViewType.IQError:
                    // In the IQError view, the focused quadrant window selects the parameter set.
                    // For example, Spectrum binds the LogSpectrum parameters with help contexts
                    // 31104, 31112, 31122 and 31129. EVMVsSymbol and MagErrorVsSymbol hide all
                    // four keys.
                    switch (_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value)
                    {
                        case IqErrorQuadWindowTypeEnum.IQ:
                            // Only the value and per-division keys follow the MER/EVM choice.
                            // Reference position and auto scaling stay on the LogMERVsSubcarr
                            // parameters for both types.
                            if (_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.MER))
                            {
                                _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                                _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                            }
                            else
                            {
                                _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                                _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                            }
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogMERVsSubcarr");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter> ("YAutoScalingLogMERVsSubcarr");
                            // The help contexts for the IQ window are the same whichever scale
                            // type is selected.
                            _refValue.HelpContext = 31103;
                            _scalePerDiv.HelpContext = 31111;
                            _refPosition.HelpContext = 31121;
                            _autoScaling.HelpContext = 31128;
                            break;
                        case IqErrorQuadWindowTypeEnum.Spectrum:
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogSpectrum");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogSpectrum");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogSpectrum");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter> ("YAutoScalingLogSpectrum");
                            _refValue.HelpContext = 31104;
                            _scalePerDiv.HelpContext = 31112;
                            _refPosition.HelpContext = 31122;
                            _autoScaling.HelpContext = 31129;
                            break;
                        case IqErrorQuadWindowTypeEnum.EVMVsSymbol:
                        case IqErrorQuadWindowTypeEnum.MagErrorVsSymbol:
                            _refValue.Visible = false;
                            _scalePerDiv.Visible = false;
                            _refPosition.Visible = false;
                            _autoScaling.Visible = false;
                            break;
                    }
                    break;
                case ViewType.FrequencyResponse:
                     // WindowFocus_FR selects the Amplitude, Phase or GD parameter set. A window
                     // value not listed here leaves the previous bindings in place.
                     switch (_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR").Value)
                    {
                        case ChannelFreqResponseWindowTypeEnum.Amplitude:
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsSubcarr");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsSubcarr");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsSubcarr");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter> ("YAutoScalingLogAMPVsSubcarr");
                            _refValue.HelpContext = 31105;
                            _scalePerDiv.HelpContext = 31113;
                            _refPosition.HelpContext = 31123;
                            _autoScaling.HelpContext = 31130;
                             break;
                        case ChannelFreqResponseWindowTypeEnum.Phase:
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinPhaseVsSubcarr");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinPhaseVsSubcarr");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinPhaseVsSubcarr");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter> ("YAutoScalingLinPhaseVsSubcarr");
                            _refValue.HelpContext = 31106;
                            _scalePerDiv.HelpContext = 31114;
                            _refPosition.HelpContext = 31124;
                            _autoScaling.HelpContext = 31131;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GD:
                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinGDVsSubcarr");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinGDVsSubcarr");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLinGDVsSubcarr");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter> ("YAutoScalingLinGDVsSubcarr");
                            _refValue.HelpContext = 31107;
                             _scalePerDiv.HelpContext = 31115;
                             _refPosition.HelpContext = 31125;
                             _autoScaling.HelpContext = 31132;
                             break;
                    }
                    break;

                // AM/AM compensation uses the amplitude-versus-time parameter set.
                case ViewType.AMAMCompensation:
                    _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogAMPVsTime");
                    _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogAMPVsTime");
                    _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogAMPVsTime");
                    _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter> ("YAutoScalingLogAMPVsTime");
                    _refValue.HelpContext = 31108;
                    _scalePerDiv.HelpContext = 31116;
                    _refPosition.HelpContext = 31126;
                    _autoScaling.HelpContext = 31133;
                    break;
                case ViewType.Burst:
                    break;
                // The Magnitude view uses the MER-versus-time parameter set with help contexts
                // 31218 to 31222, skipping 31220, which the scale-type key uses.
                case ViewType.Magnitude:

                            _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsTime");
                            _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsTime");
                            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPositionLogMERVsTime");
                            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter> ("YAutoScalingLogMERVsTime");
                            _refValue.HelpContext = 31218;
                            _scalePerDiv.HelpContext = 31219;
                            _refPosition.HelpContext = 31221;
                            _autoScaling.HelpContext = 31222;
                    break;


            }

        }
        /// <summary>
        /// Acts only in the IQ window of the IQError view and rebinds only the value and
        /// per-division keys and their help contexts. Reference position and auto scaling are left
        /// as they are. It reads the stored YScaleType and binds the pair for the opposite type:
        /// with EVM stored it selects the LogMER pair, and with MER stored it selects the LinEVM
        /// pair, which is the reverse of the mapping in UpdateDataParamters.
        /// </summary>
        protected void OnYScaleTypeClick(object sender, EventArgs e)
        {
            if ((_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.IQError) &&
                _dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value.Equals(IqErrorQuadWindowTypeEnum.IQ))){
                if (_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.EVM))
                {
                    _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLogMERVsSubcarr");
                    _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLogMERVsSubcarr");
                }
                else
                {
                    _refValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YRefValueLinEVMVsSubcarr");
                    _scalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("YScaleDivLinEVMVsSubcarr");
                }
                _refValue.HelpContext = 31103;
                _scalePerDiv.HelpContext = 31111;

            }
        }


        /// <summary>
        /// These getters return the base-class fields as they stand without creating anything, so
        /// read them after CreateYScaleSoftkeyInfo has run. The attenuation key returned further
        /// down is not created by this class.
        /// </summary>
        public IActiveFunctionSoftKeyInfo YScaleRefValueButton
        {
            get
            {
                return _refValue;
            }
        }
        public IActiveFunctionSoftKeyInfo YScaleDivButton
        {
            get
            {
                return _scalePerDiv;
            }
        }
        public IRotarySoftKeyInfo YScaleRefPosButton
        {
            get
            {
                return _refPosition;
            }
        }
        public IRotarySoftKeyInfo AutoScalingButton
        {
            get
            {
                return _autoScaling;
            }
        }
        public IBranchSoftKeyInfo AttenuationButton
        {
            get
            {
                return _attenuation;
            }
        }
    }
}
