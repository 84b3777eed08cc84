/*
 * Builds the amplitude soft panel for the noise figure measurement and keeps its keys pointed at
 * the right data parameters. The constructor reads the layout once. It fills page one with the
 * trace selector, reference value, scale per division, auto scaling and either the range or the
 * attenuation key. Outside meter view it adds a second page with reference position and internal
 * preamp; in meter view the preamp key moves onto page one instead. BindDynamicKeys then rebinds
 * the variable keys, and runs again whenever the selected trace changes. A second handler copies
 * the internal preamp state into the preamp key's readback.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.AppCommon;
using Agilent.SAPhysics;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaEngine;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// User interface attributes for an amplitude panel.
    /// </summary>
    public class AmplitudePanelInfo : SoftPanelInfo
    {
        #region Members
        /// <summary>
        /// Rotary key choosing trace 1 or 2; BindDynamicKeys hides it in meter view.
        /// </summary>
        protected IRotarySoftKeyInfo m_SelectedTraceKeyInfo;
        /// <summary>
        /// Its bound parameter is swapped by BindDynamicKeys, and it is made the panel's active
        /// function at construction and after every trace change.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_RefLevel;
        protected IActiveFunctionSoftKeyInfo m_ScalePerDiv;
        /// <summary>
        /// Created on page one in meter view and on page two otherwise, so it exists in every
        /// layout; ChangeIntPreamp depends on that when it writes the readback.
        /// </summary>
        protected IAutoOneOfNSoftKeyInfo m_PreAmpMode;
        /// <summary>
        /// On/Off key bound by BindDynamicKeys to the meter view flag or to the selected trace's
        /// own auto scaling flag.
        /// </summary>
        protected IRotarySoftKeyInfo m_AutoScale;
        /// <summary>
        /// Created only by InitPage2, so it stays null in meter view; BindDynamicKeys touches it
        /// only outside meter view.
        /// </summary>
        protected IRotarySoftKeyInfo m_RefPosition;
        /// <summary>
        /// Only one of m_Attenuation and m_Range is created and added, depending on whether RF
        /// input power ranging is available.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_Attenuation;
        private IBranchSoftKeyInfo m_Range;
        private IEnumParameter m_Layout;
        /// <summary>
        /// Layout captured at construction. Rebinding goes by this value rather than the live
        /// layout parameter, so the bindings always match the keys that were built. For example, a
        /// panel built in meter view has no m_RefPosition and must keep taking the meter view
        /// branch even if the layout parameter later changes.
        /// </summary>
        private NoiseFigureEnums.Layout m_BuiltLayout;
        #endregion

        #region Construction and overrides
        /// <summary>
        /// Create a new instance of the amplitude panel
        /// </summary>
        /// <param name="dd">dictionary reference</param>
        /// <param name="args">arguments for the constructor</param>
        public AmplitudePanelInfo(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            m_Layout = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Layout);
            m_BuiltLayout = (NoiseFigureEnums.Layout)(m_Layout.Value as object);

            // Page one holds positions 0 to 5, plus 6 in meter view. Page two restarts at position
            // 0 and is built only outside meter view.
            InitPage1();
            if ((NoiseFigureEnums.Layout)(m_Layout.Value as object) != NoiseFigureEnums.Layout.METER_VIEW)
            {
                AddPageBreak();
                InitPage2();
            }

            // Must run after both pages exist because it writes to keys created there. It
            // overwrites the initial noise figure bindings set by the Initialize methods.
            BindDynamicKeys();

            IEnumParameter is_selectedTrace = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
            IBooleanParameter is_intPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");

            // A selected trace change rebinds the keys; an internal preamp change only updates the
            // preamp key's readback text.
            AddEventInfo(is_selectedTrace, SelectedTraceValueChanged, "AfterValueChanged", true);
            AddEventInfo(is_intPreamp, IntPreampValueChanged, "AfterValueChanged", true);

            ActiveFunction = m_RefLevel;
            Name = "AmplitudePanel";
            Title = SoftpanelResources.Amplitude;
            HelpContext = 27516;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Points the reference value, scale per division, auto scaling and reference position keys
        /// at the parameters for the layout the panel was built with and, outside meter view, for the selected
        /// trace's data type. Only the bound parameters and help contexts change; the keys keep
        /// their positions.
        /// </summary>
        private void BindDynamicKeys()
        {
            IEnumParameter is_selectedTrace = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);
            IEnumParameter is_trace1DataType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
            IEnumParameter is_trace2DataType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
            IEnumParameter is_layout = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.Layout);

            // Meter view ignores the selected trace. It binds the meter view reference, scale and
            // auto scaling parameters and hides the trace key. The reference position key is left
            // alone because this layout never creates it.
            if (m_BuiltLayout == NoiseFigureEnums.Layout.METER_VIEW)
            {
                m_AutoScale.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingMeterView);

                m_RefLevel.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.meterViewYRefValue);
                m_RefLevel.HelpContext = 28000;

                m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.meterViewYScalePerDiv);
                m_ScalePerDiv.HelpContext = 28001;

                m_SelectedTraceKeyInfo.Visible = false;
                m_AutoScale.HelpContext = 28002;

            }
            else
            {
                m_AutoScale.HelpContext = 27543;

                NFTraceDataType dataType;

                // Any value other than Trace1 falls to trace 2, so each trace uses its own data
                // type and its own auto scaling flag. For example, Trace2 showing Gain binds
                // AutoScaling2 plus the gain reference value, scale and position.
                if ((NoiseFigureEnums.MarkerTraceEnum)(is_selectedTrace.Value as object) == NoiseFigureEnums.MarkerTraceEnum.Trace1)
                {
                    dataType = (NFTraceDataType)(is_trace1DataType.Value as object);
                    m_AutoScale.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling1);
                }
                else
                {
                    dataType = (NFTraceDataType)(is_trace2DataType.Value as object);
                    m_AutoScale.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling2);
                }

                // Each data type has its own triple of reference value, scale per division and
                // reference position parameters, each with its own help context.
                switch (dataType)
                {
                    // Factor and any data type not listed below share the noise figure set, which
                    // is also the binding the keys start with.
                    case NFTraceDataType.Factor:
                    default:

                        m_RefLevel.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYRefValue);
                        m_RefLevel.HelpContext = 27519;

                        m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYScalePerDiv);
                        m_ScalePerDiv.HelpContext = 27528;

                        m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.noiseFigureRefPosition);
                        m_RefPosition.HelpContext = 27536;
                        break;

                    case NFTraceDataType.Factor_Linear:

                        // The linear factor binds plain double parameters rather than relative
                        // amplitude ones.
                        m_RefLevel.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYRefValue);
                        m_RefLevel.HelpContext = 27520;

                        m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.noiseFactorYScalePerDiv);
                        m_ScalePerDiv.HelpContext = 27529;

                        m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.noiseFactorRefPosition);
                        m_RefPosition.HelpContext = 27537;
                        break;


                    case NFTraceDataType.Gain:

                        m_RefLevel.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYRefValue);
                        m_RefLevel.HelpContext = 27521;

                        m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.gainYScalePerDiv);
                        m_ScalePerDiv.HelpContext = 27530;

                        m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.gainRefPosition);
                        m_RefPosition.HelpContext = 27538;
                        break;


                    case NFTraceDataType.YFactor:

                        m_RefLevel.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYRefValue);
                        m_RefLevel.HelpContext = 27522;

                        m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.yFactorYScalePerDiv);
                        m_ScalePerDiv.HelpContext = 27531;

                        m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.yFactorRefPosition);
                        m_RefPosition.HelpContext = 27539;
                        break;


                    case NFTraceDataType.TEFF:

                        // Effective temperature binds temperature parameters for reference value
                        // and scale.
                        m_RefLevel.SelectedDataParameter = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYRefValue);
                        m_RefLevel.HelpContext = 27523;

                        m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<ITemperatureParameter>(NameStrings.tEffectiveYScalePerDiv);
                        m_ScalePerDiv.HelpContext = 27532;

                        m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.tEffectiveRefPosition);
                        m_RefPosition.HelpContext = 27540;
                        break;


                    case NFTraceDataType.PHot:

                        m_RefLevel.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYRefValue);
                        m_RefLevel.HelpContext = 27524;

                        m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pHotYScalePerDiv);
                        m_ScalePerDiv.HelpContext = 27533;

                        m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.pHotRefPosition);
                        m_RefPosition.HelpContext = 27541;
                        break;


                    case NFTraceDataType.PCold:

                        m_RefLevel.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYRefValue);
                        m_RefLevel.HelpContext = 27525;

                        m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.pColdYScalePerDiv);
                        m_ScalePerDiv.HelpContext = 27534;

                        m_RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.pColdRefPosition);
                        m_RefPosition.HelpContext = 27542;
                        break;
                }
            }
        }

        private void InitPage1()
        {
            InitSelectedTraceKeyInfo();
            InitializeScalePerDiv();
            InitializeRefLevel();
            InitializeAutoScale();

            // Read once, so the key that is created and the key that is added come from the same
            // answer.
            bool IsldoRfInputPowerRangingAvailable = IoUtils.RFInputPowerRangingAvailable;

            if (IsldoRfInputPowerRangingAvailable)
            {
                InitRangeKey();
            }
            else
            {
                InitAttenuationKey();
            }

            Add(m_SelectedTraceKeyInfo);
            Add(m_RefLevel);
            Add(m_ScalePerDiv);
            Add(m_AutoScale);

            if (IsldoRfInputPowerRangingAvailable)
            {
                Add(m_Range);
            }
            else
            {
                Add(m_Attenuation);
            }

            NoiseFigureEnums.Layout lay = (NoiseFigureEnums.Layout)(m_Layout.Value as object);

            // With no page two, the preamp key goes on page one at position 6. This overrides the
            // 5 set in InitializePreampMode, which the range or attenuation key already holds.
            if (lay == NoiseFigureEnums.Layout.METER_VIEW)
            {
                InitializePreampMode();
                m_PreAmpMode.Position = 6;
                Add(m_PreAmpMode);
            }
        }

        private void InitPage2()
        {
            InitRefPosition();
            // Outside meter view the preamp key sits at position 5 of page two, with reference
            // position at 0.
            InitializePreampMode();

            Add(m_RefPosition);
            Add(m_PreAmpMode);
        }

        private void InitSelectedTraceKeyInfo()
        {
            m_SelectedTraceKeyInfo = SoftKeyInfoFactory.CreateInstance(m_SelectedTraceKeyInfo);

            m_SelectedTraceKeyInfo.Name = "m_selectedTrace";
            m_SelectedTraceKeyInfo.ButtonStyle = RotaryStyle.ONOFF;
            m_SelectedTraceKeyInfo.Position = 0;
            m_SelectedTraceKeyInfo.SetMultilineLabels(SoftpanelResources.SelectTrace);
            m_SelectedTraceKeyInfo.UserEnabled = false;
            m_SelectedTraceKeyInfo.Visible = true;
            m_SelectedTraceKeyInfo.HelpContext = 27517;

            IEnumParameter selectedTrace = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.SelectedTrace);

            // Choices and binding are added only when the parameter exists. "1" maps to Trace1 and
            // "2" to Trace2.
            if (selectedTrace != null)
            {
                m_SelectedTraceKeyInfo.AddElement("1", NoiseFigureEnums.MarkerTraceEnum.Trace1);
                m_SelectedTraceKeyInfo.AddElement("2", NoiseFigureEnums.MarkerTraceEnum.Trace2);
                m_SelectedTraceKeyInfo.SelectedEnumParameter = selectedTrace;
            }
        }

        private void InitializeScalePerDiv()
        {
            m_ScalePerDiv = SoftKeyInfoFactory.CreateInstance(m_ScalePerDiv);

            m_ScalePerDiv.Enabled = true;
            m_ScalePerDiv.KeyState = SoftKeyStates.Normal;
            m_ScalePerDiv.SetMultilineLabels(SoftpanelResources.ScalePerDiv);
            m_ScalePerDiv.Name = "m_scalePerDiv";
            m_ScalePerDiv.Position = 2;
            m_ScalePerDiv.UserEnabled = false;
            m_ScalePerDiv.Visible = true;
            // Initial binding to the noise figure scale; BindDynamicKeys replaces it with the one
            // for the built layout and selected trace.
            m_ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYScalePerDiv);
        }

        private void InitializeRefLevel()
        {
            m_RefLevel = SoftKeyInfoFactory.CreateInstance(m_RefLevel);

            m_RefLevel.Enabled = true;
            m_RefLevel.KeyState = SoftKeyStates.Normal;
            m_RefLevel.SetMultilineLabels(SoftpanelResources.RefValue);
            m_RefLevel.Name = "m_refLevel";
            m_RefLevel.Position = 1;
            m_RefLevel.UserEnabled = false;
            m_RefLevel.Visible = true;

            // Initial binding only; BindDynamicKeys replaces it.
            m_RefLevel.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.noiseFigureYRefValue);
        }


        protected void InitializePreampMode()
        {
            m_PreAmpMode = SoftKeyInfoFactory.CreateInstance(m_PreAmpMode);

            m_PreAmpMode.SetMultilineLabels(SoftpanelResources.InternalPreamp);
            m_PreAmpMode.Name = "m_PreAmpMode";
            m_PreAmpMode.Position = 5;
            // Pressing the key opens the internal preamp panel.
            m_PreAmpMode.BranchContext = new SoftPanelActivationInfo(typeof(NFInternalPreampPanelInfo));
            m_PreAmpMode.UserEnabled = false;
            m_PreAmpMode.HelpContext = 27544;
            // The key is bound to the auto flag, while its On/Off readback follows the separate
            // Internal Preamp parameter through ChangeIntPreamp. Without this parameter the key
            // gets no binding and its visibility is not set here.
            IBooleanParameter is_preamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp Auto");
            if (is_preamp != null)
            {
                m_PreAmpMode.SelectedBooleanParameter = is_preamp;
                m_PreAmpMode.Visible = NoiseFigureFunctions.IsPreampExist(_dataDictionary);
            }
        }

        private void InitializeAutoScale()
        {
            m_AutoScale = SoftKeyInfoFactory.CreateInstance(m_AutoScale);
            m_AutoScale.ButtonStyle = RotaryStyle.ONOFF;
            m_AutoScale.Enabled = true;
            m_AutoScale.KeyState = SoftKeyStates.Normal;
            m_AutoScale.SetMultilineLabels(SoftpanelResources.AutoScaling);
            m_AutoScale.Name = "m_autoScale";
            m_AutoScale.Position = 3;
            m_AutoScale.UserEnabled = false;
            m_AutoScale.Visible = true;
            m_AutoScale.HelpContext = 27543;

            // Bound first to trace 1's flag, then rebound by BindDynamicKeys. Enabled is copied
            // from the parameter once here and is not refreshed when the key is rebound.
            IBooleanParameter is_autoScaling = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScaling1);
            if (is_autoScaling != null)
            {
                // On maps to true and Off to false.
                m_AutoScale.AddElement(SoftpanelResources.On, true);
                m_AutoScale.AddElement(SoftpanelResources.Off, false);
                m_AutoScale.SelectedBooleanParameter = is_autoScaling;
                m_AutoScale.Enabled = is_autoScaling.Enabled;
            }
        }

        /// <summary>
        /// Initializes the reference position key
        /// </summary>
        private void InitRefPosition()
        {
            m_RefPosition = SoftKeyInfoFactory.CreateInstance(m_RefPosition);

            m_RefPosition.ButtonStyle = RotaryStyle.NONE;
            m_RefPosition.Enabled = true;
            m_RefPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
            m_RefPosition.Name = "m_refPosition";
            m_RefPosition.Position = 0;
            m_RefPosition.UserEnabled = true;
            m_RefPosition.Visible = true;
        }

        private void InitAttenuationKey()
        {
            m_Attenuation = SoftKeyInfoFactory.CreateInstance(m_Attenuation);

            m_Attenuation.ButtonStyle = ActiveFunctionStyle.NORMAL;
            m_Attenuation.Name = "_attenuation";
            m_Attenuation.Position = 5;
            m_Attenuation.SetMultilineLabels(SoftpanelResources.Attenuation);
            // Edits the mechanical attenuation value directly.
            m_Attenuation.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Mechanical Atten");
            m_Attenuation.HelpContext = 27526;
        }

        private void InitRangeKey()
        {
            m_Range = SoftKeyInfoFactory.CreateInstance(m_Range);

            m_Range.ButtonStyle = BranchStyle.LEFT;
            m_Range.SetMultilineLabels(SoftpanelResources.Range);
            // This method runs only when ranging is available, so Enabled and Visible both come
            // out true here.
            m_Range.Enabled = IoUtils.RFInputPowerRangingAvailable;
            m_Range.KeyState = SoftKeyStates.Normal;
            m_Range.Position = 5;
            m_Range.Name = "_rfPowerRange";
            m_Range.UserEnabled = false;
            m_Range.Visible = IoUtils.RFInputPowerRangingAvailable;
            // Pressing the key opens the RF input power range panel.
            m_Range.BranchContext = new SoftPanelActivationInfo(typeof(NFRfInputPowerRangePanelInfo));
            m_Range.HelpContext = 28081;
        }
        #endregion

        #region Events

        private void SelectedTraceValueChanged(object sender, EventArgs e)
        {
            BindDynamicKeys();
            // Rebinding changes which parameter m_RefLevel edits, so it is made active again to
            // show the newly bound reference value.
            ActiveFunction = m_RefLevel;
        }

        private void IntPreampValueChanged(object sender, EventArgs e)
        {
            // Reads the parameter again instead of using the sender.
            IBooleanParameter is_intPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            ChangeIntPreamp(is_intPreamp.Value);
        }

        private void ChangeIntPreamp(bool value)
        {
            if (value)
            {
                m_PreAmpMode.Readback1 = SoftpanelResources.On;
            }
            else
            {
                m_PreAmpMode.Readback1 = SoftpanelResources.Off;
            }
        }
        #endregion
    }
}
