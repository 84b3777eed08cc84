/*
 * Builds an X-axis scale soft panel for the CIR amplitude-versus-time trace, with keys for
 * reference value, width, reference position and auto scaling. InitializeComponent binds each key
 * to one fixed data-dictionary parameter and help context, whatever the current view. It then adds
 * the keys and makes the reference key active.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using System;
using System.Resources;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    public class XScalePanelInfo_CIR : Agilent.SA.Application.SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_XScaleRefValue;

        protected IActiveFunctionSoftKeyInfo m_XScaleWidth;

        protected IRotarySoftKeyInfo m_XScaleRefPos;

        protected IRotarySoftKeyInfo m_AutoScaling;

        public XScalePanelInfo_CIR(Agilent.SA.InstInterfaces.IDataDictionary data)
            : this(data, (object[])null)
        {

        }

        public XScalePanelInfo_CIR(Agilent.SA.InstInterfaces.IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            this.InitializeComponent();

            // After the keys are built, element 0 is invoked as a click handler with this panel as
            // sender. Element 1 is unboxed as an int and sets the panel help context only when it
            // is positive.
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
        /// Unlike XScalePanelInfo, the second key sets a width rather than a per-division value,
        /// and no view switch decides which parameters the keys use.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(XScalePanelInfo_CIR));

            this.m_XScaleRefValue = SoftKeyInfoFactory.CreateInstance(this.m_XScaleRefValue);
            this.m_XScaleWidth = SoftKeyInfoFactory.CreateInstance(this.m_XScaleWidth);
            this.m_XScaleRefPos = SoftKeyInfoFactory.CreateInstance(this.m_XScaleRefPos);
            this.m_AutoScaling = SoftKeyInfoFactory.CreateInstance(this.m_AutoScaling);

            //
            // m_XScaleRefValue
            //
            this.m_XScaleRefValue.ButtonStyle = ActiveFunctionStyle.B_3Lines;
            this.m_XScaleRefValue.LabelText1 = resources.GetString("XScaleRefLabelText1");
            this.m_XScaleRefValue.Position = 0;
            //
            // m_XScaleWidth
            //
            this.m_XScaleWidth.ButtonStyle = ActiveFunctionStyle.B_3Lines;
            this.m_XScaleWidth.LabelText1 = resources.GetString("XScaleWidthLabelText1");
            this.m_XScaleWidth.Position = 1;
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
            this.m_XScaleRefValue.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleRefCIRAmpVsTime");
            this.m_XScaleWidth.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("XScaleWidthCIRAmpVsTime");
            this.m_XScaleRefPos.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCIRAmpVsTime");
            this.m_AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("XScaleAutoCIRAmpVsTime");
            this.m_XScaleRefValue.HelpContext = 41796;
            this.m_XScaleWidth.HelpContext = 41803;
            this.m_XScaleRefPos.HelpContext = 41810;
            this.m_AutoScaling.HelpContext = 41817;

            this.Add(m_XScaleRefValue);
            this.Add(m_XScaleWidth);
            this.Add(m_XScaleRefPos);
            this.Add(m_AutoScaling);
            //
            // SoftPanel properties
            //
            this.Title = resources.GetString("Title");
            this.Name = "XScalePanelInfo_CIR";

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

        public IActiveFunctionSoftKeyInfo XScaleWidthButton
        {
            get
            {
                return m_XScaleWidth;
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
