/*
 * Draws a frequency-conversion diagram onto a PictureBox's Graphics. The diagram has a horizontal
 * frequency axis, an arrowed vertical axis, and vertical LO, IF and RF marker lines placed in
 * proportion to a maximum frequency. The abstract base reads frequencies from the data dictionary
 * and pixel geometry from the picture box, then draws the axes. The derived class computes the
 * maximum frequency and draws the markers. In fixed mode each signal gets a single line; in swept
 * mode the LO mode decides whether the LO or the IF is the single line, while the other, and RF,
 * get start/stop pairs.
 */
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    [System.ComponentModel.DesignerCategory("")]
    internal abstract class FreqDiagramPainter : IFrequencyDiagramPainter
    {
        #region Fields

        /// <summary>
        /// Source of every frequency and of the frequency-mode parameter; GetParameters reads it
        /// again on each Draw.
        /// </summary>
        protected IDataDictionary m_Data;
        protected PictureBox m_FreqPicBox;
        protected IEnumParameter m_FreqMode;
        protected double m_RFStart;
        protected double m_RFStop;
        protected double m_LOStart;
        protected double m_LOStop;
        protected double m_IFStart;
        protected double m_IFStop;
        protected double m_RFFixed;
        protected double m_LOFixed;
        protected double m_IFFixed;
        /// <summary>
        /// Pixel points: Left is the axis origin at the bottom left, Top is the tip of the vertical
        /// axis, Right is the end of the horizontal axis, and Topy2 is a reference height that
        /// marker line tops are offset from.
        /// </summary>
        protected int m_Leftx;
        protected int m_Lefty;
        protected int m_Topx;
        protected int m_Topy;
        protected int m_Topy2;
        protected int m_Rightx;
        protected int m_Righty;
        protected int m_Width;
        protected int m_Height;
        /// <summary>
        /// Frequency mapped to the right end of the horizontal axis; only CalculateMaxFreq sets it,
        /// and it is zero until that runs.
        /// </summary>
        protected double m_MaxFreq;

        #endregion

        #region ctor

        protected FreqDiagramPainter(IDataDictionary data, PictureBox pictureBox)
        {
            m_Data = data;
            m_FreqPicBox = pictureBox;

            m_FreqMode = data.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
        }

        #endregion
        #region Methods

        /// <summary>
        /// Implementations must set m_MaxFreq from the values that GetParameters has loaded.
        /// </summary>
        protected abstract void CalculateMaxFreq();

        /// <summary>
        /// Geometry is taken as fractions of the box size; for example, a 400x200 box gives origin
        /// (20,180), vertical axis tip (20,10), horizontal axis end (380,180) and Topy2 40.
        /// </summary>
        protected virtual void GetParameters()
        {
            m_RFStart = NoiseFigureFunctions.GetRFStartFrequency(m_Data);
            m_RFStop = NoiseFigureFunctions.GetRFStopFrequency(m_Data);
            m_IFStart = NoiseFigureFunctions.GetIFStartFrequency(m_Data);
            m_IFStop = NoiseFigureFunctions.GetIFStopFrequency(m_Data);
            m_IFFixed = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data).Value;

            m_LOStart = NoiseFigureFunctions.GetLOStartFrequency(m_Data);
            m_LOStop = NoiseFigureFunctions.GetLOStopFrequency(m_Data);
            m_LOFixed = NoiseFigureFunctions.GetCurrentLOFixedFreq(m_Data).Value;
            m_RFFixed = NoiseFigureFunctions.GetRFFixedFrequency(m_Data);

            m_Width = m_FreqPicBox.Width;
            m_Height = m_FreqPicBox.Height;

            m_Leftx = (int)(0.05 * m_Width);
            m_Lefty = (int)(0.9 * m_Height);
            m_Topx = (int)(0.05 * m_Width);
            m_Topy = (int)(0.05 * m_Height);
            m_Topy2 = (int)(0.2 * m_Height);
            m_Rightx = (int)(0.95 * m_Width);
            m_Righty = (int)(0.9 * m_Height);
        }

        /// <summary>
        /// Draws the horizontal and vertical axes from the origin, then two 5-pixel strokes that
        /// form an arrowhead at the tip of the vertical axis.
        /// </summary>
        protected virtual void DrawAxes(Graphics g)
        {
            g.DrawLine(Pens.Black, m_Leftx, m_Lefty, m_Rightx, m_Righty);
            g.DrawLine(Pens.Black, m_Leftx, m_Lefty, m_Topx, m_Topy);
            g.DrawLine(Pens.Black, m_Topx - 5, m_Topy + 5, m_Topx, m_Topy);
            g.DrawLine(Pens.Black, m_Topx, m_Topy, m_Topx + 5, m_Topy + 5);
        }

        /// <summary>
        /// Parameters are reloaded before drawing, so frequency changes and picture box resizes are
        /// picked up on each call.
        /// </summary>
        public virtual void Draw(Graphics g)
        {
            GetParameters();

            DrawAxes(g);
        }

        /// <summary>
        /// When the values compare equal, or freq1 is NaN, freq2 is returned.
        /// </summary>
        protected double MaxOf(double freq1, double freq2)
        {
            return freq1 > freq2 ? freq1 : freq2;
        }
        #endregion
    }

    [System.ComponentModel.DesignerCategory("")]
    internal class FreqConverterDiagramPainter: FreqDiagramPainter
    {
        #region Fields

        /// <summary>
        /// Read under the key "LOFreqMode"; in swept mode, Internal means the LO is fixed and the
        /// IF sweeps, otherwise the LO sweeps and the IF is fixed.
        /// </summary>
        private IEnumParameter m_LOMode;

        #endregion

        #region ctor

        public FreqConverterDiagramPainter(IDataDictionary data, PictureBox pictureBox)
            : base(data, pictureBox)
        {
            m_LOMode = m_Data.SafeGet<IEnumParameter>("LOFreqMode");
        }

        #endregion

        /// <summary>
        /// Fixed mode uses the largest fixed frequency with no margin, so that marker lands exactly
        /// on the axis end; swept mode adds 10% headroom. For example, RF 1–3 GHz, Internal LO at 4
        /// GHz and IF 1–3 GHz give a maximum of 4, so m_MaxFreq is 4.4 GHz.
        /// </summary>
        protected override void CalculateMaxFreq()
        {
            if ((NoiseFigureEnums.FreqMode)m_FreqMode.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                m_MaxFreq = MaxOf(m_LOFixed, MaxOf(m_RFFixed, m_IFFixed));
            }
            else
            {
                double maxSweptStartStopFreq;
                double maxOtherFreq;
                double maxIFFreq;
                maxSweptStartStopFreq = MaxOf(m_RFStart, m_RFStop);
                // This branch picks the same fixed/swept roles for LO and IF that Draw uses when
                // drawing them.
                if ((ExtLOMode)m_LOMode.Value == ExtLOMode.Internal)
                {
                    maxOtherFreq = m_LOFixed;
                    maxIFFreq = MaxOf(m_IFStart, m_IFStop);
                }
                else
                {
                    maxOtherFreq = MaxOf(m_LOStart, m_LOStop);
                    maxIFFreq = m_IFFixed;
                }
                m_MaxFreq = 1.1 * MaxOf(maxSweptStartStopFreq, MaxOf(maxIFFreq, maxOtherFreq));
            }
        }

        /// <summary>
        /// base.Draw must come first because it loads the frequencies that CalculateMaxFreq reads.
        /// Each marker x is m_Leftx plus f/m_MaxFreq times the axis width, truncated; in a 400-wide
        /// box the axis is 360 pixels, so a 4 GHz LO against 4.4 GHz sits at 20 + 327 = 347.
        /// </summary>
        public override void Draw(Graphics g)
        {
            base.Draw(g);
            CalculateMaxFreq();
            // Line heights separate the signals: LO rises to Topy2-5 with its label near the top,
            // while IF stops at Topy2+5 and RF at Topy2+20 with labels below the axis at 92%
            // height.
            if ((NoiseFigureEnums.FreqMode)m_FreqMode.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                // LO line and text
                int i = m_Leftx + (int)((m_LOFixed / m_MaxFreq) * (m_Rightx - m_Leftx));
                g.DrawLine(Pens.Black, i, m_Lefty, i, m_Topy2 - 5);
                // A second line one pixel to the left draws the single LO marker two pixels wide.
                g.DrawLine(Pens.Black, i - 1, m_Lefty, i - 1, m_Topy2 - 5);
                g.DrawString("LO", new Font("Arial", 10), Brushes.Black, i - 10, (float)(m_Height * 0.05) - 5f);
                //IF line and text
                int j = m_Leftx + (int)(m_IFFixed / m_MaxFreq * (m_Rightx - m_Leftx));
                g.DrawLine(Pens.Purple, j, m_Lefty, j, m_Topy2 + 5);
                g.DrawString("IF", new Font("Arial", 10), Brushes.Purple, -10 + j, (float)(m_Height * 0.92));
                // RF line and text
                int k = m_Leftx + (int)(m_RFFixed / m_MaxFreq * (m_Rightx - m_Leftx));
                g.DrawLine(Pens.Blue, k, m_Lefty, k, m_Topy2 + 20);
                g.DrawString("RF", new Font("Arial", 10), Brushes.Blue, -10 + k, (float)(m_Height * 0.92));
            }
            else // swept mode
            {
                if ((ExtLOMode)m_LOMode.Value == ExtLOMode.Internal)//Fixed LO
                {
                    // LO line and text
                    int i = m_Leftx + (int)((m_LOFixed / m_MaxFreq) * (m_Rightx - m_Leftx));
                    g.DrawLine(Pens.Black, i, m_Lefty, i, m_Topy2 - 5);
                    g.DrawLine(Pens.Black, i - 1, m_Lefty, i - 1, m_Topy2 - 5);
                    g.DrawString("LO", new Font("Arial", 10), Brushes.Black, i - 10, (float)(m_Height * 0.05) - 5f);
                    //IF line and text
                    int j = m_Leftx + (int)(m_IFStart / m_MaxFreq * (m_Rightx - m_Leftx));
                    int ja = m_Leftx + (int)(m_IFStop / m_MaxFreq * (m_Rightx - m_Leftx));
                    g.DrawLine(Pens.Purple, j, m_Lefty, j, m_Topy2 + 5);
                    g.DrawLine(Pens.Purple, ja, m_Lefty, ja, m_Topy2 + 5);
                    // The label sits midway between the start and stop lines, moved 10 pixels left
                    // to roughly centre the text.
                    g.DrawString("IF", new Font("Arial", 10), Brushes.Purple, -10 + j + (ja - j) / 2, (float)(m_Height * 0.92));
                }
                else
                {
                    //LO
                    int i = m_Leftx + (int)(m_LOStart / m_MaxFreq * (m_Rightx - m_Leftx));
                    int j = m_Leftx + (int)(m_LOStop / m_MaxFreq * (m_Rightx - m_Leftx));
                    g.DrawLine(Pens.Black, i, m_Lefty, i, m_Topy2 - 5);
                    g.DrawLine(Pens.Black, j, m_Lefty, j, m_Topy2 - 5);
                    g.DrawString("LO", new Font("Arial", 10), Brushes.Black, -10 + i + (j - i) / 2, (float)(m_Height * 0.05) - 5f);
                    //IF line and text
                    int k = m_Leftx + (int)(m_IFFixed / m_MaxFreq * (m_Rightx - m_Leftx));
                    g.DrawLine(Pens.Purple, k, m_Lefty, k, m_Topy2 + 5);
                    // The fixed IF marker is likewise drawn two pixels wide.
                    g.DrawLine(Pens.Purple, k - 1, m_Lefty, k - 1, m_Topy2 + 5);
                    g.DrawString("IF", new Font("Arial", 10), Brushes.Purple, k - 10, (float)(m_Height * 0.92));
                }
                // In swept mode RF is drawn as a start/stop pair in both LO modes.
                int g2 = m_Leftx + (int)(m_RFStart / m_MaxFreq * (m_Rightx - m_Leftx));
                int i2 = m_Leftx + (int)(m_RFStop / m_MaxFreq * (m_Rightx - m_Leftx));
                g.DrawLine(Pens.Blue, g2, m_Lefty, g2, m_Topy2 + 20);
                g.DrawLine(Pens.Blue, i2, m_Lefty, i2, m_Topy2 + 20);
                g.DrawString("RF", new Font("Arial", 10), Brushes.Blue, -10 + g2 + (i2 - g2) / 2, (float)(m_Height * 0.92));
            }
        }
    }


}
