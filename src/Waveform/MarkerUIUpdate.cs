/*
 * Pushes marker state onto two optional graphs: an RF envelope graph and an I/Q graph. Marker
 * state arrives as a Hashtable whose integer keys are zero-based marker indexes and whose
 * NS_MarkerDisplay keys hold selection data. Each public Update method reads one marker's entry
 * and sets position, mode, trace binding, reference, band width or readout text on whichever graph
 * is attached, skipping any graph that is null. Graphs receive the selected marker as a one-based
 * number. The Refresh methods then ask a graph to redraw its markers.
 */
using System.Collections;
using System.Diagnostics;
using Agilent.SA.Graph;
using Agilent.SA.UILib;
using Keysight.SA.UILib;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    ///  This class is used to update marker displays
    ///    The readout info and (graphics?)
    /// </summary>
    public class MarkerUIUpdate
    {        
        /// <summary>
        /// Envelope graph, null until the RfEnvGraph property is set; each envelope-related method
        /// checks it before touching the graph.
        /// </summary>
        private IQWaveformOrgGraph m_RfEnvGraph;
        private IQWaveformGraph m_IQGraph;
        private IAmplitudeParameter m_amplUnitConverter;
        #region Constructors

        /// <summary>
        /// Sets up only the volt converter with format "{0:A5}V"; graphs are attached later through
        /// the properties.
        /// </summary>
        public MarkerUIUpdate()
        {
            m_amplUnitConverter = new AmplitudeParameter();
            m_amplUnitConverter.Key = "AmplUnitConverter";
            m_amplUnitConverter.InternalUnit = AntennaAmplitudeUnit.Volt;
            m_amplUnitConverter.FormatString = "{0:A5}V";
        }

        #endregion


        /// <summary>
        /// Clamps the one-based selected number to 1..12 (0 becomes 1, 15 becomes 12), then reads
        /// that marker's entry at index-1. The entry's one-based RelativeTo selects a reference
        /// entry, whose band type feeds the delta unit choice.
        /// </summary>
        public void UpdateMarkerSelected(Hashtable markerInfo)
        {
            int index = (int)markerInfo[NS_MarkerDisplay.SelectedIndex];
            MarkerTraceType comparingTrace = (MarkerTraceType)markerInfo[NS_MarkerDisplay.SelectedIndexTrace];

            if (index < 1)
                index = 1;
            if (index > 12)
                index = 12;
            int newIndex = index - 1;
            Hashtable atIndex = (Hashtable)markerInfo[newIndex];
            MarkerTraceType trace = (MarkerTraceType)atIndex[NS_MarkerDisplay.Trace];
            eBandFunctionType bandType = (eBandFunctionType)atIndex[NS_MarkerDisplay.BandType];
            eMarkerMode theMode = (eMarkerMode)atIndex[NS_MarkerDisplay.Mode];
            int relativeTo = (int)atIndex[NS_MarkerDisplay.RelativeTo];
            // RelativeTo is one-based; RelativeTo 2 reads markerInfo[1].
            relativeTo -= 1;
            Hashtable atReference = (Hashtable)markerInfo[relativeTo];
            MarkerTraceType referenceTrace = (MarkerTraceType)atReference[NS_MarkerDisplay.Trace];
            eBandFunctionType relativeBandType = (eBandFunctionType)atReference[NS_MarkerDisplay.BandType];

            // Graphs take the clamped one-based number unchanged.
            if (m_RfEnvGraph != null)
                m_RfEnvGraph.SelectedMarker = index;

            if(m_IQGraph != null)
                m_IQGraph.SelectedMarker = index;

            // The readout label and unit are updated after selection so they describe the newly
            // selected marker.
            UpdateMarkerFunctionType_Text(newIndex, trace, bandType);
            UpdateSelectedMarkerUnit(theMode, trace, bandType, relativeBandType);
        }

        /// <summary>
        /// Binds the marker to the envelope graph's first trace and shows the second readout line.
        /// Delta maps to MarkerMode.Ref, Span to Span, and any other mode to Normal. The zero-based
        /// index is selected as index+1.
        /// </summary>
        public void UpdateMarkerModeRfEnv(Hashtable markerInfo, int index)
        {
            if (m_RfEnvGraph == null)
                return;
            
            Hashtable info = (Hashtable)markerInfo[index];
            double yValue = (double)info[NS_MarkerDisplay.Yvalue];
            MarkerTraceType trace = (MarkerTraceType)info[NS_MarkerDisplay.Trace];
            eMarkerMode theMode = (eMarkerMode)info[NS_MarkerDisplay.Mode];

            m_RfEnvGraph.Markers[index].TraceData = m_RfEnvGraph.Traces[0];
            m_RfEnvGraph.MarkerReadOut.SecondLineText.Visible = true;
            if (theMode == eMarkerMode.Delta)
            {
                m_RfEnvGraph.Markers[index].Mode = MarkerMode.Ref;
            }
            else if (theMode == eMarkerMode.Span)
            {
                m_RfEnvGraph.Markers[index].Mode = MarkerMode.Span;                
            }
            else
            {
                m_RfEnvGraph.Markers[index].Mode = MarkerMode.Normal;
            }
            m_RfEnvGraph.SelectedMarker = index + 1;
        }

        /// <summary>
        /// Same mode mapping as the envelope version. Trajectory markers bind to the I/Q graph's
        /// Traces[1] and every other trace type binds to Traces[0].
        /// </summary>
        public void UpdateMarkerModeIQ(Hashtable markerInfo, int index)
        {
            if (m_IQGraph == null)
                return;
            
            Hashtable info = (Hashtable)markerInfo[index];
            double yValue = (double)info[NS_MarkerDisplay.Yvalue];
            MarkerTraceType trace = (MarkerTraceType)info[NS_MarkerDisplay.Trace];
            eMarkerMode theMode = (eMarkerMode)info[NS_MarkerDisplay.Mode];

            if(trace == MarkerTraceType.Trajectory)
                m_IQGraph.Markers[index].TraceData = m_IQGraph.Traces[1];
            else
                m_IQGraph.Markers[index].TraceData = m_IQGraph.Traces[0];

            if (theMode == eMarkerMode.Delta)
            {
                m_IQGraph.Markers[index].Mode = MarkerMode.Ref;
            }
            else if (theMode == eMarkerMode.Span)
            {
                m_IQGraph.Markers[index].Mode = MarkerMode.Span;                
            }
            else
            {
                m_IQGraph.Markers[index].Mode = MarkerMode.Normal;
            }
            m_IQGraph.SelectedMarker = index + 1;
        }

        public void UpdateMarkerTrace(System.Collections.Hashtable markerInfo, int index)
        {
            Hashtable info = (Hashtable)markerInfo[index];
            MarkerTraceType trace = (MarkerTraceType)info[NS_MarkerDisplay.Trace];

            if (m_RfEnvGraph != null)
            {
                switch (trace)
                {
                    case MarkerTraceType.I:
                    case MarkerTraceType.Q:
                    case MarkerTraceType.Trajectory:
                        m_RfEnvGraph.Markers[index].Mode = MarkerMode.Normal;
                        break;
                    case MarkerTraceType.Envelope:
                    default:
                        m_RfEnvGraph.Markers[index].TraceData = m_RfEnvGraph.Traces[0];
                        break;
                }
            }

            if (m_IQGraph != null)
            {
                switch (trace)
                {
                    case MarkerTraceType.I:
                    case MarkerTraceType.Q:
                        m_IQGraph.Markers[index].TraceData = m_IQGraph.Traces[0];
                        break;
                    case MarkerTraceType.Envelope:
                    // Here unlisted trace values share the Envelope case, so the I/Q graph resets
                    // them to Normal rather than binding them.
                    default:
                        m_IQGraph.Markers[index].Mode = MarkerMode.Normal;
                        break;
                    case MarkerTraceType.Trajectory:
                        m_IQGraph.Markers[index].TraceData = m_IQGraph.Traces[1];
                        break;
                }
            }

            // Only Envelope markers are selected on the envelope graph; every other trace selects
            // on the I/Q graph when it is present.
            if (trace == MarkerTraceType.Envelope)
            {
                if (m_RfEnvGraph != null)
                    m_RfEnvGraph.SelectedMarker = index + 1;
            }
            else if (m_IQGraph != null)
                m_IQGraph.SelectedMarker = index + 1;
        }

        /// <summary>
        /// RelativeTo is handed to RefNumber as stored, in its one-based form.
        /// </summary>
        public void UpdateMarkerRelativeToRfEnv(Hashtable markerInfo, int index)
        {
            if (m_RfEnvGraph == null)
                return;

            Hashtable info = (Hashtable)markerInfo[index];
            int relativeTo = (int)info[NS_MarkerDisplay.RelativeTo];
            MarkerTraceType trace = (MarkerTraceType)info[NS_MarkerDisplay.Trace];
            // Unlike UpdateMarkerSelected, RelativeTo is not shifted down by one here.
            m_RfEnvGraph.Markers[index].RefNumber = relativeTo;
            m_RfEnvGraph.SelectedMarker = index + 1;
        }

        public void UpdateMarkerRelativeToIQ(Hashtable markerInfo, int index)
        {
            if (m_IQGraph == null)
                return;

            Hashtable info = (Hashtable)markerInfo[index];
            int relativeTo = (int)info[NS_MarkerDisplay.RelativeTo];
            MarkerTraceType trace = (MarkerTraceType)info[NS_MarkerDisplay.Trace];
            m_IQGraph.Markers[index].RefNumber = relativeTo;
            m_IQGraph.SelectedMarker = index + 1;
        }

        /// <summary>
        /// BandSpan becomes the marker's Width; only the envelope graph draws band width.
        /// </summary>
        public void UpdateMarkerBandSpan(Hashtable markerInfo, int index)
        {
            if (m_RfEnvGraph == null)
                return;

            Hashtable info = (Hashtable)markerInfo[index];
            double bandspan = (double)info[NS_MarkerDisplay.BandSpan];
            m_RfEnvGraph.Markers[index].Width = bandspan;
        }


        /// <summary>
        /// Does nothing visible unless the envelope graph is attached and the marker's trace is
        /// Envelope.
        /// </summary>
        public void UpdateMarkerFuncType(Hashtable markerInfo, int index)
        {
            Hashtable info = (Hashtable)markerInfo[index];
            MarkerTraceType trace = (MarkerTraceType)info[NS_MarkerDisplay.Trace];
            eBandFunctionType bandType = (eBandFunctionType)info[NS_MarkerDisplay.BandType];
            
            UpdateMarkerFunctionWings(index, trace, bandType);
        }

        /// <summary>
        /// Places the marker with the absolute XvalueAbs, while the first readout line shows
        /// Xvalue. The readout changes only for the selected marker, and selection is set from
        /// SelectedIndex rather than from the updated index.
        /// </summary>
        public void UpdateMarkerXValueRfEnv(Hashtable markerInfo, int index)
        {
            if (m_RfEnvGraph == null)
                return;

            Hashtable info = (Hashtable)markerInfo[index];
            double xValue = (double)info[NS_MarkerDisplay.Xvalue];
            double xValueAbs = (double)info[NS_MarkerDisplay.XvalueAbs];
            int xposAbs = (int)info[NS_MarkerDisplay.XposAbs];
            MarkerTraceType trace = (MarkerTraceType)info[NS_MarkerDisplay.Trace];
            // SelectedIndex is one-based; subtracting 1 lets it be compared with the zero-based
            // index.
            int selectedIndex = (int)markerInfo[NS_MarkerDisplay.SelectedIndex] - 1;
            eBandFunctionType bandType = (eBandFunctionType)info[NS_MarkerDisplay.BandType];
            double bandVal = (double)info[NS_MarkerDisplay.BandVal];

            m_RfEnvGraph.Markers[index].X = xValueAbs;
            if (index == selectedIndex)
                m_RfEnvGraph.MarkerReadOut.FirstLineText.Value = xValue;
            m_RfEnvGraph.SelectedMarker = selectedIndex + 1;
        }

        public void UpdateMarkerXValueIQ(Hashtable markerInfo, int index)
        {
            if (m_IQGraph == null)
                return;

            Hashtable info = (Hashtable)markerInfo[index];
            double xValue = (double)info[NS_MarkerDisplay.Xvalue];
            double xValueAbs = (double)info[NS_MarkerDisplay.XvalueAbs];
            int xposAbs = (int)info[NS_MarkerDisplay.XposAbs];
            MarkerTraceType trace = (MarkerTraceType)info[NS_MarkerDisplay.Trace];
            int selectedIndex = (int)markerInfo[NS_MarkerDisplay.SelectedIndex] - 1;

            m_IQGraph.Markers[index].X = xValueAbs;
            if (index == selectedIndex)
                m_IQGraph.MarkerReadOut.FirstLineText.Value = xValue;
            m_IQGraph.SelectedMarker = index + 1;
        }

        /// <summary>
        /// Positions the marker at MarkerYDisplayValue. For the selected marker the second readout
        /// line gets Yvalue, which is then replaced by BandVal when a band function is on. For
        /// example, a selected Noise marker ends up showing BandVal.
        /// </summary>
        public void UpdateMarkerYValueRfEnv(Hashtable markerInfo, int index)
        {
            if (m_RfEnvGraph == null)
                return;

            Hashtable info = (Hashtable)markerInfo[index];
            double yValue = (double)info[NS_MarkerDisplay.Yvalue];
            MarkerTraceType trace = (MarkerTraceType)info[NS_MarkerDisplay.Trace];
            double bandVal = (double)info[NS_MarkerDisplay.BandVal];
            int selectedIndex = (int)markerInfo[NS_MarkerDisplay.SelectedIndex] - 1;
            eBandFunctionType bandType = (eBandFunctionType)info[NS_MarkerDisplay.BandType];

            double displayYvalue = (double)info[NS_MarkerDisplay.MarkerYDisplayValue];
            m_RfEnvGraph.Markers[index].Y = displayYvalue;
            if (index == selectedIndex)
            {
                m_RfEnvGraph.SelectedMarker = index + 1;
                m_RfEnvGraph.MarkerReadOut.SecondLineText.Value = yValue;
            }
            // Runs after the Yvalue assignment so that the band value takes precedence.
            if (bandType != eBandFunctionType.Off && index == selectedIndex)
            {
                m_RfEnvGraph.MarkerReadOut.SecondLineText.Value = bandVal;
            }
        }

        public void UpdateMarkerYValueIQ(Hashtable markerInfo, int index)
        {
            if (m_IQGraph == null)
                return;

            Hashtable info = (Hashtable)markerInfo[index];
            double iValue = (double)info[NS_MarkerDisplay.Ivalue];
            double qValue = (double)info[NS_MarkerDisplay.Qvalue];            
            int selectedIndex = (int)markerInfo[NS_MarkerDisplay.SelectedIndex] - 1;
            double displayYvalue = (double)info[NS_MarkerDisplay.MarkerYDisplayValue];
            
            m_IQGraph.Markers[index].Y = displayYvalue;
            if (index == selectedIndex)
            {
                m_IQGraph.SelectedMarker = index + 1;
                // NaN means there is no value, and it is shown as "---" instead of being
                // formatted.
                if(!double.IsNaN(iValue))
                {
                    m_amplUnitConverter.Value = iValue;
                    m_IQGraph.IString = m_amplUnitConverter.FormattedValue;
                }
                else
                    m_IQGraph.IString = "---";

                if (!double.IsNaN(qValue))
                {
                    m_amplUnitConverter.Value = qValue;
                    m_IQGraph.QString = m_amplUnitConverter.FormattedValue;
                }
                else
                    m_IQGraph.QString = "---";
                
            }
        }

        public void RefreshRfEnvMarkers()
        {
            if (m_RfEnvGraph == null)
                return;

            // An enum-to-enum cast keeps the underlying number, so RefreshMarkers must have the
            // same value in both RefreshType enums.
            m_RfEnvGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.RefreshMarkers);
        }

        public void RefreshIQMarkers()
        {
            if (m_IQGraph == null)
                return;

            m_IQGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.RefreshMarkers);
        }

        /// <summary>
        /// For Envelope markers, sets the second readout line's name by band function and turns
        /// IsCustomerMarker on for the three band functions. Other band types clear the names, hide
        /// the width and turn IsCustomerMarker off. Other traces switch the I/Q readout to external
        /// format. Because of the early return, that I/Q branch runs only when the envelope graph
        /// is also attached.
        /// </summary>
        private void UpdateMarkerFunctionType_Text(int index, MarkerTraceType theTrace, eBandFunctionType theFuncType)
        {
            if(m_RfEnvGraph == null)
                return;

            if (theTrace == MarkerTraceType.Envelope)
            {
                switch (theFuncType)
                {
                    case eBandFunctionType.IntervalDensity:
                        m_RfEnvGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                        m_RfEnvGraph.MarkerReadOut.SecondLineText.Name = "Interval Density";
                        m_RfEnvGraph.IsCustomerMarker = true;
                        break;
                    case eBandFunctionType.Noise:
                        m_RfEnvGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                        m_RfEnvGraph.MarkerReadOut.SecondLineText.Name = "Noise";
                        m_RfEnvGraph.IsCustomerMarker = true;
                        break;
                    case eBandFunctionType.RMS:
                        m_RfEnvGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                        m_RfEnvGraph.MarkerReadOut.SecondLineText.Name = "Interval Power";
                        m_RfEnvGraph.IsCustomerMarker = true;
                        break;
                    default:
                        m_RfEnvGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                        m_RfEnvGraph.MarkerReadOut.SecondLineText.Name = "";
                        m_RfEnvGraph.YRef.Name = "";
                        // Hides the band wings when the band function is off, matching
                        // UpdateMarkerFunctionWings.
                        m_RfEnvGraph.Markers[index].WidthVisible = false;
                        m_RfEnvGraph.IsCustomerMarker = false;
                       break;
                }
            }
            else if (m_IQGraph != null)
            {
                m_IQGraph.MarkerReadOut.SecondLineText.UseExternalFormat = true;
            }            
        }

        /// <summary>
        /// Only Envelope markers change. IntervalDensity and RMS show full-height wings, Noise
        /// shows shorter ones, and anything else hides the width and clears IsCustomerMarker.
        /// </summary>
        private void UpdateMarkerFunctionWings(int index, MarkerTraceType theTrace, eBandFunctionType theFuncType)
        {
            if (m_RfEnvGraph == null)
                return;

            if (theTrace == MarkerTraceType.Envelope)
            {
                switch (theFuncType)
                {
                    case eBandFunctionType.IntervalDensity:                        
                        m_RfEnvGraph.Markers[index].WidthVisible = true;
                        m_RfEnvGraph.Markers[index].WingFullHeight = true;
                        m_RfEnvGraph.IsCustomerMarker = true;
                        break;
                    case eBandFunctionType.Noise:
                        m_RfEnvGraph.Markers[index].WidthVisible = true;
                        m_RfEnvGraph.Markers[index].WingFullHeight = false;
                        m_RfEnvGraph.IsCustomerMarker = true;                        
                        break;
                    case eBandFunctionType.RMS:
                        m_RfEnvGraph.Markers[index].WidthVisible = true;
                        m_RfEnvGraph.Markers[index].WingFullHeight = true;
                        m_RfEnvGraph.IsCustomerMarker = true;
                        break;
                    default:
                        m_RfEnvGraph.Markers[index].WidthVisible = false;
                        m_RfEnvGraph.IsCustomerMarker = false;
                        break;
                }
            }
        }

        /// <summary>
        /// In Span mode, the unit depends on whether the marker and its reference are density-type
        /// (IntervalDensity or Noise): both density gives dB, marker only gives dB/Hz, reference
        /// only gives dB-Hz, and neither gives dB. Outside Span, Envelope markers get dBm/Hz for
        /// density and dBm otherwise. Non-Envelope markers outside Span keep their unit.
        /// </summary>
        private void UpdateSelectedMarkerUnit(eMarkerMode mode, MarkerTraceType theTrace, eBandFunctionType theFuncType, eBandFunctionType relFuncType)
        {
            if (m_RfEnvGraph == null)
                return;

            if (mode == eMarkerMode.Span)
            {
                if (theFuncType == eBandFunctionType.IntervalDensity || theFuncType == eBandFunctionType.Noise)
                {
                    if (relFuncType == eBandFunctionType.IntervalDensity || relFuncType == eBandFunctionType.Noise)
                        m_RfEnvGraph.SelectMarkerText.Unit = "dB";                    
                    else
                        m_RfEnvGraph.SelectMarkerText.Unit = "dB/Hz";
                }
                else
                {
                    if (relFuncType == eBandFunctionType.IntervalDensity || relFuncType == eBandFunctionType.Noise)
                        m_RfEnvGraph.SelectMarkerText.Unit = "dB-Hz";
                    else
                        m_RfEnvGraph.SelectMarkerText.Unit = "dB";
                }
                return;
            }

            if (theTrace == MarkerTraceType.Envelope)
            {
                switch (theFuncType)
                {
                    case eBandFunctionType.Noise:
                    case eBandFunctionType.IntervalDensity:
                        m_RfEnvGraph.SelectMarkerText.Unit = "dBm/Hz";
                        break;
                    case eBandFunctionType.RMS:
                        m_RfEnvGraph.SelectMarkerText.Unit = "dBm";
                        break;
                    default:
                        m_RfEnvGraph.SelectMarkerText.Unit = "dBm";
                        // With no band function, the reference level unit is also reset to dBm.
                        m_RfEnvGraph.YRef.Unit = "dBm";
                        break;
                       
                }
                return;
            }
            
        }

        #region Properties
        /// <summary>
        /// RF Envelope graph
        /// </summary>
        public IQWaveformOrgGraph RfEnvGraph
        {
            get { return m_RfEnvGraph; }
            set {
                // The value must be non-null, because its readout format is set to "F2" right
                // away.
                m_RfEnvGraph = value;
                m_RfEnvGraph.MarkerReadOut.SecondLineText.FormatType = "F2";
            }
        }

        /// <summary>
        /// I and Q graph
        /// </summary>
        public IQWaveformGraph IQGraph
        {
            get { return m_IQGraph; }
            set {
                // As with RfEnvGraph, a null value cannot be assigned, because its readout is
                // configured at once.
                m_IQGraph = value;
                m_IQGraph.MarkerReadOut.SecondLineText.FormatType = "F2";
            }
        }
        #endregion

    }
}
