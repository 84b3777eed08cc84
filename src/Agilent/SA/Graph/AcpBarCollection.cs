/*
 * Holds a list of power density bars and the array of values they show. Set the bar count with
 * Count or AddBar, pass a trace of exactly that length to UpdateBars, then call DrawAllBars.
 * DrawAllBars copies each trace value into the bar at the same index before drawing it. It also
 * passes the total count and the index, so each bar can place itself.
 */
using System;
using System.Collections;
using Agilent.SA.Graph;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Agilent.SA.Graph
{
	public class AcpBarCollection
	{
		private ArrayList m_barList = new ArrayList();
		private double[] m_barTrace;
		private bool m_visible = true;

		public AcpBarCollection()
		{
		}

		public void AddBar()
		{
			m_barList.Add(new AcpPowerDensityBar());
		}

		/// <summary>
		/// Does nothing when Visible is false. Otherwise bar i takes m_barTrace[i], so the stored
		/// trace must still match the current count.
		/// </summary>
		public void DrawAllBars(Graphics g, CoordMap map)
		{
			if(m_visible)
			{
				for(int i = 0; i < m_barList.Count ; i++)
				{					
					((AcpPowerDensityBar)m_barList[i]).Value = m_barTrace[i];
					((AcpPowerDensityBar)m_barList[i]).Draw(g, map, m_barList.Count, i);
				}
			}
		}

		public void UpdateBars(double[] barTrace)
		{
			// The length check keeps DrawAllBars from reading past the trace or leaving bars
			// without a value. For example, 5 bars with a 4-element trace throws here.
			if(barTrace.Length != m_barList.Count)
			{
				throw new Exception("AcpBarCollection.DrawAllBars(***): length of bars and input trace is deference!");
			}
			// The caller's array is kept, not copied.
			m_barTrace = barTrace;
		}

		public void ChangeColorTheme(ColorThemes theme)
		{
			for(int i = 0 ; i < m_barList.Count ; i++)
			{
				((AcpPowerDensityBar)m_barList[i]).ChangeColorTheme(theme);
			}
		}
		public AcpPowerDensityBar this[int index]
		{
			get {return (AcpPowerDensityBar)m_barList[index];}
			set {m_barList[index] = value;}
		}

		public int Count
		{
			get {return m_barList.Count;}
			set 
			{
				// Any change of count discards every existing bar and creates new ones. Setting
				// the same count keeps the existing bars.
				if(m_barList.Count!=value)
				{
					m_barList.Clear();
					for(int i = 0 ; i < value ; i ++)
					{
						m_barList.Add(new AcpPowerDensityBar());
					}
				}
			}
		}

		public double[] BarTrace
		{
			get {return m_barTrace;}
		}

		public bool Visible
		{
			get {return m_visible;}
			set {m_visible = value;}
		}
	}
}
