/*
 * Builds the CCDF trace panel with three keys. An action key asks the CCDF measurement to store
 * its reference trace. Two on/off keys show or hide the reference trace and the Gaussian line
 * through boolean parameters in the data dictionary. The measurement is kept only for the store
 * action.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Ccdf
{
    class TraceDetPanelInfo : SoftPanelInfo
    {
        public TraceDetPanelInfo(IDataDictionary data, CcdfMeasurement meas)
            : base(data, data, meas)
        {
            // Set before AddKeys so the store key's click handler can reach it. The handler checks
            // for null, so a panel built without a measurement ignores the press.
            _theMeas = meas;
            AddKeys();
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.Trace;
            Name = "_tracedet";
            HelpContext = 7526;

           m_storeRefButton = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_storeRefButton);
           m_refTraceButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_refTraceButton);
           m_gaussLineButton = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_gaussLineButton);

           m_storeRefButton.HelpContext = 7502;
           m_refTraceButton.HelpContext = 7503;
           m_gaussLineButton.HelpContext = 7504;

           m_storeRefButton.Name = "m_storeRefButton";
           m_storeRefButton.ButtonStyle = ImmediateActionStyle.Action;
           m_storeRefButton.SetMultilineLabels(SoftpanelResources.StoreRefTrace);
           m_storeRefButton.Click = delegate(Object sender, EventArgs theEvent)
           {
              // store ref trace
              if (_theMeas != null)
                 _theMeas.StoreRefTrace();
           };
           this.Add(m_storeRefButton);
           
           m_refTraceButton.Name = "m_refTraceButton";
           m_refTraceButton.ButtonStyle = RotaryStyle.Regular;
           m_refTraceButton.SetMultilineLabels(SoftpanelResources.RefTrace);
           // The two labels give the rotary key its On and Off choices, and the boolean parameter
           // bound next holds the current state.
           m_refTraceButton.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
           m_refTraceButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.RefTraceVisible);
           this.Add(m_refTraceButton);
           
           m_gaussLineButton.Name = "m_gaussLineButton";
           m_gaussLineButton.ButtonStyle = RotaryStyle.Regular;
           m_gaussLineButton.SetMultilineLabels(SoftpanelResources.GaussianLine);
           m_gaussLineButton.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
           // Same pattern as the reference trace key, bound to the Gaussian line visibility
           // parameter.
           m_gaussLineButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.GaussTraceVisible);
           this.Add(m_gaussLineButton);
        }

        #region Mandatory code dom variables

        IImmediateActionSoftKeyInfo m_storeRefButton;
        IRotarySoftKeyInfo m_refTraceButton;
        IRotarySoftKeyInfo m_gaussLineButton;

        #endregion
        private CcdfMeasurement _theMeas;
    } // class TraceDetPanelInfo

} // namespace
