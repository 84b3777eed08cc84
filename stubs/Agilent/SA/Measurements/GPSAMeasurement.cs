// Stand-in for the host's swept SA measurement: builds its data dictionary, parameter groups,
// platform database and engine; the traces are swept from these settings whenever a view draws.
using System;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class GPSAMeasurement : MeasurementBase {

        public const int TraceCount = 6;

        // The dictionary and parameter groups are the measurement base's.
        private DataDictionary _data { get { return (DataDictionary)DataDictionary; } }
        private Hashtable _paramGroups { get { return ParamGroups; } }
        private readonly object _stateLock = new object();

        public GPSAMeasurement() : base("GPSA") {
            Hashtable platform = GpsaParameters.CreatePlatformDatabase();
            _data["PlatformDatabase"] = platform;
            _paramGroups["PlatformDatabase"] = platform;
            Engine = new GPSA.GpsaEngine(_data, TraceCount, MarkerGroup.Count);
            GpsaParameters.Fill(this, _data, _paramGroups);
            UserTraceUI = (UserTraceGroup)_paramGroups["UserTraceGroup"];
            DetectorUI = (DetectorParamGroup)_paramGroups["DetectorGroup"];
            IIntParameter counter = _data["Average Counter"] as IIntParameter;
            if (counter != null) Engine.SweepCompleted += (s, e) => CountAverage(counter);
            // Its traces are what File > Export and Import write to and read from a file (the export names the kind TRACE, the import Trace).
            SaveRecallService files = InstrumentServiceProvider.GetService<ISaveRecallService>() as SaveRecallService;
            if (files != null) {
                files.Register(Agilent.SA.Serialize.DataContainerType.TRACE, Engine.WriteTrace, Engine.ReadTrace);
                files.Register(Agilent.SA.Serialize.DataContainerType.Trace, Engine.WriteTrace, Engine.ReadTrace);
            }
        }

        public override string ScpiName { get { return "SANalyzer"; } }
        public GPSA.GpsaEngine Engine { get; private set; }
        public UserTraceGroup UserTraceUI { get; private set; }
        public DetectorParamGroup DetectorUI { get; private set; }
        public object StateLock { get { return _stateLock; } }
        /// <summary>No smart noise source is attached.</summary>
        public bool SNSAttachedState { get { return Engine.SNSConnectedState; } }

        /// <summary>Raised when the average count reaches the average number.</summary>


        /// <summary>Restarts the sweep: traces and the average count start again.</summary>
        public void AbortAndRestart(bool clearTraces) {
            if (clearTraces)
                for (int i = 0; i < TraceCount; i++) Engine.ClearTrace(i);
            IIntParameter counter = _data["Average Counter"] as IIntParameter;
            if (counter != null) counter.Value = 0;
        }

        /// <summary>Restore Meas Defaults: every setting of the measurement back to its preset.</summary>
        public override void Preset() {
            MeasPreset(this, EventArgs.Empty);
        }

        public void MeasPreset(object sender, EventArgs e) {
            GpsaParameters.Preset(_data);
            UserTraceUI.DoPresetAllTraces((int)Agilent.SA.Types.TraceType.Clearwrite);
            AbortAndRestart(true);
        }

        private void CountAverage(IIntParameter counter) {
            IIntParameter number = _data["Average Number"] as IIntParameter;
            IBooleanParameter state = _data["Average State"] as IBooleanParameter;
            if (number == null || state == null || !state.Value) return;
            if (counter.Value < number.Value) {
                counter.Value = counter.Value + 1;
                if (counter.Value == number.Value) OnCounterSurpassed();
            }
        }
    }
}
