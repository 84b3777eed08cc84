using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// An amplitude panel info class for DVBWaveform
    /// </summary>
    public class DVBWaveformAmpYScalePanelInfo : AmpYScalePanelInfo
    {
        #region Constructor
        /// <summary>
        /// The amplitude panel for the DVB waveform; it differs from the base only by hiding the
        /// unit key.
        /// </summary>
        public DVBWaveformAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
        }
        #endregion
        #region Protected methods

        /// <summary>
        /// Hiding the key must follow the base initialization, which creates the key.
        /// </summary>
        protected override void InitializePanel2()
        {
            base.InitializePanel2();
            
            //turn off the unit soft key
            _yAxisUnit.Visible = false;
        }
        #endregion
    }
}
