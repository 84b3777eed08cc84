namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// LongCodeMask Panel class
    /// </summary>
    internal class LongCodeMaskPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// The 0 button for the panel soft key group
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_0Button;
        
        /// <summary>
        /// The 2 button for the panel soft key group
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_2Button;

        /// <summary>
        /// Indicate long code mask
        /// </summary>
        private IDoubleParameter _longCodeMask;

        /// <summary>
        /// mask for 0x 2000 0000 000
        /// </summary>
        private const long _mask = 0x20000000000;
        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the LongCodeMaskPanelInfo class.
        /// </summary>
        /// <param name="data">the data Dictionary</param>
        public LongCodeMaskPanelInfo(IDataDictionary data) : base(data)
        {            
            // The mask is held as a double; the value written, 0x20000000000 (2^41, about 2.2e12),
            // is below 2^53, so it stays exact as a double.
            this._longCodeMask = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.LongCodeMask);
            this.AddKeys();
            this.ActiveContext = (sender, e) => 
            {
                if (this._longCodeMask != null)
                {
                    // Both keys are first cleared so exactly one ends up selected.
                    this.m_2Button.KeyState = SoftKeyStates.Normal;
                    this.m_0Button.KeyState = SoftKeyStates.Normal;
                    long longCodeMask = (long)this._longCodeMask.Value;
                    // Any nonzero mask, not only the exact constant, selects the "20000000000"
                    // key.
                    if (longCodeMask != 0)
                    {
                        this.m_2Button.KeyState = SoftKeyStates.Selected;
                    }
                    else
                    {
                        this.m_0Button.KeyState = SoftKeyStates.Selected;
                    }
                }
            };
        }

        #endregion

        #region private methods
        /// <summary>
        /// Add keys to this Panel and initialize metadata
        /// </summary>
        private void AddKeys()
        {
            this.Title = "Long Code Mask";
            this.Name = "_longcodemask";                         
            
            // Create and initialize the 2 button
            this.m_2Button = this.AddOneOfN("m_2Button", "20000000000");
            
            // Create and initialize the 0 button
            this.m_0Button = this.AddOneOfN("m_0Button", "00000000000");
           
            // These keys write the parameter directly in their own click handlers, and also carry
            // the one-of-N binding below.
            this.m_2Button.Click = (sender, e) =>
                {
                    if (this._longCodeMask != null)
                    {
                        this._longCodeMask.Value = _mask;
                    }

                    this.Previous();
                };

            this.m_0Button.Click = (sender, e) =>
                {
                    if (this._longCodeMask != null)
                    {
                        this._longCodeMask.Value = 0;
                    }

                    this.Previous();
                };
            
            this.m_0Button.ButtonData = 0;
            // ButtonData mirrors the values set by the click handlers, so the binding and the
            // handlers agree.
            this.m_2Button.ButtonData = _mask;            

            // Call this to give the panel and buttons a help topic
            this.HelpContext = 26247;
            this.m_2Button.HelpContext = 26247;
            this.m_0Button.HelpContext = 26247;

            // associate the physical parameter LONG code mask with two keys
            OneOfNInfoList longCodeMask = new OneOfNInfoList(new[] { m_2Button, m_0Button });
            // Same parameter as _longCodeMask, fetched again by name.
            longCodeMask.BindParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.LongCodeMask);
            base.OneOfNInfoListCollection.Add(longCodeMask);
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
                oneOfNSoftKey.ButtonStyle = AppCommon.ImmediateActionStyle.Border;
                oneOfNSoftKey.LabelText1 = label;
                oneOfNSoftKey.LabelText2 = label2;
            }

            this.Add(oneOfNSoftKey);
            return oneOfNSoftKey;
        } // AddOneOfN
        #endregion
    } // class LongCodeMask panel
} // Agilent.SA.Measurements.CodeDomainCdma2k
