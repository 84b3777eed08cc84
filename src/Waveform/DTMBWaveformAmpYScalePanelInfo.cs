using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// An amplitude panel info class for DTMBWaveform
    /// </summary>
    public class DTMBWaveformAmpYScalePanelInfo : AmpYScalePanelInfo
    {
        #region Constructor
        /// <summary>
        /// The amplitude panel for the DTMB waveform, built from the container passed by
        /// ProcessAmplitudeKey.
        /// </summary>
        public DTMBWaveformAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
        }
        #endregion
        #region Protected methods

        /// <summary>
        /// The unit key is hidden after base initialization; running this first would touch a key
        /// that does not exist yet.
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
