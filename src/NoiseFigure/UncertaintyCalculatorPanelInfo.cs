/*
 * Builds a two-page soft panel for the noise-figure uncertainty calculator. Page 1 holds a branch
 * key that shows the noise source model, followed by five numeric keys for DUT and instrument
 * noise figure and gain. Page 2 holds three match keys. Each numeric key is bound to a double
 * parameter that is looked up in the data dictionary by name. The constructor fetches the model
 * parameter first, builds page 1, inserts a page break, then builds page 2. While events are
 * connected, changes to the model parameter are copied into the branch key's supplemental text.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.NoiseFigure
{
	internal class UncertaintyCalculatorPanelInfo : SoftPanelInfo
	{
        #region Soft key info definitions
        /// <summary>
        /// Branch key at page 1 position 0. Unlike the other keys, it has no public accessor, and
        /// its supplemental text is rewritten whenever the model parameter changes.
        /// </summary>
        protected IBranchSoftKeyInfo m_NoiseSourceModelKey;
        protected IActiveFunctionSoftKeyInfo m_DUTNoiseFigure;
        protected IActiveFunctionSoftKeyInfo m_InstrNoiseFigure;
        protected IActiveFunctionSoftKeyInfo m_InstrNoiseFigureUncert;
        protected IActiveFunctionSoftKeyInfo m_DUTGain;
        protected IActiveFunctionSoftKeyInfo m_InstrGainUncert;
        protected IActiveFunctionSoftKeyInfo m_DUTInputMatch;
        protected IActiveFunctionSoftKeyInfo m_InstrInputMatch;
        protected IActiveFunctionSoftKeyInfo m_DUTOutputMatch;
        #endregion

        #region Accessor methods
        /// <summary>
        /// Held in a field so that the same parameter object is read at construction, read in the
        /// change handler, subscribed in ConnectEvents and unsubscribed in DisconnectEvents.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_NoiseSourceModel;

        /// <summary>
        /// The eight accessors return the keys created by InitPage1 and InitPage2. The noise source
        /// model key is the only key on this panel without one.
        /// </summary>
        public IActiveFunctionSoftKeyInfo DUTNoiseFigureKey
        {
            get { return m_DUTNoiseFigure; }
        }
        
        public IActiveFunctionSoftKeyInfo InstrNoiseFigureKey
        {
            get { return m_InstrNoiseFigure; }
        }

        public IActiveFunctionSoftKeyInfo InstrNoiseFigureUncertKey
        {
            get { return m_InstrNoiseFigureUncert; }
        }

        public IActiveFunctionSoftKeyInfo DUTGainKey
        {
            get { return m_DUTGain; }
        }
        
        public IActiveFunctionSoftKeyInfo InstrGainUncertKey
        {
            get { return m_InstrGainUncert; }
        }

        public IActiveFunctionSoftKeyInfo DUTInputMatchKey
        {
            get { return m_DUTInputMatch; }
        }

        public IActiveFunctionSoftKeyInfo InstrInputMatchKey
        {
            get { return m_InstrInputMatch; }
        }

        public IActiveFunctionSoftKeyInfo DUTOutputMatchKey
        {
            get { return m_DUTOutputMatch; }
        }
        #endregion

        #region Constructor
        public UncertaintyCalculatorPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            // This lookup must come before InitPage1, because InitSelectedNoiseSourceModel reads
            // m_NoiseSourceModel.Value to fill in the key's initial text. Moving it later would
            // dereference an unassigned field.
            m_NoiseSourceModel = dd.SafeGet<IEnumParameter>(NameStrings.NoiseSourceModel);

            InitPage1();
            // Keys added before this break form page 1 and keys added after it form page 2. This
            // is why page 2 positions count from 0 again instead of continuing from 6.
            AddPageBreak();

            InitPage2();

            Name = "_uncertcalc";
            Title = SoftpanelResources.UncertaintyCalcTitle;
            HelpContext = 27331;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// The model can change while this panel is not shown, so the key text is refreshed each
        /// time events are connected and then kept current while they stay connected.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribing before the immediate call below means a change that arrives just after
            // the call still reaches the key.
            m_NoiseSourceModel.AfterValueChanged += new EventHandler(m_NoiseSourceModel_ValueChanged);
            m_NoiseSourceModel_ValueChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // A new delegate built from the same instance method compares equal to the one added
            // in ConnectEvents, so this removes that subscription. No stored delegate is needed.
            m_NoiseSourceModel.AfterValueChanged -= new EventHandler(m_NoiseSourceModel_ValueChanged);
        }

        void m_NoiseSourceModel_ValueChanged(object sender, EventArgs e)
        {
            // The key shows whatever string the parameter's current Value produces. This handler
            // ignores sender and e, which lets ConnectEvents call it directly with
            // EventArgs.Empty.
            m_NoiseSourceModelKey.SupplementalText = m_NoiseSourceModel.Value.ToString();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Page 1 for uncertainty calculator
        /// </summary>
        private void InitPage1()
        {
            // Add soft keys for setting values for calculating instrument NF uncertainty
            InitSelectedNoiseSourceModel();
            DUTNoiseFigure();
            InstrNoiseFigure();
            InstrNoiseFigureUncert();
            DUTGain();
            InstrGainUncert();

            // The keys are added in Position order 0 to 5. They must be created by the calls above
            // first, because Add receives the current field values.
            Add(m_NoiseSourceModelKey);
            Add(m_DUTNoiseFigure);
            Add(m_InstrNoiseFigure);
            Add(m_InstrNoiseFigureUncert);
            Add(m_DUTGain);
            Add(m_InstrGainUncert);
        }

        /// <summary>
        /// Page 2 for uncertainty calculator, containing DUT match uncertainty contributions
        /// </summary>
        private void InitPage2()
        {
            // Add soft keys for setting values for calculating uncertainty
            InitDUTInputMatch();
            InitInstrInputMatch();
            InitDUTOutputMatch();

            Add(m_DUTInputMatch);
            Add(m_InstrInputMatch);
            Add(m_DUTOutputMatch);
        }

        /// <summary>
        /// Page 1 soft key 1
        /// </summary>
        private void InitSelectedNoiseSourceModel()
        {
            m_NoiseSourceModelKey = SoftKeyInfoFactory.CreateInstance(m_NoiseSourceModelKey);
            // Ties this branch key to the noise source selection panel type instead of binding it
            // to a data parameter as the other keys do.
            m_NoiseSourceModelKey.BranchContext = new SoftPanelActivationInfo(
                typeof(UncertaintyCalculatorNoiseSourcePanelInfo));

            m_NoiseSourceModelKey.ButtonStyle = BranchStyle.HasDataSolidBar;
            m_NoiseSourceModelKey.SetMultilineLabels(SoftpanelResources.NoiseSourceModel);
            // Sets the text once at construction. The same text is written again by the change
            // handler each time events are connected.
            m_NoiseSourceModelKey.SupplementalText = m_NoiseSourceModel.Value.ToString();
            m_NoiseSourceModelKey.Name = "_NoiseSourceModel";
            m_NoiseSourceModelKey.Position = 0;
            m_NoiseSourceModelKey.HelpContext = 27332;
        }

        /// <summary>
        /// Page 1 soft key 2
        /// </summary>
        private void DUTNoiseFigure()
        {
            m_DUTNoiseFigure = SoftKeyInfoFactory.CreateInstance(m_DUTNoiseFigure);

            m_DUTNoiseFigure.ButtonStyle = ActiveFunctionStyle.HasDataSolidBar;
            m_DUTNoiseFigure.SetMultilineLabels(SoftpanelResources.DutNoiseFigure);
            m_DUTNoiseFigure.Name = "_DUTNoiseFigure";
            m_DUTNoiseFigure.Position = 1;
            // Binds the key to the double parameter named DUTNoiseFigure in the dictionary. Every
            // numeric key on this panel follows the same pattern, using its own NameStrings entry.
            m_DUTNoiseFigure.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.DUTNoiseFigure);
            m_DUTNoiseFigure.HelpContext = 27335;
        }

        /// <summary>
        /// Page 1 soft key 3
        /// </summary>
        private void InstrNoiseFigure()
        {
            m_InstrNoiseFigure = SoftKeyInfoFactory.CreateInstance(m_InstrNoiseFigure);

            m_InstrNoiseFigure.ButtonStyle = ActiveFunctionStyle.HasDataSolidBar;
            m_InstrNoiseFigure.SetMultilineLabels(SoftpanelResources.InstNoiseFigure);
            m_InstrNoiseFigure.Name = "_InstrNoiseFigure";
            m_InstrNoiseFigure.Position = 2;
            m_InstrNoiseFigure.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.InstrNoiseFigure);
            m_InstrNoiseFigure.HelpContext = 27336;
        }

        /// <summary>
        /// Page 1 soft key 4
        /// </summary>
        private void InstrNoiseFigureUncert()
        {
            m_InstrNoiseFigureUncert = SoftKeyInfoFactory.CreateInstance(m_InstrNoiseFigureUncert);

            // From position 3 onward, page 1 uses HasData instead of HasDataSolidBar. Page 2 sets
            // the style key by key, with only its middle key using HasData.
            m_InstrNoiseFigureUncert.ButtonStyle = ActiveFunctionStyle.HasData;
            m_InstrNoiseFigureUncert.SetMultilineLabels(SoftpanelResources.InstNoiseFigureUncertainty);
            m_InstrNoiseFigureUncert.Name = "_InstrNoiseFigureUncert";
            m_InstrNoiseFigureUncert.Position = 3;
            m_InstrNoiseFigureUncert.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.InstrNoiseFigureUncertainty);
            m_InstrNoiseFigureUncert.HelpContext = 27337;
        }

        /// <summary>
        /// Page 1 soft key 5
        /// </summary>
        private void DUTGain()
        {
            m_DUTGain = SoftKeyInfoFactory.CreateInstance(m_DUTGain);

            m_DUTGain.ButtonStyle = ActiveFunctionStyle.HasData;
            m_DUTGain.SetMultilineLabels(SoftpanelResources.DutGain);
            m_DUTGain.Name = "_DUTGain";
            m_DUTGain.Position = 4;
            // The gain key is bound to its own dictionary parameter, separate from the instrument
            // gain uncertainty that is bound at position 5.
            m_DUTGain.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.DUTGain);
            m_DUTGain.HelpContext = 27338;
        }

        /// <summary>
        /// Page 1 soft key 6
        /// </summary>
        private void InstrGainUncert()
        {
            m_InstrGainUncert = SoftKeyInfoFactory.CreateInstance(m_InstrGainUncert);

            m_InstrGainUncert.ButtonStyle = ActiveFunctionStyle.HasData;
            m_InstrGainUncert.SetMultilineLabels(SoftpanelResources.InstGainUncertainty);
            m_InstrGainUncert.Name = "_InstrGainUncert";
            m_InstrGainUncert.Position = 5;
            m_InstrGainUncert.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.InstrGainUncertainty);
            m_InstrGainUncert.HelpContext = 27339;

        }

        /// <summary>
        /// Page 2 soft key 1.
        /// </summary>
        private void InitDUTInputMatch()
        {
            m_DUTInputMatch = SoftKeyInfoFactory.CreateInstance(m_DUTInputMatch);

            m_DUTInputMatch.ButtonStyle = ActiveFunctionStyle.HasDataSolidBar;
            m_DUTInputMatch.SetMultilineLabels(SoftpanelResources.DutInputMatch);
            m_DUTInputMatch.Name = "_DUTInputMatch";
            // Position restarts at 0 because this key is added after the page break in the
            // constructor.
            m_DUTInputMatch.Position = 0;
            m_DUTInputMatch.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.DUTInputMatch);
            m_DUTInputMatch.HelpContext = 27340;
        }

        /// <summary>
        /// Page 2 soft key 2
        /// </summary>
        private void InitInstrInputMatch()
        {
            m_InstrInputMatch = SoftKeyInfoFactory.CreateInstance(m_InstrInputMatch);

            m_InstrInputMatch.ButtonStyle = ActiveFunctionStyle.HasData;
            m_InstrInputMatch.SetMultilineLabels(SoftpanelResources.InstInputMatch);
            m_InstrInputMatch.Name = "_InstrInputMatch";
            m_InstrInputMatch.Position = 1;
            m_InstrInputMatch.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.InstrInputMatch);
            m_InstrInputMatch.HelpContext = 27341;
        }

        /// <summary>
        /// Page 2 soft key 3
        /// </summary>
        private void InitDUTOutputMatch()
        {
            m_DUTOutputMatch = SoftKeyInfoFactory.CreateInstance(m_DUTOutputMatch);

            m_DUTOutputMatch.ButtonStyle = ActiveFunctionStyle.HasDataSolidBar;
            m_DUTOutputMatch.SetMultilineLabels(SoftpanelResources.DutOutputMatch);
            m_DUTOutputMatch.Name = "_DUTOutputMatch";
            m_DUTOutputMatch.Position = 2;
            // The last key on page 2. InitPage2 adds the match keys in Position order 0 to 2 after
            // all three are created.
            m_DUTOutputMatch.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.DUTOutputMatch);
            m_DUTOutputMatch.HelpContext = 27342;
        }
        #endregion
    }
}
