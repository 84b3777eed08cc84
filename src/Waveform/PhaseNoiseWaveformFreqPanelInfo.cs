using System;

using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// A frequency panel info class for Phase Noise Waveform
    /// </summary>
    internal class PhaseNoiseWaveformFreqPanelInfo : FreqPanelInfo
    {
        #region Constructor

        public PhaseNoiseWaveformFreqPanelInfo(IDataDictionary data, 
            object[] args): base (data,args)
        {
        }
        #endregion

        #region ContextInfoBase Overrides

        /// <summary>
        /// Extracts the args and turns off the center frequency step and frequency offset keys
        /// </summary>
        /// <param name="args">Arg object</param>
        protected override void ExtractArgs(Object[] args)
        {
            // The base extracts the args first; clearing the two flags afterwards keeps the base
            // from setting them back.
            base.ExtractArgs(args);

            _supportCenterFrequencyStep = false;
            _supportFrequencyOffset = false;
        }
  	

        #endregion

        #region Protected methods

        /// <summary>
        /// Create the softkey objects
        /// </summary>

        protected override void CreateKeys()
        {
            base.CreateKeys();
            // The label is set after base.CreateKeys, because the key exists only then.
            CenterFrequencyKey.LabelText1 = "Carrier Freq";
        }


        /// <summary>
        /// initializes all help id properties
        /// </summary>
        protected override void InitializeHelpID()
        {
            // Panel-level and center-frequency help IDs override those set by the base, so they
            // must be assigned after it.
            base.InitializeHelpID();

            HelpContext = 18508;
            CenterFrequencyKey.HelpContext = 18503;
        }
        #endregion
    }
}
