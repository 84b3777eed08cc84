/*
 * Builds the soft-key panel for the X-axis scale: reference value, scale per division, reference
 * position, auto scaling, and two scale-type toggles that share position 4. The constructor stores
 * the data dictionary and then builds the keys. Building reads the view type and the focused
 * window from the dictionary, decides which keys are visible, and binds each key to that view's
 * parameters. The two click handlers later rebind the reference-value and division keys when a
 * scale-type key is toggled.
 */
using System;
using System.Text;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using System.Resources;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// PanelInfo que define los botones presentados para los valores del eje de las X.
    /// </summary>
    public class XScalePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Dictionary the panel reads its parameters from, kept so the click handlers can re-read
        /// the current view and scale type.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// These two keys are rebound to different double, frequency or time parameters depending
        /// on the view, the focused window and the scale type.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_XScaleRefValue;
        protected IActiveFunctionSoftKeyInfo m_XScaleDiv;
        protected IRotarySoftKeyInfo m_XScaleRefPos;
        protected IRotarySoftKeyInfo m_AutoScaling;
        protected IRotarySoftKeyInfo m_XScaleType;
        /// <summary>
        /// Shares position 4 with m_XScaleType; every view branch leaves at most one of the two
        /// visible.
        /// </summary>
        protected IRotarySoftKeyInfo m_XScaleTypeForCirView;

        public XScalePanelInfo(IDataDictionary data)
            : this(data, null)
        { }
        public XScalePanelInfo(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            m_data = data; //saved for use in initialization
            // Must follow the assignment of m_data, since building the keys reads the view type,
            // window focus and scale type through it.
            InitializeComponent();
            if ((constructorArgs != null) && (constructorArgs.Length > 0) && (constructorArgs[0] != null))
            {
                EventHandler showErrorHandler = constructorArgs[0] as EventHandler;
                // Runs synchronously with this panel as sender, after all keys have been built and
                // added.
                showErrorHandler(this, EventArgs.Empty);
                // The second argument is read as a help context; only a positive value replaces
                // the panel's HelpContext.
                if ((constructorArgs.Length > 1) && ((int)constructorArgs[1] > 0))
                    HelpContext = (int)constructorArgs[1];
            }
        }
        //Panel Preparation function
        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(XScalePanelInfo));
            //Create all the buttons with the SoftKeyInfoFactory
            m_XScaleRefValue = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_XScaleRefValue);
            m_XScaleDiv = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_XScaleDiv);
            m_XScaleRefPos = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_XScaleRefPos);
            m_AutoScaling = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_AutoScaling);
            m_XScaleType = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_XScaleType);
            m_XScaleTypeForCirView = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_XScaleTypeForCirView);

            //Configure each button
            //XScaleRefValueButton
            m_XScaleRefValue.ButtonStyle = ActiveFunctionStyle.NoWarning;
            m_XScaleRefValue.LabelText1 = manager.GetString("XScaleRefLabelText1");
            m_XScaleRefValue.Position = 0;

            //XScaleDivButton
            m_XScaleDiv.ButtonStyle = ActiveFunctionStyle.NoWarning;
            m_XScaleDiv.LabelText1 = manager.GetString("XScaleDivLabelText1");
            m_XScaleDiv.Position = 1;

            //XScaleRefPosRotarySoftKey
            m_XScaleRefPos.ButtonStyle =RotaryStyle.ThreeState;
            m_XScaleRefPos.LabelText1 = manager.GetString("XScaleRefPosLabelText1");
            m_XScaleRefPos.AddElement("Left", XRefPosition.Left);
            m_XScaleRefPos.AddElement("Ctr", XRefPosition.Center);
            m_XScaleRefPos.AddElement("Right", XRefPosition.Right);
            m_XScaleRefPos.Position = 2;
           
            //AutoScalingXRotarySoftKey
            m_AutoScaling.ButtonStyle = RotaryStyle.TwoState;
            m_AutoScaling.LabelText1 = manager.GetString("XAutoScalingLabelText1");
            m_AutoScaling.AddElement("On", true);
            m_AutoScaling.AddElement("Off", false);
            m_AutoScaling.Position = 3;

            //XscaleTypeRotarySoftKey
            m_XScaleType.ButtonStyle = RotaryStyle.TwoState;
            m_XScaleType.LabelText1 = manager.GetString("ScaleTypeLabelText1");
            m_XScaleType.UserEnabled = true;
            m_XScaleType.AddElement("Carrier", XScaleType.Carrier);
            m_XScaleType.AddElement("Freq", XScaleType.Freq);
            m_XScaleType.Click = new EventHandler(OnXScaleTypeClick);
            m_XScaleType.Position = 4;
            m_XScaleType.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XScaleType");
            m_XScaleType.HelpContext = 41510;

            //XCirScaleTypeRotarySoftKey
            m_XScaleTypeForCirView.ButtonStyle = RotaryStyle.TwoState;
            m_XScaleTypeForCirView.LabelText1 = manager.GetString("ScaleTypeForCirViewLabelText1");
            m_XScaleTypeForCirView.UserEnabled = true;
            m_XScaleTypeForCirView.AddElement("Time", XScaleTypeForCIR.Time);
            m_XScaleTypeForCirView.AddElement("Distance", XScaleTypeForCIR.Distance);
            m_XScaleTypeForCirView.Click = new EventHandler(OnXScaleTypeForCirView_Click);
            m_XScaleTypeForCirView.Position = 4;
            m_XScaleTypeForCirView.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView");
            m_XScaleTypeForCirView.HelpContext = 41564;
            switch ((ViewType)m_data.SafeGet<IEnumParameter>("DispViewType").Value)
            {
                case ViewType.IQMeas:
                    {
                        m_XScaleTypeForCirView.Visible = false;
                        switch ((QuadWindowTypeEnum)m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value)
                        {
                            case QuadWindowTypeEnum.ConstellationDiagramWindow:
                                {
                                    m_XScaleType.Visible = true;
                                    m_XScaleRefValue.Visible = true;
                                    m_XScaleDiv.Visible = true;
                                    m_XScaleRefPos.Visible = true;
                                    m_AutoScaling.Visible = true;

                                    // if the type is MER versus carrier
                                    if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                                    {
                                        m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                                        m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                                    }
                                    // if the type is MER versus frequency
                                    else
                                    {
                                        m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                                        m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                                    } 

                                    m_XScaleRefPos.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                                    m_AutoScaling.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");
                                    m_XScaleRefValue.HelpContext = 41486;
                                    m_XScaleDiv.HelpContext = 41492;
                                    m_XScaleRefPos.HelpContext = 41498;
                                    m_AutoScaling.HelpContext = 41504;
                                }
                                break;
                            default:
                                {
                                    m_XScaleType.Visible = false;
                                    m_XScaleRefValue.Visible = false;
                                    m_XScaleDiv.Visible = false;
                                    m_XScaleRefPos.Visible = false;
                                    m_AutoScaling.Visible = false;
                                }
                                break;
                        }
                    }
                    break;
                case ViewType.ChannelFlatnessMeas:
                    {
                        m_XScaleTypeForCirView.Visible = false;
                        m_XScaleType.Visible = false;
                        m_XScaleRefValue.Visible = true;
                        m_XScaleDiv.Visible = true;
                        m_XScaleRefPos.Visible = true;
                        m_AutoScaling.Visible = true;

                        switch ((ChannelFreqResponseWindowTypeEnum)m_data.SafeGet<IEnumParameter>("WindowFocus_FR").Value)
                        {
                            case ChannelFreqResponseWindowTypeEnum.FR_AmplitudeWindow:
                                {
                                    m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                                    m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                                    m_XScaleRefPos.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                                    m_AutoScaling.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");
                                    m_XScaleRefValue.HelpContext = 41487;
                                    m_XScaleDiv.HelpContext = 41493;
                                    m_XScaleRefPos.HelpContext = 41499;
                                    m_AutoScaling.HelpContext = 41505;
                                }
                                break;
                            case ChannelFreqResponseWindowTypeEnum.FR_PhaseWindow:
                                {
                                    m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                                    m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                                    m_XScaleRefPos.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                                    m_AutoScaling.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");
                                    m_XScaleRefValue.HelpContext = 41488;
                                    m_XScaleDiv.HelpContext = 41494;
                                    m_XScaleRefPos.HelpContext = 41500;
                                    m_AutoScaling.HelpContext = 41506;
                                }
                                break;        
                            case ChannelFreqResponseWindowTypeEnum.FR_GrpDelayWindow:
                                {
                                    m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                                    m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                                    m_XScaleRefPos.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                                    m_AutoScaling.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");
                                    m_XScaleRefValue.HelpContext = 41489;
                                    m_XScaleDiv.HelpContext = 41495;
                                    m_XScaleRefPos.HelpContext = 41501;
                                    m_AutoScaling.HelpContext = 41507;
                                }
                                break;
                        }
                    }
                    break;
                case ViewType.CIRMeas:
                    {
                        m_XScaleType.Visible = false;
                        m_XScaleRefValue.Visible = true;
                        m_XScaleDiv.Visible = true;
                        m_XScaleRefPos.Visible = true;
                        m_AutoScaling.Visible = true;
                        m_XScaleTypeForCirView.Visible = true;
                        // If the type is Amp versus Time
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                        {
                            m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<ITimeParameter>("XRefValueAmpVsTime");
                            m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<ITimeParameter>("XScaleDivAmpVsTime");
                        }
                        // If the type is Amp versus Distance
                        else
                        {
                            m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                            m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                        }

                        m_XScaleRefPos.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                        m_AutoScaling.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");
                        m_XScaleRefValue.HelpContext = 41490;
                        m_XScaleDiv.HelpContext = 41496;
                        m_XScaleRefPos.HelpContext = 41502;
                        m_AutoScaling.HelpContext = 41508;
                    }
                    break;
                case ViewType.ReampedReferenceMeas:
                    {
                        m_XScaleType.Visible = false;
                        m_XScaleRefValue.Visible = true;
                        m_XScaleDiv.Visible = true;
                        m_XScaleRefPos.Visible = true;
                        m_AutoScaling.Visible = true;
                        m_XScaleTypeForCirView.Visible = false;
                        m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsTime");
                        m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsTime");
                        m_XScaleRefPos.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("XRefPositionMERVsTime");
                        m_AutoScaling.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("XAutoScalingMERVsTime");
                        m_XScaleRefValue.HelpContext = 41491;
                        m_XScaleDiv.HelpContext = 41497;
                        m_XScaleRefPos.HelpContext = 41503;
                        m_AutoScaling.HelpContext = 41509;
                    }
                    break;
                default:
                    {
                        m_XScaleType.Visible = false;
                        m_XScaleRefValue.Visible = false;
                        m_XScaleDiv.Visible = false;
                        m_XScaleRefPos.Visible = false;
                        m_AutoScaling.Visible = false;
                        m_XScaleTypeForCirView.Visible = false;
                    }
                    break;
            }

            //Add the buttons to the panel
            base.Add(m_XScaleRefValue);
            base.Add(m_XScaleDiv);
            base.Add(m_XScaleRefPos);
            base.Add(m_AutoScaling);
            base.Add(m_XScaleType);
            base.Add(m_XScaleTypeForCirView);

            //Configure Panel Properties
            base.Title = manager.GetString("Title");
            base.Name = "XScalePanelInfo";
            if (m_XScaleRefValue != null)
            {
                this.ActiveFunction = m_XScaleRefValue;
            }
        }//End InitializeComponent

        /// <summary>
        /// Keep the correct parameter like current value in the RefValue
        /// and Scale button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnXScaleTypeClick(object sender, EventArgs e)
        {
            // Acts only in the IQ view with the constellation window focused, the one case where
            // m_XScaleType is visible.
            if(m_data.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.IQMeas))
            {
                if(m_data.SafeGet<IEnumParameter>("WindowFocus_IQ").Value.Equals(SA.Measurements.T2EVMMeasurement.QuadWindowTypeEnum.ConstellationDiagramWindow))
                {
                    // The pair chosen here is the reverse of the one InitializeComponent picks for
                    // the same stored value.
                    if (m_data.SafeGet<IEnumParameter>("XScaleType").Value.Equals(SA.Measurements.T2EVMMeasurement.XScaleType.Freq))
                    {
                        m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr");
                        m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                    }
                    else
                    {
                        m_XScaleRefValue.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                        m_XScaleDiv.SelectedDataParameter = m_data.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                    }
                }       
            }  
        }//End OnXScaleTypeClick

        /// <summary>
        /// Keep the correct parameter like current value in the RefValue
        /// and Scale button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnXScaleTypeForCirView_Click(object sender, EventArgs e)
        {
            // Acts only in the CIR view, the one view where the CIR scale-type key is shown. The
            // reference position and auto scaling keys stay bound to the AmpVsTime parameters for
            // either type.
            if (_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.CIRMeas))
            {
                // if the type is amp versus time, use the distance parameters
                if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                {
                    m_XScaleRefValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                    m_XScaleDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                }
                // otherwise use the time parameters
                else
                {
                    m_XScaleRefValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<ITimeParameter>("XRefValueAmpVsTime");
                    m_XScaleDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<ITimeParameter>("XScaleDivAmpVsTime");
                }
            }      
        }//End OnXScaleTypeForCirView_Click


        //Expose the soft keys
        public Agilent.SA.Application.IActiveFunctionSoftKeyInfo XScaleRefValueButton
        {
            // InitializeComponent also makes this key the panel's active function.
            get { return m_XScaleRefValue; }
        }
        public Agilent.SA.Application.IActiveFunctionSoftKeyInfo XScaleDivButton
        {
            get { return m_XScaleDiv; }
        }
        public Agilent.SA.Application.IRotarySoftKeyInfo XScaleRefPosButton
        {
            get { return m_XScaleRefPos; }
        }
        public Agilent.SA.Application.IRotarySoftKeyInfo AutoScalingButton
        {
            get { return m_AutoScaling; }
        }

    }//End XScalePanelInfo
}//End Namespace
