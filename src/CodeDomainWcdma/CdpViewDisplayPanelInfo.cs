namespace Agilent.SA.Measurements.CodeDomainWcdma
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.AppCommon;
    using Agilent.SA.CollectionUtility;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;

    /// <summary>
    /// CdpViewDisplayPanelInfo class for view display panel.
    /// </summary>
    internal class CdpViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        /// <summary>
        /// m_cdpAndCdeButton.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_cdpAndCdeButton; 

        /// <summary>
        /// m_iqSymbolPolarButton.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_iqSymbolPolarButton;

        /// <summary>
        /// m_demodBitsButton.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_demodBitsButton;

        /// <summary>
        /// m_iqErrorButton.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_iqErrorButton;

        /// <summary>
        /// m_cdpAndMetricsButton.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_cdpAndMetricsButton;

        /// <summary>
        /// Scpi capture interval info.
        /// </summary>
        private IDoubleParameter _captureIntervalScpi;

        /// <summary>
        /// Concrete constructor for class.
        /// </summary>
        /// <param name="data">Exposes IFunctionDataDictionary interface to objects.</param>
        /// <param name="view">The view object which contains all four view.</param>
        public CdpViewDisplayPanelInfo(IDataDictionary data, CdpWcdmaViewContainer view) :
            base(data, view)
        {
           
            // Capture interval drives which view keys are usable; it is read once here and then
            // tracked by event.
            _captureIntervalScpi = _dataDictionary.SafeGet<IDoubleParameter>(Agilent.SA.Measurements.CodeDomainWcdma.NameStrings.CaptureIntervalScpi);
            // The change handler assumes the buttons already exist, so the base constructor must
            // have run InitializePanel before this line.
            this.AddEventInfo(_captureIntervalScpi, new EventHandler(OnCaptureIntervalScpiChanged), "AfterValueChanged", true);
            //// Add context help resource for every context panel.
            this.HelpContext = 16572;
        }

        /// <summary>
        /// Method to add event.
        /// </summary>
        protected override void ConnectEvents()
        {           
            base.ConnectEvents();
            // Re-evaluating on context activation catches capture interval changes made while the
            // panel was not shown.
            ActiveContext += new EventHandler(OnCaptureIntervalScpiChanged);
        }

        /// <summary>
        /// Method to remove event.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // A new delegate built from the same method removes the one added in ConnectEvents,
            // since delegates compare by target and method.
            ActiveContext -= new EventHandler(OnCaptureIntervalScpiChanged);
        }
        
        /// <summary>
        /// Handler for the capture interval scpi.
        /// </summary>
        /// <param name="sender">Parameter value.</param>
        /// <param name="e">Empty event argument.</param>
        private void OnCaptureIntervalScpiChanged(object sender, EventArgs e)
        {
            // Threshold 3 is shared with IsLongMode in ViewSettingsPanelInfo; changing one without
            // the other splits the two panels' idea of long mode.
            if (this._captureIntervalScpi.Value <= 3)
            {
                this.m_cdpAndMetricsButton.Enabled = true;
                this.m_cdpAndCdeButton.Enabled = true;
                this.m_iqErrorButton.Enabled = true;
                this.m_iqSymbolPolarButton.Enabled = true;
                this.m_demodBitsButton.Enabled = true;
                // The demod bits key selects the combined view in short captures and the bits-only
                // view in long ones, so the same key always stays usable.
                this.m_demodBitsButton.ButtonData = ViewSelect.CdpAndDemodBits;
            }
            else
            {
                this.m_cdpAndMetricsButton.Enabled = false;
                this.m_cdpAndCdeButton.Enabled = false;
                this.m_iqErrorButton.Enabled = false;
                this.m_iqSymbolPolarButton.Enabled = false;
                this.m_demodBitsButton.Enabled = true;
                // Value 3 itself counts as short: 3 enables all keys, 3.5 leaves only Demod Bits.
                this.m_demodBitsButton.ButtonData = ViewSelect.DemodBits;
            }
        }

        /// <summary>
        /// Method to initialize view display panel.
        /// </summary>
        protected override void InitializePanel()
        {
            // The base panel must initialize first so the keys added here follow its own keys.
            base.InitializePanel();

            // power graph & metrics
            this.m_cdpAndMetricsButton = this.AddOneOfnBranch(
                "m_cdpAndMetricsButton", "Power Graph &&", "Metrics", 16581);

            // cdp & cde
            this.m_cdpAndCdeButton = this.AddOneOfnBranch("m_cdpAndCdeButton", "CDP Graph", "&& CDE Graph", 16584);
            
            //// I/Q error
            this.m_iqErrorButton = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_iqErrorButton);
            this.m_iqErrorButton.Name = "m_iqErrorButton";
            this.m_iqErrorButton.ButtonStyle = ImmediateActionStyle.StackedText;
            this.m_iqErrorButton.LabelText1 = "I/Q Error";
            this.m_iqErrorButton.LabelText2 = "(Quad View)";
            this.m_iqErrorButton.HelpContext = 16585;
            this.Add(this.m_iqErrorButton);

            // I/Q symbol polar
            this.m_iqSymbolPolarButton = this.AddOneOfnBranch("m_iqSymbolPolarButton", "Code Domain", "(Quad View)", 16587);

            // demod bits table
            this.m_demodBitsButton = this.AddOneOfnBranch("m_demodBitsButton", "Demod Bits", null, 16588);
                
            // buttondata
            this.m_cdpAndMetricsButton.ButtonData = ViewSelect.CdpAndMetricsView;
            this.m_cdpAndCdeButton.ButtonData = ViewSelect.CdpAndCde;
            this.m_iqErrorButton.ButtonData = ViewSelect.IqError;
            this.m_iqSymbolPolarButton.ButtonData = ViewSelect.IqSymbolPolar;
            // This initial value matches the short-capture case; the capture interval handler may
            // change it later.
            this.m_demodBitsButton.ButtonData = ViewSelect.CdpAndDemodBits;
            
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] {this.m_cdpAndMetricsButton, this.m_cdpAndCdeButton,  this.m_iqErrorButton, 
                this.m_iqSymbolPolarButton, this.m_demodBitsButton});
            
            // If ViewSwitch is missing or not an enum parameter, the list is left with a null
            // binding.
            list.BindParameter = this._dataDictionary[NameStrings.ViewSwitch] as IEnumParameter;
            this.OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// Method to add a branch soft key.
        /// </summary>
        /// <param name="name">the name of the branch key.</param>
        /// <param name="label1">the first line of the key location.</param>
        /// <param name="label2">the second line of the key location.</param>
        /// <param name="helpId">The help id of the key.</param>
        /// <returns>return the branch key.</returns>
        private IOneOfNSelectionBranchSoftKeyInfo AddOneOfnBranch(string name, string label1, string label2, int helpId)
        {
            IOneOfNSelectionBranchSoftKeyInfo branch = null;
            branch = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionBranchSoftKeyInfo>(branch);
            branch.Name = name;
            branch.LabelText1 = label1;
            // A null second label keeps the single-line style; any other string, even an empty
            // one, switches to stacked text.
            branch.ButtonStyle = BranchStyle.Normal;
            if (label2 != null)
            {
                branch.ButtonStyle = BranchStyle.StackedText;
                branch.LabelText2 = label2;
            }
            
            branch.HelpContext = helpId;             
            // Every branch opens the same settings panel and passes its help id, which becomes
            // that panel's help context.
            branch.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsPanelInfo), new object[] { this._dataDictionary, this._measView as CdpWcdmaViewContainer, helpId });
            this.Add(branch);

            return branch;
        }
    }
}
