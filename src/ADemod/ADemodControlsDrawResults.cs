using System;
using System.Windows.Forms;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
    // DrawResults of the RF spectrum, demod waveform and AF spectrum panes, which the view containers call on
    // each redraw: each pane puts its traces from the data dictionary on its graph.
    internal static class ADemodTraceDrawing
    {
        /// <summary>Puts the y values against the x values on the graph's trace; an empty or mismatched pair leaves it.</summary>
        public static void Show(ChpGraph graph, int trace, SAListParameter<double> x, SAListParameter<float> y)
        {
            if (x == null || y == null || x.Value.Length < 2 || x.Value.Length != y.Value.Length)
                return;
            double[] xs = x.Value;
            float[] ys = y.Value;
            double[] values = new double[ys.Length];
            for (int i = 0; i < ys.Length; i++)
                values[i] = ys[i];
            graph.Traces[trace].Update(xs, values);
        }

        public static void Refresh(ChpGraph graph)
        {
            ControlsHelper.SafeBeginInvoke(graph, new MethodInvoker(() => graph.Refresh(RefreshType.Traces)));
        }
    }

    public partial class RFSpectrumControl
    {
        public void DrawResults()
        {
            ADemodTraceDrawing.Show(m_aDemodGraph, 0, m_rfSpectrumX, m_rfSpectrumY);
            ADemodTraceDrawing.Refresh(m_aDemodGraph);
        }
    }

    public partial class DemodWaveformControl
    {
        /// <summary>The current, average, max hold and min hold traces of the shown channel (PM in degrees when so set).</summary>
        public void DrawResults()
        {
            SAListParameter<float>[] traces = { m_demodTraceY, m_demodAvgTraceY, m_demodMaxTraceY, m_demodMinTraceY };
            if (m_demodType == DemodType.PM && m_yAxisUnit != null && (enumYAxisUnitPM)m_yAxisUnit.Value == enumYAxisUnitPM.Degrees)
                traces = new[] { m_demodTraceYInDeg, m_demodAvgTraceYInDeg, m_demodMaxTraceYInDeg, m_demodMinTraceYInDeg };
            else if (m_demodType == DemodType.Stereo)
            {
                switch ((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value)
                {
                    case ADemodViews_Stereo.Mono: traces = new[] { m_monoDemodTraceY, m_monoDemodAvgTraceY, m_monoDemodMaxTraceY, m_monoDemodMinTraceY }; break;
                    case ADemodViews_Stereo.Stereo: traces = new[] { m_stereoDemodTraceY, m_stereoDemodAvgTraceY, m_stereoDemodMaxTraceY, m_stereoDemodMinTraceY }; break;
                    case ADemodViews_Stereo.Left: traces = new[] { m_lDemodTraceY, m_lDemodAvgTraceY, m_lDemodMaxTraceY, m_lDemodMinTraceY }; break;
                    case ADemodViews_Stereo.Right: traces = new[] { m_rDemodTraceY, m_rDemodAvgTraceY, m_rDemodMaxTraceY, m_rDemodMinTraceY }; break;
                }
            }
            for (int i = 0; i < traces.Length; i++)
                ADemodTraceDrawing.Show(ADemodGraph, i, m_demodTraceX, traces[i]);
            ADemodTraceDrawing.Refresh(ADemodGraph);
        }
    }

    public partial class AFSpectrumControl
    {
        /// <summary>The AF spectrum of the shown channel (PM in degrees when so set).</summary>
        public void DrawResults()
        {
            SAListParameter<float> y = m_afSpectrumY;
            if (m_demodType == DemodType.PM && m_data.SafeGet<IEnumParameter>("YAxisUnit") != null
                && (enumYAxisUnitPM)m_data.SafeGet<IEnumParameter>("YAxisUnit").Value == enumYAxisUnitPM.Degrees)
                y = m_afSpectrumYInDeg;
            else if (m_demodType == DemodType.Stereo)
            {
                switch ((ADemodViews_Stereo)m_data.SafeGet<IEnumParameter>("View").Value)
                {
                    case ADemodViews_Stereo.Mono: y = m_monoSpectrumY; break;
                    case ADemodViews_Stereo.Stereo: y = m_stereoSpectrumY; break;
                    case ADemodViews_Stereo.Left: y = m_lSpectrumY; break;
                    case ADemodViews_Stereo.Right: y = m_rSpectrumY; break;
                }
            }
            ADemodTraceDrawing.Show(m_aDemodGraph, 0, m_afSpectrumX, y);
            ADemodTraceDrawing.Refresh(m_aDemodGraph);
        }
    }
}
