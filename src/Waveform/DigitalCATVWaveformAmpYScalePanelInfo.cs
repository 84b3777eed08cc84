using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// An amplitude panel info class for DigitalCATVWaveform
    /// </summary>
    public class DigitalCATVWaveformAmpYScalePanelInfo : AmpYScalePanelInfo
    {
        #region Constructor
        public DigitalCATVWaveformAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
        }
        #endregion
        #region Protected methods

        /// <summary>
        /// The base builds the keys first; the unit key exists only after that call, so it must be
        /// hidden afterwards.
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
