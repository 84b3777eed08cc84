/*
 * Builds the X scale soft panel. Five softkeys (reference value, per-division, reference position,
 * auto scaling and scale type) are created and then bound to data dictionary parameters, chosen by
 * the displayed view type and, for some views, by the focused window. The constructor builds the
 * keys first. Only after that does it call an optional event handler from its arguments and apply
 * an optional positive help context. Clicking the scale type key rebinds the reference and
 * per-division keys, but only in the IQ error quad view with the MER window in focus.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DTMBEvmMeasCommon;


namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Soft panel for the X scale settings of the current view.
    /// </summary>
    public class XScalePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Created by the factory in InitializeComponent, which runs at the start of the
        /// constructor before anything else reads these fields.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_XScaleRefValue;
        protected IActiveFunctionSoftKeyInfo m_XScaleDiv;
        protected IRotarySoftKeyInfo m_XScaleRefPos;
        protected IRotarySoftKeyInfo m_AutoScaling;
        protected IRotarySoftKeyInfo m_XScaleType;

        #region constructor

        /// <param name="data">reference to the _data object of the main panel's PanelInfo object.</param>
        public XScalePanelInfo(IDataDictionary data)
        : this(data, null)
        {
        }

        /// <param name="data">reference to the _data object of the main panel's PanelInfo object.</param>
        /// <param name="constructorArgs">object[]</param>
        public XScalePanelInfo(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            // Runs before the handler below, so the handler receives a panel whose softkeys
            // already exist.
            InitializeComponent();

            if (constructorArgs != null)
            {
                if (constructorArgs.Length != 0)
                {
                    if (constructorArgs[0] != null)
                    {
                        EventHandler personalityParameterChange = constructorArgs[0] as EventHandler;
                        personalityParameterChange(this, EventArgs.Empty);
                        if (constructorArgs.Length > 1)
                        {
                            // The second argument is read only when a handler was given; a help
                            // context of zero or below is ignored.
                            int helpContext = (int)constructorArgs[1];
                            if(helpContext > 0)
                            {
                                this.HelpContext = helpContext;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Softkey positions 0 to 4 fix their order on the panel. A view or window focus with no
        /// matching case leaves the reference value, division, position and auto scaling keys
        /// without any bound parameter.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new
            System.Resources.ResourceManager(typeof(XScalePanelInfo));

            m_XScaleRefValue = SoftKeyInfoFactory.CreateInstance(m_XScaleRefValue);
            m_XScaleDiv = SoftKeyInfoFactory.CreateInstance(m_XScaleDiv);
            m_XScaleRefPos = SoftKeyInfoFactory.CreateInstance(m_XScaleRefPos);
            m_AutoScaling = SoftKeyInfoFactory.CreateInstance(m_AutoScaling);
            m_XScaleType = SoftKeyInfoFactory.CreateInstance(m_XScaleType);

            //
            // m_XScaleRefValue
            //
            m_XScaleRefValue.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.LabelValueUnits;
            m_XScaleRefValue.LabelText1 = resources.GetString("XScaleRefLabelText1");
            m_XScaleRefValue.Position = 0;

            //
            // m_XScaleDiv
            //
            m_XScaleDiv.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.LabelValueUnits;
            m_XScaleDiv.LabelText1 = resources.GetString("XScaleDivLabelText1");
            m_XScaleDiv.Position = 1;

            //
            // m_XScaleRefPos
            //
            m_XScaleRefPos.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.LabelValueOptions;
            m_XScaleRefPos.LabelText1 = resources.GetString("XScaleRefPosLabelText1");
            m_XScaleRefPos.AddElement("Left", XRefPosition.Left);
            m_XScaleRefPos.AddElement("Ctr", XRefPosition.Ctr);
            m_XScaleRefPos.AddElement("Right", XRefPosition.Right);
            m_XScaleRefPos.Position = 2;

            //
            // m_AutoScaling
            //
            m_AutoScaling.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.LabelAndValue;
            m_AutoScaling.LabelText1 = resources.GetString("XAutoScalingLabelText1");
            m_AutoScaling.AddElement("On", true);
            m_AutoScaling.AddElement("Off", false);
            m_AutoScaling.Position = 3;

            //
            // m_XScaleType
            //
            m_XScaleType.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.LabelAndValue;
            m_XScaleType.LabelText1 = resources.GetString("ScaleTypeLabelText1");
            m_XScaleType.UserEnabled = true;
            m_XScaleType.AddElement("Carrier", XScaleType.SubCarr);
            m_XScaleType.AddElement("Freq", XScaleType.Freq);
            m_XScaleType.Click = new System.EventHandler(OnXScaleTypeClick);
            m_XScaleType.Position = 4;
            m_XScaleType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleType");
            m_XScaleType.HelpContext = 31019;

            // Hide/Show x axis softkeys based view. Update each property based on the view
            ViewType currentWindow = (ViewType)_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value;

            switch (currentWindow)
            {
                case ViewType.IQErrorQuad:
                    IqErrorQuadWindowTypeEnum currentErrorViewIQ = (IqErrorQuadWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value;

                    switch (currentErrorViewIQ)
                    {
                        case IqErrorQuadWindowTypeEnum.MER_DB:
                            //Make sure xscale type button panel is visible
                            m_XScaleType.Visible = true;

                            //Update all parameters used for this view and reinitialize buttons
                            if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.SubCarr))
                            {
                                m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                                m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                            }
                            else
                            {
                                m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                                m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                            }
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

                            // Set HelpContext for each button
                            m_XScaleRefValue.HelpContext = 30970;
                            m_XScaleDiv.HelpContext = 30977;
                            m_XScaleRefPos.HelpContext = 30984;
                            m_AutoScaling.HelpContext = 30991;

                            break;

                        case IqErrorQuadWindowTypeEnum.Spectrum:
                            //Make sure xscale type button panel is not visible
                            m_XScaleType.Visible = false;

                            //Update all parameters used for this view and reinitialize buttons
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XRefValueSpectrum");
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScaleDivSpectrum");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionSpectrum");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingSpectrum");

                            // Set HelpContext for each button
                            m_XScaleRefValue.HelpContext = 30971;
                            m_XScaleDiv.HelpContext = 30978;
                            m_XScaleRefPos.HelpContext = 30985;
                            m_AutoScaling.HelpContext = 30992;

                            break;

                        default:
                            break;
                    }

                    break;

                case ViewType.ChannelFrequencyResponse:
                    //Make sure xscale type button panel is not visible
                    m_XScaleType.Visible = false;

                    ChannelFreqResponseWindowTypeEnum currentErrorViewAmpPhaseFant = (ChannelFreqResponseWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR").Value;

                    switch (currentErrorViewAmpPhaseFant)
                    {
                        case ChannelFreqResponseWindowTypeEnum.Amplitude:
                            //Update all parameters used for this view and reinitialize buttons
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                            // Set HelpContext for each button
                            m_XScaleRefValue.HelpContext = 30972;
                            m_XScaleDiv.HelpContext = 30979;
                            m_XScaleRefPos.HelpContext = 30986;
                            m_AutoScaling.HelpContext = 30993;

                            break;
                        
                        case ChannelFreqResponseWindowTypeEnum.Phase:
                            //Update all parameters used for this view and reinitialize buttons
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

                            // Set HelpContext for each button
                            m_XScaleRefValue.HelpContext = 30973;
                            m_XScaleDiv.HelpContext = 30980;
                            m_XScaleRefPos.HelpContext = 30987;
                            m_AutoScaling.HelpContext = 30994;

                            break;

                        case ChannelFreqResponseWindowTypeEnum.GroupDelay:
                            //Update all parameters used for this view and reinitialize buttons
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");

                            // Set HelpContext for each button
                            m_XScaleRefValue.HelpContext = 30974;
                            m_XScaleDiv.HelpContext = 30981;
                            m_XScaleRefPos.HelpContext = 30988;
                            m_AutoScaling.HelpContext = 30995;

                         break;

                        default:
                            break;

                        
                    }

                    break;

                case ViewType.ErrorVsTime:
                    //Make sure xscale type button panel is not visible
                    m_XScaleType.Visible = false;

                    //Update all parameters used for this view and reinitialize buttons
                    m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XRefValueErrVsTime");
                    m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XScaleDivErrVsTime");
                    m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
                    m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");

                    // Set HelpContext for each button
                    m_XScaleRefValue.HelpContext = 30975;
                    m_XScaleDiv.HelpContext = 30982;
                    m_XScaleRefPos.HelpContext = 30989;
                    m_AutoScaling.HelpContext = 30996;

                    break;

                case ViewType.SpectrumFlatness:
                    //Make sure xscale type button panel is not visible
                    m_XScaleType.Visible = false;

                    SpectralFlatnessWindowTypeEnum currentErrorViewSpectralFlatness = (SpectralFlatnessWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_SF").Value;

                    switch (currentErrorViewSpectralFlatness)
                    {
                        case SpectralFlatnessWindowTypeEnum.Amplitude:
                            //Update all parameters used for this view and reinitialize buttons
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                            // Set HelpContext for each button
                            m_XScaleRefValue.HelpContext = 30972;
                            m_XScaleDiv.HelpContext = 30979;
                            m_XScaleRefPos.HelpContext = 30986;
                            m_AutoScaling.HelpContext = 30993;

                            break;

                        default:
                            break;
                    }

                    break;

                default:
                    break;
            }


            Add(m_XScaleRefValue);
            Add(m_XScaleDiv);
            Add(m_XScaleRefPos);
            Add(m_AutoScaling);
            Add(m_XScaleType);

            //
            // XScalePanelInfo
            //
            this.Title = resources.GetString("Title");
            this.Name = "XScalePanelInfo";
            if (m_XScaleRefValue != null)
                ActiveFunction = m_XScaleRefValue;

        }

        protected void OnXScaleTypeClick(object sender, EventArgs e)
        {
            // Update the X scale parameters when the X scale type changes in the MER view.
            ViewType currentWindow = (ViewType)_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value;

            // Other views ignore the click, since their bindings in InitializeComponent do not
            // depend on the scale type.
            if (currentWindow.Equals(ViewType.IQErrorQuad))
            {
                IqErrorQuadWindowTypeEnum currentErrorViewIQ = (IqErrorQuadWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value;

                if (currentErrorViewIQ.Equals(IqErrorQuadWindowTypeEnum.MER_DB))
                {
                    //Update all parameters used for this view and reinitialize buttons
                    if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
                    {
                        m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                        m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                    }
                    else
                    {
                        m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                        m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                    }
                }
            }
        }

        /// <summary>
        /// Read-only access to the keys; the scale type key has no accessor.
        /// </summary>
        public IActiveFunctionSoftKeyInfo XScaleRefValueButton
        {
            get
            {
                return m_XScaleRefValue;
            }
        }
        public IActiveFunctionSoftKeyInfo XScaleDivButton
        {
            get
            {
                return m_XScaleDiv;
            }
        }
        public IRotarySoftKeyInfo XScaleRefPosButton
        {
            get
            {
                return m_XScaleRefPos;
            }
        }
        public IRotarySoftKeyInfo AutoScalingButton
        {
            get
            {
                return m_AutoScaling;
            }
        }
    }
}
