/*
 * Extends the phase-noise tracking panel for Log Plot. After the base keys exist, it binds the
 * span key to the tracking span value and its auto flag. It then fills the accuracy selector with
 * high, medium and low choices, all sharing one help ID, and binds that selector to the
 * TrackingAccuracy parameter.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.PhaseNoiseCommonStateFactory;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.LogPlot
{
    /// <summary>
    /// Tracking panel for Log Plot 
    /// </summary>     
    class TrackingPanelInfo : PnTrackingPanelInfo
    {
        public TrackingPanelInfo(IDataDictionary data)
            : base(data)
        {
        }

        protected override void AddKeys()
        {
            // Base setup runs first; the lines below then configure the keys it provides.
            base.AddKeys();

            this.HelpContext = 18500;    

            // Span
            this._span.HelpContext = 18505;
            this._span.SelectedDataParameter = (Keysight.SA.Data.IParameter)this._dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("TrackingSpan");
            // One span key carries both the numeric value and the auto flag.
            this._span.SelectedBooleanParameter = (Keysight.SA.Data.IBooleanParameter)this._dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("TrackingSpanAuto");

            // Accuracy
            this._accuracy.HelpContext = 18506;
            // High carries the slowest supplemental text and Low the fastest, while Medium has
            // none.
            _accuracy.Add(TrackingAccuracy.High, SoftpanelResources.High, SoftpanelResources.SlowestSupp, 18506);
            _accuracy.Add(TrackingAccuracy.Medium, SoftpanelResources.Medium, 18506);
            _accuracy.Add(TrackingAccuracy.Low, SoftpanelResources.Low, SoftpanelResources.FastestSupp, 18506);
            _accuracy.ApplyProperties();
            // Binds the same "TrackingAccuracy" parameter that the accuracy panel's buttons set.
            _accuracy.Param = (Keysight.SA.Data.IParameter)this._dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TrackingAccuracy");

            base.Add(_accuracy);
        }
    }
} // namespace Agilent.SA.Measurements.LogPlot
