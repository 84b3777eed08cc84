using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// A frequency panel info class for WimaxOfdmaWaveform
    /// </summary>
    internal class WimaxWaveformFreqPanelInfo : FreqPanelInfo
    {
        #region Constructor

        public WimaxWaveformFreqPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }
        #endregion
        #region Protected methods

        /// <summary>
        /// The step key is hidden after the base binds data, so base binding cannot show it again.
        /// </summary>
        protected override void BindData()
        {
            base.BindData();

                //Center Frequency Step softkey should always be disabled for WiMAX
                CenterFrequencyStepKey.Enabled = false;

                CenterFrequencyStepKey.Visible = false;
        }

        /// <summary>
        /// Initialize HelpID
        /// </summary>
        protected override void InitializeHelpID()
        {
            // Only calls the base, so the help IDs stay those of FreqPanelInfo.
            base.InitializeHelpID();
        }
        #endregion
    }
}
