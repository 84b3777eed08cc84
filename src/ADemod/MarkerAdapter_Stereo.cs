/*
 * Keeps the marker parameters of a stereo analog demodulation measurement in step, both ways, with
 * three graphs: RF spectrum, demodulated waveform and AF spectrum. Marker edits made on a graph
 * are written back into parameters from the shared data dictionary, and parameter changes fire
 * handlers that redraw, move and relabel the markers on the graphs. A marker's trace picks the one
 * window that draws it, and the other two graphs are told to hide it. Only the selected marker's
 * readout is shown, in its trace's window. When results complete, markers are placed again on any
 * graph whose span changed.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.ADemod
{
    using MarkerMode = Agilent.SA.Types.MarkerMode;
    /// <summary>
    /// Holds no marker state of its own: every value is read from the dictionary parameters at the
    /// moment a handler runs, so handlers can fire in any order.
    /// </summary>
    public class MarkerAdapter_Stereo
    {
        private ADemodMeasurement m_meas;
        private IDataDictionary m_data;

        /// <summary>
        /// X as the user sees it. SetX stores it relative to the reference marker in Delta mode,
        /// and as the plain position otherwise.
        /// </summary>
        private ITimeFreqParameterArray m_markerX;
        /// <summary>
        /// Absolute X of each marker. This is what the graphs are positioned with, whatever the
        /// mode.
        /// </summary>
        private IDoubleParameterArray m_markerXAbs;
        private ISwitchableParameterArray m_markerY;
        private IEnumParameterArray m_markerMode;
        private IEnumParameterArray m_markerTrace;
        /// <summary>
        /// Holds a 1-based reference marker number: every use subtracts one before indexing.
        /// </summary>
        private IIntParameterArray m_markerRef;

        /// <summary>
        /// Holds a 1-based marker number. Index arithmetic throughout uses Value - 1, so marker 1
        /// is index 0.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IBooleanParameter m_dirtyMarker;
        private IBooleanParameterArray m_markerLines;
        

        private RFSpectrumControl m_rfSpectrum;
        private AFSpectrumControl m_afSpectrum;
        private DemodWaveformControl m_demodWaveform;

        private ADemodResults m_results;
        DemodType m_demodType;

        /// <summary>
        /// Wiring only. The graphs, parameters and results must already exist, because every
        /// subscription here dereferences them straight away.
        /// </summary>
        public MarkerAdapter_Stereo(IDataDictionary data, ADemodMeasurement meas, DemodType demodType,
            RFSpectrumControl rfSpectrum, AFSpectrumControl afSpectrum, DemodWaveformControl demodWaveform)
        {
            m_meas = meas;
            m_data = data;

            m_rfSpectrum = rfSpectrum;
            m_afSpectrum = afSpectrum;
            m_demodWaveform = demodWaveform;
            m_demodType = demodType;

            // Each graph raises these events when a marker is picked or dragged on it, and the
            // handlers push the change into the parameters.
            m_rfSpectrum.ADemodGraph.SelectMarkerNumChanged += new EventHandler(RfSpectrumGraph_SelectMarkerNumChanged);
            m_rfSpectrum.ADemodGraph.SelectMarkerXChanged += new EventHandler(RfSpectrumGraph_SelectMarkerXChanged);

            m_demodWaveform.ADemodGraph.SelectMarkerNumChanged += new EventHandler(DemodWfmGraph_SelectMarkerNumChanged);
            m_demodWaveform.ADemodGraph.SelectMarkerXChanged += new EventHandler(DemodWfmGraph_SelectMarkerXChanged);

            m_afSpectrum.ADemodGraph.SelectMarkerNumChanged += new EventHandler(AfSpectrumGraph_SelectMarkerNumChanged);
            m_afSpectrum.ADemodGraph.SelectMarkerXChanged += new EventHandler(AfSpectrumGraph_SelectMarkerXChanged);

            m_results = (ADemodResults)m_data["Metrics"];

            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_selectedMarker.AfterValueChanged += new EventHandler(SelectedMarker_ValueChanged);
            
            m_markerMode = m_data.SafeGet<IEnumParameterArray>("MarkerMode");
            foreach (IEnumParameter p in m_markerMode)
                p.AfterValueChanged += new EventHandler(MarkerMode_ValueChanged);

            m_markerTrace = m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum");
            foreach (IEnumParameter p in m_markerTrace)
                p.AfterValueChanged += new EventHandler(MarkerTrace_ValueChanged);

            m_markerX = m_data.SafeGet<ITimeFreqParameterArray>("MarkerX");
            foreach (IDoubleParameter p in m_markerX)
                p.FormattedValueChanged += new EventHandler(MarkerX_ValueChanged);

            m_markerXAbs = m_data.SafeGet<IDoubleParameterArray>("MarkerXAbs");
            foreach (IDoubleParameter p in m_markerXAbs)
                p.AfterValueChanged += new EventHandler(markerXAbsValueChanged);
            
            m_markerY = m_data.SafeGet<ISwitchableParameterArray>("MarkerY");
            foreach (ISwitchableParameter p in m_markerY)
                p.AfterValueChanged += new EventHandler(MarkerY_ValueChanged);

            m_markerRef = m_data.SafeGet<IIntParameterArray>("MarkerRef");
            foreach (IIntParameter p in m_markerRef)
                p.AfterValueChanged += new EventHandler(MarkerRef_ValueChanged);

            m_markerLines = m_data.SafeGet<IBooleanParameterArray>("MarkerLines");
            foreach (IBooleanParameter p in m_markerLines)
                p.AfterValueChanged += new EventHandler(MarkerLines_ValueChanged);

            // A change of X format shares MarkerX_ValueChanged, so the readout text is rebuilt
            // even when the numeric X is unchanged.
            IBooleanParameterArray isXChanged = m_data.SafeGet<IBooleanParameterArray>("MarkerXFormatChanged");
            foreach (IBooleanParameter p in isXChanged)
                p.AfterValueChanged += new System.EventHandler(MarkerX_ValueChanged);

            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_dirtyMarker.AfterValueChanged += new EventHandler(DirtyMarker_ValueChanged);

            // ResultsComplete is the only place where markers are placed again after a span
            // change.
            m_results.ResultsComplete += new EventHandler(ResultsComplete);
        }

        /// <summary>
        /// Writing the graph's 1-based number into the parameter fires SelectedMarker_ValueChanged,
        /// which moves the readout and redraws.
        /// </summary>
        void RfSpectrumGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_rfSpectrum.ADemodGraph.SelectedMarker;
        }

        /// <summary>
        /// The graph has already moved the selected marker, so its X is read back and routed
        /// through SetX to update the parameter.
        /// </summary>
        void RfSpectrumGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            int index = m_selectedMarker.Value - 1;
            double val = m_rfSpectrum.ADemodGraph.Markers[index].X;

            SetX(index, val);
        }

        void DemodWfmGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_demodWaveform.ADemodGraph.SelectedMarker;
        }

        void DemodWfmGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            int index = m_selectedMarker.Value - 1;
            double val = m_demodWaveform.ADemodGraph.Markers[index].X;

            this.SetX(index, val);
        }

        void AfSpectrumGraph_SelectMarkerNumChanged(object sender, EventArgs e)
        {
            m_selectedMarker.Value = m_afSpectrum.ADemodGraph.SelectedMarker;

        }

        void AfSpectrumGraph_SelectMarkerXChanged(object sender, EventArgs e)
        {
            int index = m_selectedMarker.Value - 1;
            double val = m_afSpectrum.ADemodGraph.Markers[index].X;

            this.SetX(index, val);

        }

        /// <summary>
        /// Converts an absolute graph X into the mode's X. In Delta mode the reference's absolute X
        /// is subtracted: marker 2 referencing marker 1 at 100 kHz and dragged to 150 kHz stores 50
        /// kHz.
        /// </summary>
        private void SetX(int index, double val)
        {
            // Normal and any other mode store the graph value unchanged.
            if ((MarkerMode)m_markerMode[index].Value == MarkerMode.Delta)
            {
                int index2 = m_markerRef[index].Value;
                double ref_x = m_markerXAbs[index2 - 1].Value;
                val = val - ref_x;
            }                      
            m_markerX[index].Value = val;
        }

        /// <summary>
        /// Shows or hides both cross-hair lines of marker i on all three graphs, including the two
        /// where it is hidden, so the setting holds if its trace later moves it.
        /// </summary>
        private void MarkerLines_ValueChanged(object sender, EventArgs e)
        {
            int i = m_markerLines.FindIndex(sender);
            bool value = m_markerLines[i].Value;
            ((BasicMarker)m_rfSpectrum.ADemodGraph.Markers[i]).DrawHLine = value;
            ((BasicMarker)m_rfSpectrum.ADemodGraph.Markers[i]).DrawVLine = value;

            ((BasicMarker)m_afSpectrum.ADemodGraph.Markers[i]).DrawHLine = value;
            ((BasicMarker)m_afSpectrum.ADemodGraph.Markers[i]).DrawVLine = value;

            ((BasicMarker)m_demodWaveform.ADemodGraph.Markers[i]).DrawHLine = value;
            ((BasicMarker)m_demodWaveform.ADemodGraph.Markers[i]).DrawVLine = value;
        }

        /// <summary>
        /// Remove runs before Activate. When the old and new markers share a window, the readout
        /// therefore ends up visible, and the reverse order would hide it.
        /// </summary>
        void SelectedMarker_ValueChanged(object sender, EventArgs e)
        {
            RemoveAnnotation((MarkerTrace_Stereo)this.m_markerTrace[m_selectedMarker.PreviousValue - 1].Value);

            ActivateAnnotation((MarkerTrace_Stereo)this.m_markerTrace[m_selectedMarker.Value - 1].Value);

            int i = m_selectedMarker.Value - 1;

            // Both markers are redrawn because MarkerDisplay passes the selected index to every
            // graph, so the previous marker's drawing changes too.
            MarkerDisplay(m_selectedMarker.PreviousValue - 1);
            MarkerDisplay(i);           
            MarkerXAnnotation(i);
            MarkerYAnnotation(i);
        }

        /// <summary>
        /// A new reference can change whether a delta marker is drawn as Delta or as Normal, as
        /// MarkerDisplay shows.
        /// </summary>
        private void MarkerRef_ValueChanged(object sender, EventArgs e)
        {
            int i = m_markerRef.FindIndex(sender);
            MarkerDisplay(i);
        }
        
        private void MarkerMode_ValueChanged(object sender, EventArgs e)
        {
            int i = m_markerMode.FindIndex(sender);

            // The readout is hidden only when the selected marker is turned off. The call after it
            // shows it in the selected marker's window only while the selected marker is on.
            if ((i == m_selectedMarker.Value - 1) &&
                    (MarkerMode)this.m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Off)
                RemoveAnnotation((MarkerTrace_Stereo)this.m_markerTrace[i].Value);


            if ((MarkerMode)this.m_markerMode[m_selectedMarker.Value - 1].Value != Agilent.SA.Types.MarkerMode.Off)
                ActivateAnnotation((MarkerTrace_Stereo)this.m_markerTrace[m_selectedMarker.Value - 1].Value);
            // The unit choice depends on the mode, so it is chosen again after every mode change.
            AssignYUnits(i);

            MarkerDisplay(i);
            UpdateMarkerXDisplay(i);
            UpdateMarkerYDisplay(i);

        }

        /// <summary>
        /// Chooses which alternative of the switchable Y parameter is active, from the mode and
        /// trace. In Delta mode the Fm1, Fm2, Am1, Fm, Am and Average traces choose 1, and others
        /// choose 2. Otherwise Average chooses 0 and every other trace chooses 2.
        /// </summary>
        private void AssignYUnits(int i)
        {
            MarkerTrace_Stereo trace = (MarkerTrace_Stereo)(this.m_markerTrace[i].Value);
            bool delta = (MarkerMode)this.m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta;
            if (delta)
            {
                m_markerY[i].ActiveParameterIndex = (trace == MarkerTrace_Stereo.Fm1 ||
                    trace == MarkerTrace_Stereo.Fm2 ||
                    trace == MarkerTrace_Stereo.Am1 ||
                    trace == MarkerTrace_Stereo.Fm ||
                    trace == MarkerTrace_Stereo.Am ||
                    trace == MarkerTrace_Stereo.Average) ? 1 : 2;
                    
            }
            else
            {
                m_markerY[i].ActiveParameterIndex = (trace == MarkerTrace_Stereo.Average) ? 0 : 2;
            }
        }

        /// <summary>
        /// A trace change can move the marker to another window, so units, drawing, position and
        /// readout text are all refreshed.
        /// </summary>
        private void MarkerTrace_ValueChanged(object sender, EventArgs e)
        {
            int i = m_markerTrace.FindIndex(sender);
            // Only the selected marker owns the readout, so only its old window's readout is
            // hidden, and its new window's shown while the marker is on, when the trace moves it.
            if (i == m_selectedMarker.Value - 1)
            {
                RemoveAnnotation((MarkerTrace_Stereo)this.m_markerTrace[i].PreviousValue);
                if ((MarkerMode)this.m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off)
                    ActivateAnnotation((MarkerTrace_Stereo)this.m_markerTrace[i].Value);
            }

            AssignYUnits(i);

            MarkerDisplay(i);
            UpdateMarkerXDisplay(i);
            UpdateMarkerYDisplay(i);
            MarkerXAnnotation(i);
            MarkerYAnnotation(i);
        }

        /// <summary>
        /// Hides marker i on the two graphs that don't host its trace, then draws it on the one
        /// that does. If Window returns anything other than 1, 2 or 3, all three graphs hide it and
        /// nothing is drawn.
        /// </summary>
        private void MarkerDisplay(int i)
        {
            MarkerMode m = (MarkerMode)this.m_markerMode[i].Value;
            MarkerTrace_Stereo t = (MarkerTrace_Stereo)this.m_markerTrace[i].Value;
            int win_num = MarkerStereoUtil.Window(t);

            if (win_num != 1)
            {
                m_rfSpectrum.ADemodGraph.MarkerDisplay(i, MarkerMode.Off, 0, 0, m_selectedMarker.Value - 1);
            }

            if (win_num != 2)
            {
                m_demodWaveform.ADemodGraph.MarkerDisplay(i, MarkerMode.Off, 0, 0, m_selectedMarker.Value - 1);
            }

            if (win_num != 3)
            {
                m_afSpectrum.ADemodGraph.MarkerDisplay(i, MarkerMode.Off, 0, 0, m_selectedMarker.Value - 1);
            }

            int index = m_markerRef[i].Value;

            // A delta marker whose reference lives in another window has no reference to measure
            // against on its own graph, so it is drawn as Normal there.
            if ((m == MarkerMode.Delta) &&
                (win_num != MarkerStereoUtil.Window((MarkerTrace_Stereo)this.m_markerTrace[index - 1].Value)))
                m = MarkerMode.Normal;

            switch (win_num)
            {
                case 1:
                    m_rfSpectrum.ADemodGraph.MarkerDisplay(i, m, 0, index, m_selectedMarker.Value - 1);
                    break;
                case 3:
                    m_afSpectrum.ADemodGraph.MarkerDisplay(i, m, 0, index, m_selectedMarker.Value - 1);
                    break;
                // The demod waveform graph also needs to know which demod trace is shown: Demod1
                // to Demod3 pass 1 to 3, and any other trace in window 2 passes 0.
                case 2:
                    int dm_index = 0;
                    if (t == MarkerTrace_Stereo.Demod1)
                        dm_index = 1;
                    if (t == MarkerTrace_Stereo.Demod2)
                        dm_index = 2;
                    if (t == MarkerTrace_Stereo.Demod3)
                        dm_index = 3;
                    
                    m_demodWaveform.ADemodGraph.MarkerDisplay(i, m, dm_index, index,  m_selectedMarker.Value - 1);
                    break;
            }
        }

        /// <summary>
        /// Bound to two arrays. FindIndex is negative when the sender is not a MarkerX element, so
        /// the index is looked up again in MarkerXFormatChanged, and the index is the same in both.
        /// </summary>
        private void MarkerX_ValueChanged(object sender, EventArgs e)
        {
            int i = m_markerX.FindIndex(sender);          
            if (i < 0)
                i = m_data.SafeGet<IBooleanParameterArray>("MarkerXFormatChanged").FindIndex(sender);
            // A NaN X is left off the readout, and the previous text stays.
            if (!double.IsNaN(m_markerX[i].Value))
                MarkerXAnnotation(i);
        }

        void markerXAbsValueChanged(object sender, EventArgs e)
        {
            int i = m_markerXAbs.FindIndex(sender);
            UpdateMarkerXDisplay(i);
        }

        /// <summary>
        /// Every graph gets the absolute X, hidden ones included, so a marker that moves windows
        /// already has the right position.
        /// </summary>
        private void UpdateMarkerXDisplay(int i)
        {
            double xabs = m_markerXAbs[i].Value;

            m_rfSpectrum.ADemodGraph.Markers[i].X = xabs;
            m_afSpectrum.ADemodGraph.Markers[i].X = xabs;
            m_demodWaveform.ADemodGraph.Markers[i].X = xabs;
        }

        /// <summary>
        /// Marker i's Y changed. When the measurement reports marker i as an active reference, the
        /// index it returns is redrawn as well, because a delta marker's drawn Y adds its
        /// reference's Y.
        /// </summary>
        private void MarkerY_ValueChanged(object sender, EventArgs e)
        {
            int i = m_markerY.FindIndex(sender);
            UpdateMarkerYDisplay(i);
            int reference_index;
            if (m_meas.IsMarkerAnActiveReference(i, out reference_index))
            {
                UpdateMarkerYDisplay(reference_index);
            }
        }

        /// <summary>
        /// The AF spectrum graph gets values in dB (20·log10). For example, yabs 0.1 draws at -20.
        /// Log10 gives -Infinity for zero and NaN for negative values.
        /// </summary>
        private void UpdateMarkerYDisplay(int i)
        {
            double yabs = m_markerY[i].Value;
            if ((MarkerMode)this.m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta)
            {
                // Delta Y is relative, so the reference's Y is added back. For example, yabs 3
                // with ref_y 10 gives 13 on the RF and demod graphs and 3 + 20 = 23 on the AF
                // graph.
                int index = m_markerRef[i].Value - 1;
                double ref_y = m_markerY[index].Value;

                m_rfSpectrum.ADemodGraph.Markers[i].Y = yabs + ref_y;				
                m_afSpectrum.ADemodGraph.Markers[i].Y = yabs + 20 * Math.Log10(ref_y);
                m_demodWaveform.ADemodGraph.Markers[i].Y = yabs + ref_y;
            }
            else
            {
                m_rfSpectrum.ADemodGraph.Markers[i].Y = yabs;				
                m_afSpectrum.ADemodGraph.Markers[i].Y = (Math.Log10(yabs)) * 20;
                m_demodWaveform.ADemodGraph.Markers[i].Y = yabs;
            }
            MarkerYAnnotation(i);
        }

        /// <summary>
        /// Copies the single dirty flag to all three graphs at once.
        /// </summary>
        void DirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            bool val = m_dirtyMarker.Value;
            m_rfSpectrum.ADemodGraph.DirtyFlag = val;
            m_afSpectrum.ADemodGraph.DirtyFlag = val;
            m_demodWaveform.ADemodGraph.DirtyFlag = val;
        }

        /// <summary>
        /// Runs after each result set. A graph's markers are placed again only when its span
        /// changed, and only for markers that are on and on a trace drawn in that graph. Each flag
        /// is cleared afterwards, so this happens once per change.
        /// </summary>
        private void ResultsComplete(object sender, EventArgs e)
        {
            int n = (int)m_markerMode.Size;

            if (m_rfSpectrum.SpanChanged)
            {
                for (int i = 0 ; i < n ; i++)
                    if ((MarkerMode)this.m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off &&
                            (MarkerTrace_Stereo)this.m_markerTrace[i].Value == MarkerTrace_Stereo.Average)
                    {
                        // Delta markers use the absolute X, because their MarkerX holds only an
                        // offset.
                        if ((MarkerMode)this.m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta)
                            m_rfSpectrum.ADemodGraph.Markers[i].X = m_markerXAbs[i].Value;
                        else
                            m_rfSpectrum.ADemodGraph.Markers[i].X = m_markerX[i].Value;
                            
                    }
                m_rfSpectrum.SpanChanged = false;
            }

            // On the AF spectrum, only the Fm1, Fm2, Am1, Am and Fm traces are placed again.
            if (m_afSpectrum.SpanChanged)
            {
                for (int i = 0 ; i < n ; i++)
                    if ((MarkerMode)this.m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off)
                    {
                        if ((MarkerTrace_Stereo)this.m_markerTrace[i].Value == MarkerTrace_Stereo.Fm1 ||
                            (MarkerTrace_Stereo)this.m_markerTrace[i].Value == MarkerTrace_Stereo.Fm2 ||
                            (MarkerTrace_Stereo)this.m_markerTrace[i].Value == MarkerTrace_Stereo.Am1 ||
                            (MarkerTrace_Stereo)this.m_markerTrace[i].Value == MarkerTrace_Stereo.Am ||
                            (MarkerTrace_Stereo)this.m_markerTrace[i].Value == MarkerTrace_Stereo.Fm)
                        {
                            m_afSpectrum.ADemodGraph.Markers[i].X = ((MarkerMode)this.m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta) ? m_markerXAbs[i].Value : m_markerX[i].Value;
                        }
                    }
                m_afSpectrum.SpanChanged = false;
            }

            // On the demod waveform, only the Demod and Demod1 to Demod3 traces are placed again,
            // and any other trace is skipped.
            if (m_demodWaveform.SpanChanged)
            {
                for (int i = 0 ; i < n ; i++)
                    if ((MarkerMode)this.m_markerMode[i].Value != Agilent.SA.Types.MarkerMode.Off)
                    {
                        switch ((MarkerTrace_Stereo)this.m_markerTrace[i].Value)
                        {
                            case MarkerTrace_Stereo.Demod: case MarkerTrace_Stereo.Demod1: case MarkerTrace_Stereo.Demod3: case MarkerTrace_Stereo.Demod2:
                                m_demodWaveform.ADemodGraph.Markers[i].X = ((MarkerMode)this.m_markerMode[i].Value == Agilent.SA.Types.MarkerMode.Delta) ? m_markerXAbs[i].Value : m_markerX[i].Value;
                                break;

                        }
                    }
                m_demodWaveform.SpanChanged = false;
            }
        }

        /// <summary>
        /// Writes the first readout line, such as "Mkr2 &lt;X&gt;" or "ΔMkr2 &lt;X&gt;", into the
        /// window of marker i's trace. Markers that are not selected, and markers that are off,
        /// leave the text unchanged.
        /// </summary>
        private void MarkerXAnnotation(int i)
        {
            if (i != m_selectedMarker.Value - 1)
                return;
            
            int window_num = MarkerStereoUtil.Window((MarkerTrace_Stereo)this.m_markerTrace[i].Value);            
            MarkerMode mode = (MarkerMode)this.m_markerMode[i].Value;

            if (mode == MarkerMode.Off)
                return;
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            if (mode == MarkerMode.Delta)
                s.Append("Δ");
            s.Append("Mkr");
            s.Append(i + 1);
            s.Append(" ");
            s.Append(m_markerX[i].FormattedValue);

            switch (window_num)
            {
                case 1:
                    m_rfSpectrum.ADemodGraph.MarkerReadOut.FirstLineText.FormatedString = s.ToString();
                    break;
                case 2:
                    m_demodWaveform.ADemodGraph.MarkerReadOut.FirstLineText.FormatedString = s.ToString();
                    break;
                case 3:
                     m_afSpectrum.ADemodGraph.MarkerReadOut.FirstLineText.FormatedString = s.ToString();
                    break;
            }
        }

        /// <summary>
        /// Writes the formatted Y as the second readout line, under the same selected-and-on rule
        /// as MarkerXAnnotation.
        /// </summary>
        private void MarkerYAnnotation(int i)
        {
            if (i != m_selectedMarker.Value - 1)
                return;
            int window_num = MarkerStereoUtil.Window((MarkerTrace_Stereo)this.m_markerTrace[i].Value);            
            MarkerMode mode = (MarkerMode)this.m_markerMode[i].Value;

            if (mode == MarkerMode.Off)
                return;

            switch (window_num)
            {
                case 1:
                    m_rfSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerY[i].FormattedValue;
                    break;
                case 2:
                    m_demodWaveform.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerY[i].FormattedValue;
                    break;
                case 3:
                    m_afSpectrum.ADemodGraph.MarkerReadOut.SecondLineText.FormatedString = m_markerY[i].FormattedValue;
                    break;
            }
        }

        /// <summary>
        /// Hides the readout of the window that the trace maps to. A trace that maps to no window
        /// does nothing.
        /// </summary>
        private void RemoveAnnotation(MarkerTrace_Stereo trace)
        {
            switch (MarkerStereoUtil.Window(trace))
            {
                case 1:
                    m_rfSpectrum.ADemodGraph.MarkerReadOut.Visible = false;
                    break;
                case 2:
                    m_demodWaveform.ADemodGraph.MarkerReadOut.Visible = false;
                    break;
                case 3:
                     m_afSpectrum.ADemodGraph.MarkerReadOut.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Shows the readout in the trace's window. This only sets visibility; the readout text
        /// comes from MarkerXAnnotation and MarkerYAnnotation.
        /// </summary>
        private void ActivateAnnotation(MarkerTrace_Stereo trace)
        {
            switch (MarkerStereoUtil.Window(trace))
            {
                case 1:
                    m_rfSpectrum.ADemodGraph.MarkerReadOut.Visible = true;
                    break;
                case 2:
                    m_demodWaveform.ADemodGraph.MarkerReadOut.Visible = true;
                    break;
                case 3:
                    m_afSpectrum.ADemodGraph.MarkerReadOut.Visible = true;
                    break;
            }
        }
    }

}
