/*
 * Replaces only the construction of the peak-to-average key of the inherited RF input power range
 * panel. It places the key at position 5 and binds it to the "Peak To Mean Ratio For Standard"
 * double parameter, so editing the key changes that value. The key is created enabled and
 * user-editable.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    internal class RFInputPowerRangePanel : RFInputPowerRangePanelInfo
    {
        public RFInputPowerRangePanel(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        protected override void CreateAndInitPeakToAvg()
        {
            _peakToAverage = SoftKeyInfoFactory.CreateInstance(_peakToAverage);
            _peakToAverage.SetMultilineLabels(SoftpanelResources.PeakToAverageRatio);
            _peakToAverage.Name = "_peakToAverage";
            _peakToAverage.Position = 5;
            // The key edits this parameter through the IParameter interface, so the value comes
            // from the dictionary entry for the standard.
            _peakToAverage.SelectedDataParameter = (Keysight.SA.Data.IParameter)_dataDictionary.SafeGet<IDoubleParameter>("Peak To Mean Ratio For Standard");
            _peakToAverage.UserEnabled = true;
            _peakToAverage.Enabled = true;
        }
    }
}
