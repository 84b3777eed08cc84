/*
 * Advanced panel for the TD-SCDMA waveform that keeps every base key. It only replaces the help
 * contexts of the ADC dither and IF gain keys.
 */
using System;

using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// An advanced panel info class for TdscdmaWaveform
    /// </summary>
    internal class TdscdmaWaveformAdvancedPanelInfo : AdvancedPanelInfo
    {
        #region Constructor

        public TdscdmaWaveformAdvancedPanelInfo(IDataDictionary data,
            Object[] args) : base (data, args)
        {
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Initialize HelpID
        /// </summary>
        protected override void InitializeHelpID()
        {
            // The base assigns its help IDs first, and the two lines below then overwrite them.
            // Calling the base afterwards would restore its values.
            base.InitializeHelpID();
            _AdcDither.HelpContext = 9558;
            _IFGain.HelpContext = 9554;
        }
        #endregion
    }
}
