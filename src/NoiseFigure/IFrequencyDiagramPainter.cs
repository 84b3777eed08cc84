using System.Drawing;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Interface to support frequency diagram drawing.
    /// </summary>
    interface IFrequencyDiagramPainter
    {
        /// <summary>
        /// Main drawing function of frequency diagram.
        /// </summary>
        void Draw(Graphics g);
    }
}
