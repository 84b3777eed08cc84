using System;
using System.Collections;
using System.Drawing;
using Agilent.SA.UIControls;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// A collection of the power density bar.
    /// </summary>
    public class IbspBarCollection
    {
        #region Member variables

        ArrayList m_barList = new ArrayList();// to store the bars.
        /// <summary>
        /// Stays null until UpdateBars is called, so no bars are drawn before that.
        /// </summary>
        double[] m_barTrace;
        bool m_visible = true;
        #endregion

        #region Public functions
        public IbspBarCollection()
        {
        }
        /// <summary>
        /// Add a bar in the collection.
        /// </summary>
        public void AddBar()
        {
            // A bar added here takes the default theme colors, not the theme last applied to the
            // collection.
            this.m_barList.Add(new IbspPowerDensityBar());
        }
        /// <summary>
        /// draw all bars in the collection.
        /// </summary>
        public void DrawAllBars(Graphics g, CoordMap map)
        {
            if (this.m_visible && m_barTrace != null)
            {
                // Each bar takes its value from the trace at the same index. The bar count and the
                // index are also passed to Draw.
                for (int i = 0; i < m_barList.Count && i < m_barTrace.Length; i++)
                {
                    ((IbspPowerDensityBar)(m_barList[i])).Value = m_barTrace[i];
                    ((IbspPowerDensityBar)(m_barList[i])).Draw(g, map, m_barList.Count, i);
                }
            }
        }

        /// <summary>
        /// Update the values of the bars.
        /// </summary>
        public void UpdateBars(double[] barTrace)
        {
            // The array is kept by reference, so changes the caller makes to it later show up at
            // the next draw.
            this.m_barTrace = barTrace;
            if (barTrace.Length != m_barList.Count)
            {
                throw new Exception("AcpBarCollection.DrawAllBars(***): length of bars and input trace is deference!");
            }
        }
        /// <summary>
        /// Change the color according to the theme input.
        /// </summary>
        public void ChangeColorTheme(ColorThemes theme)
        {
            // Only bars that exist now are recolored. Bars made later by Count or AddBar start on
            // the default theme.
            for (int i = 0; i < m_barList.Count; i++)
            {
                ((IbspPowerDensityBar)m_barList[i]).ChangeColorTheme(theme);
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Get or set the bar at a given index.
        /// </summary>
        public IbspPowerDensityBar this[int index]
        {
            get
            {
                return (IbspPowerDensityBar)m_barList[index];
            }
            set
            {
                m_barList[index] = (IbspPowerDensityBar)value;
            }
        }
        /// <summary>
        /// Get or set the count of bars.
        /// </summary>
        public int Count
        {
            get
            {
                return m_barList.Count;
            }
            set
            {
                // Any change in count throws away every bar with its settings and builds new
                // default bars. Setting the same count keeps them.
                if (m_barList.Count != value)
                {
                    m_barList.Clear();
                    for (int i = 0; i < value; i++)
                    {
                        m_barList.Add(new IbspPowerDensityBar());
                    }
                }
            }
        }
        /// <summary>
        /// Get the trace of bars.
        /// </summary>
        public double[] BarTrace
        {
            get
            {
                return m_barTrace;
            }
        }

        /// <summary>
        /// Visible if true.
        /// </summary>
        public bool Visible
        {
            get
            {
                return m_visible;
            }
            set
            {
                m_visible = value;
            }
        }

        #endregion

    }
}
