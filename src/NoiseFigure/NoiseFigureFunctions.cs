/*
 * Looks up noise figure parameters in the data dictionary by name and turns some of them into
 * values or text. The Current getters build the name from the Context prefix (RF, IF or LO). The
 * fixed-frequency and user-list getters switch on the DUT type or the selected-list enum, and
 * every other value falls back to a single parameter. FillFreqListFromStartStop chains three of
 * these getters to write evenly spaced frequencies into the selected list, and IsInternalCalValid
 * builds on IsPreampExist.
 */
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Helpers the noise figure views and panels share: which of the RF, IF and LO parameters is the
    /// current one, the units of a trace's data type, and the edits of the frequency and loss tables.
    /// </summary>
    public static class NoiseFigureFunctions
    {
        /// <summary>
        /// Maps the Context parameter to a name prefix. A null Context and any value other than IF
        /// or LO both give RF, so the Current getters below always ask for an RF, IF or LO name.
        /// </summary>
        private static string ContextPrefix(IDataDictionary dd)
        {
            IEnumParameter context = dd.SafeGet<IEnumParameter>("Context");
            if (context == null)
                return "RF";
            switch ((FrequencyContext)context.Value)
            {
                case FrequencyContext.IF: return "IF";
                case FrequencyContext.LO: return "LO";
                default: return "RF";
            }
        }

        /// <summary>The start frequency of the current frequency context (RF, IF or LO).</summary>
        public static IFrequencyParameter GetCurrentStartFrequency(IDataDictionary dd)
        {
            // The prefix and the suffix are joined, so Context IF asks for "IFFreqStart". The
            // parameter itself is returned, not its value.
            return dd.SafeGet<IFrequencyParameter>(ContextPrefix(dd) + "FreqStart");
        }

        public static IFrequencyParameter GetCurrentStopFrequency(IDataDictionary dd)
        {
            return dd.SafeGet<IFrequencyParameter>(ContextPrefix(dd) + "FreqStop");
        }

        public static IFrequencyParameter GetCurrentSpan(IDataDictionary dd)
        {
            return dd.SafeGet<IFrequencyParameter>(ContextPrefix(dd) + "Span");
        }

        /// <summary>
        /// Unlike the Current getters, these read the fixed RF, IF or LO names whatever the Context
        /// is, and they return the number rather than the parameter.
        /// </summary>
        public static double GetRFStartFrequency(IDataDictionary dd) { return dd.SafeGet<IFrequencyParameter>("RFFreqStart").Value; }
        public static double GetRFStopFrequency(IDataDictionary dd) { return dd.SafeGet<IFrequencyParameter>("RFFreqStop").Value; }
        public static double GetIFStartFrequency(IDataDictionary dd) { return dd.SafeGet<IFrequencyParameter>("IFFreqStart").Value; }
        public static double GetIFStopFrequency(IDataDictionary dd) { return dd.SafeGet<IFrequencyParameter>("IFFreqStop").Value; }
        public static double GetLOStartFrequency(IDataDictionary dd) { return dd.SafeGet<IFrequencyParameter>("LOFreqStart").Value; }
        public static double GetLOStopFrequency(IDataDictionary dd) { return dd.SafeGet<IFrequencyParameter>("LOFreqStop").Value; }
        public static double GetRFFixedFrequency(IDataDictionary dd) { return dd.SafeGet<IFrequencyParameter>("RFFixedFreq").Value; }

        /// <summary>The LO fixed frequency of the DUT type set.</summary>
        public static IFrequencyParameter GetCurrentLOFixedFreq(IDataDictionary dd)
        {
            // The DUT enum picks among three converter parameters. Every other DUT type gets the
            // parameter named by Names.NoiseFigureLOFixedFreqFake.
            switch ((DUTTypes)dd.SafeGet<IEnumParameter>("DUT").Value)
            {
                case DUTTypes.DownConverter:
                    return dd.SafeGet<IFrequencyParameter>("LOFixedFreqDownConv");
                case DUTTypes.UpConverter:
                    return dd.SafeGet<IFrequencyParameter>("LOFixedFreqUpConv");
                case DUTTypes.MultiStageConverter:
                    return dd.SafeGet<IFrequencyParameter>(Names.NoiseFigureLOFixedFreqMultiStage);
            }
            return dd.SafeGet<IFrequencyParameter>(Names.NoiseFigureLOFixedFreqFake);
        }

        /// <summary>The IF fixed frequency of the DUT type set.</summary>
        public static IFrequencyParameter GetCurrentIFFixedFreq(IDataDictionary dd)
        {
            // Same switch as the LO getter, but every other DUT type falls to the
            // IFFixedFreqAmplifier parameter.
            switch ((DUTTypes)dd.SafeGet<IEnumParameter>("DUT").Value)
            {
                case DUTTypes.DownConverter:
                    return dd.SafeGet<IFrequencyParameter>("IFFixedFreqDownConv");
                case DUTTypes.UpConverter:
                    return dd.SafeGet<IFrequencyParameter>("IFFixedFreqUpConv");
                case DUTTypes.MultiStageConverter:
                    return dd.SafeGet<IFrequencyParameter>(Names.NoiseFigureIFFixedFreqMultiStage);
            }
            return dd.SafeGet<IFrequencyParameter>("IFFixedFreqAmplifier");
        }

        public static IEnumParameter GetDUTSideband(IDataDictionary dd)
        {
            return dd.SafeGet<IEnumParameter>("DUTSideband");
        }

        public static IEnumParameter GetSysDownconvSideband(IDataDictionary dd)
        {
            return dd.SafeGet<IEnumParameter>("SystDownConvSideband");
        }

        public static int GetNumberSweepPoints(IDataDictionary dd)
        {
            return dd.SafeGet<IIntParameter>("Sweep Points").Value;
        }

        /// <summary>The spot value the Spot key shows: the spot ENR, or the spot T hot in that mode.</summary>
        public static IParameter GetSpotENRFormattedValue(IDataDictionary dd)
        {
            // Without a SpotENRMode parameter, or in any mode but SpotTHot, the spot ENR parameter
            // is returned.
            IEnumParameter mode = dd.SafeGet<IEnumParameter>(NameStrings.SpotENRMode);
            if (mode != null && (SpotENRMode)mode.Value == SpotENRMode.SpotTHot)
                return dd.SafeGet<IParameter>(NameStrings.SpotTHot);
            return dd.SafeGet<IParameter>(NameStrings.SpotENR);
        }

        /// <summary>The user frequency list (RF, IF or LO) the Selected Freq List key points at.</summary>
        public static IListParameter GetSelectedUserFreqList(IDataDictionary dd)
        {
            // Several enum members share a list: two map to the IF list and three to the LO list.
            // All the others, RF ones included, fall to the RF list.
            switch ((SelectedFreqList)dd.SafeGet<IEnumParameter>(NameStrings.SelectedFreqList).Value)
            {
                case SelectedFreqList.IFFreqList:
                case SelectedFreqList.SelectedIFList:
                    return dd.SafeGet<IListParameter>(NameStrings.IFUserFreqList);
                case SelectedFreqList.LOFreqList:
                case SelectedFreqList.LOFrequencyList:
                case SelectedFreqList.SelectedLOList:
                    return dd.SafeGet<IListParameter>(NameStrings.LOUserFreqList);
            }
            return dd.SafeGet<IListParameter>(NameStrings.RFUserFreqList);
        }

        /// <summary>Fills the selected user frequency list with the sweep points between the current start and stop.</summary>
        public static void FillFreqListFromStartStop(IDataDictionary dd)
        {
            // Start and stop follow Context, while the target list follows SelectedFreqList; the
            // two settings are read separately.
            double start = GetCurrentStartFrequency(dd).Value;
            double stop = GetCurrentStopFrequency(dd).Value;
            int points = GetNumberSweepPoints(dd);
            double[] list = new double[points];
            // Point i sits at start + (stop - start) * i / (points - 1). Start 10 MHz, stop 20 MHz
            // and 3 points give 10, 15 and 20 MHz. One point gives just the start, and zero points
            // leave an empty list.
            for (int i = 0; i < points; i++)
                list[i] = points > 1 ? start + (stop - start) * i / (points - 1) : start;
            ((IDataObject)GetSelectedUserFreqList(dd)).Value = list;
        }

        public static void ClearTable(IDataDictionary dd, IListParameter table)
        {
            // A null table is ignored; otherwise its value becomes an empty array through the
            // IDataObject view.
            if (table != null)
                ((IDataObject)table).Value = new double[0];
        }

        /// <summary>The units a trace (1 or 2) is shown in, from its data type.</summary>
        public static string GetUnitsFromDataType(IDataDictionary dd, int traceIndex)
        {
            // Only index 2 selects trace 2; any other index, 0 and 1 included, reads trace 1's
            // data type.
            IEnumParameter type = dd.SafeGet<IEnumParameter>(traceIndex == 2 ? NameStrings.Trace2DataType : NameStrings.Trace1DataType);
            switch ((NFTraceDataType)type.Value)
            {
                // Noise factor is a ratio with no unit, effective temperature is in kelvin, and
                // every other data type is in dB. Units that are not empty start with a space so
                // they append straight after a number.
                case NFTraceDataType.NoiseFactor:
                    return string.Empty;
                case NFTraceDataType.TEffective:
                    return " K";
                default:
                    return " dB";
            }
        }

        /// <summary>The 0-based index of the selected trace.</summary>
        public static int GetSelectedTraceIndex(IDataDictionary dd)
        {
            // Trace2 maps to 1 and every other member to 0.
            switch ((NoiseFigureEnums.MarkerTraceEnum)dd.SafeGet<IEnumParameter>(NameStrings.SelectedTrace).Value)
            {
                case NoiseFigureEnums.MarkerTraceEnum.Trace2:
                    return 1;
            }
            return 0;
        }

        /// <summary>Shows every trace again.</summary>
        public static void AllTracesOn(IDataDictionary dd)
        {
            IEnumParameterArray views = dd.SafeGet<IEnumParameterArray>(NameStrings.ViewBlankSelection);
            // Every element of the view/blank array is set to TraceOn, one at a time.
            for (int i = 0; i < views.Size; i++)
                views[i].Value = ViewBlankSelections.TraceOn;
        }

        public static string GetLossCompBeforeValueText(IDataDictionary dd)
        {
            return LossCompText(dd, "Loss Before DUT Mode", NameStrings.LossBeforeDUTFixedValue);
        }

        public static string GetLossCompAfterValueText(IDataDictionary dd)
        {
            return LossCompText(dd, "Loss After DUT Mode", NameStrings.LossAfterDUTFixedValue);
        }

        private static string LossCompText(IDataDictionary dd, string modeName, string fixedName)
        {
            // Fixed mode shows the fixed loss as its parameter formats it; any other mode shows
            // the enum member's name.
            LossCompMode mode = (LossCompMode)dd.SafeGet<IEnumParameter>(modeName).Value;
            if (mode == LossCompMode.Fixed)
                return dd.SafeGet<IParameter>(fixedName).FormattedValue;
            return mode.ToString();
        }

        /// <summary>Whether the instrument has an internal preamp.</summary>
        public static bool IsPreampExist(IDataDictionary dd)
        {
            Hashtable platform = dd.SafeGet<Hashtable>("PlatformDatabase");
            // The entry must be a boxed double above zero. A missing database, a missing entry, a
            // value of another type or zero all read as no preamp.
            return platform != null && platform["PreampMaxFreq"] is double && (double)platform["PreampMaxFreq"] > 0;
        }

        /// <summary>Whether the internal calibration covers the measurement: the instrument has the
        /// preamp it is made with, and the RF range lies within the preamp's range.</summary>
        public static bool IsInternalCalValid(IDataDictionary dd)
        {
            // This check comes first because the cast below assumes the entry is a double.
            if (!IsPreampExist(dd))
                return false;
            double max = (double)dd.SafeGet<Hashtable>("PlatformDatabase")["PreampMaxFreq"];
            // Only the RF stop frequency is compared. With a 3.6 GHz preamp maximum, a 3 GHz stop
            // passes and a 4 GHz stop fails.
            return GetRFStopFrequency(dd) <= max;
        }
    }
}
