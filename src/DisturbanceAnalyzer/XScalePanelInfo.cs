/*
 * Builds the X scale soft panel: reference value and scale per division keys edit time parameters
 * from the data dictionary through the keypad, and a full scale key runs a callback stored in the
 * dictionary. Presses on the disabled edit keys post an advisory message instead.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using System;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.DisturbanceAnalyzer;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class XScalePanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_refValue;
        protected IActiveFunctionSoftKeyInfo m_scalePerDiv;
        protected IImmediateActionSoftKeyInfo m_fullScale;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        public XScalePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // The resource manager is fetched once here and kept for the disabled-click advisory
            // text.
            m_resources = factory.GetResourceManager("EMIReceiver");

            Name = "XScalePanel";
            Title = SoftpanelResources.XScale;
            HelpContext = 47088;

            m_refValue = AddActiveFunctionKey(ActiveFunctionStyle.Top, SoftpanelResources.RefValue);
            // The as cast yields null if the dictionary entry is not a time parameter, leaving the
            // key unbound.
            m_refValue.SelectedDataParameter = _dataDictionary[NameStrings.XRefLevel] as ITimeParameter;
            m_refValue.KeyState = SoftKeyStates.KeypadControl;
            m_refValue.HelpContext = 47089;
            // Both edit keys share one disabled-click handler, so they show the same advisory
            // text.
            m_refValue.DisabledClick += OnButton_DisabledClick;
            m_refValue.Position = 0;

            m_scalePerDiv = AddActiveFunctionKey(ActiveFunctionStyle.Top, SoftpanelResources.ScalePerDiv);
            m_scalePerDiv.SelectedDataParameter = _dataDictionary[NameStrings.XScalePerDiv] as ITimeParameter;
            m_scalePerDiv.KeyState = SoftKeyStates.KeypadControl;
            m_scalePerDiv.HelpContext = 47090;
            m_scalePerDiv.DisabledClick += OnButton_DisabledClick;
            m_scalePerDiv.Position = 1;
            
            m_fullScale = AddImmediateActionKey(ImmediateActionStyle.Top, SoftpanelResources.FullScale);
            m_fullScale.SetMultilineLabels(SoftpanelResources.FullScale);
            m_fullScale.ButtonStyle = ImmediateActionStyle.Top;
            m_fullScale.HelpContext = 47091;
            m_fullScale.Position = 4;
            m_fullScale.Click += OnFullScaleClick;

            // Reference value is the key made active when the panel opens.
            ActiveFunction = m_refValue;
        }

        private void OnFullScaleClick(object sender, EventArgs e)
        {
            // find from the dictionary
            var callbackAction = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.FullScale);
            // Nothing happens when no full scale action or delegate is registered; the delegate is
            // called with no arguments.
            if (callbackAction != null && callbackAction.CallbackDelegate != null)
            {
                callbackAction.CallbackDelegate.DynamicInvoke();
            }
        }

        /// <summary>
        /// The message is skipped silently when no message service is found.
        /// </summary>
        private void OnButton_DisabledClick(object sender, EventArgs e)
        {
            var messager = InstrumentServiceProvider.GetService<IMessageService>();
            if (messager != null)
                messager.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
        }

    }
}
