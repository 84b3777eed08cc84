namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.WlanEvm;
    using Agilent.SAPhysics;
    using Agilent.SA.Measurements;

    /// <summary>
    /// Softpanel for EVS - view selection.
    /// </summary>
    public class ViewSettingEvsPanelInfo : SoftPanelInfo
    {
        #region Member Variables

        /// <summary>
        /// Rotary knob to control current View Type.
        /// </summary>
        protected IRotarySoftKeyInfo m_evsViewSelectionBtn;

        #endregion Member Variables

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSettingEvsPanelInfo" /> class. 
        /// </summary>
        /// <param name="dd">data dictionary</param>
        public ViewSettingEvsPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            Name = "ViewSettingEvsPanelInfo";
            Title = "View Settings";
            InitializeSoftkeys();
        }

        #region Private Methods
        /// <summary>
        /// Initializes the soft keys on the panel.
        /// </summary>
        private void InitializeSoftkeys()
        {
            // The factory is handed the still-unassigned field, and the created key is chosen from
            // the field's declared type.
            m_evsViewSelectionBtn = SoftKeyInfoFactory.CreateInstance(m_evsViewSelectionBtn);

            m_evsViewSelectionBtn.ButtonStyle = RotaryStyle.Up;
            m_evsViewSelectionBtn.LabelText1 = "Select View";
            // The element order sets the rotary order: Stream first, then Channel.
            m_evsViewSelectionBtn.AddElement("Stream", EvmVsSymbolViewType.Streams);
            m_evsViewSelectionBtn.AddElement("Channel", EvmVsSymbolViewType.Channels);
            // This key edits "MimoEvmVsSymbolViewType". The X-scale panel reads the same parameter
            // to choose between trace-view index 2 (Streams) and 9 (Channels).
            m_evsViewSelectionBtn.SelectedEnumParameter = _dataDictionary.SafeGet<EnumParameter>("MimoEvmVsSymbolViewType");
            m_evsViewSelectionBtn.Visible = true;
            m_evsViewSelectionBtn.HelpContext = 46421;
            this.Add(m_evsViewSelectionBtn);
        }
        
        #endregion Private Methods
    }
}
