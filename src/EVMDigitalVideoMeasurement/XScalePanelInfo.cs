//=============================================================================
// File name: XScalePanelInfo.cs
// Description:
//	Creates soft panel/keys for X scale
//=============================================================================
using System;
using System.Resources;
using Agilent.SA.Application;
using ApButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle;
using RotaryStyle = Agilent.SA.AppCommon.RotaryStyle;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Data.SoftKeys;
using Agilent.SA.Measurements.EVMVideoCommon;


namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Provides the implementation of the soft panel for the X Scale.
    /// </summary>
    public class XScalePanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        // Soft keys of the panel
        private IActiveFunctionSoftKeyInfo m_XScaleRefValue;
        /// <summary>
        /// Bound in InitializeComponent to a parameter picked by view and window focus, so its
        /// value type differs by view: double, frequency or time.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_XScaleDiv;
        /// <summary>
        /// Three-position rotary (Left, Ctr, Right) bound to the per-view reference-position enum
        /// parameter.
        /// </summary>
        private IRotarySoftKeyInfo m_XScaleRefPos;
        /// <summary>
        /// Binary On/Off rotary mapped to true/false and bound to the per-view auto-scaling boolean
        /// parameter.
        /// </summary>
        private IRotarySoftKeyInfo m_AutoScaling;
        /// <summary>
        /// This key and m_XScaleTypeForCirView both take position 4; in every view
        /// InitializeComponent handles, it hides at least one of the two.
        /// </summary>
        private IRotarySoftKeyInfo m_XScaleType;
        private IRotarySoftKeyInfo m_XScaleTypeForCirView;

        /// <summary>
        /// Default constructor for XScalePanelInfo class.
        /// </summary>
        /// 
        /// <param name="data">
        /// Data dictionary for this XScale Panel
        /// </param>
        /// 
        public XScalePanelInfo(IDataDictionary data)
            : this(data, null)
        {
        }
 
        /// <summary>
        /// XScalePanelInfo constructor that accepts extra info such as constructorArgs.
        /// </summary>
        /// 
        /// <param name="data">
        /// Data dictionary for this XScale Panel
        /// </param>
        /// 
        /// <param name="constructorArgs">
        /// params required to panel construction
        /// </param>
        /// 
        public XScalePanelInfo(IDataDictionary data, object[] constructorArgs) : base(data)
        {
            //Initialize the inplict components.
            this.InitializeComponent();

            //Extract the arguments that were passed in
            if ((constructorArgs != null) && (constructorArgs.Length > 0) && constructorArgs[0] != null)
            {
                // The callback runs only after InitializeComponent, so the listener sees fully
                // built and bound soft keys; the first argument must be an EventHandler.
                System.EventHandler callback = constructorArgs[0] as System.EventHandler;
                // raise callback for new softkey has been created.
                callback(this, System.EventArgs.Empty);
                // The second argument must be a boxed int; zero or negative values leave
                // HelpContext at its base value.
                if ((constructorArgs.Length > 1) && ((int)constructorArgs[1] > 0))
                {
                    this.HelpContext = (int)constructorArgs[1];
                }
            }
        }

        /// <summary>
        /// Initializes the implicitly embedded objects in the panel
        /// </summary>
        private void InitializeComponent()
        {
            // get resource manager
            ResourceManager resourceManager = new ResourceManager(typeof(XScalePanelInfo));

            // allocate all subpanels
            m_XScaleRefValue = SoftKeyInfoFactory.CreateInstance(m_XScaleRefValue);
            m_XScaleDiv = SoftKeyInfoFactory.CreateInstance(m_XScaleDiv);
            m_XScaleRefPos = SoftKeyInfoFactory.CreateInstance(m_XScaleRefPos);
            m_AutoScaling = SoftKeyInfoFactory.CreateInstance(m_AutoScaling);
            m_XScaleType = SoftKeyInfoFactory.CreateInstance(m_XScaleType);
            m_XScaleTypeForCirView = SoftKeyInfoFactory.CreateInstance(m_XScaleTypeForCirView);

            // Initialize X Scale Ref Value
            m_XScaleRefValue.ButtonStyle = ApButtonStyle.Toggle;
			// Get the LabelText1 from Resource file
            m_XScaleRefValue.LabelText1 = resourceManager.GetString("XScaleRefLabelText1");
            m_XScaleRefValue.Position = 0;

            // Initialize X Scale Div
            m_XScaleDiv.ButtonStyle = ApButtonStyle.Toggle;
			// Get the LabelText1 from Resource file
            m_XScaleDiv.LabelText1 = resourceManager.GetString("XScaleDivLabelText1");
            m_XScaleDiv.Position = 1;

            m_XScaleRefPos.ButtonStyle = RotaryStyle.MultiLine;
			// Get the LabelText1 from Resource file
            m_XScaleRefPos.LabelText1 = resourceManager.GetString("XScaleRefPosLabelText1");
            m_XScaleRefPos.AddElement("Left", XRefPosition.Left);
            m_XScaleRefPos.AddElement("Ctr", XRefPosition.Ctr);
            m_XScaleRefPos.AddElement("Right", XRefPosition.Right);
            m_XScaleRefPos.Position = 2;

            m_AutoScaling.ButtonStyle = RotaryStyle.Binary;
            m_AutoScaling.LabelText1 = resourceManager.GetString("XAutoScalingLabelText1");
            m_AutoScaling.AddElement("On", true);
            m_AutoScaling.AddElement("Off", false);
            m_AutoScaling.Position = 3;

            m_XScaleType.ButtonStyle = RotaryStyle.Binary;
            m_XScaleType.LabelText1 = resourceManager.GetString("ScaleTypeLabelText1");
            m_XScaleType.UserEnabled = true;
            m_XScaleType.AddElement("Carrier", XScaleType.Carrier);
            m_XScaleType.AddElement("Freq", XScaleType.FrequencySpan);
            m_XScaleType.Click = new EventHandler(OnXScaleTypeClick);
            m_XScaleType.Position = 4;
            m_XScaleType.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XScaleType");
            m_XScaleType.HelpContext = 31242;
            
			m_XScaleTypeForCirView.ButtonStyle = RotaryStyle.Binary;
            m_XScaleTypeForCirView.LabelText1 = resourceManager.GetString("ScaleTypeForCirViewLabelText1");
			m_XScaleTypeForCirView.UserEnabled = true;
			m_XScaleTypeForCirView.AddElement("Time", XScaleTypeForCIR.Time);
			m_XScaleTypeForCirView.AddElement("Distance", XScaleTypeForCIR.Distance);
			m_XScaleTypeForCirView.Click = new EventHandler(OnXScaleTypeForCirView_Click);
            m_XScaleTypeForCirView.Position = 4;
            m_XScaleTypeForCirView.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView");
            m_XScaleTypeForCirView.HelpContext = 31707;
			
            // Enable only the necessary softkeys
            switch ((ViewType)this._dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value)
            {
                case ViewType.IqErrorVsSymbol:
                    m_XScaleTypeForCirView.Visible = false;
                    switch ((IqErrorQuadWindowTypeEnum)this._dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value)
                    {
                        case IqErrorQuadWindowTypeEnum.MeVsSubcarrier:
                            m_XScaleType.Visible = true;
                            if (((XScaleType)this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Carrier))
                            {
                                m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                                m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                            }
                            else
                            {
                                m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                                m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                            }
                            m_XScaleRefPos.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
                            m_XScaleRefValue.HelpContext = 31173;
                            m_XScaleDiv.HelpContext = 31180;
                            m_XScaleRefPos.HelpContext = 31187;
                            m_AutoScaling.HelpContext = 31194;
                            break;
                        case IqErrorQuadWindowTypeEnum.Spectrum:
                            m_XScaleType.Visible = false;
                            m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("XRefValueSpectrum");
                            m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("XScaleDivSpectrum");
                            m_XScaleRefPos.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XRefPositionSpectrum");
                            m_AutoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingSpectrum");
                            m_XScaleRefValue.HelpContext = 31174;
                            m_XScaleDiv.HelpContext = 31181;
                            m_XScaleRefPos.HelpContext = 31188;
                            m_AutoScaling.HelpContext = 31195;
                            break;
                        default:
                            m_XScaleType.Visible = false;
                            break;
                    }
                break;
                case ViewType.ChannelFreqResponse:
                    m_XScaleType.Visible = false;
                    m_XScaleTypeForCirView.Visible = false;
                    switch ((ChannelFreqResponseWindowTypeEnum)this._dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR").Value)
                    {
                        case ChannelFreqResponseWindowTypeEnum.AmptdVsSubcarrier:
                            m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
                            m_XScaleRefValue.HelpContext = 31175;
                            m_XScaleDiv.HelpContext = 31182;
                            m_XScaleRefPos.HelpContext = 31189;
                            m_AutoScaling.HelpContext = 31196;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarrier:
                            m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
                            m_XScaleRefValue.HelpContext = 31176;
                            m_XScaleDiv.HelpContext = 31183;
                            m_XScaleRefPos.HelpContext = 31190;
                            m_AutoScaling.HelpContext = 31197;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GrpDlyVsSubcarr:
                            m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                            m_XScaleRefValue.HelpContext = 31177;
                            m_XScaleDiv.HelpContext = 31184;
                            m_XScaleRefPos.HelpContext = 31191;
                            m_AutoScaling.HelpContext = 31198;
                            break;
                    }
                    break;
                case ViewType.IqErrorVsTime:
                    m_XScaleType.Visible = false;
                    m_XScaleTypeForCirView.Visible = true;
                    if (((XScaleTypeForCIR)this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                    {
                        m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<ITimeParameter>("XRefValueErrVsTime");
                        m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<ITimeParameter>("XScaleDivErrVsTime");
                    }
                    else
                    {
                        m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XRefValueErrVsDistance");
                        m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XScaleDivErrVsDistance");
                    }
                    m_XScaleRefPos.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XRefPositionErrVsTime");
                    m_AutoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingErrVsTime");
                    m_XScaleRefValue.HelpContext = 31178;
                    m_XScaleDiv.HelpContext = 31185;
                    m_XScaleRefPos.HelpContext = 31192;
                    m_AutoScaling.HelpContext = 31199;
                    break;
                case ViewType.MevsTime:
                    m_XScaleType.Visible = false;
                    m_XScaleTypeForCirView.Visible = false;
                    m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
                    m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
                    m_XScaleRefPos.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
                    m_AutoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");
                    m_XScaleRefValue.HelpContext = 31238;
                    m_XScaleDiv.HelpContext = 31239;
                    m_XScaleRefPos.HelpContext = 31240;
                    m_AutoScaling.HelpContext = 31241;
                    break;						
            }

            // Add all the subpanels to the panel list
            Add(m_XScaleRefValue);
            Add(m_XScaleDiv);
            Add(m_XScaleRefPos);
            Add(m_AutoScaling);
            Add(m_XScaleType);
            Add(m_XScaleTypeForCirView);
            // Assign panel parameters
            Title = resourceManager.GetString("Title");
            Name = "XScalePanelInfo";

            // Assign the Default Button
            if (m_XScaleRefValue != null)
            {
                ActiveFunction = m_XScaleRefValue;
            }
        }

        /// <summary>
        /// Handles the click event for the "XScaleType" rotary key.
        /// </summary>
        /// <param name="sender">
        /// Reference to the object raising event
        /// </param>
        /// <param name="e">
        /// EventArgs accompanying the event.
        /// </param>
        /// <remarks>Sets the SelectedDataParameter on Active Function keys based on Scale Type.</remarks>
        protected void OnXScaleTypeClick(object sender, EventArgs e)
        {
            // The handler rebinds Ref Value and Div only when the display view is IqErrorVsSymbol
            // and focus is MeVsSubcarrier; in every other case the keys keep their current
            // bindings.
            if (((ViewType)this._dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value).Equals(ViewType.IqErrorVsSymbol))
            {
                if (((IqErrorQuadWindowTypeEnum)this._dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value).Equals(IqErrorQuadWindowTypeEnum.MeVsSubcarrier))
                {
                    // It reads the XScaleType value from the data dictionary at click time, so the
                    // result depends on whether the rotary has already stored its new selection.
                    if (((XScaleType)this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.FrequencySpan))
                    {
                        m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                        m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                    }
                    else
                    {
                        m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                        m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                    }
                }
            }
        }
		
        /// <summary>
        /// Handles clicks on the CIR-view scale type rotary and rebinds the Ref Value and Div keys
        /// between the distance (double) and time parameters.
        /// </summary>
        protected void OnXScaleTypeForCirView_Click(object sender, EventArgs e)
        {
            // Nothing is rebound unless the display view is IqErrorVsTime, the only view in which
            // InitializeComponent shows this key.
            if (((ViewType)this._dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value).Equals(ViewType.IqErrorVsTime))
            {
				// As in OnXScaleTypeClick, the choice rests on the stored XScaleTypeForCirView
				// value at the moment of the click.
				if (((XScaleTypeForCIR)this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                {
                    m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XRefValueErrVsDistance");
                    m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IDoubleParameter>("XScaleDivErrVsDistance");
                }
                else
                {
                    m_XScaleRefValue.SelectedDataParameter = this._dataDictionary.SafeGet<ITimeParameter>("XRefValueErrVsTime");
                    m_XScaleDiv.SelectedDataParameter = this._dataDictionary.SafeGet<ITimeParameter>("XScaleDivErrVsTime");
                }
            }
        }

        /// <summary>
        /// Returns an interface to the Ref Value soft key.
        /// </summary>
        public IActiveFunctionSoftKeyInfo XScaleRefValueButton
        {
            // The parameter bound to this key can change after construction when either scale type
            // rotary is clicked, so callers should not cache it.
            get { return m_XScaleRefValue; }
        }
        
        /// <summary>
        /// Returns an interface to the Div per value soft key.
        /// </summary>
        public IActiveFunctionSoftKeyInfo XScaleDivButton
        {
            get { return m_XScaleDiv; }
        }

        /// <summary>
        /// Returns an interface to the Ref Pos value soft key.
        /// </summary>
        public IRotarySoftKeyInfo XScaleRefPosButton
        {
            get { return m_XScaleRefPos; }
        }

        /// <summary>
        /// Returns an interface to the AutoScale value soft key.
        /// </summary>
        public IRotarySoftKeyInfo AutoScalingButton
        {
            get { return m_AutoScaling; }
        }
    }
}
