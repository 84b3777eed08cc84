/*
 * Meas setup panel for the TD-SCDMA waveform. It gives the Advanced key its own help context and
 * points that key at the TD-SCDMA advanced panel.
 */
using System;

using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// A meas setup panel info class for TdscdmaWaveform
    /// </summary>
    internal class TdscdmaWaveformMeasSetupPanelInfo : MeasSetupPanelInfo
    {
        #region Constructor

        public TdscdmaWaveformMeasSetupPanelInfo(IDataDictionary data,
            Object[] args) : base (data, args)
        {
        }
        #endregion

        #region Protected methods

        protected override void InitializeHelpID2()
        {
            base.InitializeHelpID2();
            _Advanced.HelpContext = 9557;
        }

        protected override void CreateKeys2(object[] args)
        {
            base.CreateKeys2(args);
            // The args this panel received are passed on unchanged. From the view container they
            // hold the parent measurement, so the advanced panel gets that same measurement.
            _Advanced.BranchContext = new SoftPanelActivationInfo(typeof (TdscdmaWaveformAdvancedPanelInfo), args);
        }

        #endregion
    }
}
