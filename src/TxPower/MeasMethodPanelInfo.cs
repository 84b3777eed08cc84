/*
 * Builds the TxPower measurement-method soft panel, offering above-threshold-level and
 * measured-burst-width as one-of-N choices bound to the "TXP_MeasMethod" enum parameter.
 * InitializePanel creates and configures the two keys and adds them to the panel. Only after that
 * does the constructor group them in a list, since the key fields are null before then. The
 * constructor's args are passed to the base panel as they arrive.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.TxPower;
using Keysight.SA.Data;
using ResourceCatalog = Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.TxPower
{
    /// <summary>
    /// Class for MeasMethodPanel key information management.
    /// </summary>
    class MeasMethodPanelInfo: SoftPanelInfo
    {
        #region Constructor

        /// <summary>
        /// Constructor of MeasMethodPanelInfo 
        /// </summary>
        /// <param name="dic">data dictionary</param>
        /// <param name="args">arguments</param>
        public MeasMethodPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // This must precede the list creation below, which reads the two key fields that this
            // call fills.
            InitializePanel();

            // Create a MeasMethod OneOfNInfoList object
            OneOfNInfoList measMethodInfoList = new OneOfNInfoList(
                _aboveThresholdLevel, _measuredBurstWidth);

            // Bind the parameter and attach it to the collection
            measMethodInfoList.BindParameter = _dataDictionary.SafeGet("TXP_MeasMethod") as IEnumParameter;
            // The list is registered even when the as cast gives null, which happens if
            // "TXP_MeasMethod" is not an IEnumParameter.
            OneOfNInfoListCollection.Add(measMethodInfoList);
        }//end of constructor

        #endregion
		
        #region Private Method

        /// <summary>
        /// Initialize panel
        /// </summary>
        private void InitializePanel()
        {
            // Both keys share one setup: branch context ReturnToPrevious, TwoSupplemental style,
            // help context 8019, enabled and visible, with UserEnabled false. They differ only in
            // label, name and ButtonData.
            _aboveThresholdLevel = SoftKeyInfoFactory.CreateInstance(_aboveThresholdLevel);
            ((IBranchInfo)_aboveThresholdLevel).BranchContext = ReturnToPrevious;
            ((IOneOfNSelectionInfo)_aboveThresholdLevel).ButtonData = MeasMethod.AboveThreshold;
            ((IImmediateActionSoftKeyInfo)_aboveThresholdLevel).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.TwoSupplemental;
            ((ISoftKeyInfo)_aboveThresholdLevel).SetMultilineLabels(ResourceCatalog.SoftpanelResources.AboveThresholdLvl);
            ((ISoftKeyInfo)_aboveThresholdLevel).HelpContext = 8019;
            ((ISoftKeyInfo)_aboveThresholdLevel).Enabled = true;
            ((ISoftKeyInfo)_aboveThresholdLevel).KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            ((ISoftKeyInfo)_aboveThresholdLevel).Name = "_aboveThresholdLevel";
            ((ISoftKeyInfo)_aboveThresholdLevel).UserEnabled = false;
            ((ISoftKeyInfo)_aboveThresholdLevel).Visible = true;
            // ButtonData MeasMethod.BurstWidth marks this key within the list, just as
            // AboveThreshold marks the first key.
            _measuredBurstWidth = SoftKeyInfoFactory.CreateInstance(_measuredBurstWidth);
            ((IBranchInfo)_measuredBurstWidth).BranchContext = ReturnToPrevious;
            ((IOneOfNSelectionInfo)_measuredBurstWidth).ButtonData = MeasMethod.BurstWidth;
            ((IImmediateActionSoftKeyInfo)_measuredBurstWidth).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.TwoSupplemental;
            ((ISoftKeyInfo)_measuredBurstWidth).SetMultilineLabels(ResourceCatalog.SoftpanelResources.MeasuredBurstWidth);
            ((ISoftKeyInfo)_measuredBurstWidth).HelpContext = 8019;
            ((ISoftKeyInfo)_measuredBurstWidth).Enabled = true;
            ((ISoftKeyInfo)_measuredBurstWidth).KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            ((ISoftKeyInfo)_measuredBurstWidth).Name = "_measuredBurstWidth";
            ((ISoftKeyInfo)_measuredBurstWidth).UserEnabled = false;
            ((ISoftKeyInfo)_measuredBurstWidth).Visible = true;

            // Each key is added to the panel here and also to the list the constructor builds
            // afterwards.
            this.Add(_aboveThresholdLevel);
            this.Add(_measuredBurstWidth);
            this.HelpContext = 8019;
            this.Name = "MeasMethodPanelInfo";
            this.Title = ResourceCatalog.SoftpanelResources.MeasMethodTitle;
        }//end of InitializePanel

        #endregion
		
        #region Private Fild

        /// <summary>
        /// Created in InitializePanel and null until that call.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _aboveThresholdLevel;
        private IOneOfNSelectionSoftKeyInfo _measuredBurstWidth;

        #endregion
    }//end of class MeasMethodPanelInfo
}//end of namespace Agilent.SA.Measurements.TxPower
