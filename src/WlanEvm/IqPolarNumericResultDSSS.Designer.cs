using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using MeasPresentationCommon;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.Common;

using Syncfusion.Tools.Windows;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Selection;
using SourceGrid.Cells.Models;

using Agilent.SA.UI.UIObjects;
using Agilent.SA.UI.PresentationObjects;
using Agilent.SA.Vsa.ObjectModel;
using Agilent.SA.Vsa.Graph.UI;
using Agilent.SA.GpsaTypes;
using Agilent.SA.UI.UIObjects.Viewers;

using Agilent.SA.GpsaEngine;
using Agilent.SA.UI.Style;

// Wlan DSSS IQ Vector NumericResult (Summary)
namespace Agilent.SA.Measurements.WlanEvm
{
	#region Class: IqPolarNumericResultDSSS
	/// <summary />
	[DesignerCategory( "" )]
	public class IqPolarNumericResultDSSS : ResultControl
	{
		///<summary>
		/// Required designer variable.
		///</summary>
		private System.ComponentModel.IContainer components;

		private WLANIqPolarNumericDisplayDSSS m_IqPolarNumericResult;

		/// <summary />
		public IqPolarNumericResultDSSS( IMeasurement parent )
		{
			InitializeComponent();

			m_ParentMeas = parent;
			m_data = ( (IDataContainer)m_ParentMeas ).DataDictionary;
			InitParameters();
			DefaultMetrics = m_IqPolarNumericResult;

			// Observes the DirtyMarker dataitem for changes to marker visibility.
			m_dirtyMarker = m_data.SafeGet<IBooleanParameter>( "DirtyMarker" );
		}

		/// <summary />
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Method
		/// <summary />
		private void InitializeComponent()
		{
			 m_IqPolarNumericResult = new WLANIqPolarNumericDisplayDSSS();

			 m_IqPolarNumericResult.DirtyMarkerFont = new Font("Arial", 30);

			// add to tab order
			this.Controls.Add( m_IqPolarNumericResult );

			this.Controls.SetChildIndex( m_IqPolarNumericResult, 0 );

			m_IqPolarNumericResult.Fail_Avg_EVM.Visible = false;
			m_IqPolarNumericResult.Fail_MAX_Freq.Visible = false;
			m_IqPolarNumericResult.Fail_Avg_1KChips.Visible = false;
		}

		/// <summary />
		private void InitParameters()
		{
			// Display results
			m_FreqErrorAvgHz = m_data.SafeGet<IFrequencyParameter>( NameStrings.FreqErrorAvgHz );
			m_FreqErrorMaxHz = m_data.SafeGet<IFrequencyParameter>( NameStrings.FreqErrorMaxHz );
		}

		/// <summary />
		public void ControlActivate()
		{
			EventConnectionManager.Add( m_dirtyMarker, DirtyMarkerValueChanged );
			DirtyMarkerValueChanged( this, EventArgs.Empty );
		}

		/// <summary />
		public void ControlInactivate()
		{
			EventConnectionManager.Remove( m_dirtyMarker );
		}

		////////////////////////////////////////////////////////////////////
		/// <summary />
		public void DrawResults()
		{
			UpdateColors();

			// display results
			m_IqPolarNumericResult.AVG_EVM.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.RmsEvmAvg, "Array", -1 ) );
			m_IqPolarNumericResult.MAX_EVM.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.RmsEvmMax, "Array", -1 ) );
			m_IqPolarNumericResult.AVG_PEAK.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.PeakEvmAvg, "Array", -1 ) );
			m_IqPolarNumericResult.MAX_PEAK.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.PeakEvmMax, "Array", -1 ) );

			// Check for large values
			m_IqPolarNumericResult.AVG_Freq.Text = m_FreqErrorAvgHz.FormattedValue;
			m_IqPolarNumericResult.MAX_Freq.Text = m_FreqErrorMaxHz.FormattedValue;

			m_IqPolarNumericResult.AVG_1KChips.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.ChipPeakEvmAvg, "Array", -1 ) );
			m_IqPolarNumericResult.MAX_1KChips.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.ChipPeakEvmMax, "Array", -1 ) );
			m_IqPolarNumericResult.AVG_Mag.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.RmsMagErrorAvg, "Array", -1 ) );
			m_IqPolarNumericResult.MAX_Mag.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.RmsMagErrorMax, "Array", -1 ) );
			m_IqPolarNumericResult.AVG_Phase.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.RmsPhaseErrorAvg, "Array", -1 ) );
			m_IqPolarNumericResult.MAX_Phase.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.RmsPhaseErrorMax, "Array", -1 ) );
			m_IqPolarNumericResult.AVG_Offset.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.IQOffsetAvg, "Array", -1 ) );
			m_IqPolarNumericResult.MAX_Offset.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.IQOffsetMax, "Array", -1 ) );
			m_IqPolarNumericResult.MAX_Avg_Power.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.AvgBurstPowerMax, "Array", -1 ) );
			m_IqPolarNumericResult.AVG_Avg_Power.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.AvgBurstPowerAvg, "Array", -1 ) );
			m_IqPolarNumericResult.MAX_Peak_Power.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.PeakBurstPowerMax, "Array", -1 ) );
			m_IqPolarNumericResult.AVG_Peak_Power.Text = string.Format( "{0:S}", Utilities.GetFormattedValue( m_data, NameStrings.PeakBurstPowerAvg, "Array", -1 ) );

			// Check for Limit Test
			LimitTest();

			Invalidate();
		}

		/// <summary />
		private void LimitTest()
		{
			m_RmsEvmFailStatus = m_data.SafeGet<IBooleanParameter>( NameStrings.RmsEvmFailStatus );
			m_FreqErrorFailStatus = m_data.SafeGet<IBooleanParameter>( NameStrings.FreqErrorFailStatus );
			m_ChipEVMFailStatus = m_data.SafeGet<IBooleanParameter>( NameStrings.ChipsEvmFailStatus );
			m_IQOffsetFailStatus = m_data.SafeGet<IBooleanParameter>( NameStrings.IQOffsetFailStatus );
			if( m_RmsEvmFailStatus.Value == false )
			{
				m_IqPolarNumericResult.Fail_Avg_EVM.Visible = false;
			}
			else
			{
				m_IqPolarNumericResult.Fail_Avg_EVM.Visible = true;
				m_IqPolarNumericResult.Fail_Avg_EVM.ForeColor = Color.Red;
			}

			if( m_FreqErrorFailStatus.Value == false )
			{
				m_IqPolarNumericResult.Fail_MAX_Freq.Visible = false;
			}
			else
			{
				m_IqPolarNumericResult.Fail_MAX_Freq.Visible = true;
				m_IqPolarNumericResult.Fail_MAX_Freq.ForeColor = Color.Red;
			}

			if( m_ChipEVMFailStatus.Value == false )
			{
				m_IqPolarNumericResult.Fail_Avg_1KChips.Visible = false;
			}
			else
			{
				m_IqPolarNumericResult.Fail_Avg_1KChips.Visible = true;
				m_IqPolarNumericResult.Fail_Avg_1KChips.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// DirtyMarker data item callback
		/// </summary>
		private void DirtyMarkerValueChanged( object sender, EventArgs e )
		{
			// Update the control with this data item.
			this.SafeBeginInvoke
			(
				delegate()
				{
					IDataDictionary myData = m_data;
					IBooleanParameter dataitem = myData.SafeGet<IBooleanParameter>( "DirtyMarker" );
					m_IqPolarNumericResult.DirtyMarker.Visible = dataitem.Value;
					m_IqPolarNumericResult.Invalidate( false );
				}
			);
		}

		/// <summary />
		private void UpdateColors()
		{
			BackColor = m_IqPolarNumericResult.MetricsBackColor;
		}
		#endregion Method

		#region Private Members
		private IMeasurement m_ParentMeas;
		private IDataDictionary m_data;

		#region Limit Test param
		private IBooleanParameter m_RmsEvmFailStatus;
		private IBooleanParameter m_FreqErrorFailStatus;
		private IBooleanParameter m_ChipEVMFailStatus;
		private IBooleanParameter m_IQOffsetFailStatus;
		#endregion Limit Test param

		#region Result Param
		private IFrequencyParameter m_FreqErrorAvgHz;
		private IFrequencyParameter m_FreqErrorMaxHz;
		#endregion Result Param

		#region Other param
		private IBooleanParameter m_dirtyMarker = null;
		#endregion Param
		#endregion Private Members
	}
	#endregion Class: IqPolarNumericResultDSSS
}
