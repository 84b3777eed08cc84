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

namespace Agilent.SA.Measurements.WlanEvm
{
    #region IqPolarNumericResult

    /// <summary />
    [DesignerCategory("")]
    public class IqPolarNumericResult : ResultControl
    {
        ///<summary>
        /// Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components;

        /// <summary />
        private WLANIqPolarNumericDisplay m_IqPolarNumericResult;
        /// <summary />
        public WLANIqPolarNumericDisplay IqPolarNumericResults
        {
            get { return m_IqPolarNumericResult; }
        }
        /// <summary />
        public IqPolarNumericResult( IMeasurement parent ):base()
        {
            m_ParentMeas = parent ; 
            m_data = ( (IDataContainer)m_ParentMeas ).DataDictionary;
            InitParameters();
            InitializeComponent();
			// Observes the DirtyMarker dataitem for changes to marker visibility.
			m_dirtyMarker = m_data.SafeGet<IBooleanParameter>( "DirtyMarker" );

            DefaultMetrics = m_IqPolarNumericResult;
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
            m_IqPolarNumericResult = new WLANIqPolarNumericDisplay();   

			m_IqPolarNumericResult.DirtyMarkerFont = new Font("Arial", 30);

            // add to tab order
            this.Controls.Add( m_IqPolarNumericResult );

            this.Controls.SetChildIndex( m_IqPolarNumericResult, 0 );

            m_IqPolarNumericResult.Fail_MAX_Clock.Visible = false;
            m_IqPolarNumericResult.Fail_Avg_EVM.Visible = false;
            m_IqPolarNumericResult.Fail_MAX_Freq.Visible = false;
            m_IqPolarNumericResult.Fail_Avg_Offset.Visible = false;
        }

        /// <summary />
        public void setNumricResultsStreamInfo(int intIndex =1 )
        {
            m_IqPolarNumericResult.label_Clock_Err.Text= @"( Stream " + intIndex.ToString() + " )";
        }
        /// <summary />
        private void InitParameters()
        {           
            // Limit test results
            m_RmsEvmFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.RmsEvmFailStatus);
            m_FreqErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.FreqErrorFailStatus);
            m_ClockErrorFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.ClockErrorFailStatus);
            m_IQOffsetFailStatus = m_data.SafeGet<IBooleanParameter>(NameStrings.IQOffsetFailStatus);

            // Display results
            m_FreqErrorAvgHz = m_data.SafeGet<IFrequencyParameter>(NameStrings.FreqErrorAvgHz);
            m_FreqErrorMaxHz = m_data.SafeGet<IFrequencyParameter>(NameStrings.FreqErrorMaxHz);

            // Data items
            m_stdMode = m_data.SafeGet<IEnumParameter>("ofdm11acStdMode");

            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        /// <summary />
        public void ControlActivate()
        {
			EventConnectionManager.Add( m_dirtyMarker, DirtyMarkerValueChanged );
            DirtyMarkerValueChanged( this, EventArgs.Empty );

            EventConnectionManager.Add(m_radioStd, RadioStdValueChanged);
            RadioStdValueChanged(this, EventArgs.Empty);
        }

        /// <summary />
        public void ControlInactivate()
        {
            EventConnectionManager.Remove(m_dirtyMarker);
            EventConnectionManager.Remove(m_radioStd);
        }

        /// <summary />
        public void DrawResults()
        {
            UpdateColors();
            // display results
            m_IqPolarNumericResult.AVG_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmAvg, "Array", -1)) ;
            m_IqPolarNumericResult.MAX_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.RmsEvmMax, "Array", -1)) ;
            m_IqPolarNumericResult.AVG_PEAK.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmAvg, "Array", -1)) ;
            m_IqPolarNumericResult.MAX_PEAK.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakEvmMax, "Array", -1)) ;
            m_IqPolarNumericResult.Avg_Pilot_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmAvg, "Array", -1)) ;
            m_IqPolarNumericResult.MAX_Pilot_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PilotEvmMax, "Array", -1)) ;
            m_IqPolarNumericResult.Avg_Data_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmAvg, "Array", -1)) ;
            m_IqPolarNumericResult.MAX_Data_EVM.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.DataEvmMax, "Array", -1)) ;

            // Check for large values
            m_IqPolarNumericResult.AVG_Freq.Text = m_FreqErrorAvgHz.FormattedValue;
            m_IqPolarNumericResult.MAX_Freq.Text = m_FreqErrorMaxHz.FormattedValue;

            
            m_IqPolarNumericResult.AVG_Clock.Text =
                Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorAvg));

            m_IqPolarNumericResult.MAX_Clock.Text =
                Utilities.ShowClockError(m_data.SafeGet<IDoubleParameter>(NameStrings.ClockErrorMax));

            m_IqPolarNumericResult.AVG_Offset.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetAvg, "Array", -1)); 
            m_IqPolarNumericResult.MAX_Offset.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.IQOffsetMax, "Array", -1)); 

            m_IqPolarNumericResult.MAX_Avg_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerMax, "Array", -1)) ;
            m_IqPolarNumericResult.AVG_Avg_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.AvgBurstPowerAvg, "Array", -1)) ;
            m_IqPolarNumericResult.MAX_Peak_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerMax, "Array", -1)) ;
            m_IqPolarNumericResult.AVG_Peak_Power.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, NameStrings.PeakBurstPowerAvg, "Array", -1)) ;

            m_IqPolarNumericResult.TimeOffsetValue.Text = string.Format("{0:F3}", Utilities.GetFormattedValue(m_data, NameStrings.TimeOffset, "Array", -1));
            m_IqPolarNumericResult.MAX_CPE.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "CommonPilotErrorMax", "Array", -1));
            m_IqPolarNumericResult.AVG_CPE.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "CommonPilotErrorAvg", "Array", -1));
            m_IqPolarNumericResult.MAX_CPE_Deg.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "CommonPilotErrorMaxDegree", "Array", -1));
            m_IqPolarNumericResult.AVG_CPE_Deg.Text = string.Format("{0:S}", Utilities.GetFormattedValue(m_data, "CommonPilotErrorAvgDegree", "Array", -1));

            StdModeEnum stdMode = (StdModeEnum)m_stdMode.Value;
            if (stdMode == StdModeEnum.Ieee80211ax) //ieee80211ax
            {
                m_IqPolarNumericResult.Label_RMS_UnusedToneError.Visible = true;
                m_IqPolarNumericResult.Label_Avg_UnusedToneError.Visible = true;
                m_IqPolarNumericResult.Label_Max_UnusedToneError.Visible = true;
                m_IqPolarNumericResult.AVG_UnusedToneError.Visible = true;
                m_IqPolarNumericResult.MAX_UnusedToneError.Visible = true;
                m_IqPolarNumericResult.Label_Avg_UnusedToneError_dB.Visible = true;
                m_IqPolarNumericResult.Label_MAX_UnusedToneError_dB.Visible = true;

                m_IqPolarNumericResult.MAX_UnusedToneError.Text = string.Format("{0:S}",
                    Utilities.GetFormattedValue(m_data, "MaxInBandEmissionMax", "Array", -1));
                m_IqPolarNumericResult.AVG_UnusedToneError.Text = string.Format("{0:S}",
                    Utilities.GetFormattedValue(m_data, "MaxInBandEmissionAvg", "Array", -1));

            }
            else
            {
                m_IqPolarNumericResult.Label_RMS_UnusedToneError.Visible = false;
                m_IqPolarNumericResult.Label_Avg_UnusedToneError.Visible = false;
                m_IqPolarNumericResult.Label_Max_UnusedToneError.Visible = false;
                m_IqPolarNumericResult.AVG_UnusedToneError.Visible = false;
                m_IqPolarNumericResult.MAX_UnusedToneError.Visible = false;
                m_IqPolarNumericResult.Label_Avg_UnusedToneError_dB.Visible = false;
                m_IqPolarNumericResult.Label_MAX_UnusedToneError_dB.Visible = false;
            }

            // Check for Limit Test
            LimitTest();

            Invalidate();
        }

		/// <summary>
		/// DirtyMarker data item callback
		/// </summary>
		private void DirtyMarkerValueChanged( object sender, EventArgs e )
		{
			// Update the control with this data item.
			this.SafeBeginInvoke( ( ) =>
				{
					IDataDictionary myData = m_data;
					IBooleanParameter dataitem = myData.SafeGet<IBooleanParameter>( "DirtyMarker" );
					m_IqPolarNumericResult.DirtyMarker.Visible = dataitem.Value;
					m_IqPolarNumericResult.Invalidate( false );
				} );
		}
		/// <summary>
		/// RadioStd data item callback
		/// </summary>
		private void RadioStdValueChanged(object sender, EventArgs e)
		{
			this.SafeBeginInvoke(() =>
			{
				IEnumParameter dataitem = m_radioStd;
				if (dataitem == null)
				{
					return;
				}
				if (Utilities.Is11ac(dataitem) || Utilities.Is11ax(dataitem))
				{
					m_IqPolarNumericResult.Label_RMS_CPE.Visible = true;
					m_IqPolarNumericResult.AVG_CPE.Visible = true;
					m_IqPolarNumericResult.MAX_CPE.Visible = true;
					m_IqPolarNumericResult.Label_Avg_CPE_PcntRMS.Visible = true;
					m_IqPolarNumericResult.Label_Max_CPE_PcntRMS.Visible = true;
					m_IqPolarNumericResult.Label_Avg_CPE_Deg.Visible = true;
					m_IqPolarNumericResult.Label_Max_CPE_Deg.Visible = true;
					m_IqPolarNumericResult.AVG_CPE_Deg.Visible = true;
					m_IqPolarNumericResult.MAX_CPE_Deg.Visible = true;
				}
				else
				{
					m_IqPolarNumericResult.Label_RMS_CPE.Visible = false;
					m_IqPolarNumericResult.AVG_CPE.Visible = false;
					m_IqPolarNumericResult.MAX_CPE.Visible = false;
					m_IqPolarNumericResult.Label_Avg_CPE_PcntRMS.Visible = false;
					m_IqPolarNumericResult.Label_Max_CPE_PcntRMS.Visible = false;
					m_IqPolarNumericResult.Label_Avg_CPE_Deg.Visible = false;
					m_IqPolarNumericResult.Label_Max_CPE_Deg.Visible = false;
					m_IqPolarNumericResult.AVG_CPE_Deg.Visible = false;
					m_IqPolarNumericResult.MAX_CPE_Deg.Visible = false;
				}
			});
		}
        /// <summary />
        private void LimitTest()
        {
            if (!m_RmsEvmFailStatus.Value)
            {
                m_IqPolarNumericResult.Fail_Avg_EVM.Visible = false;
            }
            else
            {
                m_IqPolarNumericResult.Fail_Avg_EVM.Visible = true;
                m_IqPolarNumericResult.Fail_Avg_EVM.ForeColor = Color.Red;
            }

            if (!m_FreqErrorFailStatus.Value)
            {
                m_IqPolarNumericResult.Fail_MAX_Freq.Visible = false;
            }
            else
            {
                m_IqPolarNumericResult.Fail_MAX_Freq.Visible = true;
                m_IqPolarNumericResult.Fail_MAX_Freq.ForeColor = Color.Red;
            }

            if (!m_ClockErrorFailStatus.Value)
            {
                m_IqPolarNumericResult.Fail_MAX_Clock.Visible = false;
            }
            else
            {
                m_IqPolarNumericResult.Fail_MAX_Clock.Visible = true;
                m_IqPolarNumericResult.Fail_MAX_Clock.ForeColor = Color.Red;
            }

            if (!m_IQOffsetFailStatus.Value)
            {
                m_IqPolarNumericResult.Fail_Avg_Offset.Visible = false;
            }
            else
            {
                m_IqPolarNumericResult.Fail_Avg_Offset.Visible = true;
                m_IqPolarNumericResult.Fail_Avg_Offset.ForeColor = Color.Red;
            }
        }
        private void UpdateColors()
        {
            BackColor = m_IqPolarNumericResult.MetricsBackColor;
        }
        #endregion Method

        #region Data member
        private IMeasurement m_ParentMeas;
		private IDataDictionary m_data;

		#region Limit Test param
		private IBooleanParameter m_RmsEvmFailStatus;
        private IBooleanParameter m_FreqErrorFailStatus;
        private IBooleanParameter m_ClockErrorFailStatus;
        private IBooleanParameter m_IQOffsetFailStatus;
		#endregion Limit Test param

		#region Result Param
		private IFrequencyParameter m_FreqErrorAvgHz;
        private IFrequencyParameter m_FreqErrorMaxHz;
		#endregion Result Param

		#region Data Param
		private IBooleanParameter m_dirtyMarker = null;
        private IEnumParameter m_stdMode;
        private IEnumParameter m_radioStd;
		#endregion Param
		#endregion Data member
    }
    #endregion IqPolarNumericResult
}
