/*
 * Pushes marker state, delivered as nested Hashtables, onto two graph controls: a spectrum graph
 * and an IQ waveform graph. The outer table holds one table per marker, keyed by a zero-based
 * integer index. It also holds a one-based "SPEC_DISP_SelectedIndex" entry. Each Update method
 * reads one marker's table and sets that marker's mode, trace, position, reference, band-function
 * wings or readout text on the matching graph. Both graphs must be assigned through SpecGraph and
 * IQGraph before any update is made, because every method uses them directly. The updates only
 * change graph state; RefreshSpecMarkers and RefreshIQMarkers ask the graphs to redraw their
 * markers.
 */
using System;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Keysight.SA.Data;
using Xsa.Presentation;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Holds no marker data of its own. The caller supplies all state in each Hashtable, and this
    /// class copies it onto the two graphs.
    /// </summary>
    public class MarkerUIUpdate
    {
        #region Private Variables
        /// <summary>
        /// Null until the SpecGraph setter runs; every Spec update and helper dereferences it.
        /// </summary>
        private Agilent.SA.Spectrum.SpectralGraph m_SpecGraph;
        /// <summary>
        /// Null until the IQGraph setter runs; the IQ updates, UpdateMarkerSelected and
        /// UpdateMarkerTrace dereference it.
        /// </summary>
        private Agilent.SA.Graph.IQWaveformGraph m_IQGraph;
        private IAmplitudeParameter m_amplUnitConverter;
        #endregion

        #region Constructor
        /// <summary>
        /// Prepares the amplitude converter once, so UpdateMarkerYValueIQ only has to set a value
        /// and read back the text. Values given to it are taken in dBm and rendered with the format
        /// string set here.
        /// </summary>
        public MarkerUIUpdate()
        {
            m_amplUnitConverter = new AmplitudeParameter();
            m_amplUnitConverter.Key = "AmplUnitConverter";
            m_amplUnitConverter.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_amplUnitConverter.FormatString = "{0:A5}V";
        }
        #endregion

        #region Marker UI Update

        /// <summary>
        /// Brings both graphs in line with the marker the caller has selected: its readout text
        /// mode, the delta flag and the reference band mode. Both graphs then get the same
        /// selection number.
        /// </summary>
        public void UpdateMarkerSelected(System.Collections.Hashtable markerInfo)
        {
            int selectedIndex = (int)markerInfo["SPEC_DISP_SelectedIndex"];
            MarkerTraceType selectedTrace = (MarkerTraceType)markerInfo["SPEC_DISP_SelectedIndexTrace"];
            // The selected index is one-based and is clamped to 1..12 before use. For example, 0
            // becomes 1 and 15 becomes 12; both are then turned into the zero-based keys 0 and 11
            // of the per-marker tables.
            if (selectedIndex < 1)
            {
                selectedIndex = 1;
            }
            else if (selectedIndex > 12)
            {
                selectedIndex = 12;
            }
            int index = selectedIndex - 1;
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];

            eMarkerMode mode = (eMarkerMode)singleMarkerInfo["SPEC_DISP_Mode"];

            MarkerTraceType traceType = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];

            eBandFunctionType btype = (eBandFunctionType)singleMarkerInfo["SPEC_DISP_BandType"];

            int relativeTo = (int)singleMarkerInfo["SPEC_DISP_RelativeTo"];
            // RelativeTo is stored one-based in the marker table. It is decremented here only to
            // look up the reference marker's table. UpdateMarkerRelativeToSpec and
            // UpdateMarkerRelativeToIQ pass the raw value to RefNumber instead.
            relativeTo--;

            System.Collections.Hashtable refereceMarkerInfo = (System.Collections.Hashtable)markerInfo[relativeTo];
            eMarkerMode refMode = (eMarkerMode)refereceMarkerInfo["SPEC_DISP_Mode"];
            eBandFunctionType refBandType = (eBandFunctionType)refereceMarkerInfo["SPEC_DISP_BandType"];

            // The text mode comes from the selected marker's own trace and band type. The delta
            // state uses the selected marker's mode but the reference marker's mode and band type.
            UpdateMarkerFunctionType_Text(index, traceType, btype);
            UpdateDeltaMarkerUnit(mode, refMode, refBandType);

            m_SpecGraph.SelectedMarker = selectedIndex;
            m_IQGraph.SelectedMarker = selectedIndex;
        }

        /// <summary>
        /// Binds a spectrum marker to a trace and applies its mode. The results panel is adjusted
        /// only when this marker is the selected one. index is the zero-based table key.
        /// </summary>
        public void UpdateMarkerModeSpec(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];

            double value = (double)singleMarkerInfo["SPEC_DISP_Yvalue"];
            MarkerTraceType traceType = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];
            eMarkerMode mode = (eMarkerMode)singleMarkerInfo["SPEC_DISP_Mode"];
            // Converted to zero-based so it can be compared with index.
            int selectedIndex = (int)markerInfo["SPEC_DISP_SelectedIndex"] - 1;

            // Traces[1] is used for the averaged spectrum trace. Every other trace type, including
            // IQ types, falls to Traces[0].
            if (traceType == MarkerTraceType.Specavg)
            {
                m_SpecGraph.Markers[index].TraceData = m_SpecGraph.Traces[1];
            }
            else
            {
                m_SpecGraph.Markers[index].TraceData = m_SpecGraph.Traces[0];
            }

            m_SpecGraph.MarkerReadOut.SecondLineText.Visible = true;

            // Each property is written only when it differs from the wanted value. Fixed shows the
            // results panel as non-delta, Delta shows it as delta, and any other mode sets
            // Off_callout and hides the panel.
            if (mode == eMarkerMode.eMarkerFixed)
            {
                if (m_SpecGraph.Markers[index].Mode != MarkerMode.Fixed)
                {
                    m_SpecGraph.Markers[index].Mode = MarkerMode.Fixed;
                }

                if (index == selectedIndex)
                {
                    if (!m_SpecGraph.MarkerResults.IsVisible)
                    {
                        m_SpecGraph.MarkerResults.IsVisible = true;
                    }

                    if (m_SpecGraph.MarkerResults.IsDelta)
                    {
                        m_SpecGraph.MarkerResults.IsDelta = false;
                    }
                }
            }
            else if (mode == eMarkerMode.eMarkerDelta)
            {
                if (m_SpecGraph.Markers[index].Mode != MarkerMode.Delta)
                {
                    m_SpecGraph.Markers[index].Mode = MarkerMode.Delta;
                }
                if (index == selectedIndex)
                {
                    if (!m_SpecGraph.MarkerResults.IsVisible)
                    {
                        m_SpecGraph.MarkerResults.IsVisible = true;
                    }

                    if (!m_SpecGraph.MarkerResults.IsDelta)
                    {
                        m_SpecGraph.MarkerResults.IsDelta = true;
                    }

                }
            }

            else
            {
                if (m_SpecGraph.Markers[index].Mode != MarkerMode.Off_callout)
                {
                    m_SpecGraph.Markers[index].Mode = MarkerMode.Off_callout;
                }

                if (index == selectedIndex)
                {

                    if (m_SpecGraph.MarkerResults.IsVisible)
                    {
                        m_SpecGraph.MarkerResults.IsVisible = false;
                    }


                    if (m_SpecGraph.MarkerResults.IsDelta)
                    {
                        m_SpecGraph.MarkerResults.IsDelta = false;
                    }
                }
            }

            // Always selects this marker, whatever SpecGraph's SelectedIndex says.
            m_SpecGraph.SelectedMarker = index + 1;
        }


        /// <summary>
        /// IQ counterpart of UpdateMarkerModeSpec. It uses the same mode mapping, but writes the
        /// mode every time and has no results panel to adjust. IQavg binds Traces[1]; every other
        /// trace type binds Traces[0].
        /// </summary>
        public void UpdateMarkerModeIQ(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];

            double value = (double)singleMarkerInfo["SPEC_DISP_Yvalue"];
            MarkerTraceType traceType = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];
            eMarkerMode mode = (eMarkerMode)singleMarkerInfo["SPEC_DISP_Mode"];

            if (traceType == MarkerTraceType.IQavg)
            {
                m_IQGraph.Markers[index].TraceData = m_IQGraph.Traces[1];
            }
            else
            {
                m_IQGraph.Markers[index].TraceData = m_IQGraph.Traces[0];
            }
            if (mode == eMarkerMode.eMarkerFixed)
            {

                m_IQGraph.Markers[index].Mode = MarkerMode.Fixed;

            }
            else if (mode == eMarkerMode.eMarkerDelta)
            {
                m_IQGraph.Markers[index].Mode = MarkerMode.Delta;

            }
            else
            {
                m_IQGraph.Markers[index].Mode = MarkerMode.Off_callout;

            }
            m_IQGraph.SelectedMarker = index + 1;
        }

        /// <summary>
        /// A marker number is shown on only one graph at a time. Each case turns the same-numbered
        /// marker on the other graph to Off_callout and binds this marker to the chosen trace.
        /// Spectrum and any unlisted trace type take the default branch, using spectrum trace 0.
        /// </summary>
        public void UpdateMarkerTrace(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];
            MarkerTraceType traceType = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];

            switch (traceType)
            {
                case MarkerTraceType.Specavg:
                    m_IQGraph.Markers[index].Mode = MarkerMode.Off_callout;
                    m_SpecGraph.Markers[index].TraceData = m_SpecGraph.Traces[1];
                    break;
                case MarkerTraceType.IQtrace:
                // The spectrogram trace type is handled like the plain IQ trace: it binds IQ trace
                // 0 and turns the spectrum marker off.
                case MarkerTraceType.SpecTraceSpectogram:
                    m_SpecGraph.Markers[index].Mode = MarkerMode.Off_callout;
                    m_IQGraph.Markers[index].TraceData = m_IQGraph.Traces[0];
                    break;
                case MarkerTraceType.IQavg:
                    m_SpecGraph.Markers[index].Mode = MarkerMode.Off_callout;
                    m_IQGraph.Markers[index].TraceData = m_IQGraph.Traces[1];
                    break;
                case MarkerTraceType.Spectrum:
                default:
                    m_IQGraph.Markers[index].Mode = MarkerMode.Off_callout;
                    m_SpecGraph.Markers[index].TraceData = m_SpecGraph.Traces[0];
                    break;
            }

            // The selection moves to the graph chosen by MarkerCommon.IsTraceSpecOrSpecAvg. This
            // should match the graph the switch above left active.
            if (!MarkerCommon.IsTraceSpecOrSpecAvg(traceType))
            {
                m_IQGraph.SelectedMarker = index + 1;
            }
            else
            {
                m_SpecGraph.SelectedMarker = index + 1;
            }
        }

        /// <summary>
        /// Sets the spectrum marker's reference to the one-based RelativeTo value, whichever trace
        /// the marker uses, then selects this marker.
        /// </summary>
        public void UpdateMarkerRelativeToSpec(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];

            int relativeTo = (int)singleMarkerInfo["SPEC_DISP_RelativeTo"];
            MarkerTraceType traceType = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];
            if (traceType == MarkerTraceType.Specavg)
            {
                m_SpecGraph.Markers[index].RefNumber = relativeTo;
            }
            else
            {
                m_SpecGraph.Markers[index].RefNumber = relativeTo;
            }

            m_SpecGraph.SelectedMarker = index + 1;
        }

        /// <summary>
        /// Sets the IQ marker's reference to the one-based RelativeTo value, then selects this
        /// marker on the IQ graph.
        /// </summary>
        public void UpdateMarkerRelativeToIQ(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];

            int relativeTo = (int)singleMarkerInfo["SPEC_DISP_RelativeTo"];
            MarkerTraceType traceType = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];
            m_IQGraph.Markers[index].RefNumber = relativeTo;

            m_IQGraph.SelectedMarker = index + 1;
        }
        /// <summary>
        /// The continuous-peak flag is shown as the marker's hat. Selection and readouts are not
        /// changed.
        /// </summary>
        public void UpdateMarkerHatSpec(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];

            bool conpeakstate = (bool)singleMarkerInfo["SPEC_DISP_ContinuosPeak"];
            m_SpecGraph.Markers[index].WithHat = conpeakstate;
        }

        /// <summary>
        /// Reads the marker's trace and band type and passes them to UpdateMarkerFunctionWings. The
        /// wings change only for spectrum traces.
        /// </summary>
        public void UpdateMarkerFuncType(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];

            MarkerTraceType selectedTrace = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];
            eBandFunctionType btype = (eBandFunctionType)singleMarkerInfo["SPEC_DISP_BandType"];
            UpdateMarkerFunctionWings(index, selectedTrace, btype);
        }

        /// <summary>
        /// Sets the spectrum marker's band width straight from the table, leaving its X position
        /// alone.
        /// </summary>
        public void UpdateMarkerBandSpan(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];

            double bandSpan = (double)singleMarkerInfo["SPEC_DISP_BandSpan"];
            // Added for bandwidth change that is independet of marker move
            m_SpecGraph.Markers[index].Width = bandSpan;
        }

        /// <summary>
        /// The marker is placed at the absolute X value, while the readout's first line shows
        /// SPEC_DISP_Xvalue. The readout is written only when this marker is the selected one.
        /// </summary>
        public void UpdateMarkerXValueSpec(System.Collections.Hashtable markerInfo, int index)
        {

            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];
            double xval = (double)singleMarkerInfo["SPEC_DISP_Xvalue"];

            double xvalAbs = (double)singleMarkerInfo["SPEC_DISP_XvalueAbs"];

            int xpos = (int)singleMarkerInfo["SPEC_DISP_XposAbs"];

            MarkerTraceType traceType = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];
            int selectedIndex = (int)markerInfo["SPEC_DISP_SelectedIndex"] - 1;
            eBandFunctionType btype = (eBandFunctionType)singleMarkerInfo["SPEC_DISP_BandType"];
            double bandVal = (double)singleMarkerInfo["SPEC_DISP_BandVal"];

            m_SpecGraph.Markers[index].X = xvalAbs;

            if (index == selectedIndex)
            {
                m_SpecGraph.MarkerResults.FirstLine.Value = xval;
            }
            // This reselects the marker named by SelectedIndex, not this marker.
            // UpdateMarkerXValueIQ selects index instead.
            m_SpecGraph.SelectedMarker = selectedIndex + 1;
        }

        public void UpdateMarkerXValueIQ(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];
            double xval = (double)singleMarkerInfo["SPEC_DISP_Xvalue"];
            double xvalAbs = (double)singleMarkerInfo["SPEC_DISP_XvalueAbs"];
            int xpos = (int)singleMarkerInfo["SPEC_DISP_XposAbs"];

            MarkerTraceType traceType = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];

            int selectedIndex = (int)markerInfo["SPEC_DISP_SelectedIndex"] - 1;

            m_IQGraph.Markers[index].X = xvalAbs;
            if (index == selectedIndex)
            {
                m_IQGraph.MarkerReadOut.FirstLineText.Value = xval;
            }
            m_IQGraph.SelectedMarker = index + 1;
        }

        /// <summary>
        /// Places the spectrum marker at SPEC_MarkerYDisplayValue. For the selected marker it
        /// writes the readout's second line from SPEC_DISP_Yvalue.
        /// </summary>
        public void UpdateMarkerYValueSpec(System.Collections.Hashtable markerInfo, int index)
        {
            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];

            double value = (double)singleMarkerInfo["SPEC_DISP_Yvalue"];
            MarkerTraceType traceType = (MarkerTraceType)singleMarkerInfo["SPEC_DISP_Trace"];
            double bandVal = (double)singleMarkerInfo["SPEC_DISP_BandVal"];
            eBandFunctionType btype = (eBandFunctionType)singleMarkerInfo["SPEC_DISP_BandType"];
            int selectedIndex = (int)markerInfo["SPEC_DISP_SelectedIndex"] - 1;

            eBandFunctionType bandType = (eBandFunctionType)singleMarkerInfo["SPEC_DISP_BandType"];

            double yDisplayValue = (double)singleMarkerInfo["SPEC_MarkerYDisplayValue"];

            m_SpecGraph.Markers[index].Y = yDisplayValue;

            if (index == selectedIndex)
            {
                m_SpecGraph.SelectedMarker = index + 1;
                m_SpecGraph.MarkerReadOut.SecondLineText.Value = value;
            }

            // For the selected marker, an active band function replaces the Y value just written
            // with SPEC_DISP_BandVal. With band type RMS, for example, the readout ends up showing
            // BandVal. With eFunctionNone it keeps Yvalue.
            if (bandType != eBandFunctionType.eFunctionNone && index == selectedIndex)
            {
                m_SpecGraph.MarkerReadOut.SecondLineText.Value = bandVal;
            }
        }

        public void UpdateMarkerYValueIQ(System.Collections.Hashtable markerInfo, int index)
        {

            System.Collections.Hashtable singleMarkerInfo = (System.Collections.Hashtable)markerInfo[index];
            double valueI = (double)singleMarkerInfo["SPEC_DISP_Ivalue"];
            double valueQ = (double)singleMarkerInfo["SPEC_DISP_Qvalue"];

            int selectedIndex = (int)markerInfo["SPEC_DISP_SelectedIndex"] - 1;

            double yDisplayValue = (double)singleMarkerInfo["SPEC_MarkerYDisplayValue"];
            if (index == selectedIndex)
            {
                // Get the formatted value according to the unit settings
                if (!Double.IsNaN(valueI))
                {
                    m_amplUnitConverter.Value = valueI;
                    m_IQGraph.IString = m_amplUnitConverter.FormattedValue;
                }
                else
                {
                    m_IQGraph.IString = "---";
                }

                if (!Double.IsNaN(valueQ))
                {
                    m_amplUnitConverter.Value = valueQ;
                    m_IQGraph.QString = m_amplUnitConverter.FormattedValue;
                }
                else
                {
                    m_IQGraph.QString = "---";
                }

                m_IQGraph.SelectedMarker = index + 1;
            }
            m_IQGraph.Markers[index].Y = yDisplayValue;
        }

        /// <summary>
        /// Asks the spectrum graph to redraw only its markers, after the Update calls have changed
        /// their state.
        /// </summary>
        public void RefreshSpecMarkers()
        {
            m_SpecGraph.Refresh(RefreshType.Markers);
        }

        /// <summary>
        /// Asks the IQ graph to redraw only its markers.
        /// </summary>
        public void RefreshIQMarkers()
        {
            m_IQGraph.Refresh(RefreshType.Markers);
        }

        #endregion

        #region Helper Functions for UI Update

        /// <summary>
        /// Chooses how the readout text describes the selected marker. For spectrum traces, the
        /// band type sets BFMode on the results text. RMS, Average and Peak also set
        /// IsCustomerMarker to true; the default case leaves IsCustomerMarker as it was. For any
        /// other trace, only the IQ graph's second line is switched to its external format.
        /// </summary>
        private void UpdateMarkerFunctionType_Text(int index, MarkerTraceType theTrace, eBandFunctionType theFuncType)
        {
            if (MarkerCommon.IsTraceSpecOrSpecAvg(theTrace))
            {
                switch (theFuncType)
                {
                    case eBandFunctionType.eFunctionRMS:
                        m_SpecGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.RMS;
                        m_SpecGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                        m_SpecGraph.IsCustomerMarker = true;
                        break;
                    case eBandFunctionType.eFunctionAverage:
                        m_SpecGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.Average;
                        m_SpecGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                        m_SpecGraph.IsCustomerMarker = true;
                        break;
                    case eBandFunctionType.eFunctionPeak:
                        m_SpecGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.Peak;
                        m_SpecGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                        m_SpecGraph.IsCustomerMarker = true;
                        break;
                    default:
                        m_SpecGraph.MarkerResults.SelectMarkerText.BFMode = BandFunctionType.None;
                        m_SpecGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                        break;
                }
            }
            else
            {
                m_IQGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            }

        }

        /// <summary>
        /// Sets the band wings on a spectrum marker. RMS and Peak draw full-height wings, Average
        /// draws wings without full height, and no band function hides the width and clears
        /// IsCustomerMarker. Markers on non-spectrum traces are left unchanged.
        /// </summary>
        private void UpdateMarkerFunctionWings(int index, MarkerTraceType theTrace, eBandFunctionType theFuncType)
        {
            if (MarkerCommon.IsTraceSpecOrSpecAvg(theTrace))
            {
                switch (theFuncType)
                {
                    case eBandFunctionType.eFunctionRMS:
                        m_SpecGraph.Markers[index].WidthVisible = true;
                        m_SpecGraph.Markers[index].WingFullHeight = true;
                        m_SpecGraph.IsCustomerMarker = true;
                        break;
                    case eBandFunctionType.eFunctionAverage:
                        m_SpecGraph.Markers[index].WidthVisible = true;
                        m_SpecGraph.Markers[index].WingFullHeight = false;
                        m_SpecGraph.IsCustomerMarker = true;
                        break;
                    case eBandFunctionType.eFunctionPeak:
                        m_SpecGraph.Markers[index].WidthVisible = true;
                        m_SpecGraph.Markers[index].WingFullHeight = true;
                        m_SpecGraph.IsCustomerMarker = true;
                        break;
                    default:
                        m_SpecGraph.Markers[index].WidthVisible = false;
                        m_SpecGraph.IsCustomerMarker = false;
                        break;
                }
            }
        }

        /// <summary>
        /// IsDelta follows the selected marker's own mode. The reference line's band mode is
        /// updated only when the reference marker is not off; otherwise the previous BFMode stays.
        /// </summary>
        private void UpdateDeltaMarkerUnit(eMarkerMode mode, eMarkerMode refMode, eBandFunctionType refFuncType)
        {
            if (mode == eMarkerMode.eMarkerDelta)
            {
                m_SpecGraph.MarkerResults.IsDelta = true;
            }
            else
            {
                m_SpecGraph.MarkerResults.IsDelta = false;
            }


            if (refMode != eMarkerMode.eMarkerOff)
            {
                switch (refFuncType)
                {
                    case eBandFunctionType.eFunctionRMS:
                        m_SpecGraph.MarkerResults.SecondLineRef.BFMode = BandFunctionType.RMS;
                        break;
                    case eBandFunctionType.eFunctionAverage:
                        m_SpecGraph.MarkerResults.SecondLineRef.BFMode = BandFunctionType.Average;
                        break;
                    case eBandFunctionType.eFunctionPeak:
                        m_SpecGraph.MarkerResults.SecondLineRef.BFMode = BandFunctionType.Peak;
                        break;
                    default:
                        m_SpecGraph.MarkerResults.SecondLineRef.BFMode = BandFunctionType.None;
                        break;
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The setter also fixes the spectrum readout's second line to "F2", the standard .NET
        /// two-decimal fixed-point format. A null value throws here, because the setter
        /// dereferences it.
        /// </summary>
        public SpectralGraph SpecGraph
        {
            set
            {
                m_SpecGraph = value;
                m_SpecGraph.MarkerReadOut.SecondLineText.FormatType = "F2";
            }
            get
            {
                return m_SpecGraph;
            }
        }

        /// <summary>
        /// Like SpecGraph, the setter sets the IQ readout's second line to "F2" and dereferences
        /// the value. It must be assigned before any IQ update or UpdateMarkerSelected.
        /// </summary>
        public IQWaveformGraph IQGraph
        {
            set
            {
                m_IQGraph = value;
                m_IQGraph.MarkerReadOut.SecondLineText.FormatType = "F2";
            }
            get
            {
                return m_IQGraph;
            }
        }
        #endregion
    }
}
