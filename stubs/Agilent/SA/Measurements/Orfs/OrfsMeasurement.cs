// Stand-in for the host's output RF spectrum (ORFS) measurement: its dictionary of settings and results, the results
// computed by OrfsResultsGen from the offset lists, their bandwidths and limits, the single offset and the span.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs {
    public class OrfsMeasurement : MeasurementBase {
        public enum ApplyLevelOffset { No, Auto }
        // The panel's Carrier Info and the screen's MeasSetup name one view.
        public enum ViewSelection { Summary, CarrierInfo, MeasSetup = CarrierInfo }
        public enum MarkerTrace { RfEnvMod, AmpSpec, LimitMod, LimitModulation, Mod, PSum, RFEnvelope, RFEnvelopeSwitching, RMax, RfEnvSw, Sw, SwpSpecMod, SwpSpectrum, Trace3, Trace4 }

        public MeasMode m_measMode = MeasMode.Gsm;

        public OrfsMeasurement() : base("Orfs") {
            // The analyzer's and the GSM radio's common settings, as the power vs time stand-in holds them.
            IDataDictionary d = DataDictionary;
            GpsaParameters.AddAll(d, new Agilent.SA.Measurements.PvT.PvTMeasurement().DataDictionary);
            // The ORFS marker panels and handler read each marker's trace as one of the ORFS traces.
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", 12, typeof(MarkerTrace), MarkerTrace.RfEnvMod);
            GpsaParameters.Enum(d, "MeasType", Agilent.SA.MAC.Orfs.MeasType.ModAndSw);
            GpsaParameters.Enum(d, "MeasMethod", Agilent.SA.MAC.Orfs.MeasMethod.MultiOffset);
            GpsaParameters.Enum(d, "MultiOffsetFreqList", Agilent.SA.MAC.Orfs.MultiOffsetFreqencyList.Standard);
            GpsaParameters.Enum(d, "ViewSelection", ViewSelection.Summary);
            GpsaParameters.Bool(d, "ResultDataReady", true);
            GpsaParameters.Bool(d, "PartialUpdateNeeded", false);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Time(d, "XRefValueRfEnv", 0, -1, 1);
            GpsaParameters.Time(d, "XScalePerDivRfEnv", 57.7e-6, 1e-9, 1);
            GpsaParameters.Enum(d, "XRefPosRfEnv", XRefPositionIQ.Left);
            GpsaParameters.Bool(d, "XAutoScaleRfEnv", true);
            GpsaParameters.Amp(d, "YRefValueRfEnv", 10, -250, 250);
            GpsaParameters.Rel(d, "YScalePerDivRfEnv", 10, 0.1, 20);
            GpsaParameters.Enum(d, "YRefPosRfEnv", YRefPosition.Top);
            GpsaParameters.Time(d, "ActualSweepTime", 577e-6, 1e-6, 4000);
            GpsaParameters.Bool(d, "FastAverage", false);
            GpsaParameters.Freq(d, "SingleOffsetFreq", 400e3, -10e6, 10e6);
            d["ModulationSection"] = new TimeParameterArray("ModulationSection", 3, 0, -1, 1);
            d["SingleOffsetResults"] = new DoubleParameterArray("SingleOffsetResults", 8, 0, -1000, 1000);
            d["ResultTraceArray"] = new SAListParameterArray<double>("ResultTraceArray", 4);
            if (!d.Contains("CarrPwrForWorst")) GpsaParameters.Amp(d, "CarrPwrForWorst", 0, -250, 250);
            if (!d.Contains("ModRefPower")) GpsaParameters.Amp(d, "ModRefPower", 0, -250, 250);
            if (!d.Contains("SweptReferencePower")) GpsaParameters.Amp(d, "SweptReferencePower", 0, -250, 250);
            if (!d.Contains("Total Power")) GpsaParameters.Amp(d, "Total Power", 0, -250, 250);
            if (!d.Contains("TransRefPower")) GpsaParameters.Amp(d, "TransRefPower", 0, -250, 250);
            if (!d.Contains("WorstPower")) GpsaParameters.Amp(d, "WorstPower", 0, -250, 250);
            if (!d.Contains("YRefValue")) GpsaParameters.Amp(d, "YRefValue", 0, -250, 250);
            if (!d.Contains("YRefValueRfEnv")) GpsaParameters.Amp(d, "YRefValueRfEnv", 0, -250, 250);
            if (!d.Contains("CarrPowerArray")) d["CarrPowerArray"] = new AmplitudeParameterArray("CarrPowerArray", 8, 0, -250, 250);
            // Whether each carrier's power is present, as the carrier info view lists it.
            d["CarrierPwrPresentArray"] = new EnumParameterArray("CarrierPwrPresentArray", 8, typeof(Agilent.SA.Types.YesNo), Agilent.SA.Types.YesNo.Yes);
            if (!d.Contains("ModCarrRefPowerArray")) d["ModCarrRefPowerArray"] = new AmplitudeParameterArray("ModCarrRefPowerArray", 8, 0, -250, 250);
            if (!d.Contains("ModCarrRefPowerFor100kRbwArray")) d["ModCarrRefPowerFor100kRbwArray"] = new AmplitudeParameterArray("ModCarrRefPowerFor100kRbwArray", 8, 0, -250, 250);
            if (!d.Contains("ModCarrRefPowerFor300kRbwArray")) d["ModCarrRefPowerFor300kRbwArray"] = new AmplitudeParameterArray("ModCarrRefPowerFor300kRbwArray", 8, 0, -250, 250);
            if (!d.Contains("MultiOffsetModAbsLimits")) d["MultiOffsetModAbsLimits"] = new AmplitudeParameterArray("MultiOffsetModAbsLimits", 8, 0, -250, 250);
            if (!d.Contains("MultiOffsetModLowerAbsLimits")) d["MultiOffsetModLowerAbsLimits"] = new AmplitudeParameterArray("MultiOffsetModLowerAbsLimits", 8, 0, -250, 250);
            if (!d.Contains("MultiOffsetModLowerAbsResults")) d["MultiOffsetModLowerAbsResults"] = new AmplitudeParameterArray("MultiOffsetModLowerAbsResults", 8, 0, -250, 250);
            if (!d.Contains("MultiOffsetModUpperAbsResults")) d["MultiOffsetModUpperAbsResults"] = new AmplitudeParameterArray("MultiOffsetModUpperAbsResults", 8, 0, -250, 250);
            if (!d.Contains("MultiOffsetTransAbsLimits")) d["MultiOffsetTransAbsLimits"] = new AmplitudeParameterArray("MultiOffsetTransAbsLimits", 8, 0, -250, 250);
            if (!d.Contains("MultiOffsetTransLowerAbsResults")) d["MultiOffsetTransLowerAbsResults"] = new AmplitudeParameterArray("MultiOffsetTransLowerAbsResults", 8, 0, -250, 250);
            if (!d.Contains("MultiOffsetTransUpperAbsResults")) d["MultiOffsetTransUpperAbsResults"] = new AmplitudeParameterArray("MultiOffsetTransUpperAbsResults", 8, 0, -250, 250);
            if (!d.Contains("SweptReferencePowerArray")) d["SweptReferencePowerArray"] = new AmplitudeParameterArray("SweptReferencePowerArray", 8, 0, -250, 250);
            if (!d.Contains("SweptReferencePowerFor100kRbwArray")) d["SweptReferencePowerFor100kRbwArray"] = new AmplitudeParameterArray("SweptReferencePowerFor100kRbwArray", 8, 0, -250, 250);
            if (!d.Contains("SweptReferencePowerFor300kRbwArray")) d["SweptReferencePowerFor300kRbwArray"] = new AmplitudeParameterArray("SweptReferencePowerFor300kRbwArray", 8, 0, -250, 250);
            if (!d.Contains("TransCarrRefPowerArray")) d["TransCarrRefPowerArray"] = new AmplitudeParameterArray("TransCarrRefPowerArray", 8, 0, -250, 250);
            if (!d.Contains("CoupleMarkers")) GpsaParameters.Bool(d, "CoupleMarkers", false);
            if (!d.Contains("DirtyMarker")) GpsaParameters.Bool(d, "DirtyMarker", false);
            if (!d.Contains("FastAverage")) GpsaParameters.Bool(d, "FastAverage", false);
            if (!d.Contains("FastPeakDet")) GpsaParameters.Bool(d, "FastPeakDet", false);
            if (!d.Contains("IsActualRefCarrierValid")) GpsaParameters.Bool(d, "IsActualRefCarrierValid", false);
            if (!d.Contains("IsActualTransRefCarrierValid")) GpsaParameters.Bool(d, "IsActualTransRefCarrierValid", false);
            if (!d.Contains("MCBtsClassAutoDet")) GpsaParameters.Bool(d, "MCBtsClassAutoDet", false);
            if (!d.Contains("ModCarrierRbwAuto")) GpsaParameters.Bool(d, "ModCarrierRbwAuto", false);
            if (!d.Contains("ModRefPowerAuto")) GpsaParameters.Bool(d, "ModRefPowerAuto", false);
            if (!d.Contains("MultiCarrierLimitException")) GpsaParameters.Bool(d, "MultiCarrierLimitException", false);
            if (!d.Contains("OrfsAverageState")) GpsaParameters.Bool(d, "OrfsAverageState", false);
            if (!d.Contains("PassFailTotal")) GpsaParameters.Bool(d, "PassFailTotal", false);
            if (!d.Contains("PwrCtrlLvlStateAutorange")) GpsaParameters.Bool(d, "PwrCtrlLvlStateAutorange", false);
            if (!d.Contains("RefPowerAverageState")) GpsaParameters.Bool(d, "RefPowerAverageState", false);
            if (!d.Contains("TransRefPowerAuto")) GpsaParameters.Bool(d, "TransRefPowerAuto", false);
            if (!d.Contains("VbwAvgTypeAuto")) GpsaParameters.Bool(d, "VbwAvgTypeAuto", false);
            if (!d.Contains("WidebandNoise")) GpsaParameters.Bool(d, "WidebandNoise", false);
            if (!d.Contains("XAutoScaleRfEnv")) GpsaParameters.Bool(d, "XAutoScaleRfEnv", false);
            if (!d.Contains("XAutoScaleSpectrum")) GpsaParameters.Bool(d, "XAutoScaleSpectrum", false);
            if (!d.Contains("YAutoScaleRfEnv")) GpsaParameters.Bool(d, "YAutoScaleRfEnv", false);
            if (!d.Contains("YAutoScaleSpectrum")) GpsaParameters.Bool(d, "YAutoScaleSpectrum", false);
            if (!d.Contains("MarkerState")) d["MarkerState"] = new BooleanParameterArray("MarkerState", 8, false);
            if (!d.Contains("MultiOffsetModLowerIsAbsAppliedResults")) d["MultiOffsetModLowerIsAbsAppliedResults"] = new BooleanParameterArray("MultiOffsetModLowerIsAbsAppliedResults", 8, false);
            if (!d.Contains("MultiOffsetModLowerIsRelAppliedResults")) d["MultiOffsetModLowerIsRelAppliedResults"] = new BooleanParameterArray("MultiOffsetModLowerIsRelAppliedResults", 8, false);
            if (!d.Contains("MultiOffsetModUpperIsAbsAppliedResults")) d["MultiOffsetModUpperIsAbsAppliedResults"] = new BooleanParameterArray("MultiOffsetModUpperIsAbsAppliedResults", 8, false);
            if (!d.Contains("MultiOffsetModUpperIsRelAppliedResults")) d["MultiOffsetModUpperIsRelAppliedResults"] = new BooleanParameterArray("MultiOffsetModUpperIsRelAppliedResults", 8, false);
            if (!d.Contains("MultiOffsetTransLowerIsAbsAppliedResults")) d["MultiOffsetTransLowerIsAbsAppliedResults"] = new BooleanParameterArray("MultiOffsetTransLowerIsAbsAppliedResults", 8, false);
            if (!d.Contains("MultiOffsetTransLowerIsRelAppliedResults")) d["MultiOffsetTransLowerIsRelAppliedResults"] = new BooleanParameterArray("MultiOffsetTransLowerIsRelAppliedResults", 8, false);
            if (!d.Contains("MultiOffsetTransUpperIsAbsAppliedResults")) d["MultiOffsetTransUpperIsAbsAppliedResults"] = new BooleanParameterArray("MultiOffsetTransUpperIsAbsAppliedResults", 8, false);
            if (!d.Contains("MultiOffsetTransUpperIsRelAppliedResults")) d["MultiOffsetTransUpperIsRelAppliedResults"] = new BooleanParameterArray("MultiOffsetTransUpperIsRelAppliedResults", 8, false);
            if (!d.Contains("PassFailStatusMode")) d["PassFailStatusMode"] = new BooleanParameterArray("PassFailStatusMode", 8, false);
            if (!d.Contains("PassFailStatusTrans")) d["PassFailStatusTrans"] = new BooleanParameterArray("PassFailStatusTrans", 8, false);
            if (!d.Contains("OrfsAveragePercentage")) GpsaParameters.Double(d, "OrfsAveragePercentage", 0, -1e9, 1e9);
            if (!d.Contains("MarkerXPosition")) d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", 8, 0, -1e9, 1e9);
            d["MarkerXTimeFreq"] = new TimeFreqParameterArray("MarkerXTimeFreq", 8, 0, -1e12, 1e12);
            if (!d.Contains("MarkerXValue")) d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", 8, 0, -1e9, 1e9);
            if (!d.Contains("MarkerYValue")) d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", 8, 0, -1e9, 1e9);
            if (!d.Contains("SingleOffsetResults")) d["SingleOffsetResults"] = new DoubleParameterArray("SingleOffsetResults", 8, 0, -1e9, 1e9);
            if (!d.Contains("ActualRefCarrFrequency")) GpsaParameters.Freq(d, "ActualRefCarrFrequency", 30e3, -100e9, 100e9);
            if (!d.Contains("ActualTransRefCarrFrequency")) GpsaParameters.Freq(d, "ActualTransRefCarrFrequency", 30e3, -100e9, 100e9);
            if (!d.Contains("BandExtensionForMC")) GpsaParameters.Freq(d, "BandExtensionForMC", 30e3, -100e9, 100e9);
            if (!d.Contains("CarrRbwForWorst")) GpsaParameters.Freq(d, "CarrRbwForWorst", 30e3, -100e9, 100e9);
            if (!d.Contains("Center Frequency")) GpsaParameters.Freq(d, "Center Frequency", 30e3, -100e9, 100e9);
            if (!d.Contains("CenterFrequencyOffset")) GpsaParameters.Freq(d, "CenterFrequencyOffset", 30e3, -100e9, 100e9);
            if (!d.Contains("ModCarrRbwForSingleOffset")) GpsaParameters.Freq(d, "ModCarrRbwForSingleOffset", 30e3, -100e9, 100e9);
            if (!d.Contains("ModCarrierRbw")) GpsaParameters.Freq(d, "ModCarrierRbw", 30e3, -100e9, 100e9);
            if (!d.Contains("ModCloseOffsetRbw")) GpsaParameters.Freq(d, "ModCloseOffsetRbw", 30e3, -100e9, 100e9);
            if (!d.Contains("ModFarOffsetRbw")) GpsaParameters.Freq(d, "ModFarOffsetRbw", 30e3, -100e9, 100e9);
            if (!d.Contains("OffsetFreqFromRef")) GpsaParameters.Freq(d, "OffsetFreqFromRef", 30e3, -100e9, 100e9);
            if (!d.Contains("Resolution Band Width")) GpsaParameters.Freq(d, "Resolution Band Width", 30e3, -100e9, 100e9);
            if (!d.Contains("SingleOffsetFreq")) GpsaParameters.Freq(d, "SingleOffsetFreq", 30e3, -100e9, 100e9);
            if (!d.Contains("Span")) GpsaParameters.Freq(d, "Span", 30e3, -100e9, 100e9);
            if (!d.Contains("SweptStartFrequency")) GpsaParameters.Freq(d, "SweptStartFrequency", 30e3, -100e9, 100e9);
            if (!d.Contains("TransCarrRbwForSingleOffset")) GpsaParameters.Freq(d, "TransCarrRbwForSingleOffset", 30e3, -100e9, 100e9);
            if (!d.Contains("TransCarrierRbw")) GpsaParameters.Freq(d, "TransCarrierRbw", 30e3, -100e9, 100e9);
            if (!d.Contains("WorstFrequency")) GpsaParameters.Freq(d, "WorstFrequency", 30e3, -100e9, 100e9);
            if (!d.Contains("WorstOffsetFrequency")) GpsaParameters.Freq(d, "WorstOffsetFrequency", 30e3, -100e9, 100e9);
            if (!d.Contains("XRefValueSpectrum")) GpsaParameters.Freq(d, "XRefValueSpectrum", 30e3, -100e9, 100e9);
            if (!d.Contains("XScalePerDivSpectrum")) GpsaParameters.Freq(d, "XScalePerDivSpectrum", 30e3, -100e9, 100e9);
            if (!d.Contains("ModOffsetFrequency")) d["ModOffsetFrequency"] = new FrequencyParameterArray("ModOffsetFrequency", 8, 30e3, -100e9, 100e9);
            if (!d.Contains("ModOffsetRbw")) d["ModOffsetRbw"] = new FrequencyParameterArray("ModOffsetRbw", 8, 30e3, -100e9, 100e9);
            if (!d.Contains("RefCarrierFreqArray")) d["RefCarrierFreqArray"] = new FrequencyParameterArray("RefCarrierFreqArray", 8, 30e3, -100e9, 100e9);
            if (!d.Contains("TransOffsetFrequency")) d["TransOffsetFrequency"] = new FrequencyParameterArray("TransOffsetFrequency", 8, 30e3, -100e9, 100e9);
            if (!d.Contains("TransOffsetRbw")) d["TransOffsetRbw"] = new FrequencyParameterArray("TransOffsetRbw", 8, 30e3, -100e9, 100e9);
            if (!d.Contains("ActualRefCarrier")) GpsaParameters.Int(d, "ActualRefCarrier", 1, 0, 1000);
            if (!d.Contains("ActualTransRefCarrier")) GpsaParameters.Int(d, "ActualTransRefCarrier", 1, 0, 1000);
            if (!d.Contains("NumModOffsets")) GpsaParameters.Int(d, "NumModOffsets", 1, 0, 1000);
            if (!d.Contains("NumOfCarriers")) GpsaParameters.Int(d, "NumOfCarriers", 1, 0, 1000);
            if (!d.Contains("NumOfExceptionPointsForAdaptive")) GpsaParameters.Int(d, "NumOfExceptionPointsForAdaptive", 1, 0, 1000);
            if (!d.Contains("NumTransOffsets")) GpsaParameters.Int(d, "NumTransOffsets", 1, 0, 1000);
            if (!d.Contains("OrfsAverageNumber")) GpsaParameters.Int(d, "OrfsAverageNumber", 1, 0, 1000);
            if (!d.Contains("Phase Noise Opt")) GpsaParameters.Int(d, "Phase Noise Opt", 1, 0, 1000);
            if (!d.Contains("PwrCtrlLvl")) GpsaParameters.Int(d, "PwrCtrlLvl", 1, 0, 1000);
            if (!d.Contains("RefCarrier")) GpsaParameters.Int(d, "RefCarrier", 1, 0, 1000);
            if (!d.Contains("SelectedMarker")) GpsaParameters.Int(d, "SelectedMarker", 1, 0, 1000);
            if (!d.Contains("WorstPowerRelativeToLimit")) GpsaParameters.Rel(d, "WorstPowerRelativeToLimit", 0, -250, 250);
            if (!d.Contains("WorstPowerRelativeToReference")) GpsaParameters.Rel(d, "WorstPowerRelativeToReference", 0, -250, 250);
            if (!d.Contains("YScalePerDiv")) GpsaParameters.Rel(d, "YScalePerDiv", 0, -250, 250);
            if (!d.Contains("YScalePerDivRfEnv")) GpsaParameters.Rel(d, "YScalePerDivRfEnv", 0, -250, 250);
            if (!d.Contains("ActualSweepTime")) GpsaParameters.Time(d, "ActualSweepTime", 0, -1, 4000);
            if (!d.Contains("XRefValueRfEnv")) GpsaParameters.Time(d, "XRefValueRfEnv", 0, -1, 4000);
            if (!d.Contains("XScalePerDivRfEnv")) GpsaParameters.Time(d, "XScalePerDivRfEnv", 0, -1, 4000);
            if (!d.Contains("ModulationSection")) d["ModulationSection"] = new TimeParameterArray("ModulationSection", 8, 0, -1, 1);
            if (!d.Contains("XRefPosSpectrum")) GpsaParameters.Enum(d, "XRefPosSpectrum", XRefPositionIQ.Center);
            if (!d.Contains("YRefPosition")) GpsaParameters.Enum(d, "YRefPosition", YRefPosition.Top);
            if (!d.Contains("TestLimitExceptionType")) GpsaParameters.First(d, "TestLimitExceptionType", typeof(Agilent.SA.MAC.Orfs.TestLimitExceptionType));
            if (!d.Contains("PowRefCarrierType")) GpsaParameters.First(d, "PowRefCarrierType", typeof(Agilent.SA.MAC.Orfs.PowRefCarrierType));
            if (!d.Contains("TransRefPowerType")) GpsaParameters.First(d, "TransRefPowerType", typeof(Agilent.SA.MAC.Orfs.TransRefPowerType));
            // The carrier views compare the BTS class with a member's number.
            if (!d.Contains("BtsClass")) GpsaParameters.Put(d, new EnumValueParameter("BtsClass", GsmBtsClass.Class2));
            // The standard offset lists (index 0 is the carrier), their bandwidths and relative limits.
            object[] modOffsets = { 0.0, 100e3, 200e3, 250e3, 400e3, 600e3, 800e3, 1200e3 }, transOffsets = { 0.0, 400e3, 600e3, 1200e3, 1800e3 };
            object[] modLimits = { 0.0, 0.5, -30.0, -33.0, -60.0, -70.0, -73.0, -75.0 }, transLimits = { 0.0, -50.0, -58.0, -66.0, -66.0 };
            ((IParameter)d["NumModOffsets"]).Value = modOffsets.Length;
            ((IParameter)d["NumTransOffsets"]).Value = transOffsets.Length;
            foreach (string kind in new[] { "Mod", "Trans" }) {
                foreach (string side in new[] { "Lower", "Upper" })
                    foreach (string result in new[] { "RelResults", "DeltaResults" })
                        d["MultiOffset" + kind + side + result] = new RelativeAmplitudeParameterArray("MultiOffset" + kind + side + result, 8, 0, -1000, 1000);
                d["MultiOffset" + kind + "RelLimits"] = new RelativeAmplitudeParameterArray("MultiOffset" + kind + "RelLimits", 8, 0, -200, 200);
                GpsaParameters.SetAll((IParameterArray)d[kind + "OffsetRbw"], 30e3);
            }
            d["MultiOffsetModLowerRelLimits"] = d["MultiOffsetModRelLimits"];
            d["ModOffsetRbwTarget"] = new EnumParameterArray("ModOffsetRbwTarget", 8, typeof(Agilent.SA.MAC.Orfs.TargetOffset), Agilent.SA.MAC.Orfs.TargetOffset.Both);
            GpsaParameters.SetEach((IParameterArray)d["ModOffsetFrequency"], modOffsets);
            GpsaParameters.SetEach((IParameterArray)d["TransOffsetFrequency"], transOffsets);
            GpsaParameters.SetEach((IParameterArray)d["MultiOffsetModRelLimits"], modLimits);
            GpsaParameters.SetEach((IParameterArray)d["MultiOffsetTransRelLimits"], transLimits);
            ResultsGen = new OrfsResultsGen(d);
            foreach (string name in new[] { "ModOffsetFrequency", "ModOffsetRbw", "TransOffsetFrequency", "TransOffsetRbw", "MultiOffsetModRelLimits", "MultiOffsetTransRelLimits" }) {
                IParameterArray array = (IParameterArray)d[name];
                for (int i = 0; i < array.Size; i++) array[i].AfterValueChanged += (s, e) => ResultsGen.Compute();
            }
            // The short list measures the offsets up to 600 kHz of each list, the others all of them.
            ((IParameter)d["MultiOffsetFreqList"]).AfterValueChanged += (s, e) => {
                bool isShort = (Agilent.SA.MAC.Orfs.MultiOffsetFreqencyList)((IEnumParameter)d["MultiOffsetFreqList"]).Value == Agilent.SA.MAC.Orfs.MultiOffsetFreqencyList.Short;
                ((IParameter)d["NumModOffsets"]).Value = isShort ? 6 : modOffsets.Length;
                ((IParameter)d["NumTransOffsets"]).Value = isShort ? 3 : transOffsets.Length;
            };
            foreach (string name in new[] { "NumModOffsets", "NumTransOffsets", "SingleOffsetFreq", "Span", "ModCarrierRbw", "ActualSweepTime", "MeasType", "MeasMethod" })
                ((IParameter)d[name]).AfterValueChanged += (s, e) => ResultsGen.Compute();
            RememberPresets();
            ResultsGen.Compute();
            MarkerDataHandler = new OrfsMarkerDataHandler(DataDictionary, m => new double[0], m => i => i, m => TimeFrequencyUnit.Frequency);
        }

        public OrfsMarkerDataHandler MarkerDataHandler { get; private set; }
        public OrfsResultsGen ResultsGen { get; private set; }

        public override void Preset() {
            base.Preset();
            ResultsGen.Compute();
        }
        /// <summary>The measurement holds nothing to release.</summary>
        public void Dispose() {
        }

        public object SyncRoot { get { return DisplaySyncRoot; } }
    }
}
