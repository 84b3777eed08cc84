/*
 * Builds the "Limits" panel of six active-function keys, each tied to a limit parameter from the
 * data dictionary: RMS EVM, Peak EVM and Rho (all marked as composite), Peak Code Domain Error,
 * Timing Error and Phase Error. The constructor looks up "Radio Device" and "Radio Config" and
 * registers a change handler on whichever of them exist, then builds the keys. The handler
 * disables the timing error, phase error and peak code domain error keys only when the device is
 * MS and the config is IS95, and enables them otherwise. Each time the panel becomes active, the
 * Peak CDE key is pointed at a fresh lookup of "Peak CDE Limit".
 */
namespace Agilent.SA.Measurements.Cdma2kRho
{
   using System;
   using Keysight.SA.Data;
   using Agilent.SA.InstInterfaces;
   using Agilent.SA.Application;
   using Agilent.SA.AppCommon;
   using Agilent.SA.Types;

   //All limts' panel info
   internal class MeasSetupLimitsPanelInfo : SoftPanelInfo
   {
       #region Member Data

       IActiveFunctionSoftKeyInfo m_RmsEvmButton;
       IActiveFunctionSoftKeyInfo m_PeakEvmButton;
       IActiveFunctionSoftKeyInfo m_PeakCdeButton;
       IActiveFunctionSoftKeyInfo m_RhoButton;
       IActiveFunctionSoftKeyInfo m_TimeErrorButton;
       IActiveFunctionSoftKeyInfo m_phaseErrorButton;

       /// <summary>
       /// Cached so the change handler can read both current values each time either one changes.
       /// </summary>
       IEnumParameter<RadioDevice> m_RadioDevice;
       IEnumParameter m_RadioConfig;

       #endregion


       #region Construction

       #region MeasSetupLimitsPanelInfo()

       /// <summary>
       /// Constructor of MeasSetupLimitsPanelInfo.
       /// </summary>
       public MeasSetupLimitsPanelInfo(IDataDictionary data)
           : base(data)
       {       
           m_RadioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
           m_RadioConfig = data.SafeGet<IEnumParameter>("Radio Config");

           if (m_RadioDevice != null)
           {
               // The same handler serves both parameters, since it always re-evaluates the
               // combination of device and config together.
               AddEventInfo(m_RadioDevice, new EventHandler(SelectionModeBtsValueChanged), "AfterValueChanged", noisyEvent:true);
           }
            
           if (m_RadioConfig != null)
           {
               AddEventInfo(m_RadioConfig, new EventHandler(SelectionModeBtsValueChanged), "AfterValueChanged", noisyEvent:true);
           }
           // The keys must exist before SelectionModeBtsValueChanged runs, because it sets Enabled
           // on three of them.
           AddKeys();

           // On every activation only the Peak CDE key is rebound; the other five keep the
           // parameters assigned in AddKeys.
           this.ActiveContext = delegate(System.Object sender, System.EventArgs e)
           {
               m_PeakCdeButton.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak CDE Limit");
           };
       }
        #endregion

        #endregion

        #region Add Keys
        private void AddKeys()
        {
            this.Title = "Limits";
            this.Name = "_limits";
            // Shared supplemental text for the RMS EVM, Peak EVM and Rho keys.
            string suppString = "(Composite)";

            m_RmsEvmButton = SoftKeyInfoFactory.CreateInstance(m_RmsEvmButton);
            m_RmsEvmButton.Name = "m_RmsEvmButton";
            m_RmsEvmButton.ButtonStyle = ActiveFunctionStyle.PrefixSelection;
            m_RmsEvmButton.LabelText1 = "RMS EVM";
            m_RmsEvmButton.SupplementalText = suppString;
            m_RmsEvmButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("RMS EVM Limit");
            this.Add(m_RmsEvmButton);

            m_PeakEvmButton = SoftKeyInfoFactory.CreateInstance(m_PeakEvmButton);
            m_PeakEvmButton.Name = "m_PeakEvmButton";
            m_PeakEvmButton.ButtonStyle = ActiveFunctionStyle.PrefixSelection;
            m_PeakEvmButton.LabelText1 = "Peak EVM";
            m_PeakEvmButton.SupplementalText = suppString;
            m_PeakEvmButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Peak EVM Limit");
            this.Add(m_PeakEvmButton);

            m_RhoButton = SoftKeyInfoFactory.CreateInstance(m_RhoButton);
            m_RhoButton.Name = "m_RhoButton";
            m_RhoButton.ButtonStyle = ActiveFunctionStyle.PrefixSelection;
            m_RhoButton.LabelText1 = "Rho";
            m_RhoButton.SupplementalText = suppString;
            m_RhoButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Rho (Composite) Limit");
            this.Add(m_RhoButton);

            m_PeakCdeButton = SoftKeyInfoFactory.CreateInstance(m_PeakCdeButton);
            m_PeakCdeButton.Name = "m_PeakCdeButton";
            // Unlike the composite keys, this one uses the MultiLine style with a two-line label
            // and binds a relative amplitude parameter instead of a double.
            m_PeakCdeButton.ButtonStyle = ActiveFunctionStyle.MultiLine;
            m_PeakCdeButton.LabelText1 = "Peak Code";
            m_PeakCdeButton.LabelText2 = "Domain Error";
            m_PeakCdeButton.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak CDE Limit");
            this.Add(m_PeakCdeButton);

            m_TimeErrorButton = SoftKeyInfoFactory.CreateInstance(m_TimeErrorButton);
            m_TimeErrorButton.Name = "m_TimeErrorButton";
            m_TimeErrorButton.ButtonStyle = ActiveFunctionStyle.Normal;
            m_TimeErrorButton.LabelText1 = "Timing Error";
            // Timing error is bound to a time parameter, the only time-typed limit on this panel.
            m_TimeErrorButton.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("Timing Error Limit");
            this.Add(m_TimeErrorButton);

            m_phaseErrorButton = SoftKeyInfoFactory.CreateInstance(m_phaseErrorButton);
            m_phaseErrorButton.Name = "m_phaseErrorButton";
            m_phaseErrorButton.ButtonStyle = ActiveFunctionStyle.Normal;
            m_phaseErrorButton.LabelText1 = "Phase Error";
            m_phaseErrorButton.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Phase Error Limit");
            this.Add(m_phaseErrorButton);

            #region helpcontext
            // The panel help context equals the one set on the Limits branch key in
            // MeasSetupPanelInfo; the six keys use the consecutive values 26368 to 26373.
            this.HelpContext = 26367;
            m_RmsEvmButton.HelpContext = 26368;
            m_PeakEvmButton.HelpContext = 26369; 
            m_RhoButton.HelpContext = 26370; 
            m_PeakCdeButton.HelpContext = 26371; 
            m_TimeErrorButton.HelpContext = 26372; 
            m_phaseErrorButton.HelpContext = 26373; 
            #endregion
        }
        #endregion

        #region Private Method
        private void SelectionModeBtsValueChanged(object sender, System.EventArgs e)
        {
            // Example: MS with IS95 disables three keys; MS with cdma2000, or BTS with any config,
            // enables them. RMS EVM, Peak EVM and Rho are never touched. The untyped config value
            // is cast to RadioConfig for the comparison.
            if ( m_RadioDevice.Value == RadioDevice.MS && 
                (RadioConfig)m_RadioConfig.Value == RadioConfig.IS95)
            {
                m_TimeErrorButton.Enabled = false;
                m_phaseErrorButton.Enabled = false;
                m_PeakCdeButton.Enabled = false;
            }
            else
            {
                // Re-enabling here means that moving away from the MS/IS95 combination restores
                // the three keys.
                m_TimeErrorButton.Enabled = true;
                m_phaseErrorButton.Enabled = true;
                m_PeakCdeButton.Enabled = true;
            }
        }
        #endregion
    }
}
