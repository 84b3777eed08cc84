/*
 * Builds the frequency range panel. It has four CISPR preset keys and a fifth key for manual
 * frequency that is both a one-of-n choice and an active function. All five keys form one
 * OneOfNInfoList bound to the FrequencyRange enum parameter, and each key's ButtonData holds its
 * FrequencyRange value. UpdateActiveFunction runs through OnActiveContext in two cases: when the
 * panel raises ActiveContext, and when FrequencyRange raises AfterValueChanged. If the range is
 * Freq, the manual key becomes clicked and active; otherwise the soft panel's current active
 * function is cleared.
 */
namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    #region Using directives

    using System;

    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    #endregion

    /// <summary>
    /// Info for the Frequency SoftPanel
    /// </summary>
    public class SetupTableFreqPanelInfo : SoftPanelInfo
    {
        #region Construction

        /// <summary>
        /// SetupTableFreqPanelInfo constructor
        /// </summary>
        /// <param name="data">reference to IDataDictionary instance</param>
        public SetupTableFreqPanelInfo(IDataDictionary data)
            : base(data)
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            // This call must come before the AddEventInfo hookup below. OnActiveContext
            // dereferences m_freq, and only InitializePage creates that key; a handler running
            // earlier would hit a null m_freq when the range is Freq.
            InitializePage();

            // add event handlers
            AddEventInfo(data.SafeGet<IEnumParameter>(NameStrings.FrequencyRange), new EventHandler(OnActiveContext), "AfterValueChanged", true);
        }

        #endregion

        #region Private implementation

        /// <summary>
        /// Private method for constructing initial page data
        /// </summary>
        private void InitializePage()
        {
            Name = "FreqPanelInfo";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Frequency;
            this.HelpContext = 47047;
            // create the CISPR frequency buttons
            m_cisprFreq1 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CisprFreq1);
            // The four preset keys carry Cispr1 through Cispr4, so the bound FrequencyRange value
            // tells which one is selected.
            m_cisprFreq1.ButtonData = FrequencyRange.Cispr1;
            m_cisprFreq1.KeyState = SoftKeyStates.Normal;
            m_cisprFreq1.HelpContext = 47048;
            m_cisprFreq1.Position = 0;

            m_cisprFreq2 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CisprFreq2);
            m_cisprFreq2.ButtonData = FrequencyRange.Cispr2;
            m_cisprFreq2.KeyState = SoftKeyStates.Normal;
            m_cisprFreq2.HelpContext = 47049;
            m_cisprFreq2.Position = 1;

            m_cisprFreq3 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CisprFreq3);
            m_cisprFreq3.ButtonData = FrequencyRange.Cispr3;
            m_cisprFreq3.KeyState = SoftKeyStates.Normal;
            m_cisprFreq3.HelpContext = 47050;
            m_cisprFreq3.Position = 2;

            m_cisprFreq4 = this.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, Agilent.SA.Application.ResourceCatalog.SoftpanelResources.CisprFreq4);
            m_cisprFreq4.ButtonData = FrequencyRange.Cispr4;
            m_cisprFreq4.KeyState = SoftKeyStates.Normal;
            m_cisprFreq4.HelpContext = 47051;
            m_cisprFreq4.Position = 3;           

            // active function manual frequency
            m_freq = SoftKeyInfoFactory.CreateInstance(this.m_freq);
            // This key comes from SoftKeyInfoFactory rather than AddOneOfnSelectionKey, because it
            // must also act as an active function with an editable value.
            m_freq.LabelText1 = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ManualFreq;
            // The as cast gives null if the Frequency entry is not an IFrequencyParameter, which
            // leaves the key with no bound parameter.
            m_freq.SelectedDataParameter = _dataDictionary[NameStrings.Frequency] as IFrequencyParameter;
            m_freq.KeyState = SoftKeyStates.Normal;
            // Freq is the FrequencyRange value that UpdateActiveFunction tests to decide whether
            // this key becomes active.
            m_freq.ButtonData = FrequencyRange.Freq;
            m_freq.HelpContext = 47052;
            // Position 4 puts manual frequency after the four presets at 0 to 3.
            m_freq.Position = 4;

            // Unlike the presets, the factory-made key is not yet on the panel and has to be added
            // here.
            this.Add(m_freq);

            var oneOfNSelectionInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_cisprFreq1, m_cisprFreq2, m_cisprFreq3, m_cisprFreq4, m_freq });
            // bind the list to the setup for FrequencyRange to preserve selection states
            oneOfNSelectionInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyRange);
            // Putting all five keys in one bound group makes manual frequency a choice that
            // excludes the CISPR presets.
            this.OneOfNInfoListCollection.Add(oneOfNSelectionInfoList);

            // Together with the AfterValueChanged hookup in the constructor, this re-checks the
            // active function whenever the panel becomes active and whenever the range changes.
            this.ActiveContext += new EventHandler(this.OnActiveContext);
        }

        /// <summary>
        /// Private method for handling OnActiveContext
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        void OnActiveContext(object sender, EventArgs e)
        {
            // Sender and arguments are ignored; the handler only reads the current FrequencyRange
            // value.
            UpdateActiveFunction();
        }
        
        /// <summary>
        /// Update the active function widget based on the selected frequency range
        /// </summary>
        private void UpdateActiveFunction()
        {
            // The parameter's Value is cast to FrequencyRange. For example, with Cispr2 selected
            // the test fails and the else branch clears the active function key. With Freq
            // selected, the manual key is shown clicked and becomes active.
            if ((FrequencyRange)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyRange).Value == FrequencyRange.Freq)
            {
                m_freq.KeyState = SoftKeyStates.Clicked;
                // Assigning ActiveFunction is what points value entry at the Frequency parameter
                // bound to m_freq.
                this.ActiveFunction = m_freq;
            }
            else
                ((Agilent.SA.AppCommon.SoftPanel)this.SoftPanel).CurrentActiveFunction = null;   // clear active function key
        }
        
        #endregion  
    
        #region Members        
    
        /// <summary>
        /// m_freq is the only key here that is both a one-of-n choice and an active function, which
        /// is why it is typed IActiveOneOfNSelectionSoftKeyInfo.
        /// </summary>
        private IActiveOneOfNSelectionSoftKeyInfo m_freq;
        private IOneOfNSelectionSoftKeyInfo m_cisprFreq1;
        private IOneOfNSelectionSoftKeyInfo m_cisprFreq2;
        private IOneOfNSelectionSoftKeyInfo m_cisprFreq3;
        private IOneOfNSelectionSoftKeyInfo m_cisprFreq4;

        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        
        #endregion
    }
}
