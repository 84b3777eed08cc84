/*
 * Paints DataGrid text cells so that the row whose number equals MaxIndex stands out in a
 * highlight colour. When a metrics display has been attached, it supplies both colours
 * (MetricsYellowColor for that row, MetricsTextColor for the others); otherwise yellow and white
 * are used. Both properties are set-only, and drawing is delegated to the base text-box column
 * with the replaced foreground brush.
 */
using System;
using System.Drawing;

using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WcdmaEnums;

using Keysight.SA.Data;

using Agilent.SA.Framework;
using Agilent.SA.Framework.Core;
using Agilent.SA.Framework.Database.ObjectModel;
using Agilent.SA.Framework.Database.ObjectModel.Client;
using Agilent.SA.Framework.Database.PropertyEditor;
using Agilent.SA.Framework.Database.PropertyEditor.Client;
using Agilent.SA.Framework.DevTools;
using Agilent.SA.Framework.InstCommon;
using Agilent.SA.Framework.InstCommon.Client;
using Agilent.SA.Framework.Services;
using Agilent.SA.Framework.Services.Client;
using Agilent.SA.Framework.Services.PropertyEditor;
using Agilent.SA.Framework.Services.PropertyEditor.Client;
using Agilent.SA.Framework.UI;
using Agilent.SA.Framework.UI.Client;



namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Grid column style that draws the row with the highest metric in yellow.
	/// </summary>
	public class SummaryGridColumnStyle : System.Windows.Forms.DataGridTextBoxColumn
	{
		/// <summary>
		/// Until MaxIndex is set, this is 0, so row 0 is highlighted.
		/// </summary>
		private int m_MaxIndex;
		private MetricsDisplayBase m_metricsDisplayBase;
		
		/// <summary>
		/// Max Index.
		/// </summary>
		public int MaxIndex 
		{ 
			set { m_MaxIndex = value; }
		}

		/// <summary>
		/// Displays highest metrics in yellow.
		/// </summary>
		internal MetricsDisplayBase MetricsDisplayBase 
		{ 
			set { m_metricsDisplayBase = value; }
		}

		/// <summary>
		/// Draws the datagrid's cells.
		/// </summary>
		protected override void Paint(Graphics g,Rectangle bounds,System.Windows.Forms.CurrencyManager source,int rowNum,Brush backBrush,Brush foreBrush,bool alignToRight)
		{
			// Highest metric in yellow.
			if (rowNum == m_MaxIndex)
			{
				// Without an attached display, plain yellow and white are the fallback colours.
				if (m_metricsDisplayBase == null)
					foreBrush = new SolidBrush( Color.Yellow );
				else
					foreBrush = new SolidBrush( m_metricsDisplayBase.MetricsYellowColor );
			}
			else
			{
				if (m_metricsDisplayBase == null)
					foreBrush = new SolidBrush( Color.White );
				else
					foreBrush = new SolidBrush( m_metricsDisplayBase.MetricsTextColor );
			}

			// The foreground brush passed in is always replaced, while backBrush passes through
			// unchanged.
			base.Paint( g, bounds, source, rowNum, backBrush, foreBrush, alignToRight );
		}
	}
}
