/*
 * Frequency panel for the TD-SCDMA waveform whose only change from the base is help IDs. The
 * panel, the center frequency key and the center frequency step key each get their own.
 */
using System;

using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// A freq panel info class for TdscdmaWaveform
    /// </summary>
    internal class TdscdmaWaveformFreqPanelInfo : FreqPanelInfo
    {
        #region Constructor

        public TdscdmaWaveformFreqPanelInfo(IDataDictionary data,
            Object[] args)
            : base(data, args)
        {
        }
        #endregion
        #region Protected methods

        /// <summary>
        /// Initialize HelpID
        /// </summary>
        protected override void InitializeHelpID()
        {
            // The base call comes first so these three IDs replace the ones it set. Reversing the
            // order would let the base values win.
            base.InitializeHelpID();
            HelpContext = 27081;
            CenterFrequencyKey.HelpContext = 27082;
            CenterFrequencyStepKey.HelpContext = 27083;
        }
        #endregion
    }
}
