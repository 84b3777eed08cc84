// Stand-in for the host's 1xEV-DO power vs time measurement: its settings (capture, IF filter,
// burst sync, mask regions, time reference, view scales) and the RF envelope of one slot computed
// from them: the burst between the set start and stop times at the reference level less 10 dB, the
// idle part 60 dB below, the max and min hold traces, the limit mask and the burst search threshold.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT1xev {
    public class PvTMeasurement : CdmaDemodMeasurement {
        public PvTMeasurement() : base("PvT1xev") {
            Add("I", "PVT_FirstBurstStartPoint");
            GpsaParameters.Int(DataDictionary, "PVT_ActualAcqPoints", 2001, 2, 100001);
            GpsaParameters.Time(DataDictionary, "PVT_SampleInterval", 1e-6, 1e-9, 1e-3);
            GpsaParameters.Time(DataDictionary, "PVT_CaptureTime", 2e-3, 1e-6, 1);
            Add("B", "Calculate Climits Fail", "PVT_AllowToShowBurstSearchThresholdLine", "PVT_AllowToShowLimitMask",
                "PVT_BurstSearchThresholdLineState", "PVT_LimitMaskState", "PVT_MaxHoldState", "PVT_MinHoldState",
                "PVT_XAutoScale_Fall", "PVT_XAutoScale_RfEnv", "PVT_XAutoScale_RfEnvRegion", "PVT_XAutoScale_Rise",
                "PVT_YAutoScale_Fall", "PVT_YAutoScale_RfEnv", "PVT_YAutoScale_RfEnvRegion", "PVT_YAutoScale_Rise",
                "PvT_IdleSlotFiltering", "IFGain", "IFGainAuto", "GateState", "m_isPausing");
            ((IBooleanParameter)DataDictionary["PVT_AllowToShowLimitMask"]).Value = true;
            ((IBooleanParameter)DataDictionary["PVT_LimitMaskState"]).Value = true;
            Add("R", "PVT_YScalePerDiv_Fall", "PVT_YScalePerDiv_RfEnvRegion", "PVT_YScalePerDiv_Rise", "YScalePerDiv");
            Add("T", "PVT_XRefLevel_Fall", "PVT_XRefLevel_RfEnv", "PVT_XRefLevel_RfEnvRegion", "PVT_XRefLevel_Rise",
                "PVT_XScalePerDiv_Fall", "PVT_XScalePerDiv_RfEnv", "PVT_XScalePerDiv_RfEnvRegion", "PVT_XScalePerDiv_Rise");
            GpsaParameters.Time(DataDictionary, "PvT_TimeRefTime", 0, -1, 1);
            Add("F", "PVT_IFBW", "PVT_InfoBw");
            ((IFrequencyParameter)DataDictionary["PVT_IFBW"]).Value = 3.84e6;
            Add("A", "PVT_YRefLevel_Fall", "PVT_YRefLevel_RfEnvRegion", "PVT_YRefLevel_Rise", "RangeInDbm", "YRefValue");
            Add("D", "PvT_BurstSlopeDetectPeriod", "PvT_BurstSlopeThreshold", "PvT_IdleSlotThreshold", "PvT_RelAmpThresholdInputBuffer");
            Add("B[]", "PvT_LowerRegionStateArray_BS", "PvT_UpperRegionStateArray_BS");
            Add("T[]", "PVT_IdleSlotIntervalArray", "PvT_StartTimeArray_BS", "PvT_StopTimeArray_BS", "PvT_TimeRefOffset");
            Add("R[]", "PvT_LowerRelStartArray_BS", "PvT_UpperRelStartArray_BS");
            Choice("Average Type PvT", AverageTypePvT.LogPwrAvg);
            Choice("PVT_IFFilterType", PhysicsEnums.RBWType.Gaussian);
            Choice("PVT_IFFilterShape", PhysicsEnums.RBWType.Gaussian);
            Choice("PvT_BurstSync", BurstSyncType.IdleSlot);
            Choices("PvT_PowerRefArray", PvTRegion.RegionA);
            Choice("PvT_RegionSelection", PvTRegion.PvT_Output);
            Choices("PvT_TimeRefArray", TimeRefType.BurstRising);
            Choice("PvT_RadioDevice", RadioDevice.Bts);
            Choice("ViewSwitch", ViewSelect.RfEnvelope);
            Choice("RegionViewSwitch", RegionViewSelect.BurstRfEnvelope_Region_All);
            Choice("RootViewSwitch", RootViewSelect.Burst);
            Choice("PVT_XRefPosition_RfEnvRegion", XRefPositionRfEnv.Left);
            Choice("PVT_YRefPosition_RfEnvRegion", YRefPositionRfEnv.Top);
            Choice("PVT_XRefPosition_Rise", XRefPosition.LEFT);
            Choice("PVT_XRefPosition_Fall", XRefPosition.LEFT);
            Choice("PVT_YRefPosition_Rise", YRefPosition.TOP);
            Choice("PVT_YRefPosition_Fall", YRefPosition.TOP);
            ((IDataObject)DataDictionary["ViewSwitch"]).AfterValueChanged += (s, e) => ScaleToRegion();
            Choices("MarkerTraceEnum", MarkerTraceTypeEvdo.Average);
            Choice("CDMA1XEVDO_Mode_Physical Layer SubType", Agilent.SA.Application.CDMA1XEVDO.Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType._0_1);
            _envelope = Trace("PVT_RfEnvelopeTrace");
            _maxHold = Trace("PVT_MaxHoldTrace");
            _minHold = Trace("PVT_MinHoldTrace");
            _upperMask = Trace("PVT_UpperLimitMaskTrace");
            _lowerMask = Trace("PVT_LowerLimitMaskTrace");
            _threshold = Trace("PVT_ThresholdTrace");
            ResultsGen = new PvTResults();
            MarkerDataHandler = new MarkerDataHandler(DataDictionary, _envelope);
            // Each marker's level (the readout's, a delta's from its reference) follows its time, state and type on its trace.
            foreach (string name in new[] { "MarkerXValue", "MarkerState", "MarkerTypeEnum" })
                if (DataDictionary.SafeGet<IParameterArray>(name) != null)
                    DataDictionary.SafeGet<IParameterArray>(name).AfterValueChanged += (s, e) => {
                    IAmplitudeParameterArray y = DataDictionary.SafeGet<IAmplitudeParameterArray>("MarkerYValue");
                    for (int i = 0; y != null && i < y.Size; i++)
                        y[i].Value = MarkerDataHandler.GetMarkerLevel(i);
                };
            // The burst search threshold line may show while the sync searches for the burst (idle slot or burst search).
            IEnumParameter sync = (IEnumParameter)DataDictionary["PvT_BurstSync"];
            EventHandler allow = (s, e) => ((IBooleanParameter)DataDictionary["PVT_AllowToShowBurstSearchThresholdLine"]).Value =
                BurstSyncType.IdleSlot.Equals(sync.Value) || BurstSyncType.BurstSearch.Equals(sync.Value);
            sync.AfterValueChanged += allow;
            allow(null, null);
            // Turning the line on measures again, so its trace comes with the next results.
            ((IDataObject)DataDictionary["PVT_BurstSearchThresholdLineState"]).AfterValueChanged += (s, e) => Compute();
            RememberPresets();
            foreach (string n in new[] { "PVT_ActualAcqPoints", "PVT_SampleInterval", "YRefValue", "PvT_TimeRefTime", "PvT_IdleSlotThreshold" })
                ((IDataObject)DataDictionary[n]).AfterValueChanged += (s, e) => Compute();
            Compute();
        }

        /// <summary>Set when new results are there to draw; the view clears it.</summary>
        public bool ResultsUpdated { get; set; }
        public PvTResults ResultsGen { get; private set; }
        public MarkerDataHandler MarkerDataHandler { get; private set; }

        private readonly SAListParameter<float> _envelope, _maxHold, _minHold, _upperMask, _lowerMask, _threshold;

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Compute();
        }

        /// <summary>Computes one slot's envelope, its holds, mask and threshold from the settings.</summary>
        public void Compute() {
            int n = (int)Number("PVT_ActualAcqPoints");
            double dt = Number("PVT_SampleInterval");
            double on = Number("YRefValue") - 10, off = on - 60;
            int start = n / 4, stop = n - n / 4;
            float[] env = new float[n], max = new float[n], min = new float[n], upper = new float[n], lower = new float[n], thr = new float[n];
            for (int i = 0; i < n; i++) {
                bool burst = i >= start && i < stop;
                double ripple = 0.3 * Math.Sin(2 * Math.PI * i * dt / 52.08e-6);
                env[i] = (float)((burst ? on : off) + ripple);
                max[i] = env[i] + 0.5f;
                min[i] = env[i] - 0.5f;
                upper[i] = (float)(burst ? on + 2.5 : off + 10);
                lower[i] = (float)(burst ? on - 2.5 : -200);
                thr[i] = (float)(on - Number("PvT_IdleSlotThreshold") - 30);
            }
            lock (SyncRoot) {
                _env = env;
                ((IIntParameter)DataDictionary["PVT_FirstBurstStartPoint"]).Value = start;
                _envelope.Value = env;
                _maxHold.Value = max;
                _minHold.Value = min;
                _upperMask.Value = upper;
                _lowerMask.Value = lower;
                _threshold.Value = thr;
                ResultsGen.LastBurstFound = stop > start;
                ((IBooleanParameter)DataDictionary["Calculate Climits Fail"]).Value = false;
                ResultsUpdated = true;
            }
        }

        private float[] _env;

        /// <summary>
        /// A region view shows its part of the slot: A before the burst, B its rise, C its top, D its fall, E after it
        /// (the rise and fall a twentieth of the burst either side of its edges); the rise and fall view shows B and D.
        /// Their scales take the part's time across the ten divisions, and its power from its highest level down.
        /// </summary>
        private void ScaleToRegion() {
            int r = (int)(ViewSelect)Param("ViewSwitch").Value - (int)ViewSelect.BurstRfEnvelope_RegionA;
            if (r >= 0)
                Scale("RfEnvRegion", r);
            else if ((ViewSelect)Param("ViewSwitch").Value == ViewSelect.BurstRiseFall) {
                Scale("Rise", 1);
                Scale("Fall", 3);
            }
        }

        private void Scale(string view, int r) {
            float[] env = _env;
            if (env == null)
                return;
            int n = env.Length, start = (int)Number("PVT_FirstBurstStartPoint"), stop = n - start, ramp = Math.Max(1, (stop - start) / 20);
            int[] bounds = { 0, start - ramp, start + ramp, stop - ramp, stop + ramp, n };
            for (int i = 0; i < bounds.Length; i++)
                bounds[i] = Math.Max(0, Math.Min(n, bounds[i]));
            double max = double.MinValue, min = double.MaxValue, dt = Number("PVT_SampleInterval");
            for (int i = bounds[r]; i < bounds[r + 1]; i++) {
                max = Math.Max(max, env[i]);
                min = Math.Min(min, env[i]);
            }
            if (max < min)
                return;
            Param("PVT_XRefLevel_" + view).Value = bounds[r] * dt - Number("PvT_TimeRefTime");
            Param("PVT_XScalePerDiv_" + view).Value = (bounds[r + 1] - bounds[r]) * dt / 10;
            Param("PVT_YRefLevel_" + view).Value = Math.Ceiling(max);
            Param("PVT_YScalePerDiv_" + view).Value = Math.Max(1, Math.Ceiling((max - min) / 8));
        }
    }
}
