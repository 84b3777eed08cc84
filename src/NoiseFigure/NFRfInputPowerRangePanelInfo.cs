/*
 * Builds the Range soft panel from three active-function keys. The range key is bound to the
 * "Mechanical Atten" amplitude parameter and becomes the panel's active function. The
 * peak-to-average and mixer-level-offset keys are each bound to a RelativeAmplitudeParameter
 * created locally here rather than taken from the data dictionary, and both are left disabled.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using System;

    using Agilent.SA.Application;
    using Agilent.SA.Measurements;
    using Agilent.SA.InstInterfaces;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    public class NFRfInputPowerRangePanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo _rfInputPowerRange;
        private IActiveFunctionSoftKeyInfo _mixerLevelOffset;
        private IActiveFunctionSoftKeyInfo _peakToAverage;

        public NFRfInputPowerRangePanelInfo(IDataDictionary dic)
            :base(dic)
        {
            // Unlike the other two keys, no Position is set here.
            _rfInputPowerRange = SoftKeyInfoFactory.CreateInstance(_rfInputPowerRange);
            _rfInputPowerRange.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Range);
            _rfInputPowerRange.SelectedDataParameter = _dataDictionary.SafeGet<IAmplitudeParameter>("Mechanical Atten");
            _rfInputPowerRange.Name = "_rfInputPowerRange";
            _rfInputPowerRange.HelpContext = 28082;
            Add(_rfInputPowerRange);
            
            _peakToAverage = SoftKeyInfoFactory.CreateInstance(_peakToAverage);
            _peakToAverage.SetMultilineLabels(ResourceCatalog.SoftpanelResources.PeakToAverageRatio);
            _peakToAverage.Name = "_peakToAverage";
            _peakToAverage.Position = 5;
            // The value 12 with one fixed decimal and the "{0:F1}" pattern formats as "12.0dB".
            _peakToAverage.SelectedDataParameter = new RelativeAmplitudeParameter()
            {
                Value = 12,
                Accuracy = AccuracyFactory.Fixed(1),
                FormatString = "{0:F1}" + "dB"
            };
            _peakToAverage.UserEnabled = true;
            // The key is marked user-enabled but starts disabled, so it is shown without being
            // operable.
            _peakToAverage.Enabled = false;
            _peakToAverage.HelpContext = 28083;
            Add(_peakToAverage);

            _mixerLevelOffset = SoftKeyInfoFactory.CreateInstance(_mixerLevelOffset);
            _mixerLevelOffset.SetMultilineLabels(ResourceCatalog.SoftpanelResources.MixerLvlOffset);
            _mixerLevelOffset.Position = 6;
            // The value 0 with zero decimals formats as "0dB".
            _mixerLevelOffset.SelectedDataParameter = new RelativeAmplitudeParameter()
            {
                Value = 0,
                Accuracy = AccuracyFactory.Fixed(0),
                FormatString = "{0:F0}" + "dB"
            };
            _mixerLevelOffset.Name = "_mixerLevelOffset";
            _mixerLevelOffset.UserEnabled = true;
            _mixerLevelOffset.Enabled = false;
            _mixerLevelOffset.HelpContext = 28084;
            Add(_mixerLevelOffset);

            Name = "Range";
            Title = ResourceCatalog.SoftpanelResources.RangeTitle;
            // Making the range key the active function ties the panel's active entry to the
            // attenuation parameter.
            ActiveFunction = _rfInputPowerRange;
            HelpContext = 28081;
        }
    }
}
