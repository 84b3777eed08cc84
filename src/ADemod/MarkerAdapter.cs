/*
 * Keeps the marker parameters held in the data dictionary and the markers drawn on the spectrum
 * and waveform graphs in step, in both directions. The constructor subscribes to graph events for
 * mouse selection and keyboard X moves, which write back into the SelectedMarker and MarkerX
 * parameters. It also subscribes to a change event on every element of the marker parameter
 * arrays, and those handlers push positions, line settings, modes and readout text out to the
 * graphs. Marker indices are zero-based array positions, while SelectedMarker and MarkerRef hold
 * one-based marker numbers, so most handlers subtract one. The RF envelope and raw demod waveform
 * graphs are wired and updated only when the demod type is FM. After each result set completes,
 * markers on any graph whose span changed are put back at their stored X.
 */
using System;
using System.Linq;
using System.Text;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
    /// <summary>
    /// From the point of mediation of parameters.  I am the only class that wants to 
    /// touch markers, period.  If any controls want to modify markers, they should
    /// be forced to post messages or set interface parameters to this purpose.
    /// </summary>
    public class MarkerAdapter
    {
        /// <summary>
        /// Measurement object used only by MarkerY_ValueChanged, to ask whether a marker is an
        /// active reference and which index then needs its Y refreshed too.
        /// </summary>
        private ADemodMeasurement m_meas;
        /// <summary>
        /// Dictionary that every parameter is fetched from by name. It is read again later for
        /// "Metrics" and "MarkerXFormatChanged", not only through the cached fields.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        /// <summary>
        /// Per-marker X values shown in the readouts. SetX stores them as an offset from the
        /// reference marker's absolute X in Delta mode, and as the plain graph position in any
        /// other mode.
        /// </summary>
        private ITimeFreqParameterArray m_markerX;
        /// <summary>
        /// Per-marker absolute X positions. UpdateMarkerXDisplay copies them onto the cursors of
        /// every graph, and SetX reads the reference marker's entry to form delta offsets.
        /// </summary>
        private IDoubleParameterArray m_markerXAbs;
        /// <summary>
        /// Per-marker Y values. AssignYUnits chooses the active sub-parameter and unit suffix, and
        /// UpdateMarkerYDisplay turns the value into cursor heights.
        /// </summary>
        private ISwitchableParameterArray m_markerY;
        /// <summary>
        /// Per-marker mode, read as MarkerMode. Off suppresses readouts, and Delta switches X, Y
        /// and unit handling to reference-relative behaviour.
        /// </summary>
        private IEnumParameterArray m_markerMode;
        /// <summary>
        /// Per-marker trace choice, read as MarkerTrace. MarkerUtil.Window maps it to the single
        /// window that draws the marker and owns its readout.
        /// </summary>
        private IEnumParameterArray m_markerTrace;
        /// <summary>
        /// Per-marker reference marker number. It is one-based, so it must be reduced by one before
        /// indexing the other arrays.
        /// </summary>
        private IIntParameterArray m_markerRef;
        /// <summary>
        /// One-based number of the highlighted marker. Only that marker's readout text is ever
        /// written, and its zero-based form is passed to every graph's MarkerDisplay call.
        /// </summary>
        private IIntParameter m_selectedMarker;
        /// <summary>
        /// Flag that DirtyMarker_ValueChanged mirrors onto the DirtyFlag of each graph.
        /// </summary>
        private IBooleanParameter m_dirtyMarker;
        /// <summary>
        /// Per-marker switch for the cursor lines; one value drives both the horizontal and the
        /// vertical line.
        /// </summary>
        private IBooleanParameterArray m_markerLines;
        private RFSpectrumControl m_rfSpectrum;
        private AFSpectrumControl m_afSpectrum;
        private DemodWaveformControl m_demodWaveform;
        /// <summary>
        /// Assigned only for the FM demod type and null otherwise. Every use in this class sits
        /// behind an FM check, and any new use must keep one.
        /// </summary>
        private RFEnvelopControl m_rfEnvelope;
        /// <summary>
        /// Follows the same FM-only rule as the envelope control.
        /// </summary>
        private DemodRawDataWaveformControl m_fmDemodWaveform;
        /// <summary>
        /// AF spectrum Y scale type, fetched only for AM, FM and PM. Log versus linear changes both
        /// the unit suffix and how AF spectrum cursor heights are computed.
        /// </summary>
        private IEnumParameter m_yScaleType;
        /// <summary>
        /// Degrees-or-radians choice, fetched only for PM and read only inside the PM branch of
        /// AssignYUnits.
        /// </summary>
        private IEnumParameter m_yAxisUnitPM;
        /// <summary>
        /// Result set taken from the "Metrics" entry. Its ResultsComplete event drives marker
        /// repositioning, and FetchYFromTrace supplies trace values for delta markers whose
        /// reference sits in another window.
        /// </summary>
        private ADemodResults m_results;
        private Agilent.SA.Types.DemodType m_demodType;
        /// <summary>
        /// Per-marker flags written by MarkerDisplay. For a Delta marker, false makes the X readout
        /// show "---" or NaN instead of a value.
        /// </summary>
        private IBooleanParameterArray m_markerXDeltaFlag;
        /// <summary>
        /// Y counterpart of the X flags. For a Delta marker, false blanks the Y readout, and
        /// UpdateMarkerYDisplay then takes the cursor height from the trace itself instead of value
        /// plus reference.
        /// </summary>
        private IBooleanParameterArray m_markerYDeltaFlag;

        /// <summary>
        /// Caches the controls and the dictionary parameters, then subscribes to graph selection
        /// events and to each element of the marker parameter arrays. The control fields are
        /// assigned before their events are hooked.
        /// </summary>
        public MarkerAdapter(Agilent.SA.InstInterfaces.IDataDictionary data,
                              ADemodMeasurement meas,
                              Agilent.SA.Types.DemodType demodType,
                              RFSpectrumControl rfSpectrum,
                              AFSpectrumControl afSpectrum,
                              DemodWaveformControl demodWaveform,
                              RFEnvelopControl rfEnvelope,
                              DemodRawDataWaveformControl fmDemodWaveform)
        {
            m_meas = meas;
            m_data = data;
            m_rfSpectrum = rfSpectrum;
            m_afSpectrum = afSpectrum;
            m_demodWaveform = demodWaveform;
            m_demodType = demodType;

            // register for the mouse-over response to change the
            // highlighted marker
            m_rfSpectrum.ADemodGraph.SelectMarkerNumChanged += new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);
            // hitting the keys provides a value change
            m_rfSpectrum.ADemodGraph.SelectMarkerXChanged += new EventHandler(RfSpectrumGraph_SelectMarkerXChanged);

            // Same pair of subscriptions for the demod waveform graph. Every graph funnels
            // marker-number changes into SelectedMarker and X moves into SetX.
            m_demodWaveform.ADemodGraph.SelectMarkerNumChanged += new EventHandler(DemodWfmGraph_SelectMarkerNumChanged);
            m_demodWaveform.ADemodGraph.SelectMarkerXChanged += new EventHandler(DemodWfmGraph_SelectMarkerXChanged);

            m_afSpectrum.ADemodGraph.SelectMarkerNumChanged += new EventHandler(AfSpectrumGraph_SelectMarkerNumChanged);
            m_afSpectrum.ADemodGraph.SelectMarkerXChanged += new EventHandler(AfSpectrumGraph_SelectMarkerXChanged);

            // The envelope and raw demod waveform controls are stored and wired only here, so for
            // other demod types both fields stay null.
            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                m_rfEnvelope = rfEnvelope;
                m_fmDemodWaveform = fmDemodWaveform;
                m_rfEnvelope.RfEnvelopeTraceGraph.SelectMarkerNumChanged += new EventHandler(RfEnvelopeGraph_SelectMarkerNumChanged);
                m_rfEnvelope.RfEnvelopeTraceGraph.SelectMarkerXChanged += new EventHandler(RfEnvelopeGraph_SelectMarkerXChanged);

                m_fmDemodWaveform.IQWaveformGraph.SelectMarkerNumChanged += new EventHandler(RawDemodWfmGraph_SelectMarkerNumChanged);
                m_fmDemodWaveform.IQWaveformGraph.SelectMarkerXChanged += new EventHandler(RawDemodWfmGraph_SelectMarkerXChanged);

                // The annotation methods feed these two graphs' readouts a numeric Value and Unit
                // rather than a preformatted string, so external formatting is switched off.
                m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.FirstLineText.UseExternalFormat = false;
                m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
                m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.FirstLineText.UseExternalFormat = false;
                m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.SecondLineText.UseExternalFormat = false;
            }

            // The scale type and the delta flag arrays are looked up only for AM, FM and PM, and
            // are left null for any other demod type.
            if (m_demodType == Agilent.SA.Types.DemodType.AM
                || m_demodType == Agilent.SA.Types.DemodType.FM
                || m_demodType == Agilent.SA.Types.DemodType.PM)
            {
                m_yScaleType = m_data.SafeGet<IEnumParameter>("AF Spectrum Y Scale Type");

                // the delta marker use this param to decide whether or not to show delta marker
                m_markerXDeltaFlag = m_data.SafeGet<IBooleanParameterArray>("MarkerXDeltaFlag");
                // MarkerDisplay writes both flag arrays whenever a Delta marker is displayed, and
                // the annotation methods read them.
                m_markerYDeltaFlag = m_data.SafeGet<IBooleanParameterArray>("MarkerYDeltaFlag");
            }

            if (m_demodType == Agilent.SA.Types.DemodType.PM)
            {
                // Only the PM unit branch reads this parameter, so it is fetched only for PM.
                m_yAxisUnitPM = m_data.SafeGet<IEnumParameter>("YAxisUnit");
            }

            // set up access to the results - they know where to find
            // everything
            m_results = (ADemodResults)m_data["Metrics"];

            // marker management
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            // SelectedMarker_ValueChanged relies on this parameter's PreviousValue to clean up the
            // marker that loses the highlight.
            m_selectedMarker.AfterValueChanged += new EventHandler(SelectedMarker_ValueChanged);

            m_markerMode = m_data.SafeGet<IEnumParameterArray>("MarkerMode");
            // Every element of an array gets the same handler. The handler finds which marker
            // changed by calling FindIndex(sender) on the array.
            foreach (IEnumParameter p in m_markerMode)
            {
                p.AfterValueChanged += new EventHandler(MarkerMode_ValueChanged);
            }

            m_markerTrace = m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum");
            foreach (IEnumParameter p in m_markerTrace)
            {
                p.AfterValueChanged += new EventHandler(MarkerTrace_ValueChanged);
            }

            m_markerX = m_data.SafeGet<ITimeFreqParameterArray>("MarkerX");
            // MarkerX elements are hooked through FormattedValueChanged rather than
            // AfterValueChanged, so the X readout follows the parameter's formatted text.
            foreach (IDoubleParameter p in m_markerX)
            {
                p.FormattedValueChanged += new EventHandler(MarkerX_ValueChanged);
            }

            m_markerXAbs = m_data.SafeGet<IDoubleParameterArray>("MarkerXAbs");
            foreach (IDoubleParameter p in m_markerXAbs)
            {
                // A change in absolute X moves the cursor on every graph through
                // UpdateMarkerXDisplay.
                p.AfterValueChanged += new EventHandler(markerXAbsValueChanged);
            }

            m_markerY = m_data.SafeGet<ISwitchableParameterArray>("MarkerY");
            foreach (ISwitchableParameter p in m_markerY)
            {
                p.AfterValueChanged += new EventHandler(MarkerY_ValueChanged);
            }

            m_markerRef = m_data.SafeGet<IIntParameterArray>("MarkerRef");
            foreach (IIntParameter p in m_markerRef)
            {
                p.AfterValueChanged += new EventHandler(MarkerRef_ValueChanged);
            }

            // A line setting change is applied to all graphs by MarkerLines_ValueChanged.
            m_markerLines = m_data.SafeGet<IBooleanParameterArray>("MarkerLines");
            foreach (IBooleanParameter p in m_markerLines)
            {
                p.AfterValueChanged += new EventHandler(MarkerLines_ValueChanged);
            }

            IBooleanParameterArray pArray;
            // Format-change flags share MarkerX_ValueChanged. That handler falls back to this
            // array when the sender is not a MarkerX element, then uses the same index into
            // MarkerX.
            pArray = m_data.SafeGet<IBooleanParameterArray>("MarkerXFormatChanged");
            foreach (IBooleanParameter p in pArray)
            {
                p.AfterValueChanged += new EventHandler(MarkerX_ValueChanged);
            }

            // Changes to this flag are copied onto the DirtyFlag of every graph.
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_dirtyMarker.AfterValueChanged += new EventHandler(DirtyMarker_ValueChanged);

            // get a call after the results are complete so we can update the markers
            m_results.ResultsComplete += new EventHandler(ResultsComplete);
        }

        /// <summary>
        /// On mouse over event, highlight the requested marker
        /// </summary>
        private void RfSpectrumGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // A mouse-over selection in the graph is written back to SelectedMarker, whose change
            // event then moves readouts and highlights across all graphs. The number is copied
            // unchanged, so the graph reports it in the same one-based numbering.
            m_selectedMarker.Value = m_rfSpectrum.ADemodGraph.SelectedMarker;
        }

        /// <summary>
        /// On keyboard event that changes the marker delta position, reset the xAbs position too
        /// </summary>
        private void RfSpectrumGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // A keyboard move has shifted the selected marker's cursor on this graph. Its X there
            // is an absolute position, which SetX converts into the value stored in MarkerX.
            int index = m_selectedMarker.Value - 1;
            double newXRel = m_rfSpectrum.ADemodGraph.Markers[index].X;
            SetX(index, newXRel);
        }

        private void DemodWfmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Same selection write-back, taken from the demod waveform graph.
            m_selectedMarker.Value = m_demodWaveform.ADemodGraph.SelectedMarker;
        }

        private void DemodWfmGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // Same flow as the RF spectrum handler, reading the demod waveform graph's cursor.
            int index = m_selectedMarker.Value - 1;
            double newXRel = m_demodWaveform.ADemodGraph.Markers[index].X;
            SetX(index, newXRel);
        }

        private void AfSpectrumGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Same selection write-back, taken from the AF spectrum graph.
            m_selectedMarker.Value = m_afSpectrum.ADemodGraph.SelectedMarker;
        }

        private void AfSpectrumGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // Same flow, reading the AF spectrum graph's cursor.
            int index = m_selectedMarker.Value - 1;
            double newXRel = m_afSpectrum.ADemodGraph.Markers[index].X;
            SetX(index, newXRel);
        }

        private void RfEnvelopeGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Subscribed only for FM; copies the envelope graph's selection.
            m_selectedMarker.Value = m_rfEnvelope.RfEnvelopeTraceGraph.SelectedMarker;
        }

        private void RfEnvelopeGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // Subscribed only for FM; reads the envelope graph's cursor.
            int index = m_selectedMarker.Value - 1;
            double newXRel = m_rfEnvelope.RfEnvelopeTraceGraph.Markers[index].X;
            SetX(index, newXRel);
        }

        private void RawDemodWfmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            // Subscribed only for FM; copies the raw demod waveform graph's selection.
            m_selectedMarker.Value = m_fmDemodWaveform.IQWaveformGraph.SelectedMarker;
        }

        private void RawDemodWfmGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            // Subscribed only for FM; reads the raw demod waveform graph's cursor.
            int index = m_selectedMarker.Value - 1;
            double newXRel = m_fmDemodWaveform.IQWaveformGraph.Markers[index].X;
            SetX(index, newXRel);
        }

        /// <summary>
        /// Turns an absolute graph X into the value stored in MarkerX[index]. In Delta mode it
        /// subtracts the absolute X of the reference marker, using reference - 1 because MarkerRef
        /// is one-based. In any other mode the value is stored unchanged. Example: marker 2 in
        /// Delta with reference 1, whose MarkerXAbs is 1.0e6, moved to 1.25e6, stores 0.25e6. Only
        /// MarkerX is written here; MarkerXAbs is left untouched.
        /// </summary>
        private void SetX(int index, double val)
        {
            // new relative X
            Agilent.SA.Types.MarkerMode mMode = (Agilent.SA.Types.MarkerMode)m_markerMode[index].Value;

            // are we in delta mode?
            if (mMode == Agilent.SA.Types.MarkerMode.Delta)
            {
                // compute the new marker x
                int reference = m_markerRef[index].Value; // mkr num

                // restore the trace position: reference marker's absolute X value
                double xRef = m_markerXAbs[reference - 1].Value;

                // compute the delta value
                val = val - xRef;
            }

            // change the marker X, which will trigger MarkerXAnnotation()
            m_markerX[index].Value = val;
        }

        /// <summary>
        /// On user request to change the lines display
        /// </summary>
        private void MarkerLines_ValueChanged(object sender, EventArgs e)
        {
            // The same zero-based index addresses the marker in every graph, so one parameter
            // element switches that marker's lines everywhere, whichever window currently shows
            // it.
            int index = m_markerLines.FindIndex(sender);
            bool drawLines = m_markerLines[index].Value;
            m_rfSpectrum.ADemodGraph.Markers[index].DrawHLine = drawLines;
            m_rfSpectrum.ADemodGraph.Markers[index].DrawVLine = drawLines;

            m_afSpectrum.ADemodGraph.Markers[index].DrawHLine = drawLines;
            m_afSpectrum.ADemodGraph.Markers[index].DrawVLine = drawLines;

            m_demodWaveform.ADemodGraph.Markers[index].DrawHLine = drawLines;
            m_demodWaveform.ADemodGraph.Markers[index].DrawVLine = drawLines;

            // The two extra graphs exist only for FM, and their fields are null otherwise.
            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                m_rfEnvelope.RfEnvelopeTraceGraph.Markers[index].DrawHLine = drawLines;
                m_rfEnvelope.RfEnvelopeTraceGraph.Markers[index].DrawVLine = drawLines;

                m_fmDemodWaveform.IQWaveformGraph.Markers[index].DrawHLine = drawLines;
                m_fmDemodWaveform.IQWaveformGraph.Markers[index].DrawVLine = drawLines;                
            }
        }

        /// <summary>
        /// Moves the readout from the previously selected marker's window to the new marker's
        /// window. Removal runs first so that, when both markers sit in the same window, the
        /// readout ends up visible; the reverse order would hide it. Both markers are redrawn
        /// because every graph call carries the selected index. Only the new marker's text is
        /// refreshed, since the annotation methods ignore unselected markers.
        /// </summary>
        private void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            MarkerTrace prevTr = (MarkerTrace)m_markerTrace[m_selectedMarker.PreviousValue - 1].Value;
            RemoveAnnotation(prevTr);

            MarkerTrace tr = (MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value;
            ActivateAnnotation(tr);

            int i = m_selectedMarker.Value - 1;
            // Redraws the marker that lost the selection, now passing the new selected index.
            MarkerDisplay(m_selectedMarker.PreviousValue - 1);

            MarkerDisplay(i);
            MarkerXAnnotation(i);
            MarkerYAnnotation(i);
        }

        private void MarkerRef_ValueChanged(object sender, EventArgs e)
        {
            // A new reference may sit in a different window, so MarkerDisplay recomputes the delta
            // flags and the Relative fallback.
            int i = m_markerRef.FindIndex(sender);
            MarkerDisplay(i);
        }

        /// <summary>
        /// User requested a mode change, so we need
        /// to remove and replace a marker
        /// </summary>
        private void MarkerMode_ValueChanged(object sender, EventArgs e)
        {
            // which one?
            int index = m_markerMode.FindIndex(sender);

            // indicates when marker mode goes to off
            // since we can only put a child menu next to
            // the selected marker, the Marker Mode is 
            // always hitting Mkr index that is selected
            if (index == m_selectedMarker.Value - 1
                && (Agilent.SA.Types.MarkerMode)m_markerMode[index].Value == Agilent.SA.Types.MarkerMode.Off)
            {
                // The selected marker was just switched Off, so the readout of its trace's window
                // is hidden. Unselected markers never own a readout, so they need no such step.
                var tr = (MarkerTrace)m_markerTrace[index].Value;
                RemoveAnnotation(tr);
            }

            // Shows the selected marker's readout whenever that marker is on. This also covers a
            // marker switched from Off back on.
            var selectedTr = (MarkerTrace)m_markerTrace[m_selectedMarker.Value - 1].Value;
            if ((Agilent.SA.Types.MarkerMode)m_markerMode[m_selectedMarker.Value - 1].Value != Agilent.SA.Types.MarkerMode.Off)
                ActivateAnnotation(selectedTr);
            // Units are assigned before the display calls. Delta and normal modes use different
            // active Y sub-parameters, and UpdateMarkerYDisplay reads the Y value from whichever
            // one is active.
            AssignYUnits(index);

            // display the marker - this will sort out the
            // trace assignments and new mode
            MarkerDisplay(index);

            // annotate it
            UpdateMarkerXDisplay(index);
            // Y is updated last; this also rewrites the Y readout text when the changed marker is
            // the selected one.
            UpdateMarkerYDisplay(index);

        }

        /// <summary>
        /// Evaluate what the uints should be next to the Ycorr target
        /// </summary>
        /// <param name="i"></param>
        private void AssignYUnits(int i)
        {
            // What trace are we on?
            MarkerTrace tr = (MarkerTrace)m_markerTrace[i].Value;
            // Picks the active sub-parameter of MarkerY[i] from the trace and the mode, and,
            // outside Delta mode only, its unit suffix.
            bool delta = (Agilent.SA.Types.MarkerMode)m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta;

            // Delta mode: ShortVideo, RF and REF use index 1, and every other trace uses index 2.
            // Normal mode: RF and REF use index 0, and everything else, ShortVideo included, uses
            // index 2.
            if (delta)
            {
                switch (tr)
                {
                    case MarkerTrace.ShortVideo:
                    case MarkerTrace.RF:
                    case MarkerTrace.REF:
                        m_markerY[i].ActiveParameterIndex = 1;
                        break;
                    default:
                        m_markerY[i].ActiveParameterIndex = 2;
                        break;
                }
            }
            else 
            {
                switch (tr)
                {
                    case MarkerTrace.RF:
                    case MarkerTrace.REF:
                        m_markerY[i].ActiveParameterIndex = 0;
                        break;
                    default:
                        m_markerY[i].ActiveParameterIndex = 2;
                        break;
                }
            }

            // Suffixes are set only outside Delta mode, so a Delta marker keeps whatever suffix it
            // had. Example: AM on ShortVideo gives "dBam" with a Log scale and "%" with a linear
            // one. Traces missing from this switch, such as REF and AF, also keep their previous
            // suffix.
            if (m_demodType == Agilent.SA.Types.DemodType.AM && !delta)
            {
                switch (tr)
                {
                    case MarkerTrace.RF:    
                        m_markerY[i].FormattedValueSuffix = "dBm";
                        break;
                    case MarkerTrace.AmAlog:        
                    case MarkerTrace.PmAlog:        
                    case MarkerTrace.RX_IRange:       
                    case MarkerTrace.RX_QRange:       
                        m_markerY[i].FormattedValueSuffix = "%";
                        break;
                    case MarkerTrace.ShortVideo:     
                        if ((Agilent.SA.Types.ScaleType)m_yScaleType.Value == Agilent.SA.Types.ScaleType.Log)
                        {
                            m_markerY[i].FormattedValueSuffix = "dBam";
                        }
                        else
                        {
                            m_markerY[i].FormattedValueSuffix = "%";
                        }
                        break;
                }
            }
            
            // FM: RF and REF read in dBm, the demodulated and AF traces in Hz, and ShortVideo in
            // dBHz on a Log scale or Hz otherwise.
            if (m_demodType == Agilent.SA.Types.DemodType.FM && !delta)
            {
                switch (tr)
                {
                    case MarkerTrace.RF:
                    case MarkerTrace.REF:
                        m_markerY[i].FormattedValueSuffix = "dBm";
                        break;
                    case MarkerTrace.AmAlog:        
                    case MarkerTrace.PmAlog:        
                    case MarkerTrace.RX_IRange:       
                    case MarkerTrace.RX_QRange:       
                    case MarkerTrace.AF:
                        m_markerY[i].FormattedValueSuffix = "Hz";
                        break;
                    case MarkerTrace.ShortVideo:     
                        if ((Agilent.SA.Types.ScaleType)m_yScaleType.Value == Agilent.SA.Types.ScaleType.Log)
                        {
                            m_markerY[i].FormattedValueSuffix = "dBHz";
                        }
                        else
                        {
                            m_markerY[i].FormattedValueSuffix = "Hz";
                        }
                        break;
                }
            }
            
            // PM: the demodulated traces read in degrees or radians, following YAxisUnit.
            // ShortVideo adds a "dB" prefix on a Log scale, giving "dBdeg" or "dBrad". REF and AF
            // are not handled here, so their suffix stays as it was.
            if (m_demodType == Agilent.SA.Types.DemodType.PM && !delta) 
            {
                switch (tr)
                {
	                case MarkerTrace.RF:
		                m_markerY[i].FormattedValueSuffix = "dBm";
		                break;
	                case MarkerTrace.AmAlog:        
	                case MarkerTrace.PmAlog:        
	                case MarkerTrace.RX_IRange:       
	                case MarkerTrace.RX_QRange:       
		                if ((enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.deg)
		                {
			                m_markerY[i].FormattedValueSuffix = "deg";
		                }
		                else
		                {
			                m_markerY[i].FormattedValueSuffix = "rad";
		                }
		                break;
	                case MarkerTrace.ShortVideo:     
		                if ((Agilent.SA.Types.ScaleType)m_yScaleType.Value == Agilent.SA.Types.ScaleType.Log)
		                {
                            if ((enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.deg)
                            {
                                m_markerY[i].FormattedValueSuffix = "dBdeg";
                            }
                            else                                
			                {
				                m_markerY[i].FormattedValueSuffix = "dBrad";
			                }
		                }
		                else
		                {
                            if ((enumYAxisUnitPM)m_yAxisUnitPM.Value == enumYAxisUnitPM.deg)
                            {
                                m_markerY[i].FormattedValueSuffix = "deg";
                            }
                            else
			                {
				                m_markerY[i].FormattedValueSuffix = "rad";
			                }
		                }
		                break;
                }
            }
        }
        /// <summary>
        /// User requested a new trace for marker[i] so we
        /// need to replace it
        /// </summary>
        private void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            // Locates which marker's trace element raised the event.
            int i = m_markerTrace.FindIndex(sender);

            // Indicates when marker trace is changed
            if (i == m_selectedMarker.Value - 1)
            {
                // The element's PreviousValue is the trace the marker just left. That window's
                // readout is hidden before the new window's readout is shown, so a trace change
                // within the same window leaves it visible. The step applies only to the selected
                // marker because only that marker owns a readout.
                MarkerTrace prevTr = (MarkerTrace)m_markerTrace[i].PreviousValue;
                RemoveAnnotation(prevTr);
                if ((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off)
                    ActivateAnnotation((MarkerTrace)m_markerTrace[i].Value);
            }

            // Order matters: units first, then placement in the new window, then the X and Y
            // cursors, then the readout text.
            AssignYUnits(i);
            MarkerDisplay(i);
            UpdateMarkerXDisplay(i);
            UpdateMarkerYDisplay(i);

            MarkerXAnnotation(i);
            MarkerYAnnotation(i);
        }

        /// <summary>
        /// Display this marker at its index in the MarkerX and MarkerY array
        /// </summary>
        private void MarkerDisplay(int i)
        {
            // Places marker i in the one window that its trace maps to. It first switches the
            // marker Off in every other graph, passing zeros for trace and reference, so the
            // marker drops out of any window it occupied before. Each call also carries the
            // zero-based selected index.
            Agilent.SA.Types.MarkerMode mode = (Agilent.SA.Types.MarkerMode)m_markerMode[i].Value;
            // set the trace
            MarkerTrace tr = (MarkerTrace)m_markerTrace[i].Value;

            // set the window, register the marker to one window only
            int win = MarkerUtil.Window(tr);
            if (win != Window.RF)
            {
                m_rfSpectrum.ADemodGraph.MarkerDisplay(i, Agilent.SA.Types.MarkerMode.Off, 0, 0, m_selectedMarker.Value - 1);
            }
            if (win != Window.Wfm)
            {
                m_demodWaveform.ADemodGraph.MarkerDisplay(i, Agilent.SA.Types.MarkerMode.Off, 0, 0, m_selectedMarker.Value - 1);
            }
            if (win != Window.AF)
            {
                m_afSpectrum.ADemodGraph.MarkerDisplay(i, Agilent.SA.Types.MarkerMode.Off, 0, 0, m_selectedMarker.Value - 1);
            }

            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                if (win != Window.Envelope)
                {
                    m_rfEnvelope.MarkerDisplay(i, Agilent.SA.Types.MarkerMode.Off, 0, 0, m_selectedMarker.Value - 1);
                }
                if (win != Window.Demod)
                {
                    m_fmDemodWaveform.MarkerDisplay(i, Agilent.SA.Types.MarkerMode.Off, 0, 0, m_selectedMarker.Value - 1);
                }
            }

            // activeMarkerRef stays one-based when handed to the graphs. It must be reduced by one
            // to index the trace array.
            int activeMarkerRef = m_markerRef[i].Value; // 1-indexed
            // In Delta mode, comparing the windows of the marker and its reference decides the
            // delta flags. When no delta can be shown, the mode is lowered to Relative in this
            // local variable only. The MarkerMode parameter still reads Delta, so the annotation
            // methods keep treating the marker as Delta and show "---".
            if (mode == Agilent.SA.Types.MarkerMode.Delta)
            {
                // check if both reference and delta marker are on the same window
                // if not put the delta marker on relative marker mode.
                if (m_demodType == Agilent.SA.Types.DemodType.FM)
                {

                    // FM: if both markers share a window, both flags are set. The window pair 4
                    // and 5, in either order, keeps the X delta but drops the Y delta. Any other
                    // pair clears both flags and falls back to Relative. Example: a delta marker
                    // on the AF spectrum whose reference sits on the RF spectrum is drawn as
                    // Relative, with "---" readouts.
                    int referenceWindow = MarkerUtil.Window((MarkerTrace)(m_markerTrace[activeMarkerRef - 1].Value));

                    if (win == referenceWindow)
                    {
                        m_markerXDeltaFlag[i].Value = true;
                        m_markerYDeltaFlag[i].Value = true;
                    }
                    else if (win == 4 /*Envelope*/ && referenceWindow == 5 /*FM Demod*/)
                    {
                        m_markerXDeltaFlag[i].Value = true;
                        m_markerYDeltaFlag[i].Value = false;
                    }
                    else if (win == 5 /*FM Demod*/ && referenceWindow == 4 /*Envelope*/)
                    {
                        m_markerXDeltaFlag[i].Value = true;
                        m_markerYDeltaFlag[i].Value = false;
                    }
                    else
                    {
                        m_markerXDeltaFlag[i].Value = false;
                        m_markerYDeltaFlag[i].Value = false;
                        mode = Agilent.SA.Types.MarkerMode.Relative;
                    }
                }
                else
                {
                    // Other demod types have no cross-window exception: the markers either share a
                    // window or fall back to Relative.
                    int referenceWindow = MarkerUtil.Window((MarkerTrace)(m_markerTrace[activeMarkerRef - 1].Value));

                    if (win == referenceWindow)
                    {
                        m_markerXDeltaFlag[i].Value = true;
                        m_markerYDeltaFlag[i].Value = true;
                    }
                    else
                    {
                        m_markerXDeltaFlag[i].Value = false;
                        m_markerYDeltaFlag[i].Value = false;
                        mode = Agilent.SA.Types.MarkerMode.Relative;
                    }
                }
            }

            // Draws the marker in its own window with the possibly lowered mode. In the demod
            // waveform window, the trace selects the sub-trace number: RX_IRange gives 1,
            // RX_QRange 2, PmAlog 3, and anything else 0.
            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                switch (win)
                {
                    case Window.RF:
                        m_rfSpectrum.ADemodGraph.MarkerDisplay(i, mode, 0, activeMarkerRef, m_selectedMarker.Value - 1);
                        break;
                    case Window.AF:
                        m_afSpectrum.ADemodGraph.MarkerDisplay(i, mode, 0, activeMarkerRef, m_selectedMarker.Value - 1);
                        break;
                    case Window.Wfm:
                        int waveformTraceNum = 0;
                        if (tr == MarkerTrace.RX_IRange)
                            waveformTraceNum = 1;
                        else if (tr == MarkerTrace.RX_QRange)
                            waveformTraceNum = 2;
                        else if (tr == MarkerTrace.PmAlog)
                            waveformTraceNum = 3;

                        m_demodWaveform.ADemodGraph.MarkerDisplay(i, mode, waveformTraceNum, activeMarkerRef, m_selectedMarker.Value - 1);
                        break;
                    case Window.Envelope:
                        m_rfEnvelope.MarkerDisplay(i, mode, 0, activeMarkerRef, m_selectedMarker.Value - 1);
                        break;
                    case Window.Demod:
                        // FM Demod y value mode will always be 0.
                        m_fmDemodWaveform.MarkerDisplay(i, mode, 0, activeMarkerRef, m_selectedMarker.Value - 1);
                        break;
                }
            }
            else
            {
                // Only three windows exist for non-FM types, so a trace mapped to any other window
                // is not drawn at all.
                switch (win)
                {
                    case Window.RF:
                        m_rfSpectrum.ADemodGraph.MarkerDisplay(i, mode, 0, activeMarkerRef, m_selectedMarker.Value - 1);
                        break;
                    case Window.AF:
                        m_afSpectrum.ADemodGraph.MarkerDisplay(i, mode, 0, activeMarkerRef, m_selectedMarker.Value - 1);
                        break;
                    case Window.Wfm:
                        int waveformTraceNum = 0;
                        if (tr == MarkerTrace.RX_IRange)
                            waveformTraceNum = 1;
                        else if (tr == MarkerTrace.RX_QRange)
                            waveformTraceNum = 2;
                        else if (tr == MarkerTrace.PmAlog)
                            waveformTraceNum = 3;

                        m_demodWaveform.ADemodGraph.MarkerDisplay(i, mode, waveformTraceNum, activeMarkerRef, m_selectedMarker.Value - 1);
                        break;
                }
            }
        }

        /// <summary>
        /// Display a marker X annotation in the graph for the changed marker.
        /// </summary>
        private void MarkerX_ValueChanged(object sender, EventArgs e)
        {
            // FindIndex gives a negative index when the sender is not a MarkerX element, which is
            // how the format-change flags are told apart. Their index then addresses the same
            // marker in MarkerX.
            int i = m_markerX.FindIndex(sender);
            if (i < 0)
                i = m_data.SafeGet<IBooleanParameterArray>("MarkerXFormatChanged").FindIndex(sender);
            // A NaN X value produces no readout update.
            if (!(double.IsNaN(m_markerX[i].Value)))
                MarkerXAnnotation(i);
        }

        private void markerXAbsValueChanged(object sender, EventArgs e)
        {
            // Locates which marker's absolute X changed.
            int i = m_markerXAbs.FindIndex(sender);
            UpdateMarkerXDisplay(i);
        }

        /// <summary>
        /// Display marker i on the graph.
        /// </summary>
        private void UpdateMarkerXDisplay(int i)
        {
            // move cursor to values
            double absVal = m_markerXAbs[i].Value;
            // The absolute X is copied to this marker in every graph, including graphs where it is
            // switched off. Whichever window shows it later therefore already has the position.
            m_rfSpectrum.ADemodGraph.Markers[i].X = absVal;
            m_afSpectrum.ADemodGraph.Markers[i].X = absVal;
            m_demodWaveform.ADemodGraph.Markers[i].X = absVal;
            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                m_rfEnvelope.RfEnvelopeTraceGraph.Markers[i].X = absVal;
                m_fmDemodWaveform.IQWaveformGraph.Markers[i].X = absVal;
            }

            // annotate it
            MarkerXAnnotation(i);
        }


        /// <summary>
        /// Highlight the correct y value in the graph for marker i.
        /// </summary>
        private void MarkerY_ValueChanged(object sender, EventArgs e)
        {
            // Refreshes this marker first. If the measurement reports it as an active reference,
            // the index returned in anchorIndex is refreshed as well, because a delta cursor
            // height is its own value plus the reference's value.
            int i = m_markerY.FindIndex(sender);

            UpdateMarkerYDisplay(i);
            int anchorIndex = -1;
            if (m_meas.IsMarkerAnActiveReference(i, out anchorIndex))
            {
                // if this marker is an anchor, we need to update all of the delta markers 
                // that use this as a reference to update their postions on the screen
                // since their values are computed, not running as a side effect
                UpdateMarkerYDisplay(anchorIndex);
            }
        }

        private void UpdateMarkerYDisplay(int i)
        {
            // Converts MarkerY[i] into cursor heights on every graph, then refreshes the readout.
            // The branch depends on the mode and, in Delta, on the Y delta flag that MarkerDisplay
            // set.
            double newVal = m_markerY[i].Value;


            // are we doing this for a real marker, or just as a reference for delta annotation?
            Agilent.SA.Types.MarkerMode mMode = (Agilent.SA.Types.MarkerMode)m_markerMode[i].Value;

            // Delta with a Y delta: the height is the delta plus the reference marker's Y, both
            // read from MarkerY. Example: a reference at -20 dBm and a delta of 3 put the RF
            // cursor at -17.
            if (mMode == Agilent.SA.Types.MarkerMode.Delta)
            {
                // Dealing with one of the corrections, set the trace marker to that value
                //   subject to the reference, whatever it is.

                // which one is the reference?
                int reference = m_markerRef[i].Value - 1;

                // what was the value?
                double referenceVal = m_markerY[reference].Value;

                // is the marker y_rel or y_delta?
                if (m_markerYDeltaFlag[i].Value)
                {
                    m_rfSpectrum.ADemodGraph.Markers[i].Y = newVal + referenceVal;

                    if ((Agilent.SA.Types.ScaleType)m_yScaleType.Value == Agilent.SA.Types.ScaleType.Log)
                    {
                        m_afSpectrum.ADemodGraph.Markers[i].Y = newVal + referenceVal;
                    }
                    else
                    {
                        // On a linear AF scale the reference is converted to dB before adding.
                        // Example: a reference of 0.5 gives 20*log10(0.5), about -6.02, so a delta
                        // of 3 gives about -3.02.
                        m_afSpectrum.ADemodGraph.Markers[i].Y = newVal + 20 * (Math.Log10(referenceVal));
                    }

                    m_demodWaveform.ADemodGraph.Markers[i].Y = newVal + referenceVal;
                    
                    if (m_demodType == Agilent.SA.Types.DemodType.FM)
                    {
                        m_rfEnvelope.RfEnvelopeTraceGraph.Markers[i].Y = newVal + referenceVal;
                        m_fmDemodWaveform.IQWaveformGraph.Markers[i].Y = newVal + referenceVal;
                    }
                }
                else
                {
                    // get the reference value displayed
                    MarkerTrace tr = (MarkerTrace)m_markerTrace[i].Value;
                    // Without a Y delta, the height is looked up from the marker's own trace.
                    // SpectrumPoint turns the absolute X into a point position, which is rounded
                    // to an index j and fetched. The three main graphs get NaN. For FM, the value
                    // goes only to the envelope graph for REF or to the demod graph for AF.
                    ADemodResults results = m_data["Metrics"] as ADemodResults;

                    // retrieve the Y value
                    int j = (int)Math.Round(results.SpectrumPoint(tr, m_markerXAbs[i].Value));
                    double yValue = m_results.FetchYFromTrace(tr, j);

                    // set the display
                    m_rfSpectrum.ADemodGraph.Markers[i].Y = double.NaN;

                    m_afSpectrum.ADemodGraph.Markers[i].Y = double.NaN;

                    m_demodWaveform.ADemodGraph.Markers[i].Y = double.NaN;

                    if (m_demodType == Agilent.SA.Types.DemodType.FM)
                    {
                        if (tr == MarkerTrace.REF)
                            m_rfEnvelope.RfEnvelopeTraceGraph.Markers[i].Y = yValue;
                        else if (tr == MarkerTrace.AF)
                            m_fmDemodWaveform.IQWaveformGraph.Markers[i].Y = yValue;
                    }
                }
            }
            else
            {
                // Normal modes use the value directly. On a linear AF scale it becomes 20*log10 of
                // the value, so 10 gives 20. Math.Log10 returns negative infinity for zero and NaN
                // for negative input.
                m_rfSpectrum.ADemodGraph.Markers[i].Y = newVal;
                if ((Agilent.SA.Types.ScaleType)m_yScaleType.Value == Agilent.SA.Types.ScaleType.Log)
                {
                    m_afSpectrum.ADemodGraph.Markers[i].Y = newVal;
                }
                else
                {
                    m_afSpectrum.ADemodGraph.Markers[i].Y = Math.Log10(newVal) * 20;
                }

                m_demodWaveform.ADemodGraph.Markers[i].Y = newVal;

                if (m_demodType == Agilent.SA.Types.DemodType.FM)
                {
                    m_rfEnvelope.RfEnvelopeTraceGraph.Markers[i].Y = newVal;
                    m_fmDemodWaveform.IQWaveformGraph.Markers[i].Y = newVal;
                }
            }
            // Rewrites the Y readout, which happens only when i is the selected marker.
            MarkerYAnnotation(i);
        }

        private void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // are we flagged?
            bool dirtyFlag = m_dirtyMarker.Value;

            // map it to the graph
            m_rfSpectrum.ADemodGraph.DirtyFlag = dirtyFlag;
            // Every graph gets the same flag, so they all show the same state.
            m_afSpectrum.ADemodGraph.DirtyFlag = dirtyFlag;
            m_demodWaveform.ADemodGraph.DirtyFlag = dirtyFlag;

            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                m_rfEnvelope.RfEnvelopeTraceGraph.DirtyFlag = dirtyFlag;
                m_fmDemodWaveform.IQWaveformGraph.DirtyFlag = dirtyFlag;
            }
        }

        /// <summary>
        /// We have our results, need to update any markers that weren't moving
        /// with their data
        /// </summary>
        private void ResultsComplete(object sender, EventArgs e)
        {
            // Set markers to their proper values
            int arraySize = m_markerMode.Size;

            // Update the markers in the event the span has changed.
            if (m_rfSpectrum.SpanChanged)
            {
                // For each graph whose span changed since the last result, markers on that graph's
                // trace are put back at their stored X. The graph's SpanChanged is then cleared,
                // so later completions skip it until the span changes again. Delta markers take
                // MarkerXAbs and other markers take MarkerX, which SetX stores unchanged outside
                // Delta. Off markers are skipped.
                for (int i = 0; i < arraySize; ++i)
                {
                    if (((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off)
                        && ((MarkerTrace)m_markerTrace[i].Value == MarkerTrace.RF))
                    {
                        if ((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta)
                        {
                            m_rfSpectrum.ADemodGraph.Markers[i].X = m_markerXAbs[i].Value;
                        }
                        else
                        {
                            m_rfSpectrum.ADemodGraph.Markers[i].X = m_markerX[i].Value;
                        }
                    }
                }
                m_rfSpectrum.SpanChanged = false;
            }

            // The AF spectrum repositions markers on the ShortVideo trace.
            if (m_afSpectrum.SpanChanged)
            {
                for (int i = 0; i < arraySize; ++i)
                {
                    if (((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off)
                        && ((MarkerTrace)m_markerTrace[i].Value == MarkerTrace.ShortVideo))
                    {
                        m_afSpectrum.ADemodGraph.Markers[i].X = ((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta) ? m_markerXAbs[i].Value : m_markerX[i].Value;
                    }
                }
                m_afSpectrum.SpanChanged = false;
            }

            // The demod waveform repositions markers on the AmAlog, PmAlog and I/Q range traces.
            if (m_demodWaveform.SpanChanged)
            {
                for (int i = 0; i < arraySize; ++i)
                {
                    if ((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off)
                    {
                        MarkerTrace temp = (MarkerTrace)m_markerTrace[i].Value;
                        if (temp == MarkerTrace.AmAlog || temp == MarkerTrace.PmAlog
                            || temp == MarkerTrace.RX_IRange || temp == MarkerTrace.RX_QRange)
                        {
                            m_demodWaveform.ADemodGraph.Markers[i].X = ((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta) ? m_markerXAbs[i].Value : m_markerX[i].Value;
                        }
                    }
                }
                m_demodWaveform.SpanChanged = false;
            }
            // FM only: the envelope handles REF markers, and the raw demod waveform handles AF
            // markers. The raw demod waveform uses MarkerX whatever the mode.
            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                if (m_rfEnvelope.SpanChanged)
                {
                    for (int i = 0; i < arraySize; ++i)
                    {
                        if (((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off)
                            && ((MarkerTrace)m_markerTrace[i].Value == MarkerTrace.REF))
                        {
                            if ((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta)
                            {
                                m_rfEnvelope.RfEnvelopeTraceGraph.Markers[i].X = m_markerXAbs[i].Value;
                            }
                            else
                            {
                                m_rfEnvelope.RfEnvelopeTraceGraph.Markers[i].X = m_markerX[i].Value;
                            }
                        }
                    }
                    m_rfEnvelope.SpanChanged = false;
                }

                if (m_fmDemodWaveform.SpanChanged)
                {
                    for (int i = 0; i < arraySize; ++i)
                    {
                        if (((Agilent.SA.Types.MarkerMode)m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off)
                            && ((MarkerTrace)m_markerTrace[i].Value == MarkerTrace.AF))
                        {
                            m_fmDemodWaveform.IQWaveformGraph.Markers[i].X = m_markerX[i].Value;
                        }
                    }
                    m_fmDemodWaveform.SpanChanged = false;
                }
            }
        }

        /// <summary>
        /// Display the current marker X value in the marker X region of the graph.
        /// </summary>
        private void MarkerXAnnotation(int i)
        {
            // only for active markers
            if (i != m_selectedMarker.Value - 1)
                return;

            // Writes the first readout line only for the selected marker, and nothing when that
            // marker is Off. The text starts with "Δ" in Delta mode, then the one-based marker
            // number. Example: delta marker 2 gives "ΔMkr2 " followed by the formatted X, or "---"
            // when its X delta flag is false.
            int win = MarkerUtil.Window((MarkerTrace)m_markerTrace[i].Value);

            // check the mode
            Agilent.SA.Types.MarkerMode mode = (Agilent.SA.Types.MarkerMode)m_markerMode[i].Value;
            if (mode == Agilent.SA.Types.MarkerMode.Off)
                return;

            StringBuilder markerText = new StringBuilder();
            if (mode == Agilent.SA.Types.MarkerMode.Delta)
                markerText.Append("Δ");

            markerText.Append("Mkr");
            markerText.Append(i + 1);
            markerText.Append(" ");


            // FM: the three main graphs take the built string. The envelope and raw demod graphs
            // take the numeric X, or NaN when blanked, because their readouts format values
            // themselves; the "Mkr" prefix is not passed to them.
            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                switch (win)
                {
                    case Window.RF:

                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerXDeltaFlag[i].Value == false))
                            markerText.Append("---");
                        else
                            markerText.Append(m_markerX[i].FormattedValue);
                        m_rfSpectrum.ADemodGraph.MarkerReadOut.FirstLineText.FormatedString = markerText.ToString();
                        break;
                    case Window.Wfm:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerXDeltaFlag[i].Value == false))
                            markerText.Append("---");
                        else
                            markerText.Append(m_markerX[i].FormattedValue);
                        m_demodWaveform.ADemodGraph.MarkerReadOut.FirstLineText.FormatedString = markerText.ToString();
                        break;
                    case Window.AF:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerXDeltaFlag[i].Value == false))
                            markerText.Append("---");
                        else
                            markerText.Append(m_markerX[i].FormattedValue);
                        m_afSpectrum.ADemodGraph.MarkerReadOut.FirstLineText.FormatedString = markerText.ToString();
                        break;
                    case Window.Envelope:
                        {
                            if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerXDeltaFlag[i].Value == false))
                                m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.FirstLineText.Value = double.NaN;
                            else
                                m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.FirstLineText.Value = m_markerX[i].Value;
                        }
                        break;
                    case Window.Demod:
                        {
                            if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerXDeltaFlag[i].Value == false))
                            {
                                m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.FirstLineText.Value = double.NaN;
                            }
                            else
                            {
                                m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.FirstLineText.Value = m_markerX[i].Value;
                            }
                        }
                        break;
                }
            }
            else
            {
                // Non-FM types use only the three text-based readouts.
                switch (win)
                {
                    case Window.RF:

                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerXDeltaFlag[i].Value == false))
                            markerText.Append("---");
                        else
                            markerText.Append(m_markerX[i].FormattedValue);
                        m_rfSpectrum.ADemodGraph.MarkerReadOut.FirstLineText.FormatedString = markerText.ToString();
                        break;
                    case Window.Wfm:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerXDeltaFlag[i].Value == false))
                            markerText.Append("---");
                        else
                            markerText.Append(m_markerX[i].FormattedValue);
                        m_demodWaveform.ADemodGraph.MarkerReadOut.FirstLineText.FormatedString = markerText.ToString();
                        break;
                    case Window.AF:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerXDeltaFlag[i].Value == false))
                            markerText.Append("---");
                        else
                            markerText.Append(m_markerX[i].FormattedValue);
                        m_afSpectrum.ADemodGraph.MarkerReadOut.FirstLineText.FormatedString = markerText.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Display the current marker Y value in the marker Y region of the graph.
        /// </summary>
        private void MarkerYAnnotation(int i)
        {
            // only for active markers
            if (i != m_selectedMarker.Value - 1)
                return;

            // find window for this trace
            int win = MarkerUtil.Window((MarkerTrace)m_markerTrace[i].Value);

            // check the mode
            Agilent.SA.Types.MarkerMode mode = (Agilent.SA.Types.MarkerMode)m_markerMode[i].Value;
            // Same gating as the X readout: the marker must be selected and not Off.
            if (mode == Agilent.SA.Types.MarkerMode.Off)
                return;

            // Text readouts show MarkerY's formatted value, which carries the suffix chosen by
            // AssignYUnits, or "---" when the Y delta is unavailable.
            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                switch (win)
                {
                    case Window.RF:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerYDeltaFlag[i].Value == false))
                        {
                            m_rfSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = "---";
                        }
                        else
                        {
                            m_rfSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerY[i].FormattedValue;
                        }
                        break;
                    case Window.Wfm:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerYDeltaFlag[i].Value == false))
                        {
                            m_demodWaveform.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = "---";
                        }
                        else
                        {
                            m_demodWaveform.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerY[i].FormattedValue;
                        }
                        break;
                    case Window.AF:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerYDeltaFlag[i].Value == false))
                        {
                            m_afSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = "---";
                        }
                        else
                        {
                            m_afSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerY[i].FormattedValue;
                        }
                        break;
                    case Window.Envelope:
                        // The envelope readout takes the number with unit "dB" in Delta mode and
                        // "dBm" otherwise. A blanked value is NaN with an empty unit.
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerYDeltaFlag[i].Value == false))
                        {
                            m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.Value = double.NaN;
                            m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.Unit = "";
                        }
                        else
                        {
                            m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.Value = m_markerY[i].Value;
                            m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.SecondLineText.Unit = mode == Agilent.SA.Types.MarkerMode.Delta ? "dB" : "dBm";
                        }
                        break;
                    case Window.Demod:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerYDeltaFlag[i].Value == false))
                        {
                            m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.SecondLineText.Value = double.NaN;
                            m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.SecondLineText.Unit = "";
                        }
                        else
                        {
                            // The frequency is scaled for display. Example: 2.5e6 is shown as 2.5
                            // with unit "MHz".
                            m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.SecondLineText.Value = ConvertFreqValue(m_markerY[i].Value);
                            m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.SecondLineText.Unit = ConvertFreqUnit(m_markerY[i].Value);
                        }
                        break;
                }
            }
            else
            {
                // Non-FM types have only the RF, waveform and AF readouts.
                switch (win)
                {
                    case Window.RF:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerYDeltaFlag[i].Value == false))
                            m_rfSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = "---";
                        else
                            m_rfSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerY[i].FormattedValue;
                        break;
                    case Window.Wfm:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerYDeltaFlag[i].Value == false))
                            m_demodWaveform.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = "---";
                        else
                            m_demodWaveform.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerY[i].FormattedValue;
                        break;
                    case Window.AF:
                        if ((mode == Agilent.SA.Types.MarkerMode.Delta && m_markerYDeltaFlag[i].Value == false))
                            m_afSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = "---";
                        else
                            m_afSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerY[i].FormattedValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Convert Hz / kHz / MHz / GHz value and unit to mask engine base
        /// </summary>
        private string ConvertFreqUnit(double val)
        {
            // Chooses the unit from the magnitude, so negative values scale like positive ones:
            // -1500 gives "kHz". The thresholds must match ConvertFreqValue, because the two
            // results are shown together as one number and unit.
            string result = "";

            if (Math.Abs(val) >= 1E+9)
            {
                result = "GHz";
            }
            else if (Math.Abs(val) >= 1E+6)
            {
                result = "MHz";
            }
            else if (Math.Abs(val) >= 1000)
            {
                result = "kHz";
            }
            else
            {
                result = "Hz";
            }

            return result;
        }

        /// <summary>
        /// Convert Hz / kHz / MHz / GHz value and unit to mask engine base
        /// </summary>
        private double ConvertFreqValue(double val)
        {
            // Divides by the same power of ten that ConvertFreqUnit picks. Example: -1500 becomes
            // -1.5, exactly 1000 becomes 1, and 999 stays 999.
            double result = 0;

            if (Math.Abs(val) >= 1E+9)
            {
                result = val / 1E+9;
            }
            else if (Math.Abs(val) >= 1E+6)
            {
                result = val / 1E+6;
            }
            else if (Math.Abs(val) >= 1000)
            {
                result = val / 1000;
            }
            else
            {
                result = val;
            }

            return result;
        }

        /// <summary>
        /// Removes readout display for the marker readout in the
        /// specified graph.  Each graph manages the position of its
        /// readout.
        /// </summary>
        private void RemoveAnnotation(MarkerTrace trace)
        {
            // Each window's graph has one readout, so hiding it affects whichever marker is shown
            // there.
            int win = MarkerUtil.Window(trace);

            // FM covers five windows. Other demod types cover three, so Envelope or Demod traces
            // change nothing for them.
            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                switch (win)
                {
                    case Window.RF:
                        m_rfSpectrum.ADemodGraph.MarkerReadOut.Visible = false;
                        break;
                    case Window.Wfm:
                        m_demodWaveform.ADemodGraph.MarkerReadOut.Visible = false;
                        break;
                    case Window.AF:
                        m_afSpectrum.ADemodGraph.MarkerReadOut.Visible = false;
                        break;
                    case Window.Envelope:
                        m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.Visible = false;
                        break;
                    case Window.Demod:
                        m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.Visible = false;
                        break;

                }
            }
            else
            {
                switch (win)
                {
                    case Window.RF:
                        m_rfSpectrum.ADemodGraph.MarkerReadOut.Visible = false;
                        break;
                    case Window.Wfm:
                        m_demodWaveform.ADemodGraph.MarkerReadOut.Visible = false;
                        break;
                    case Window.AF:
                        m_afSpectrum.ADemodGraph.MarkerReadOut.Visible = false;
                        break;
                }
            }
        }

        private void ActivateAnnotation(MarkerTrace trace)
        {
            // Mirror of RemoveAnnotation, setting visibility to true. Callers run removal first
            // and activation second so that a move within one window leaves the readout shown.
            int win = MarkerUtil.Window(trace);

            if (m_demodType == Agilent.SA.Types.DemodType.FM)
            {
                switch (win)
                {
                    case Window.RF:
                        m_rfSpectrum.ADemodGraph.MarkerReadOut.Visible = true;
                        break;
                    case Window.Wfm:
                        m_demodWaveform.ADemodGraph.MarkerReadOut.Visible = true;
                        break;
                    case Window.AF:
                        m_afSpectrum.ADemodGraph.MarkerReadOut.Visible = true;
                        break;
                    case Window.Envelope:
                        m_rfEnvelope.RfEnvelopeTraceGraph.MarkerReadOut.Visible = true;
                        break;
                    case Window.Demod:
                        m_fmDemodWaveform.IQWaveformGraph.MarkerReadOut.Visible = true;
                        break;

                }
            }
            else
            {
                // Non-FM types toggle only the three main graphs' readouts.
                switch (win)
                {
                    case Window.RF:
                        m_rfSpectrum.ADemodGraph.MarkerReadOut.Visible = true;
                        break;
                    case Window.Wfm:
                        m_demodWaveform.ADemodGraph.MarkerReadOut.Visible = true;
                        break;
                    case Window.AF:
                        m_afSpectrum.ADemodGraph.MarkerReadOut.Visible = true;
                        break;
                }
            }
        }
    }
}
