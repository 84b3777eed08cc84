using System;
using Keysight.SA.Data;
using Agilent.SA.Measurements.StateFactories;

namespace Agilent.SA.GPSA
{
    public partial class LimitTableEditPanel
    {
        /// <summary>
        /// The selected limit (one-based) gets the points of the limit whose key was pressed
        /// (index 0 is Limit 1).
        /// </summary>
        private void CopyFromLimit(int index)
        {
            LimitUiFunctionality.CopyLimit(m_data, (m_data["SelectedLimit"] as IIntParameter).Value, index + 1);
        }

        /// <summary>
        /// The selected limit is rebuilt from the trace whose key was pressed (index 0 is Trace 1).
        /// </summary>
        private void BuildFromTrace(int index)
        {
            LimitUiFunctionality.BuildFromTrace(m_data, (m_data["SelectedLimit"] as IIntParameter).Value, index + 1);
        }

        /// <summary>
        /// Fits center frequency and span to the selected limit's X points (first is lowest,
        /// last is highest) with an eighth of their width on each side; a single frequency only
        /// widens the span to take it in.
        /// </summary>
        private void ScaleXAxis(object sender, EventArgs e)
        {
            int index = (m_data["SelectedLimit"] as IIntParameter).Value - 1;
            ParameterList points = (m_data["LimitX"] as IListParameterArray)[index].Value;
            if (points.Count == 0)
                return;
            double min = Convert.ToDouble(points[0]);
            double max = Convert.ToDouble(points[points.Count - 1]);
            IFrequencyParameter cf = m_data["Center Frequency"] as IFrequencyParameter;
            IFrequencyParameter span = m_data["Span"] as IFrequencyParameter;
            double low = Math.Min(min, cf.Value - span.Value / 2);
            double high = Math.Max(max, cf.Value + span.Value / 2);
            if (min != max)
            {
                low = min - (max - min) * 0.125;
                high = max + (max - min) * 0.125;
            }
            cf.Value = (low + high) * 0.5;
            span.Value = high - low;
        }
    }
}
