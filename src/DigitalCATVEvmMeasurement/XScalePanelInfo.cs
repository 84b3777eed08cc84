/*
 * Builds an X-axis scale soft panel of four keys: reference value, per-division value, reference
 * position and auto scaling. InitializeComponent lays out the keys, binds them to data-dictionary
 * parameters picked by the current view and its focused window, and makes the reference key
 * active. The constructor then runs an optional callback and sets an optional help context.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using System;
using System.Resources;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    public class XScalePanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_XScaleRefValue;

        protected IActiveFunctionSoftKeyInfo m_XScaleDiv;

        protected IRotarySoftKeyInfo m_XScaleRefPos;

        protected IRotarySoftKeyInfo m_AutoScaling;

        public XScalePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : this(data, (object[])null)
        {

        }

        public XScalePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            this.InitializeComponent();

            // InitializeComponent runs first, so a handler passed in element 0 sees the finished
            // keys. Element 1 sets the panel help context only when it is positive.
            if (constructorArgs != null && constructorArgs.Length > 0 && constructorArgs[0] != null)
            {
                EventHandler softKey1Clicked = constructorArgs[0] as EventHandler;

                softKey1Clicked(this, EventArgs.Empty);

                if (constructorArgs.Length > 1 && ((int)constructorArgs[1]) > 0)
                {
                    this.HelpContext = ((int)constructorArgs[1]);
                }
            }
            
        }

        /// <summary>
        /// If the view is neither QuadView nor ChannelFreqResponseView, or the focus window matches
        /// no case, every key is left without a parameter or its own help context.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(XScalePanelInfo));

            this.m_XScaleRefValue = SoftKeyInfoFactory.CreateInstance(this.m_XScaleRefValue);
            this.m_XScaleDiv = SoftKeyInfoFactory.CreateInstance(this.m_XScaleDiv);
            this.m_XScaleRefPos = SoftKeyInfoFactory.CreateInstance(this.m_XScaleRefPos);
            this.m_AutoScaling = SoftKeyInfoFactory.CreateInstance(this.m_AutoScaling);

            //
            // m_XScaleRefValue
            //
            this.m_XScaleRefValue.ButtonStyle = ActiveFunctionStyle.B_3Lines;
            this.m_XScaleRefValue.LabelText1 = resources.GetString("XScaleRefLabelText1");
            this.m_XScaleRefValue.Position = 0;
            //
            // m_XScaleDiv
            //
            this.m_XScaleDiv.ButtonStyle = ActiveFunctionStyle.B_3Lines;
            this.m_XScaleDiv.LabelText1 = resources.GetString("XScaleDivLabelText1");
            this.m_XScaleDiv.Position = 1;
            //
            // m_XScaleRefPos
            //
            this.m_XScaleRefPos.ButtonStyle = RotaryStyle.Toggle;
            this.m_XScaleRefPos.LabelText1 = resources.GetString("XScaleRefPosLabelText1");
            this.m_XScaleRefPos.AddElement("Left", XRefPosition.Left);
            this.m_XScaleRefPos.AddElement("Ctr", XRefPosition.Center);
            this.m_XScaleRefPos.AddElement("Right", XRefPosition.Right);
            this.m_XScaleRefPos.Position = 2;
            //
            // m_AutoScaling
            //
            this.m_AutoScaling.ButtonStyle = RotaryStyle.Standard;
            this.m_AutoScaling.LabelText1 = resources.GetString("XAutoScalingLabelText1");
            this.m_AutoScaling.AddElement("On", true);
            this.m_AutoScaling.AddElement("Off", false);
            this.m_AutoScaling.Position = 3;


            switch ((ViewType)_dataDictionary.SafeGet<IEnumParameter>("ViewSwitch").Value)
            {
                case ViewType.QuadView:
                    switch ((IqErrorQuadWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("QuadViewFocusWindow").Value)
                    {
                        case IqErrorQuadWindowTypeEnum.Magnitude:
                            this.m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("XScaleRefMag");
                            this.m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("XScaleDivMag");
                            this.m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosMag");
                            this.m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoMag");
                            this.m_XScaleRefValue.HelpContext = 41790;
                            this.m_XScaleDiv.HelpContext = 41797;
                            this.m_XScaleRefPos.HelpContext = 41804;
                            this.m_AutoScaling.HelpContext = 41811;
                            break;
                        case IqErrorQuadWindowTypeEnum.Error:
                            this.m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("XScaleRefEvm");
                            this.m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("XScaleDivEvm");
                            this.m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosEvm");
                            this.m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoEvm");
                            this.m_XScaleRefValue.HelpContext = 41792;
                            this.m_XScaleDiv.HelpContext = 41799;
                            this.m_XScaleRefPos.HelpContext = 41806;
                            this.m_AutoScaling.HelpContext = 41813;
                            break;
                        case IqErrorQuadWindowTypeEnum.Phase:
                            this.m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("XScaleRefPhase");
                            this.m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("XScaleDivPhase");
                            this.m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosPhase");
                            this.m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoPhase");
                            this.m_XScaleRefValue.HelpContext = 41791;
                            this.m_XScaleDiv.HelpContext = 41798;
                            this.m_XScaleRefPos.HelpContext = 41805;
                            this.m_AutoScaling.HelpContext = 41812;
                            break;
                    }
                    break;

                case ViewType.ChannelFreqResponseView:
                    switch ((ChannelFreqResponseWindowTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("FreqResponseViewFocusWindow").Value)
                    {
                        case ChannelFreqResponseWindowTypeEnum.AmpVsFreq:
                            this.m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScaleRefAmpVsFreq");
                            this.m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScaleDivAmpVsFreq");
                            this.m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosAmpVsFreq");
                            this.m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoAmpVsFreq");
                            this.m_XScaleRefValue.HelpContext = 41793;
                            this.m_XScaleDiv.HelpContext = 41800;
                            this.m_XScaleRefPos.HelpContext = 41807;
                            this.m_AutoScaling.HelpContext = 41814;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.PhaseVsFreq:
                            this.m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScaleRefPhaseVsFreq");
                            this.m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("XScaleDivPhaseVsFreq");
                            this.m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosPhaseVsFreq");
                            this.m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoPhaseVsFreq");
                            this.m_XScaleRefValue.HelpContext = 41794;
                            this.m_XScaleDiv.HelpContext = 41801;
                            this.m_XScaleRefPos.HelpContext = 41808;
                            this.m_AutoScaling.HelpContext = 41815;
                            break;
                        case ChannelFreqResponseWindowTypeEnum.GroupDelayVsFreq:
                            this.m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleRefGroupDelayVsFreq");
                            this.m_XScaleDiv.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleDivGroupDelayVsFreq");
                            this.m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosGroupDelayVsFreq");
                            this.m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoGroupDelayVsFreq");
                            this.m_XScaleRefValue.HelpContext = 41795;
                            this.m_XScaleDiv.HelpContext = 41802;
                            this.m_XScaleRefPos.HelpContext = 41809;
                            this.m_AutoScaling.HelpContext = 41816;
                            break;
                    }
                    break;
            }

            this.Add(m_XScaleRefValue);
            this.Add(m_XScaleDiv);
            this.Add(m_XScaleRefPos);
            this.Add(m_AutoScaling);
            //
            // SoftPanel properties
            //
            this.Title = resources.GetString("Title");
            this.Name = "XScalePanelInfo";

            if (m_XScaleRefValue != null)
            {
                this.ActiveFunction = m_XScaleRefValue;
            }
        }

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
