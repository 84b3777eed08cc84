/*
 * Builds the TxPower average-type soft panel. It creates two one-of-N selection keys, power
 * average and log power average, configures them and adds them to the panel. It then groups them
 * in a one-of-N list bound to the "Average Type Txp" enum parameter. The constructor must call
 * InitializePanel first, because the list is built from the two key fields, and those fields stay
 * null until the factory fills them.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.TxPower;
using Keysight.SA.Data;
using ResourceCatalog = Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.TxPower
{
    /// <summary>
    /// class for AvgTypePanel key information management.
    /// </summary>
    class AvgTypePanelInfo: SoftPanelInfo
    {
        #region Constructor

        /// <summary>
        /// Constructor of AvgTypePanelInfo 
        /// </summary>
        /// <param name="dic">data dictionary</param>
        public AvgTypePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // This has to run before the list below is built, because until then both key fields
            // are null.
            InitializePanel();

            // Create a AverageTypeTxp OneOfNInfoList object
            OneOfNInfoList averageTypeTxpInfoList = new OneOfNInfoList(_powerAverage, _logPowerAverage);

            // Bind the parameter and attach it to the collection
            averageTypeTxpInfoList.BindParameter = _dataDictionary.SafeGet("Average Type Txp") as IEnumParameter;
            // The list is registered even if the as cast above gave null, which happens when the
            // object found under "Average Type Txp" is not an IEnumParameter.
            OneOfNInfoListCollection.Add(averageTypeTxpInfoList);            
        }//end of constructor

        #endregion

        #region Private Method

        /// <summary>
        /// Initialize panel
        /// </summary>
        private void InitializePanel()
        {
            // Both keys get the same setup: supplemental style, branch context ReturnToPrevious,
            // help context 8017, enabled and visible, with UserEnabled false. They differ only in
            // labels, name and ButtonData.
            _powerAverage = SoftKeyInfoFactory.CreateInstance(_powerAverage);
            ((IImmediateActionSoftKeyInfo)_powerAverage).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Supplemental;
            ((ISoftKeyInfo)_powerAverage).SetMultilineLabels(ResourceCatalog.SoftpanelResources.PwrAvg);
            ((ISoftKeyInfo)_powerAverage).SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.Rms);
            ((ISoftKeyInfo)_powerAverage).HelpContext = 8017;
            ((IBranchInfo)_powerAverage).BranchContext = ReturnToPrevious;
            ((IOneOfNSelectionInfo)_powerAverage).ButtonData = AverageTypeTxp.Power;
            ((ISoftKeyInfo)_powerAverage).Enabled = true;
            ((ISoftKeyInfo)_powerAverage).KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            ((ISoftKeyInfo)_powerAverage).Name = "_powerAverage";
            ((ISoftKeyInfo)_powerAverage).UserEnabled = false;
            ((ISoftKeyInfo)_powerAverage).Visible = true;
            // ButtonData is AverageTypeTxp.LogPower here and AverageTypeTxp.Power on the first
            // key, and this value is what tells the two keys apart within the list.
            _logPowerAverage = SoftKeyInfoFactory.CreateInstance(_logPowerAverage);
            ((IImmediateActionSoftKeyInfo)_logPowerAverage).ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Supplemental;
            ((ISoftKeyInfo)_logPowerAverage).SetMultilineLabels(ResourceCatalog.SoftpanelResources.LogPwrAvg);
            ((ISoftKeyInfo)_logPowerAverage).SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.Video);
            ((ISoftKeyInfo)_logPowerAverage).HelpContext = 8017;
            ((IBranchInfo)_logPowerAverage).BranchContext = ReturnToPrevious;
            ((IOneOfNSelectionInfo)_logPowerAverage).ButtonData = AverageTypeTxp.LogPower;
            ((ISoftKeyInfo)_logPowerAverage).Enabled = true;
            ((ISoftKeyInfo)_logPowerAverage).KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            ((ISoftKeyInfo)_logPowerAverage).Name = "_logPowerAverage";
            ((ISoftKeyInfo)_logPowerAverage).UserEnabled = false;
            ((ISoftKeyInfo)_logPowerAverage).Visible = true;

            // Each key is added to the panel's own keys as well as to the one-of-N list that the
            // constructor builds afterwards.
            this.Add(_powerAverage);
            this.Add(_logPowerAverage);
            HelpContext = 8017;
            Name = "AvgTypePanelInfo";
            Title = ResourceCatalog.SoftpanelResources.AverageTypeTitle;
        }//end of Initialize

        #endregion
		
        #region Private Field

        /// <summary>
        /// Assigned in InitializePanel from the factory and null before that call.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _powerAverage;
        private IOneOfNSelectionSoftKeyInfo _logPowerAverage;

        #endregion;       
    }//end of class AvgTypePanelInfo
}//end of namespace Agilent.SA.Measurements.TxPower
