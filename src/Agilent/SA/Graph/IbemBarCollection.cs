/*
 * Holds an ordered list of power-density bars and a value array of the same length. UpdateBars
 * checks that the array length matches the bar count and stores the array. DrawAllBars then copies
 * each value into its bar and draws it with the bar count and its index, so bars lay themselves
 * out by position. The array is set only by UpdateBars, so it must be called before the first draw
 * and again after the bar count changes.
 */
namespace Agilent.SA.Graph
{
    using System;
    using System.Collections;
    using System.Drawing;

    public class IbemBarCollection
    {
        private double[] m_barTrace;
        /// <summary>
        /// Untyped list whose entries are always cast to IbemPowerDensityBar.
        /// </summary>
        private ArrayList m_barList = new ArrayList();
        private bool m_visible = true;

        //***********************************************************************
        /// <summary>Initializes a new instance of the IbemBarCollection class.</summary>
        //***********************************************************************

        public IbemBarCollection()
        {
        }

        public void AddBar()
        {
            // Adds one bar without touching the stored values, so UpdateBars must be called again
            // with a longer array before drawing.
            this.m_barList.Add(new IbemPowerDensityBar());
        }

        //***********************************************************************
        /// <summary>Paint each power density bar.</summary>
        ///
        /// <param name="g">   The Graphics to process.</param>
        /// <param name="map"> The map.</param>
        //***********************************************************************

        public void DrawAllBars(Graphics g, CoordMap map)
        {
            // The bar count drives the loop, so the stored array must have at least as many
            // entries.
            if (this.m_visible)
            {
                for (int i = 0; i < this.m_barList.Count; i++)
                {
                    ((IbemPowerDensityBar)this.m_barList[i]).Value = this.m_barTrace[i];
                    ((IbemPowerDensityBar)this.m_barList[i]).Draw(g, map, this.m_barList.Count, i);
                }
            }
        }

        //***********************************************************************
        /// <summary>Updates the bars.</summary>
        ///
        /// <param name="barTrace"> The bar trace.</param>
        //***********************************************************************

        public void UpdateBars(double[] barTrace)
        {
            // A mismatch throws, and the previous array is kept; for example, 4 values for 5 bars
            // is rejected.
            if (barTrace.Length != this.m_barList.Count)
            {
                throw new Exception("IbemBarCollection.DrawAllBars(***): length of bars and input trace is deference!");
            }
            // The caller's array is kept by reference, so later changes to it show up on the next
            // draw.
            this.m_barTrace = barTrace;
        }

        //***********************************************************************
        /// <summary>Change color theme for each bar.</summary>
        ///
        /// <param name="theme"> The theme.</param>
        //***********************************************************************

        public void ChangeColorTheme(ColorThemes theme)
        {
            for (int i = 0; i < this.m_barList.Count; i++)
            {
                ((IbemPowerDensityBar)this.m_barList[i]).ChangeColorTheme(theme);
            }
        }

        //***********************************************************************
        /// <summary>Gets or sets the IbemPowerDensityBar at the specified index.</summary>
        ///
        /// <value> The IbemPowerDensityBar.</value>
        //***********************************************************************

        public IbemPowerDensityBar this[int index]
        {
            get { return (IbemPowerDensityBar)this.m_barList[index]; }
            set { this.m_barList[index] = value; }
        }

        //***********************************************************************
        /// <summary>Gets or sets the number of bars.</summary>
        ///
        /// <value> The count.</value>
        //***********************************************************************

        public int Count
        {
            get { return this.m_barList.Count; }
            set
            {
                // A different count discards every existing bar and builds fresh ones, losing any
                // themes or settings applied to them; setting the same count changes nothing.
                if (this.m_barList.Count != value)
                {
                    this.m_barList.Clear();
                    for (int i = 0; i < value; i++)
                    {
                        this.m_barList.Add(new IbemPowerDensityBar());
                    }
                }
            }
        }

        //***********************************************************************
        /// <summary>Gets the bar trace.</summary>
        ///
        /// <value> The bar trace.</value>
        //***********************************************************************

        public double[] BarTrace
        {
            // Returns the last array accepted by UpdateBars, or null before the first call.
            get { return m_barTrace; }
        }

        //***********************************************************************
        /// <summary>Gets or sets the visible.</summary>
        ///
        /// <value> The visible.</value>
        //***********************************************************************

        public bool Visible
        {
            get { return this.m_visible; }
            set { this.m_visible = value; }
        }
    }
}
