using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Rtsa
{
    /// <summary>
    /// What the RTSA panels ask of the measurement's state: which window is active, which view is
    /// shown, and how a trace number maps to the save/recall trace choices.
    /// </summary>
    public static class RtsaCommon
    {
        /// <summary>Spectrum traces come first; the PvT traces follow them.</summary>
        public const int NumSpectrumTraces = 6;

        /// <summary>True when the PvT window is the active one.</summary>
        public static bool IsPvtWindow(IDataDictionary data)
        {
            IStringParameter window = data.SafeGet<IStringParameter>("ActiveWindowName");
            return window != null && window.Value == Window.PvtResultControl;
        }

        /// <summary>True when the density (histogram) window is the active one.</summary>
        public static bool IsDensityWindow(IDataDictionary data)
        {
            IStringParameter window = data.SafeGet<IStringParameter>("ActiveWindowName");
            return window != null && window.Value == Window.RtsaResultControl && IsDensityResultOn(data);
        }

        /// <summary>True for a zero-based trace index past the spectrum traces.</summary>
        public static bool IsPvtTrace(int traceIndex)
        {
            return traceIndex >= NumSpectrumTraces;
        }

        public static bool IsHistogramView(IDataDictionary data)
        {
            return IsHistogramView(View(data));
        }

        public static bool IsHistogramView(GpsaViewType view)
        {
            return view == GpsaViewType.Density || view == GpsaViewType.HistogramSpectrogram;
        }

        public static bool IsPvtView(GpsaViewType view)
        {
            return view == GpsaViewType.Pvt || view == GpsaViewType.Pvt_RtSpectrum || view == GpsaViewType.Pvt_Spec_RtSpec;
        }

        public static bool IsHistogramView(RtsaViewMenu view)
        {
            return view == RtsaViewMenu.HistView;
        }

        public static bool IsHistogramSpectrogramView(IDataDictionary data)
        {
            return View(data) == RtsaViewMenu.HistSpectView;
        }

        /// <summary>The views that show the density (histogram) result.</summary>
        public static bool IsHistogramRelatedView(RtsaViewMenu view)
        {
            return view == RtsaViewMenu.HistView || view == RtsaViewMenu.HistSpectView || view == RtsaViewMenu.Fmt_Density;
        }

        public static bool IsDensityResultOn(IDataDictionary data)
        {
            return IsHistogramRelatedView(View(data));
        }

        public static bool IsSpectrogramRelatedView(IDataDictionary data)
        {
            RtsaViewMenu view = View(data);
            return view == RtsaViewMenu.NormSpectView || view == RtsaViewMenu.HistSpectView || view == RtsaViewMenu.PvtRtSpectrumSpectrogramView;
        }

        public static bool IsPvtView(IDataDictionary data)
        {
            return IsPvtView(View(data));
        }

        public static bool IsPvtView(RtsaViewMenu view)
        {
            return view == RtsaViewMenu.PvtView || view == RtsaViewMenu.Pvt_Spectrum || view == RtsaViewMenu.Pvt_RtSpectrum
                || view == RtsaViewMenu.PvtRtSpectrumView || view == RtsaViewMenu.PvtRtSpectrumSpectrogramView || view == RtsaViewMenu.Fmt_Pvt;
        }

        /// <summary>
        /// The save choice for a zero-based trace index; the index equal to the trace count is
        /// All, and the PvT traces come after All and one unused value.
        /// </summary>
        public static TraceWAll ConvertToTraceWAll(int traceIndex, int numTraces)
        {
            if (traceIndex == numTraces)
                return TraceWAll.All;
            return (TraceWAll)(traceIndex < NumSpectrumTraces ? traceIndex : traceIndex + 2);
        }

        /// <summary>The recall choice for a zero-based trace index; the PvT traces come after one unused value.</summary>
        public static TraceWOAll ConvertToTraceWOAll(int traceIndex)
        {
            return (TraceWOAll)(traceIndex < NumSpectrumTraces ? traceIndex : traceIndex + 1);
        }

        private static RtsaViewMenu View(IDataDictionary data)
        {
            IEnumParameter view = data.SafeGet<IEnumParameter>("RtsaViewMenu");
            return view == null ? RtsaViewMenu.NormView : (RtsaViewMenu)view.Value;
        }
    }
}
