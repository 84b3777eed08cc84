/*
 * Extends the phase-noise frequency panel for Log Plot. After the base keys exist, it sets help
 * IDs and makes Auto Tune call the Log Plot measurement's AutoTune. It also binds center frequency
 * and carrier tracking, and points the tracking key at the Log Plot tracking panel.
 */
using System;
using Agilent.SA.Measurements.PhaseNoiseCommonStateFactory;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.LogPlot
{
    // Frequency soft panel for LogPlot
    class FreqPanelInfo : PnFreqPanelInfo
    {    
        public FreqPanelInfo(IDataDictionary data, IMeasurement theMeas)
            : base(data, theMeas)
        {
        }

        protected override void AddKeys()
        {
            // Runs the base setup first; the lines below then override properties on the keys it
            // provides.
            base.AddKeys();

            this.HelpContext = 18508;

            _autoTune.HelpContext = 18502;
            _autoTune.Click = new EventHandler(delegate(object sender, EventArgs e)
            {
                // A press does nothing when no measurement was supplied; otherwise the measurement
                // must be a LogPlotMeasurement, or the cast throws.
                if (_sfMeas != null)
                {
                    ((LogPlotMeasurement)_sfMeas).AutoTune();
                }
            });
            // Auto Tune is hidden wherever frequency counting is not available.
            _autoTune.Visible = IoUtils.IsFrequencyCountAvailable;

            // Center frequency.
            this._centerFreq.HelpContext = 18503;
            // Uses the indexer with a cast rather than SafeGet, so the entry must exist under this
            // exact name and be an IParameter.
            this._centerFreq.SelectedDataParameter = (Keysight.SA.Data.IParameter)_dataDictionary["Center Frequency"];

            // Carrier tracking
            this._carrierTracking.SelectedBooleanParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("SignalTracking");

            this._carrierTracking.HelpContext = 18504;

            _tracking.BranchContext 
                = new SoftPanelActivationInfo(typeof(TrackingPanelInfo));
            _tracking.HelpContext = 18500;
        }
    }
} // namespace Agilent.SA.Measurements.LogPlot
