namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Key places of the DTMB channel power View/Display menu and of its spectrum with mask sub-menu.
    /// </summary>
    public static class DTMBViewDisplayPanel
    {
        /// <summary>
        /// The position of each key in its menu, from the top.
        /// </summary>
        public enum SubPanelKeyLocation
        {
            PanelRFSpectrum = 0,
            PanelShoulderAttenuation = 1,
            PanelSpectrumMask = 2,
            PanelSpecWithMaskMaskLineState = 0,
            PanelSpecWithMaskScroll = 1,
        }
    }
}
