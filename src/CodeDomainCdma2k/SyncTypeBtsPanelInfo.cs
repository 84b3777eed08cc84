namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Code Domain base station sync type panel
    /// </summary>
    internal class SyncTypeBtsPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// The TxDiv F-PICH button for the panel soft key group
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_TxDivFPichButton;

        /// <summary>
        /// The F-PICH button for the panel soft key group
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_FPichButton;

        /// <summary>
        /// The sync type parameter
        /// </summary>
        private IEnumParameter _syncType;

        #endregion

        /// <summary>
        /// Initializes a new instance of the SyncTypeBtsPanelInfo class.
        /// </summary>
        /// <param name="data">the data dictionary</param>
        public SyncTypeBtsPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Stays null if the dictionary lacks the sync type; the binding then gets null.
            _syncType = data.SafeGet<IEnumParameter>(NameStrings.SyncTypeBs);

            this.AddKeys();
        }

        #region private methods

        /// <summary>
        /// Add keys to this Panel and initialize metadata
        /// </summary>
        private void AddKeys()
        {
            this.Title = "Sync Type";
            this.Name = "_syncType";

            // Create and initialize the F-PICH button
            this.m_FPichButton = this.AddOneOfN("m_FPichButton", "F-PICH");

            // Create and initialize the TxDiv F-PICH button
            this.m_TxDivFPichButton = this.AddOneOfN("m_TxDivFPichButton", "TxDiv", "F-PICH");
            
            // ButtonData is the enum member the binding writes and compares with the parameter
            // value.
            this.m_FPichButton.ButtonData = DemodSyncTypeBs.FPich;
            this.m_TxDivFPichButton.ButtonData = DemodSyncTypeBs.TxDiv;

            OneOfNInfoList syncType = new OneOfNInfoList(new[] { this.m_FPichButton, this.m_TxDivFPichButton });
            // The "as" cast yields null instead of throwing if the parameter does not implement
            // IParameter.
            syncType.BindParameter = this._syncType as IParameter;
            base.OneOfNInfoListCollection.Add(syncType);

            // Call this to give the panel and buttons a help topic
            this.HelpContext = 26246;            
            this.m_FPichButton.HelpContext = 26246;            
            this.m_TxDivFPichButton.HelpContext = 26246;            
        } //// AddKeys

        /// <summary>
        /// Add OneOfN soft key to this Panel
        /// </summary>
        /// <param name="name">the name of this soft key</param>
        /// <param name="label">the label of this soft key</param>
        /// <param name="label2">the supplemental text of this soft key</param>
        /// <returns>newly created OneOfN soft key</returns>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo oneOfNSoftKey = null;

            oneOfNSoftKey = SoftKeyInfoFactory.CreateInstance(oneOfNSoftKey);
            oneOfNSoftKey.Name = name;

            if (label2 == null)
            {
                oneOfNSoftKey.ButtonStyle = AppCommon.ImmediateActionStyle.NoBorder;
                oneOfNSoftKey.LabelText1 = label;
            }
            else
            {
                // Two-line labels get the bordered style, so "TxDiv / F-PICH" is drawn differently
                // from the single-line "F-PICH".
                oneOfNSoftKey.ButtonStyle = AppCommon.ImmediateActionStyle.Border;
                oneOfNSoftKey.LabelText1 = label;
                oneOfNSoftKey.LabelText2 = label2;
            }
            
            // Selecting either key returns to the previous panel after the binding updates the
            // sync type.
            oneOfNSoftKey.Click = (sender, e) => this.Previous();

            this.Add(oneOfNSoftKey);
            return oneOfNSoftKey;
        } // AddOneOfN

        #endregion
    } // SyncTypeBtsPatenInfo class
} // Agilent.SA.Measurements.CodeDomainCdma2k
