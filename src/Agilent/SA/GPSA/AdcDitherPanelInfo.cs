/*
 * Builds the ADC dither menu. It has an Auto key that turns on the "Adc Dither Auto" flag, plus
 * three mutually exclusive keys (High, Medium and Off) grouped and bound to the "Adc Dither"
 * parameter. The constructor reads both parameters and the platform database from the data
 * dictionary before calling AddKeys, because AddKeys reads all three fields. The High key is
 * hidden unless the platform database reports that setting as available. Every key's click returns
 * to the previous panel, and the three selection keys' handlers set no value themselves.
 */
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// The ADC Dither softpanel
    /// </summary>
    internal class AdcDitherPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Auto key; its Auto indicator is set once from m_adcDitherAuto when the keys are built.
        /// </summary>
        IAutoSoftKeyInfo m_autoBtn;
        IOneOfNSelectionSoftKeyInfo m_highButton;
        IOneOfNSelectionSoftKeyInfo m_ditherOnBtn;
        IOneOfNSelectionSoftKeyInfo m_ditherOffBtn;
        IBooleanParameter m_adcDitherAuto;
        /// <summary>
        /// Platform database table, read only for its "ADCDitherHighAvail" entry.
        /// </summary>
        Hashtable _pdb;
        /// <summary>
        /// Dither selection parameter that the one-of-N group of High, Medium and Off keys is bound
        /// to.
        /// </summary>
        AdcDitherEnumParam m_adcDitherOn;
        

        /// <summary>
        /// Constructor for ADC Dither panel
        /// </summary>
        /// <param name="data">dictionary of instrument data</param>
        public AdcDitherPanelInfo(IDataDictionary data)
            : base(data)
        {
            // The 'as' cast yields null if the entry is not an IBooleanParameter, and AddKeys then
            // throws when it reads its Value.
            m_adcDitherAuto = _dataDictionary["Adc Dither Auto"] as IBooleanParameter;
            _pdb = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_adcDitherOn = _dataDictionary["Adc Dither"] as AdcDitherEnumParam;

            // Must run last, since it reads every field assigned above.
            AddKeys();
        }

        /// <summary>
        /// Add the keys to this panel
        /// </summary>
        private void AddKeys()
        {
            // Title
            this.Title = SoftpanelResources.AdcDitherTitle;

            // Create the keys
            m_autoBtn = SoftKeyInfoFactory.CreateInstance<IAutoSoftKeyInfo>(m_autoBtn);
            m_highButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_highButton);
            m_ditherOnBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_ditherOnBtn);
            m_ditherOffBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_ditherOffBtn);
         
            // Add help contexts to the board
            HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_System_Setup_ADC_DitherHelp;     // ADC Dither
            m_autoBtn.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_System_Setup_ADC_Dither_AutoHelp; // ADC Dither Auto
            m_ditherOnBtn.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_System_Setup_ADC_Dither_LowHelp;  // ADC Dither On
            m_ditherOffBtn.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_System_Setup_ADC_Dither_OffHelp;      // ADC Dither Off
            m_highButton.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_System_Setup_ADC_Dither_HighHelp;    // ADC Dither High

            // Each selection key carries the OnOffHighAuto value it stands for in the bound group;
            // the key labelled Medium carries On.
            m_highButton.ButtonData = OnOffHighAuto.High;
            m_ditherOnBtn.ButtonData = OnOffHighAuto.On;
            m_ditherOffBtn.ButtonData = OnOffHighAuto.Off;

            this.m_autoBtn.Name = "m_autoBtn";
            this.m_autoBtn.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_autoBtn.SetMultilineLabels(SoftpanelResources.Auto);
            // Copied only once; this class subscribes to no change events, so later changes to the
            // auto flag do not update the key here.
            this.m_autoBtn.Auto = this.m_adcDitherAuto.Value;
            this.m_autoBtn.Click = delegate
            {
                // Setting auto leaves the explicit dither choice untouched and only raises the
                // auto flag before navigating back.
                m_adcDitherAuto.Value = true;
                Previous();
            };
            this.Add(this.m_autoBtn);

            // Unboxing cast, so the entry must be present and hold a bool; a missing entry or a
            // different type throws here.
            bool opt358 = (bool)_pdb["ADCDitherHighAvail"];
            this.m_highButton.Name = "m_highButton";
            if (!opt358)
            {
                // The key is still added to the panel and to the one-of-N group below, only not
                // shown.
                this.m_highButton.Visible = false;	// hide it if the option is not available
            }
            this.m_highButton.ButtonStyle = ImmediateActionStyle.Indent;
            this.m_highButton.SetMultilineLabels(SoftpanelResources.High);
            this.m_highButton.SetMultilineSupplemental(SoftpanelResources.BestLogAccy);
            this.m_highButton.Click = delegate { Previous(); };
            this.Add(this.m_highButton);
          
            this.m_ditherOnBtn.Name = "m_ditherOnBtn";
            this.m_ditherOnBtn.ButtonStyle = ImmediateActionStyle.Indent;
            this.m_ditherOnBtn.SetMultilineLabels(SoftpanelResources.Medium);
            this.m_ditherOnBtn.SetMultilineSupplemental(SoftpanelResources.LogAccy);
            this.m_ditherOnBtn.Click = delegate { Previous(); };
            this.Add(this.m_ditherOnBtn);

            this.m_ditherOffBtn.Name = "m_ditherOffBtn";
            this.m_ditherOffBtn.ButtonStyle = ImmediateActionStyle.Indent;
            this.m_ditherOffBtn.SetMultilineLabels(SoftpanelResources.Off);
            this.m_ditherOffBtn.SetMultilineSupplemental(SoftpanelResources.BestNoise);
            this.m_ditherOffBtn.Click = delegate { Previous(); };
            this.Add(this.m_ditherOffBtn);

           // Groups the three selection keys in panel order so that one of them is selected,
           // according to the bound dither parameter.
           OneOfNInfoList nOfOneList = new OneOfNInfoList(m_highButton, m_ditherOnBtn,m_ditherOffBtn);
           nOfOneList.BindParameter = m_adcDitherOn;
           OneOfNInfoListCollection.Add(nOfOneList);
        }
    }
}
