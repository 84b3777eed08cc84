// Stand-in for the host's summary (SAM) measurement: a channel's settings (center frequency, input level, channel
// bandwidth, power limit), its summary manager with one result a row (channel power and power spectral density
// computed from the level and the bandwidth, the center frequency), each with its enable switches, and its command
// table of the settings; the view choice and the selected parameter row.
using System;
using System.Globalization;
using Agilent.SA.Graph.SAM;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class SAMMeasurement : MeasurementBase {
        private readonly SAMManager _manager = new SAMManager();

        public SAMMeasurement() : base("Summary") {
            IDataDictionary d = DataDictionary;
            FrequencyParameter center = GpsaParameters.Freq(d, "Center Frequency", 1e9, 10e6, 26.5e9);
            AmplitudeParameter level = GpsaParameters.Amp(d, "Input Level", -10, -150, 30);
            FrequencyParameter bandwidth = GpsaParameters.Freq(d, "Channel Bandwidth", 5e6, 1e3, 100e6);
            AmplitudeParameter limit = GpsaParameters.Amp(d, "Power Upper Limit", 0, -150, 30);
            GpsaParameters.Enum(d, SAMParameterNameString.ViewSelect, SAMDisplayStateFactory.ViewSelect.ResultMetrics);
            GpsaParameters.Bool(d, SAMParameterNameString.ShowAllSummaryItems, true);

            Func<double> power = () => level.Value;
            _manager.Add(d, "Power", "Channel Power", i => SAMManager.ResultText(power(), "dBm"), i => power() <= limit.Value);
            _manager.Add(d, "Power", "Power Spectral Density", i => SAMManager.ResultText(power() - 10 * Math.Log10(bandwidth.Value), "dBm/Hz"), null);
            _manager.Add(d, "Frequency", "Center Frequency", i => SAMManager.ResultText(center.Value / 1e6, "MHz"), null);

            _manager.ScpiCommandTable.Add(":SENSe:FREQuency:CENTer", center);
            _manager.ScpiCommandTable.Add(":SENSe:POWer:LEVel", level);
            _manager.ScpiCommandTable.Add(":SENSe:BANDwidth:CHANnel", bandwidth);
            _manager.ScpiCommandTable.Add(":CALCulate:LIMit:UPPer", limit);
            foreach (IParameter parameter in _manager.ScpiCommandTable.Values) {
                _manager.ParamsUpdatedByTimer.Add(parameter);
                parameter.AfterValueChanged += (s, e) => _manager.UpdateResults();
            }
            GpsaParameters.Int(d, SAMParameterNameString.SelectedRowNum, 1, 1, _manager.ScpiCommandTable.Count);
            RememberPresets();
            _manager.UpdateResults();
        }

        public SAMManager SAMManager { get { return _manager; } }
    }
}
