/*
 * Fills a per-slot summary grid for the rho measurement. On each results update it reads the slot
 * vectors from the measurement's data dictionary and builds one DataRow per slot plus a closing
 * "Avg" row. For each column it also finds the slot index holding the largest value. Both the rows
 * and these indexes are pushed into the SummaryMetrics grid. SetParentMeas caches the parameters
 * and subscribes to the dirty-marker flag, and SetParentView subscribes to radio-device changes,
 * which switch the CPICH column on or off through ChangeMode. Handlers for both events touch the
 * controls only through ControlsHelper.SafeBeginInvoke.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Agilent.SA.Graph;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils;
using Agilent.SA.Dsp;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WcdmaRho
{
	#region class SummaryResultControl
	[DesignerCategory("")]
    public class SummaryResultControl : ResultControl
	{
		#region Fields
		private const string INVALID_TEXT = "---";
		/// <summary>
		/// The grid control; it is created in InitializeComponent and receives all rows and maximum
		/// indexes.
		/// </summary>
		private SummaryMetrics	m_SummaryMetrics; 
		private System.ComponentModel.IContainer components = null;
		private IDataDictionary m_Data = null;
		private RhoWcdmaMeasurement m_ParentMeas = null;
		private RhoWcdmaViewContainer m_ParentDisplay = null;
		/// <summary>
		/// The per-slot vectors are all indexed by slot and are looked up once in SetParentMeas.
		/// Any of them can be null, so every reader checks them first.
		/// </summary>
		private SAListParameter<double> m_SlotNumber = null;
		private SAListParameter<double> m_SlotRmsEvm = null;
		private SAListParameter<double> m_SlotPeakCdeValue = null;
		private SAListParameter<double> m_SlotPeakCdeCodeLevel = null;
		private SAListParameter<double> m_SlotPeakCdeCodeIndex = null;
		private SAListParameter<double> m_SlotPeakCdeIqPart = null;
		private SAListParameter<double> m_SlotFreqError = null;
		private SAListParameter<double> m_SlotCpichPower = null;
		private SAListParameter<double> m_SlotTotalPower = null;
		private IListParameter m_ActiveSlotFlagVector = null;
		private IEnumParameter<RadioDevice> m_RadioDevice;
		private IBooleanParameter m_dirtyMarkerFlag = null;
		/// <summary>
		/// Scratch buffer reused by CalcMaxIndex across calls, filled through a ref argument.
		/// </summary>
		private double[] m_ar;
        
		#endregion
		#region Constructor/Destructor

		public SummaryResultControl()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because m_SummaryMetrics is created there and is
			// null before it.
			this.DefaultMetrics = m_SummaryMetrics;
		}
		public SummaryResultControl(RhoWcdmaMeasurement theMeas, RhoWcdmaViewContainer theView) 
			: this() 
		{
			// SetParentMeas must run first, because SetParentView subscribes through
			// m_RadioDevice, which SetParentMeas fills in. In the other order no subscription is
			// made.
			SetParentMeas(theMeas);
			SetParentView(theView);
		}

		// Set the parent measurement , which contains the date. 
		private void SetParentMeas( RhoWcdmaMeasurement theMeas)
		{
			m_ParentMeas = theMeas;
            m_Data = m_ParentMeas.DataDictionary;

            m_SlotNumber = m_Data.SafeGet<SAListParameter<double>>("First PCG Index Vector per Slot");
            m_SlotRmsEvm = m_Data.SafeGet<SAListParameter<double>>("RMS EVM Vector per Slot");
            m_SlotPeakCdeValue = m_Data.SafeGet<SAListParameter<double>>("Slot Peak CDE Value");
            m_SlotPeakCdeCodeLevel = m_Data.SafeGet<SAListParameter<double>>("Slot Peak CDE Code Level");
            m_SlotPeakCdeCodeIndex = m_Data.SafeGet<SAListParameter<double>>("Slot Peak CDE Code Index");
            m_SlotPeakCdeIqPart = m_Data.SafeGet<SAListParameter<double>>("Slot Peak CDE I/Q Part");
            m_SlotFreqError = m_Data.SafeGet<SAListParameter<double>>("Frequency Error per Slot");
            m_SlotCpichPower = m_Data.SafeGet<SAListParameter<double>>("Slot CPICH Power Vector");
            m_SlotTotalPower = m_Data.SafeGet<SAListParameter<double>>("Slot Average Total Power Vector");
			m_ActiveSlotFlagVector = m_Data.SafeGet<IListParameter>("Active Slot Flag Vector");
			m_RadioDevice = (IEnumParameter<RadioDevice>)m_Data["Radio Device"];

		    // The layout starts in the BTS form with the CPICH column visible. Only a later
		    // radio-device change event switches it.
		    ChangeMode(true);
		
			m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>( "DirtyMarker" );
			// Keeps the dirty marker's visibility in step with the flag's value.
			EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
		}
		
		// Set the parent display , which displays the measurements.
		private void SetParentView( RhoWcdmaViewContainer theView)
		{
			m_ParentDisplay = theView;

			if(m_RadioDevice != null)
			{
				EventConnectionManager.Add(m_RadioDevice, RadioDeviceValueChanged);
			}
		}

		protected override void Dispose( bool disposing ) 
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Private Method
		private void InitializeComponent()
		{
			this.m_SummaryMetrics = new SummaryMetrics();
			this.SuspendLayout();
			// 
			// Border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(640, 504);
			
			// 
			// m_SummaryMetrics
			// 
			this.m_SummaryMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_SummaryMetrics.Location = new System.Drawing.Point(0, 0);
			this.m_SummaryMetrics.Name = "m_SummaryMetrics";
			this.m_SummaryMetrics.Size = new System.Drawing.Size(640, 504);
			this.m_SummaryMetrics.TabIndex = 1;
			
			this.Controls.Add(this.m_SummaryMetrics);
			this.Name = "SummaryResultControl";
			this.Size = new System.Drawing.Size(640, 504);
			this.Controls.SetChildIndex(this.m_SummaryMetrics, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The change is queued onto the control's thread. Invalidate(false) repaints only the
		/// metrics control, not its children.
		/// </summary>
		private void OnDirtyMarkerFlag_ValueChanged( object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, delegate 
				{ 
					m_SummaryMetrics.DirtyMarker.Visible = m_dirtyMarkerFlag.Value; 
					m_SummaryMetrics.Invalidate(false); 
				});
		}
		
		public void OnResultsUpdated( Object sender, EventArgs e)
		{
			OnResultsUpdated();
		}
		/// <summary>
		/// The rows and the maximum indexes are both computed before anything is written to the
		/// grid.
		/// </summary>
		public void OnResultsUpdated()
		{
			// First create a DataTable and then insert all the rows. 		
			DataRow[] rows = CreateSummaryDataTable();					

			// Second create hash table of max indexes. 
			Hashtable maxIndexesHastable = CreateMaxIndexes();			

     		UpdateResults(rows, maxIndexesHastable);				
		}
		#endregion
		#region Visual elements on the display
		private delegate void ChangeModeDel(bool isBase);
		
		/// <summary>
		/// The non-BTS form hides CPICH by giving it zero width and an empty header. The "at"
		/// column grows from 110 to 140 to take part of the freed space.
		/// </summary>
		private void ChangeMode(bool isBase)
		{
			if(isBase)
			{
				m_SummaryMetrics.SummaryGridColumnStyles["CPICH (dB)"].Width = 120;
                m_SummaryMetrics.SummaryGridColumnStyles["CPICH (dB)"].HeaderText = "CPICH (dB)";
				m_SummaryMetrics.SummaryGridColumnStyles["at"].Width = 110;
			}
			else
			{
				m_SummaryMetrics.SummaryGridColumnStyles["CPICH (dB)"].Width = 0;
                m_SummaryMetrics.SummaryGridColumnStyles["CPICH (dB)"].HeaderText = "";
				m_SummaryMetrics.SummaryGridColumnStyles["at"].Width = 140;

			}		    
		}
		private delegate void ResultsUpdatedDel(DataRow[] rows,Hashtable maxIndexes);
		/// <summary>
		/// Every key in SummaryGridColumnStyles needs an entry in maxIndexes, because casting a
		/// missing (null) entry to int throws.
		/// </summary>
		private void UpdateResults(DataRow[] rows, Hashtable maxIndexes)
		{
			// update slot data
			m_SummaryMetrics.CaptureSummary.Rows.Clear();
			for(int i=0; i<rows.Length; i++)
				m_SummaryMetrics.CaptureSummary.Rows.Add(rows[i]);

			// update Max Index
			foreach(Object obj in m_SummaryMetrics.SummaryGridColumnStyles.Keys)
			{
				string columnName = (string) obj;
				m_SummaryMetrics.SummaryGridColumnStyles[columnName].MaxIndex = (int)maxIndexes[columnName];
			}

			this.Invalidate();
		}

		/// <summary>
		/// A vector passes only if it exists and holds at least totalNumSlots entries. Longer
		/// vectors are accepted, because only the first totalNumSlots entries are read.
		/// </summary>
		private bool IsSlotTraceValid(int totalNumSlots)
		{
            if(m_SlotNumber == null || m_SlotNumber.Value.Length < totalNumSlots)
				return false;
			if(m_ActiveSlotFlagVector == null || m_ActiveSlotFlagVector.Value.Length < totalNumSlots)
				return false;		
			if(m_SlotRmsEvm == null || m_SlotRmsEvm.Value.Length < totalNumSlots)
				return false;
            if(m_SlotPeakCdeValue == null || m_SlotPeakCdeValue.Value.Length < totalNumSlots)
				return false;
			if(m_SlotPeakCdeCodeLevel == null || m_SlotPeakCdeCodeLevel.Value.Length < totalNumSlots)
				return false;
			if(m_SlotPeakCdeCodeIndex == null || m_SlotPeakCdeCodeIndex.Value.Length < totalNumSlots)
				return false;
			if(m_SlotPeakCdeIqPart == null || m_SlotPeakCdeIqPart.Value.Length < totalNumSlots)
				return false;
			if(m_SlotFreqError == null || m_SlotFreqError.Value.Length < totalNumSlots)
				return false;
			if(m_SlotCpichPower == null || m_SlotCpichPower.Value.Length < totalNumSlots)
				return false;
			if(m_SlotTotalPower == null || m_SlotTotalPower.Value.Length < totalNumSlots)
				return false;
            return true;
		}
		/// <summary>
		/// Slot rows are built only when every vector is valid and the measurement is not PRACH
		/// preamble EVM; otherwise the result holds just the Avg row. With 15 valid slots the array
		/// holds 16 rows, with Avg last.
		/// </summary>
		private DataRow[] CreateSummaryDataTable()
		{
			int numSlots = RhoCommon.GetTotalNumSlots(m_Data);
			ArrayList al = new ArrayList();
			if(IsSlotTraceValid(numSlots) &&
               !DisplayUtilities.IsPrachPreambleEVM(m_Data))
			{
				for(int i=0; i<numSlots; i++)
				{
					DataRow row = m_SummaryMetrics.CaptureSummary.NewRow(); 					
					
					// For inactive slots the numeric cells are set to DBNull instead of a value;
					// the slot number is always written.
					bool activeSlot = Convert.ToBoolean(m_ActiveSlotFlagVector.Value[i]);

					SetDataRowValue(row, "Slot#", Convert.ToInt32(m_SlotNumber.Value[i]).ToString());
					SetDataRowValue(row, "EVM (%)", activeSlot, Convert.ToDouble(m_SlotRmsEvm.Value[i]));
					SetDataRowValue(row, "Pk CDE (dB)", activeSlot, Convert.ToDouble(m_SlotPeakCdeValue.Value[i]));

                    //Update Code Info in the div table slot by slot
					string cdeCodeInfo = RhoCommon.CreateCdeCodeInfo(i, activeSlot, m_RadioDevice, m_SlotPeakCdeCodeLevel, m_SlotPeakCdeCodeIndex,
                        m_SlotPeakCdeIqPart);
					SetDataRowValue(row, "at", cdeCodeInfo);
					    
					SetDataRowValue(row, "Freq Err (Hz)", activeSlot, Convert.ToDouble(m_SlotFreqError.Value[i]));
					// CPICH is only filled for a BTS. For other devices the flag is forced to
					// false, so the cell is DBNull even for active slots.
					if(m_RadioDevice.Value == RadioDevice.BTS)
					{
						SetDataRowValue(row, "CPICH (dB)", activeSlot, Convert.ToDouble(m_SlotCpichPower.Value[i]));
					}
					else
					{
						SetDataRowValue(row, "CPICH (dB)", false, Convert.ToDouble(m_SlotCpichPower.Value[i]));
					}
					SetDataRowValue(row, "Total Pwr (dBm)", activeSlot, Convert.ToDouble(m_SlotTotalPower.Value[i]));
					al.Add(row);
				}
			}
			
			// last "Avg" row
			DataRow avgRow = m_SummaryMetrics.CaptureSummary.NewRow(); 					
			avgRow["Slot#"] = "Avg";
			// The Avg row takes its values from separate averaged parameters, not from the slot
			// vectors.
			avgRow["EVM (%)"] = m_Data.SafeGet<IDoubleParameter>("RMS EVM Avg").Value;
            
            if (!DisplayUtilities.IsPrachPreambleEVM(m_Data))
            {
                avgRow["Pk CDE (dB)"] = m_Data.SafeGet<IRelativeAmplitudeParameter>("Peak Cde Result Avg").Value;
            }
            else
            {
                avgRow["Pk CDE (dB)"] = DBNull.Value;
            }
			// There is no code location for the average, so this cell is an empty string.
			avgRow["at"] = "";
			avgRow["Freq Err (Hz)"] = m_Data.SafeGet<IFrequencyParameter>("Frequency Error Avg").Value;
			if(m_RadioDevice.Value == RadioDevice.BTS)
			{
				avgRow["CPICH (dB)"] = m_Data.SafeGet<IRelativeAmplitudeParameter>("CPICH Power over a Slot").Value;				
			}
			else
			{
				avgRow["CPICH (dB)"] = DBNull.Value;				
			}
			avgRow["Total Pwr (dBm)"] = m_Data.SafeGet<IAmplitudeParameter>("Total Power over a Slot").Value;			
			al.Add(avgRow);
			return (DataRow[]) al.ToArray(typeof(DataRow));
		}

		/// <summary>
		/// When flag is false the cell gets DBNull and val is ignored. A null row or key leaves the
		/// row untouched.
		/// </summary>
		private void SetDataRowValue(DataRow row, String key, bool flag, double val)
		{
			if(row == null || key == null)
				return;
			if(!flag)
			{
				row[key] = DBNull.Value;
				return;
			}
			row[key] = val;
		}

		private void SetDataRowValue(DataRow row, String key, string val)
		{
			if(row == null || key == null)
				return;
			row[key] = val;
		}
		/// <summary>
		/// A missing vector yields -1 for its column. "at" shares the peak-CDE index, so the
		/// code-info cell of the same slot is marked.
		/// </summary>
		private Hashtable CreateMaxIndexes()
		{
			Hashtable maxIndexes = new Hashtable();
			
			int idxEvm = m_SlotRmsEvm == null ? -1 : CalcMaxIndex(m_SlotRmsEvm.Value, false);
			maxIndexes.Add("EVM (%)", idxEvm);

			int idxPkCde = m_SlotPeakCdeValue == null ? -1 : CalcMaxIndex(m_SlotPeakCdeValue.Value, false);
			maxIndexes.Add("Pk CDE (dB)", idxPkCde);
			maxIndexes.Add("at", idxPkCde);

			int idxFreqError = m_SlotFreqError == null ? -1 : CalcMaxIndex(m_SlotFreqError.Value, true);
			maxIndexes.Add("Freq Err (Hz)", idxFreqError);

			int idxCpich = m_SlotCpichPower == null ? -1 : CalcMaxIndex(m_SlotCpichPower.Value, false);
			maxIndexes.Add("CPICH (dB)", idxCpich);

			int idxTotPwr = m_SlotTotalPower == null ? -1 : CalcMaxIndex(m_SlotTotalPower.Value, false);
			maxIndexes.Add("Total Pwr (dBm)", idxTotPwr);
                
			return maxIndexes;
		}

		/// <summary>
		/// Copies the list into m_ar and returns the first position of the computed value, because
		/// Array.IndexOf stops at its first match. With isAbs the value comes from
		/// MathUtilities.MinOrMax instead of Max.
		/// </summary>
		private int CalcMaxIndex(Keysight.Ccl.Api.UI.ListValue list, bool isAbs)
		{
			WcdmaCommonUtil.CopyToArray(list, ref m_ar);
			double max = 0;
            if (isAbs)
            {
                max = MathUtilities.MinOrMax(m_ar);
            }
            else
            {
                max = MathUtilities.Max(m_ar);
            }
			int idx = Array.IndexOf(m_ar, max);
			return idx;
		}
		

		#endregion

		#region Public Properties
		public RhoWcdmaMeasurement ParentMeas
		{
			get { return m_ParentMeas; }
			// Assigning this re-runs SetParentMeas, which fetches all parameters again and
			// subscribes again.
			set { this.SetParentMeas(value); }
		}
		public RhoWcdmaViewContainer ParentDisplay
		{
			get { return m_ParentDisplay; }
			set { this.SetParentView(value); }
		}
		internal SummaryMetrics SummaryMetrics
		{
			get { return m_SummaryMetrics; }
		}
		#endregion

		private void RadioDeviceValueChanged(object sender, EventArgs e)
		{
			// The device is read here, and only the layout change is queued onto the control's
			// thread.
			bool isBase = m_RadioDevice.Value.Equals(RadioDevice.BTS);			
 
		    ControlsHelper.SafeBeginInvoke(this, delegate { ChangeMode(isBase); }); 
		}
	}
	#endregion
}
