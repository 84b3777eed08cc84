/*
 * Builds the X-axis scale soft panel from six keys: reference value, per-division, reference
 * position, auto scaling and two scale-type selectors. At construction it reads DispViewType and
 * the focused window to choose which dictionary parameters the keys edit and which help contexts
 * they carry, so the binding reflects the display state at that moment. The two scale-type keys
 * share position 4, and each view shows at most one of them. Their click handlers rebind the
 * reference value and division keys when the scale type is toggled, and XScalePanelInfo_empty is a
 * titled panel with no keys.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    public class XScalePanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_XScaleRefValue;
        protected IActiveFunctionSoftKeyInfo m_XScaleDiv;
        protected IRotarySoftKeyInfo m_XScaleRefPos;

        protected IRotarySoftKeyInfo m_AutoScaling;
        protected IRotarySoftKeyInfo m_XScaleType;
        protected IRotarySoftKeyInfo m_XScaleTypeForCirView;

        public XScalePanelInfo(IDataDictionary data)
            : this(data, null)
        {
        }

        public XScalePanelInfo(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            InitializeComponent();

            //Invoke the ActiveContext delegate
            //This is implemented so that a helpcontext can be passed during the the constructor
            if ((constructorArgs != null) && (constructorArgs.Length > 0) && (constructorArgs[0] != null))
            {
                // constructorArgs[0] must be an EventHandler; the as-cast yields null for any
                // other type, and the call then throws. It runs after InitializeComponent, with
                // this panel as sender.
                EventHandler activeContext = constructorArgs[0] as System.EventHandler;
                activeContext(this, System.EventArgs.Empty);

                // constructorArgs[1], when present, must be a boxed int; only positive values
                // replace HelpContext.
                if ((constructorArgs.Length > 1) && (((int)constructorArgs[1]) > 0))
                {
                    HelpContext = (int)constructorArgs[1];
                }
            }
        }

        /// <summary>
        /// Constellation binds keys only when WindowFocus_IQ is MER, and FreqResponse binds them by
        /// WindowFocus_FR. CIR binds by the Time or Distance choice and shares reference position
        /// and auto scaling between the two. SpectralFlatness reuses the
        /// amplitude-versus-subcarrier parameters and help contexts. For other views or unmatched
        /// windows, the first four keys stay unbound but are still added.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager rm = new ResourceManager(typeof(XScalePanelInfo));

            m_XScaleRefValue = SoftKeyInfoFactory.CreateInstance(m_XScaleRefValue);
            m_XScaleDiv = SoftKeyInfoFactory.CreateInstance(m_XScaleDiv);
            m_XScaleRefPos = SoftKeyInfoFactory.CreateInstance(m_XScaleRefPos);
            m_AutoScaling = SoftKeyInfoFactory.CreateInstance(m_AutoScaling);
            m_XScaleType = SoftKeyInfoFactory.CreateInstance(m_XScaleType);
            m_XScaleTypeForCirView = SoftKeyInfoFactory.CreateInstance(m_XScaleTypeForCirView);

            // XScaleRefValue
            m_XScaleRefValue.ButtonStyle = ActiveFunctionStyle.TwoLine;
            m_XScaleRefValue.LabelText1 = rm.GetString("XScaleRefLabelText1");
            m_XScaleRefValue.Position = 0;

            // XScaleDiv
            m_XScaleDiv.ButtonStyle = ActiveFunctionStyle.TwoLine;
            m_XScaleDiv.LabelText1 = rm.GetString("XScaleDivLabelText1");
            m_XScaleDiv.Position = 1;

            // XScaleRefPos
            m_XScaleRefPos.ButtonStyle = RotaryStyle.ThreeState;
            m_XScaleRefPos.LabelText1 = rm.GetString("XScaleRefPosLabelText1");
            m_XScaleRefPos.AddElement("Left", XRefPosition.Left);
            m_XScaleRefPos.AddElement("Ctr", XRefPosition.Center);
            m_XScaleRefPos.AddElement("Right", XRefPosition.Right);
            m_XScaleRefPos.Position = 2;

            // Auto Scaling
            m_AutoScaling.ButtonStyle = RotaryStyle.TwoState;
            m_AutoScaling.LabelText1 = rm.GetString("XAutoScalingLabelText1");
            m_AutoScaling.AddElement("On", true);
            m_AutoScaling.AddElement("Off", false);
            m_AutoScaling.Position = 3;

            //XScaleType
            m_XScaleType.ButtonStyle = RotaryStyle.TwoState;
            m_XScaleType.LabelText1 = rm.GetString("ScaleTypeLabelText1");
            // Make it visible for MER/ Flatness/ Amp response
            m_XScaleType.UserEnabled = true;
            m_XScaleType.AddElement("Carrier", XScaleType.Carrier);
            m_XScaleType.AddElement("Freq", XScaleType.Freq);
            m_XScaleType.Click = new EventHandler(this.OnXScaleTypeClick);
            m_XScaleType.Position = 4;           
            m_XScaleType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleType");
            m_XScaleType.HelpContext = 40414;

            //XScaleTypeForCirView
            m_XScaleTypeForCirView.ButtonStyle = RotaryStyle.TwoState;
            m_XScaleTypeForCirView.LabelText1 = rm.GetString("ScaleTypeForCirViewLabelText1");
            // Make it visible for CIR
            m_XScaleTypeForCirView.UserEnabled = true;
            m_XScaleTypeForCirView.AddElement("Time", XScaleTypeForCIR.Time);
            m_XScaleTypeForCirView.AddElement("Distance", XScaleTypeForCIR.Distance);
            m_XScaleTypeForCirView.Click = new EventHandler(this.OnXScaleTypeForCirView_Click);
            m_XScaleTypeForCirView.Position = 4;            
            m_XScaleTypeForCirView.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView");
            m_XScaleTypeForCirView.HelpContext = 40439;
                       
            
            // Depending on the Measurement Type, select the parameters that go with it

            ViewType viewType = (ViewType)(_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value);
            switch (viewType)
            {
                case ViewType.Constellation:
                    m_XScaleTypeForCirView.Visible = false;
                    QuadWindowTypeEnum qadWindow = (QuadWindowTypeEnum)(_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value);
                    if (qadWindow == QuadWindowTypeEnum.MER)
                    {
                        m_XScaleType.Visible = true;
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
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

                            m_XScaleRefValue.HelpContext = 40366;
                            m_XScaleDiv.HelpContext = 40372;
                            m_XScaleRefPos.HelpContext = 40378;
                            m_AutoScaling.HelpContext = 40384;                        
                    }                    
                    break;

                case ViewType.FreqResponse:
                    m_XScaleType.Visible = false;
                    m_XScaleTypeForCirView.Visible = false;
                    ChannelFreqResponseWindowTypeEnum chanWindow = (ChannelFreqResponseWindowTypeEnum)(_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR").Value);

                    switch (chanWindow)
                    {
                        case ChannelFreqResponseWindowTypeEnum.Amplitude:
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");


                            m_XScaleRefValue.HelpContext = 40367;
                            m_XScaleDiv.HelpContext = 40373;
                            m_XScaleRefPos.HelpContext = 40379;
                            m_AutoScaling.HelpContext = 40385;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.Phase:
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

                            m_XScaleRefValue.HelpContext = 40368;
                            m_XScaleDiv.HelpContext = 40374;
                            m_XScaleRefPos.HelpContext = 40380;
                            m_AutoScaling.HelpContext = 40386;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GroupDelay:
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr");
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");


                            m_XScaleRefValue.HelpContext = 40369;
                            m_XScaleDiv.HelpContext = 40375;
                            m_XScaleRefPos.HelpContext = 40381;
                            m_AutoScaling.HelpContext = 40387;
                            break;

                    }
                    break;
                case ViewType.CIR:
                    m_XScaleType.Visible = false;
                    m_XScaleTypeForCirView.Visible = true;

                    if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                    {

                        m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XRefValueAmpVsTime");
                        m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XScaleDivAmpVsTime");
                    }
                    else
                    {
                        m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                        m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                    }
                    m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionAmpVsTime");
                    m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingAmpVsTime");


                    m_XScaleRefValue.HelpContext = 40370;
                    m_XScaleDiv.HelpContext = 40376;
                    m_XScaleRefPos.HelpContext = 40382;
                    m_AutoScaling.HelpContext = 40388;
                    break;
                case ViewType.SpectralFlatness:
                    m_XScaleType.Visible = false;
                    m_XScaleTypeForCirView.Visible = false;
                    SpectralFlatnessWindowTypeEnum sfWindow = (SpectralFlatnessWindowTypeEnum)(_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_SF").Value);
                    if (sfWindow == SpectralFlatnessWindowTypeEnum.SpectralFlatness)
                    {
                        m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr");
                        m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                        m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                        m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");


                        m_XScaleRefValue.HelpContext = 40367;
                        m_XScaleDiv.HelpContext = 40373;
                        m_XScaleRefPos.HelpContext = 40379;
                        m_AutoScaling.HelpContext = 40385;
                    }
                    break;
            }
            // Add the soft keys
            Add(m_XScaleRefValue);
            Add(m_XScaleDiv);
            Add(m_XScaleRefPos);
            Add(m_AutoScaling);
            Add(m_XScaleType);
            Add(m_XScaleTypeForCirView);

            Title = rm.GetString("Title");
            Name = "XScalePanelInfo";
            if (this.m_XScaleRefValue != null)
            {
                this.ActiveFunction = m_XScaleRefValue;
            }
        }

        /// <summary>
        /// Acts only in the Constellation view with MER focused and reads XScaleType when the click
        /// arrives. Only the reference value and division keys are rebound; reference position and
        /// auto scaling keep the MER parameters set at construction.
        /// </summary>
        protected void OnXScaleTypeClick(object sender, EventArgs e)
        {
            ViewType viewType = (ViewType)(_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value);
            if (viewType.Equals(ViewType.Constellation))
            {
                QuadWindowTypeEnum qadWindow = (QuadWindowTypeEnum)(_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value);
                if (qadWindow.Equals(QuadWindowTypeEnum.MER))
                {
                    IEnumParameter xScaleType = _dataDictionary.SafeGet<IEnumParameter>("XScaleType");
                    if (xScaleType.Value.Equals(XScaleType.Freq))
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
        /// Acts only in the CIR view and reads XScaleTypeForCirView when the click arrives.
        /// Reference position and auto scaling remain the AmpVsTime parameters whichever type is
        /// chosen.
        /// </summary>
        protected void OnXScaleTypeForCirView_Click(object sender, EventArgs e)
        {
            ViewType viewType = (ViewType)(_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value);
            if (viewType.Equals(ViewType.CIR))
            {
                IEnumParameter xScaleType = _dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView");
                if (xScaleType.Value.Equals(XScaleTypeForCIR.Time))
                {
                    m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance");
                    m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsDistance");
                }
                else
                {
                    m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XRefValueAmpVsTime");
                    m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("XScaleDivAmpVsTime");
                }
            }
        }


        /// <summary>
        /// Accessors exist for these four keys only; the two scale-type keys are not exposed.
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

   /// <summary>
    /// XScalePanelInfo_empty
    /// </summary>
    public class XScalePanelInfo_empty : SoftPanelInfo
    {
        #region Constructors
        public XScalePanelInfo_empty(IDataDictionary data)
            : this(data, null)
        {
        }

        public XScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            // Here constructorArgs[0] is the help context as a boxed int, whereas XScalePanelInfo
            // expects a callback at index 0. A null array keeps the default HelpContext, and a
            // non-null array must hold at least one element.
            if ((constructorArgs != null) && (((int)constructorArgs[0]) > 0))
            {
                HelpContext = (int)constructorArgs[0];
            }

            InitializeComponent();
        }


        #endregion

        #region PRIVATE METHODS

        private void InitializeComponent()
        {
            Title = "X Scale";
            Name = "XScalePanelInfoEmpty";
        }

        #endregion
    }

}
