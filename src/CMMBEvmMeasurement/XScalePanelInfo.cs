/*
 * Builds the X-axis scale soft-key panel for the CMMB EVM measurement, and an empty fallback
 * panel. The constructor creates six keys, then reads the display view and that view's window
 * focus from the data dictionary. From these it binds the reference value, per-division, reference
 * position and auto-scaling keys to one trace's parameters, with matching help contexts. View and
 * focus are read only during construction. Two rotary unit keys have click handlers that later
 * rebind only the reference-value and per-division keys.
 */
using System;
using System.Windows.Forms;
using System.Resources;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    public class XScalePanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo	m_XScaleRefValue = null;
        protected IActiveFunctionSoftKeyInfo    m_XScaleDiv = null;
        protected IRotarySoftKeyInfo            m_XScaleRefPos = null;
        protected IRotarySoftKeyInfo			m_AutoScaling = null;
        protected IRotarySoftKeyInfo            m_XScaleType = null;
        protected IRotarySoftKeyInfo            m_XScaleTypeForCirView = null;

        public XScalePanelInfo(IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        /// The optional first argument is run as an event callback with this panel; an optional
        /// positive second argument replaces the help context.
        /// </summary>
        public XScalePanelInfo(IDataDictionary data, object[] constructorArgs)
            :base(data)
        {
            InitializeComponent();

            if (constructorArgs != null && constructorArgs.Length > 0 && constructorArgs[0] != null)
            {
			    // This runs after InitializeComponent, so the callback sees keys that are already
			    // bound and added.
			    EventHandler handler = constructorArgs[0] as EventHandler;
			    handler(this, EventArgs.Empty);

                if (constructorArgs.Length > 1 && (int)constructorArgs[1] > 0)
                {
                    HelpContext = (int)constructorArgs[1];
                }
            }
        }

        /// <summary>
        /// Both unit keys share position 4, and each view sets which of them is visible. In the IQ
        /// view only MER vs subcarrier focus binds data parameters, and the FR and SF views leave
        /// other focuses unbound. The reference-value key becomes the active function.
        /// </summary>
        private void InitializeComponent()
		{
            ResourceManager resources = new ResourceManager(typeof(XScalePanelInfo));

            m_XScaleRefValue                    = SoftKeyInfoFactory.CreateInstance(m_XScaleRefValue);
            m_XScaleDiv                         = SoftKeyInfoFactory.CreateInstance(m_XScaleDiv);
            m_XScaleRefPos						= SoftKeyInfoFactory.CreateInstance(m_XScaleRefPos);
            m_AutoScaling						= SoftKeyInfoFactory.CreateInstance(m_AutoScaling);
            m_XScaleType                        = SoftKeyInfoFactory.CreateInstance(m_XScaleType);
            m_XScaleTypeForCirView              = SoftKeyInfoFactory.CreateInstance(m_XScaleTypeForCirView);

            m_XScaleRefValue.ButtonStyle						= ActiveFunctionStyle.Normal;
            m_XScaleRefValue.LabelText1							= resources.GetString("XScaleRefLabelText1");
            m_XScaleRefValue.Position							= 0;

            m_XScaleDiv.ButtonStyle                             = ActiveFunctionStyle.Normal;
            m_XScaleDiv.LabelText1                              = resources.GetString("XScaleDivLabelText1");
            m_XScaleDiv.Position                                = 1;

            m_XScaleRefPos.ButtonStyle							= RotaryStyle.Text;
			m_XScaleRefPos.LabelText1							= resources.GetString("XScaleRefPosLabelText1");
			m_XScaleRefPos.AddElement("Left",					XRefPosition.Left);
			m_XScaleRefPos.AddElement("Ctr",					XRefPosition.Center);
			m_XScaleRefPos.AddElement("Right",					XRefPosition.Right);
			m_XScaleRefPos.Position							    = 2;

			m_AutoScaling.ButtonStyle							= RotaryStyle.Normal;
			m_AutoScaling.LabelText1							= resources.GetString("XAutoScalingLabelText1");
			m_AutoScaling.AddElement("On", true);
			m_AutoScaling.AddElement("Off", false);
			m_AutoScaling.Position							    = 3;

            m_XScaleType.ButtonStyle = RotaryStyle.Normal;
            m_XScaleType.LabelText1 = resources.GetString("ScaleTypeLabelText1");
            m_XScaleType.UserEnabled = true;
            m_XScaleType.AddElement("Carrier", XScaleType.Carrier);
            m_XScaleType.AddElement("Freq", XScaleType.Freq);
            m_XScaleType.Click = OnXScaleTypeClick;
            m_XScaleType.Position = 4;
            m_XScaleType.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleType");
            m_XScaleType.HelpContext = 40227;

            m_XScaleTypeForCirView.ButtonStyle = RotaryStyle.Normal;
            m_XScaleTypeForCirView.LabelText1 = resources.GetString("ScaleTypeForCirViewLabelText1");
            m_XScaleTypeForCirView.UserEnabled = true;
            m_XScaleTypeForCirView.AddElement("Time", XScaleTypeForCIR.Time);
            m_XScaleTypeForCirView.AddElement("Distance", XScaleTypeForCIR.Distance);
            m_XScaleTypeForCirView.Click = OnXScaleTypeForCirView_Click;
            m_XScaleTypeForCirView.Position = 4;
            m_XScaleTypeForCirView.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView");
            m_XScaleTypeForCirView.HelpContext = 40236;

            ViewType viewType = (ViewType)_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value;
            switch (viewType)
            {
                case ViewType.DispView_EVM_IQ:
                    m_XScaleTypeForCirView.Visible = false;

                    QuadWindowTypeEnum windowFocus_IQ = (QuadWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value;

                    if (windowFocus_IQ == QuadWindowTypeEnum.MERvsSubcarr)
                    {
                        m_XScaleType.Visible = true;

                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                        {
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr"); ;
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivMERVsSubcarr");
                        }
                        else
                        {
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XRefValueMERVsFreq");
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScaleDivMERVsFreq");
                        }

                        m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionMERVsSubcarr");
                        m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingMERVsSubcarr");

                        m_XScaleRefValue.HelpContext = 40176;
                        m_XScaleDiv.HelpContext = 40182;
                        m_XScaleRefPos.HelpContext = 40188;
                        m_AutoScaling.HelpContext = 40194;
                    }
                    break;

                case ViewType.DispView_EVM_FR:
                    m_XScaleType.Visible = false;
                    m_XScaleTypeForCirView.Visible = false;

                    ChannelFreqResponseWindowTypeEnum windowFocus_FR = (ChannelFreqResponseWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_FR").Value;

                    switch (windowFocus_FR)
                    {
                        case ChannelFreqResponseWindowTypeEnum.AmpVsSubcarr:
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr"); ;
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                            m_XScaleRefValue.HelpContext = 40177;
                            m_XScaleDiv.HelpContext = 40183;
                            m_XScaleRefPos.HelpContext = 40189;
                            m_AutoScaling.HelpContext = 40195;
                            break;

                        case ChannelFreqResponseWindowTypeEnum.PhaseVsSubcarr:
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValuePhaseVsSubcarr"); ;
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivPhaseVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionPhaseVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingPhaseVsSubcarr");

                            m_XScaleRefValue.HelpContext = 40178;
                            m_XScaleDiv.HelpContext = 40184;
                            m_XScaleRefPos.HelpContext = 40190;
                            m_AutoScaling.HelpContext = 40196;
                            break;

                        case ChannelFreqResponseWindowTypeEnum.GDVsSubcarr:
                            m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueGDVsSubcarr"); ;
                            m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivGDVsSubcarr");
                            m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionGDVsSubcarr");
                            m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingGDVsSubcarr");

                            m_XScaleRefValue.HelpContext = 40179;
                            m_XScaleDiv.HelpContext = 40185;
                            m_XScaleRefPos.HelpContext = 40191;
                            m_AutoScaling.HelpContext = 40197;
                            break;
                    }
                    break;

                case ViewType.DispView_CIR:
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

                    m_XScaleRefValue.HelpContext = 40180;
                    m_XScaleDiv.HelpContext = 40186;
                    m_XScaleRefPos.HelpContext = 40192;
                    m_AutoScaling.HelpContext = 40198;
                    break;

                case ViewType.DispView_SF:
                    m_XScaleType.Visible = false;
                    m_XScaleTypeForCirView.Visible = false;

                    SpectralFlatnessWindowTypeEnum windowFocus_SF = (SpectralFlatnessWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_SF").Value;

                    if (windowFocus_SF == SpectralFlatnessWindowTypeEnum.AmpVsSubcarr)
                    {
                        m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsSubcarr"); ;
                        m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivAmpVsSubcarr");
                        m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XRefPositionAmpVsSubcarr");
                        m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XAutoScalingAmpVsSubcarr");

                        m_XScaleRefValue.HelpContext = 40177;
                        m_XScaleDiv.HelpContext = 40183;
                        m_XScaleRefPos.HelpContext = 40189;
                        m_AutoScaling.HelpContext = 40195;
                    }
                    break;
            }

            Add(m_XScaleRefValue);
            Add(m_XScaleDiv);
            Add(m_XScaleRefPos);
            Add(m_AutoScaling);
            Add(m_XScaleType);
            Add(m_XScaleTypeForCirView);

			Title = resources.GetString("Title");
			Name = "XScalePanelInfo";

			if (m_XScaleRefValue != null)
			{
				ActiveFunction = m_XScaleRefValue;
			}
        }

        /// <summary>
        /// When the view is IQ and the focus is MER vs subcarrier, rebinds the reference-value and
        /// per-division keys to a new parameter pair; other views leave them unchanged.
        /// </summary>
        protected void OnXScaleTypeClick(object sender, EventArgs e)
        {
            ViewType viewType = (ViewType)_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value;
            if (viewType.Equals(ViewType.DispView_EVM_IQ))
            {
                QuadWindowTypeEnum windowFocus_IQ = (QuadWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("WindowFocus_IQ").Value;
                if (windowFocus_IQ.Equals(QuadWindowTypeEnum.MERvsSubcarr))
                {
                    // When the stored type is Freq, the subcarrier parameters are bound; otherwise
                    // the frequency parameters are bound, which is the reverse of the pairing used
                    // in InitializeComponent.
                    if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                    {
                        m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueMERVsSubcarr"); ;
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
        /// In the CIR view only, swaps between the time and distance parameter pairs.
        /// </summary>
        protected void OnXScaleTypeForCirView_Click(object sender, EventArgs e)
        {
            ViewType viewType = (ViewType)_dataDictionary.SafeGet<IEnumParameter>("DispViewType").Value;
            
            if (viewType.Equals(ViewType.DispView_CIR))
            {
                // A stored value of Time binds the distance pair; otherwise the time pair is
                // bound.
                if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                {
                    m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XRefValueAmpVsDistance"); ;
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
        /// Exposes the key so callers can read or change it after construction.
        /// </summary>
        public IActiveFunctionSoftKeyInfo XScaleRefValueButton
        {
            get { return m_XScaleRefValue; }
        }

        public IActiveFunctionSoftKeyInfo XScaleDivButton
        {
            get { return m_XScaleDiv;}
        }

        public IRotarySoftKeyInfo XScaleRefPosButton
        {
			get { return m_XScaleRefPos; }
        }

        public IRotarySoftKeyInfo AutoScalingButton
		{
			get { return m_AutoScaling; }
        }
    }

    /// <summary>
    /// Has only a title and name and adds no keys.
    /// </summary>
    public class XScalePanelInfo_empty : SoftPanelInfo
    {
        public XScalePanelInfo_empty(IDataDictionary data)
            : this(data, null)
        {
        }

        public XScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            // Here the help context is the first argument, not the second as in XScalePanelInfo,
            // and it is applied only when positive.
            if (constructorArgs != null && (int)constructorArgs[0] > 0)
            {
                HelpContext = (int)constructorArgs[0];
            }

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Title = "X Scale";
            Name = "XScalePanelInfoEmpty";
        }
    }
}
