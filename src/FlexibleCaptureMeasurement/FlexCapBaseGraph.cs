/*
 * Shows the title display of the inherited spectral graph. The graph's title is turned on when it
 * is built, and TitleDisplay returns that title so other code can set its text or layout.
 */
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Spectrum;
using Agilent.SA.Utils;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Basic;
using Agilent.SA.Application.Controls;



namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class FlexCapBaseGraph : SpectralGraph
    {
        /// <summary>
        /// Returns the inherited m_title display itself, so changes made through it appear in the
        /// graph.
        /// </summary>
        public SimpleTextDisplay TitleDisplay
        {
            get
            {
                return m_title;
            }
        }

        public FlexCapBaseGraph()
            :base()
        {
            // The title display is made visible here, so every graph built from this class starts
            // with its title showing.
            m_title.Visible = true;

        }

    }
}
