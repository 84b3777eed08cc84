using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;

// String literal not localized

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// Waveform variant: moves the peak-to-average key to position 5 and binds it to the standard's
    /// ratio.
    /// </summary>
    class RFInputPowerRangePanel : RFInputPowerRangePanelInfo
    {
        public RFInputPowerRangePanel(IDataDictionary dic, object[] args): base(dic, args)
        {

        }
        /// <summary>
        /// The subclass may want to place the key at a different position and may want to
        /// use a different parameter and help ID 
        /// </summary>
        protected override void CreateAndInitPeakToAvg()
        {
            // The base class sets up the other range keys; this override only replaces how the
            // peak-to-average key is built.
            _peakToAverage = SoftKeyInfoFactory.CreateInstance(_peakToAverage);
            _peakToAverage.SetMultilineLabels(SoftpanelResources.PeakToAverageRatio);
            _peakToAverage.Name = "_peakToAverage";
            _peakToAverage.Position = 5;
            _peakToAverage.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            // Forced enabled in both senses so the ratio stays editable whatever the base default
            // is.
            _peakToAverage.UserEnabled = true;
            _peakToAverage.Enabled = true;
        }

    }
}
