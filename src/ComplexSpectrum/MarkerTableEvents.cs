/*
 * Declares EventArgs payload classes for marker changes, each carrying a marker index together
 * with the property that changed: selection, mode, trace, relative-to value, X and Y values, I/Q
 * values, band function type or span. Every constructor copies its arguments into public, mutable
 * fields without any checking. A separate class holds string key constants for marker display
 * entries.
 */
using System;
using Agilent.SA.Vsa.MeasIface;
using Keysight.SA.Presentation.Markers;
using System.Security.Cryptography;


namespace Agilent.SA.Measurements.ComplexSpectrum
{
    #region MarkerEvents Declaration



    /// <summary>
    /// Reports the marker index and trace type of a selection.
    /// </summary>
    public class MarkerSelectedEventArgs : EventArgs
    {
        public int Index;
        public MarkerTraceType TraceType;
        

        public MarkerSelectedEventArgs(int index, MarkerTraceType traceType)
        {
            Index = index;
            TraceType = traceType;
        }
    }

    /// <summary>
    /// Carries a marker's new mode along with its index and trace type.
    /// </summary>
    public class MarkerModeEventArgs : EventArgs
    {
        public int Index;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;


        public MarkerModeEventArgs(int index, eMarkerMode markerMode, MarkerTraceType traceType)
        {
            Index = index;
            MarkerMode = markerMode;
            TraceType = traceType;

        }
    }

    /// <summary>
    /// Unlike the other payloads, the trace type field here is named MarkerTrace rather than
    /// TraceType.
    /// </summary>
    public class MarkerTraceEventArgs : EventArgs
    {
        public int Index;
        public MarkerTraceType MarkerTrace;


        public MarkerTraceEventArgs(int index, MarkerTraceType markerTrace)
        {
            Index = index;
            MarkerTrace = markerTrace;

        }
    }

    /// <summary>
    /// Carries the int RelToVal for one marker index together with that marker's mode and trace
    /// type.
    /// </summary>
    public class MarkerRelativeToEventArgs : EventArgs
    {
        public int Index;
        public int RelToVal;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;

        public MarkerRelativeToEventArgs(int index, int relToVal, eMarkerMode markerMode, MarkerTraceType traceType)
        {
            Index = index;
            RelToVal = relToVal;
            MarkerMode = markerMode;
            TraceType = traceType;

        }
    }

    /// <summary>
    /// Carries both XVal and XValAbs so a receiver gets both X forms in one event; IsFirstVisited
    /// is passed through unchanged.
    /// </summary>
    public class MarkerXValueEventArgs : EventArgs
    {
        public int Index;
        public double XVal;
        public double XValAbs;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
        public bool IsFirstVisited;
        

        public MarkerXValueEventArgs(int index, double xVal, double xValAbs, eMarkerMode markerMode, MarkerTraceType traceType, bool isFirstVisited)
        {
            Index = index;
            XVal = xVal;
            XValAbs = xValAbs;  
            MarkerMode = markerMode;
            TraceType = traceType;
            IsFirstVisited = isFirstVisited;
            
        }
    }

    /// <summary>
    /// Bundles the Y value with selection state, the IsMarkerFunction flag and the band function
    /// value and type, so one event carries everything a Y readout row needs.
    /// </summary>
    public class MarkerYValueEventArgs : EventArgs
    {
        public int Index;
        public double YVal;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
        public bool IsSelected;
        public bool IsMarkerFunction;
        public double BandFunctionVal;
        public eBandFunctionType BandType;

        public MarkerYValueEventArgs(int index, double yVal, eMarkerMode markerMode, MarkerTraceType traceType, bool isSelected, bool isMarkerFunction, double bandFunctionVal, eBandFunctionType bandType)
        {
            Index = index;
            YVal = yVal;
            MarkerMode = markerMode;
            TraceType = traceType;
            IsSelected = isSelected;
            IsMarkerFunction = isMarkerFunction;
            BandFunctionVal = bandFunctionVal;
            BandType = bandType;

        }
    }

    public class MarkerIQValueEventArgs : EventArgs
    {
        public int Index;
        public double IVal;
        public double QVal;
        public eMarkerMode MarkerMode;
        public MarkerTraceType TraceType;
        public bool IsSelected;
        public bool IsMarkerFunction;

        public MarkerIQValueEventArgs(int index, double iVal, double qVal, eMarkerMode markerMode, MarkerTraceType traceType, bool isSelected, bool isMarkerFunction)
        {
            Index = index;
            IVal = iVal;
            QVal = qVal;
            MarkerMode = markerMode;
            TraceType = traceType;
            IsSelected = isSelected;
            IsMarkerFunction = isMarkerFunction;

        }
    }


    /// <summary>
    /// Reports a marker's new band function type along with its trace type.
    /// </summary>
    public class MarkerFunctionTypeEventArgs : EventArgs
    {
        public int Index;
        public eBandFunctionType FunctionType;
        public MarkerTraceType TraceType;

        public MarkerFunctionTypeEventArgs(int index, eBandFunctionType functionType, MarkerTraceType traceType)
        {
            Index = index;
            FunctionType = functionType;
            TraceType = traceType;

        }

    }

    /// <summary>
    /// Carries a band span as a plain double alongside the band function type.
    /// </summary>
    public class BandFunctionSpanEventArgs : EventArgs
    {
        public int Index;
        public eBandFunctionType FunctionType;
        public double Span;

        public BandFunctionSpanEventArgs(int index, eBandFunctionType functionType, double span)
        {
            Index = index;
            FunctionType = functionType;
            Span = span;

        }
    }






    /// <summary>
    /// String keys for marker display entries; lookups match the string value, not the member name,
    /// so each value must stay spelled exactly as it is, including ContinuousPeak's.
    /// </summary>
    public class NS_MarkerDisplay
    {
        public const String BandSpan = "SPEC_DISP_BandSpan";
        public const String BandVal = "SPEC_DISP_BandVal";
        public const String BandType = "SPEC_DISP_BandType";
        public const String Trace = "SPEC_DISP_Trace";
        public const String Mode = "SPEC_DISP_Mode";
        public const String RelativeTo = "SPEC_DISP_RelativeTo";
        public const String Xvalue = "SPEC_DISP_Xvalue";
        public const String XvalueAbs = "SPEC_DISP_XvalueAbs";
        public const String XposAbs = "SPEC_DISP_XposAbs";
        public const String Yvalue = "SPEC_DISP_Yvalue";
        public const String Ivalue = "SPEC_DISP_Ivalue";
        public const String Qvalue = "SPEC_DISP_Qvalue";
        public const String MarkerYDisplayValue = "SPEC_MarkerYDisplayValue";
        public const String SelectedIndex = "SPEC_DISP_SelectedIndex";
        public const String SelectedIndexTrace = "SPEC_DISP_SelectedIndexTrace";
        public const String ContinuousPeak = "SPEC_DISP_ContinuosPeak";
    }

    #endregion
}
