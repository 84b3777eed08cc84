using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Waveform
{
	/// <summary>
    /// An amplitude panel info class for ISDBTWaveform
	/// </summary>
	public class ISDBTWaveformAmpYScalePanelInfo : AmpYScalePanelInfo
    {
        #region Constructor

        /// <summary>
        /// The amplitude panel for ISDB-T, built with the container as its argument.
        /// </summary>
        public ISDBTWaveformAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
			: base(dic, constructorArgs)
		{
        }
		#endregion

		#region Protected methods

        /// <summary>
        /// The unit key is hidden only after the base has created it.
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
