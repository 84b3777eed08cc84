/*
 * Shows per-slot modulation results as a text table inside a measurement slot. Initialize binds to
 * the parent measurement's data dictionary: it caches the parameter handles by name and subscribes
 * to slot-count changes. UpdateResults then copies each result list into local arrays, builds slot
 * labels through MakeIndex, formats every value as text and hands the row array to the display
 * control. The row count is the slot count times two in half-slot mode, or times one otherwise,
 * and every array is reallocated when that product changes. Initialize must run before
 * UpdateResults, because it sets m_data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

// SA Specific Modules

using Agilent.SA.Dsp;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Vsa;

using VsaApplication = Agilent.SA.Vsa;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PowerStep
{
	/// <summary>
	/// The box to fill the measurement slot.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class PhaseErrTextResult : ResultControl
	{
		#region Public Methods

		#region Public Events
		#endregion
		#endregion

		#region Private Methods

		#region Private Events
		#endregion
		#endregion

		#region Private Fields
		#endregion

		#region Private Helpers

		#region Private Variables

		System.ComponentModel.Container components;
		IDataDictionary m_data;
		PowerStepMeas m_parentMeas;
		/// <summary>
		/// Child display that draws the table; it is created in InitializeComponent and receives
		/// the row arrays built by UpdateSlotPhaseResults.
		/// </summary>
		internal PconSlotPhaseResultDisplay m_slotPhaseResultsWindow = null;

		/// <summary>
		/// Local copies of the result lists, one entry per row; they keep their values between
		/// updates while the row count stays the same.
		/// </summary>
		private double[] m_slotIndex = null;
		private double[] m_slotPhaseDisconResults = null;
		private double[] m_slotPhaseErrResults = null;
		private double[] m_rmsEVMResults = null;
		private double[] m_rmsPhaseErrResults = null;
		private double[] m_freqErrResults = null;
		private double[] m_rmsMagErrResults = null;
		private double[] m_iqOffsetResults = null;

		/// <summary>
		/// Parameter handles fetched once by name in InitializeDataObject; their values are read
		/// again on every update.
		/// </summary>
		private IEnumParameter m_slotNumber;
		private IIntParameter m_numberOfSlots;
		private IIntParameter m_firstSlotNumber;
		private IListParameter m_SlotIndex;
		private IListParameter m_SlotPhaseErrResults;
		private IListParameter m_SlotPhaseDisconResults;
		private IListParameter m_RMSEVMResults;
		private IListParameter m_RMSPhaseErrResults;
		private IListParameter m_FreqErrResults;
		private IListParameter m_RMSMagErrResults;
		private IListParameter m_IQOffsetResults;

		/// <summary>
		/// Row objects passed to the display, one per slot or half-slot.
		/// </summary>
		PconSlotPhaseResultsTableMember[] m_opvlSlot = null;

		#endregion

		#region Private Types

		#region Private Delegates
		delegate void UpdateScalarDoubleDel(double val);
		delegate void UpdateScalarDouble2Del(double val, double val2);
		delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
		delegate void UpdateScalarStringDel(string val);
		delegate void DrawTraceDel(double[] trace);
		#endregion

		#endregion

		#endregion

		#region Initialization

		#region Constructors
		internal PhaseErrTextResult()
		{
			InitializeComponent();

			//Code needed for the TestMeasurement Framework
			DefaultMetrics = m_slotPhaseResultsWindow;
			// The handler keeps the inner table height matched to the display whenever the display
			// is resized.
			this.m_slotPhaseResultsWindow.SizeChanged += new System.EventHandler(this.m_slotPhaseResultsWindow_SizeChanged);
		}
		#endregion

		#endregion

		#region Cleaning Up

		#region Destructors
		#endregion

		#region Clean Up Methods

		#region Dispose
		/// <summary>
		/// Expects a PowerStepMeas, whose data dictionary supplies every parameter used afterwards.
		/// </summary>
		internal void Initialize(IMeasurement theMeas)
		{
			m_parentMeas = theMeas as PowerStepMeas;
			InitializeDataObject();
		}

		protected override void Dispose(
		  bool disposing)
		{
			if (disposing)
			{
				// Removing a newly built delegate detaches the handler, because delegates compare
				// equal by target and method.
				this.m_slotPhaseResultsWindow.SizeChanged -= new System.EventHandler(this.m_slotPhaseResultsWindow_SizeChanged);

				// Need a call to component.Dispose here
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		#endregion

		#endregion

		#region InitializeComponent
		/// <summary>
		/// The display is docked to fill the control. Setting the border's child index to 0 last
		/// places it in front of the display.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_slotPhaseResultsWindow = new PconSlotPhaseResultDisplay();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(848, 184);
			// 
			// m_slotPhaseResultsWindow
			// 
			this.m_slotPhaseResultsWindow.BackColor = System.Drawing.Color.Black;
			this.m_slotPhaseResultsWindow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_slotPhaseResultsWindow.Location = new System.Drawing.Point(0, 0);
			this.m_slotPhaseResultsWindow.Name = "m_slotPhaseResultsWindow";
			this.m_slotPhaseResultsWindow.Size = new System.Drawing.Size(848, 184);
			this.m_slotPhaseResultsWindow.TabIndex = 0;
			// 
			// PhaseErrTextResult
			// 
			this.Controls.Add(this.m_slotPhaseResultsWindow);
			this.Name = NameStringDisplay.PhaseErrMetricsControl;
			this.Size = new System.Drawing.Size(848, 184);
			this.Controls.SetChildIndex(this.m_slotPhaseResultsWindow, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);
		}
		#endregion
		#region InitializeDataObject
		/// <summary>
		/// Each SafeGet looks up a parameter by name in the measurement's dictionary; only the
		/// handles are stored here.
		/// </summary>
		void InitializeDataObject()
		{
			IDataContainer m = m_parentMeas as IDataContainer;
			m_data = m.DataDictionary;

			m_numberOfSlots = m_data.SafeGet<IIntParameter>("Number Of Slots");
			m_firstSlotNumber = m_data.SafeGet<IIntParameter>("First Slot Number");
			m_SlotIndex = m_data.SafeGet<IListParameter>("Slot Index");
			m_SlotPhaseErrResults = m_data.SafeGet<IListParameter>("Slot Phase Error Results");
			m_SlotPhaseDisconResults = m_data.SafeGet<IListParameter>("Slot Phase Disconinuous Results");
			m_RMSEVMResults = m_data.SafeGet<IListParameter>("RMS EVM Results");
			m_RMSPhaseErrResults = m_data.SafeGet<IListParameter>("RMS Phase Error Results");
			m_FreqErrResults = m_data.SafeGet<IListParameter>("Frequency Error Results");
			m_RMSMagErrResults = m_data.SafeGet<IListParameter>("RMS Magnitude Error Results");
			m_IQOffsetResults = m_data.SafeGet<IListParameter>("IQ Offset Results");
			m_slotNumber = m_data.SafeGet<IEnumParameter>("Slot Number");

			// Registered through the base class's connection manager, so the display's slot count
			// follows the parameter.
			base.EventConnectionManager.Add(m_numberOfSlots, new EventHandler(OnNumOfSlot_ValueChanged));		
		}
		#endregion

		void OnNumOfSlot_ValueChanged(object sender, EventArgs e)
		{
			m_slotPhaseResultsWindow.NumberOfSlots = m_numberOfSlots.Value;
		}

		/// <summary>
		/// Updates the slot phase results
		/// </summary>
		internal void UpdateResults()
		{
			UpdateSlotPhaseResults();
		}

		void UpdateSlotPhaseResults()
		{
			// The measurement interval decides half-slot mode, which doubles the rows: 10 slots
			// give 20 rows.
			IDoubleParameter m_measIntervalParam =  m_data.SafeGet<IDoubleParameter>("Meas Intvl Slot Phase");
			bool theHalfSlotMode = PowerStepMeasUtils.IsHalfslotMode(m_measIntervalParam.Value);
			int numOfDivSlot = theHalfSlotMode == true? 2 : 1 ;
			double measSensitivity = 0.01;
			string theBlankString = "---";
			string theDegreeString = " °";
			string thePercentStr = " %";
			string theDbStr = " dB";

            
			int numOfSlots = m_numberOfSlots.Value;
			// When the row count changes, a blank array is pushed first so the display clears its
			// old rows. Its length is the previous slot count, or the old row count if that is
			// larger. For example, going from 30 half-slot rows to 10 full-slot rows pushes 30
			// blank rows, then allocates 10.
			if(this.m_opvlSlot == null || this.m_opvlSlot.Length != numOfSlots*numOfDivSlot)
			{
				int len = m_numberOfSlots.PreviousValue;
				if(this.m_opvlSlot != null && this.m_opvlSlot.Length > numOfSlots*numOfDivSlot)
					len = this.m_opvlSlot.Length;
				this.m_slotPhaseResultsWindow.AddSlotPhase(new PconSlotPhaseResultsTableMember[len]);
				this.m_opvlSlot = new PconSlotPhaseResultsTableMember[numOfSlots*numOfDivSlot];
			}
			if(this.m_slotIndex == null || this.m_slotIndex.Length != numOfSlots*numOfDivSlot)
				this.m_slotIndex = new double[numOfSlots*numOfDivSlot];
			if(m_slotPhaseDisconResults == null || m_slotPhaseDisconResults.Length != numOfSlots*numOfDivSlot)
				m_slotPhaseDisconResults = new double[numOfSlots*numOfDivSlot];
			if(m_slotPhaseErrResults == null || m_slotPhaseErrResults.Length != numOfSlots*numOfDivSlot)
				m_slotPhaseErrResults = new double[numOfSlots*numOfDivSlot];
			if(m_rmsEVMResults == null || m_rmsEVMResults.Length != numOfSlots*numOfDivSlot)
				m_rmsEVMResults = new double[numOfSlots*numOfDivSlot];
			if(m_rmsPhaseErrResults == null || m_rmsPhaseErrResults.Length != numOfSlots*numOfDivSlot)
				m_rmsPhaseErrResults = new double[numOfSlots*numOfDivSlot];
			if(m_freqErrResults == null || m_freqErrResults.Length != numOfSlots*numOfDivSlot)
				m_freqErrResults = new double[numOfSlots*numOfDivSlot];
			if(m_rmsMagErrResults == null || m_rmsMagErrResults.Length != numOfSlots*numOfDivSlot)
				m_rmsMagErrResults = new double[numOfSlots*numOfDivSlot];
			if(m_iqOffsetResults == null || m_iqOffsetResults.Length != numOfSlots*numOfDivSlot)
				m_iqOffsetResults = new double[numOfSlots*numOfDivSlot];

			MakeIndex(numOfSlots, numOfDivSlot);
			// Each source list is copied only when its length equals the row count; otherwise the
			// row keeps the value from the last matching update, or 0 after a reallocation.
			for(int slotIter = 0;slotIter < numOfSlots*numOfDivSlot;slotIter++)
			{	
				// To resolve invalid list points in case of After Trial 1
				if(m_SlotPhaseDisconResults.Value.Length == numOfSlots*numOfDivSlot)
                    m_slotPhaseDisconResults[slotIter] = (double)m_SlotPhaseDisconResults.Value[slotIter];
				if(m_SlotPhaseErrResults.Value.Length == numOfSlots*numOfDivSlot)
					m_slotPhaseErrResults[slotIter] = (double)m_SlotPhaseErrResults.Value[slotIter];
				if(m_RMSEVMResults.Value.Length == numOfSlots*numOfDivSlot)
					m_rmsEVMResults[slotIter] = (double)m_RMSEVMResults.Value[slotIter];
				if(m_RMSPhaseErrResults.Value.Length == numOfSlots*numOfDivSlot)
					m_rmsPhaseErrResults[slotIter] = (double)m_RMSPhaseErrResults.Value[slotIter];
				if(m_FreqErrResults.Value.Length == numOfSlots*numOfDivSlot)
					m_freqErrResults[slotIter] = (double)m_FreqErrResults.Value[slotIter];
				if(m_RMSMagErrResults.Value.Length == numOfSlots*numOfDivSlot)
					m_rmsMagErrResults[slotIter] = (double)m_RMSMagErrResults.Value[slotIter];
				if(m_IQOffsetResults.Value.Length == numOfSlots*numOfDivSlot)
					m_iqOffsetResults[slotIter] = (double)m_IQOffsetResults.Value[slotIter];
				// In absolute numbering, labels are shifted by one; relative numbering shows the
				// index unchanged.
				int slotPlusOneForReal = ((AbsRelEnum)m_slotNumber.Value == AbsRelEnum.ABS) ? 1 : 0; 
				if(!theHalfSlotMode)
				{
					// The "###" format renders zero as an empty string, so zero gets an explicit
					// "0". For example, index 4 in absolute mode shows "5".
					if(m_slotIndex[slotIter] + slotPlusOneForReal == 0)
						m_opvlSlot[slotIter].SlotNumber = "0";
					else
					    this.m_opvlSlot[slotIter].SlotNumber = (this.m_slotIndex[slotIter] + slotPlusOneForReal).ToString("###");
				}
				else
				{
					// Two rows share one slot number, and the remainder picks the half. For
					// example, index 7 in absolute mode gives 7/2+1 = 4 and 7%2+1 = 2, so the
					// label is "4-2".
					int slotNumOnModPar = (int)(this.m_slotIndex[slotIter]/2) + slotPlusOneForReal;
					int halfSlotOnModPar = (int)(this.m_slotIndex[slotIter])%2 + 1;
					string slotStr;
					if( slotNumOnModPar == 0 )
						slotStr = "0";
					else
						slotStr = slotNumOnModPar.ToString("###");
					string halfSlotStr;
					if( halfSlotOnModPar==0 )
						halfSlotStr = "0";
					else
						halfSlotStr = halfSlotOnModPar.ToString("#");						
					m_opvlSlot[slotIter].SlotNumber = slotStr + "-" + halfSlotStr;
				}
				// Handling significant figures and formatting.
				if(System.Math.Abs(m_slotPhaseErrResults[slotIter]) < measSensitivity)
					m_opvlSlot[slotIter].SlotPhase = ".00" + theDegreeString;
				else
					this.m_opvlSlot[slotIter].SlotPhase = this.m_slotPhaseErrResults[slotIter].ToString("#.##") + theDegreeString;
				if(System.Math.Abs(m_rmsEVMResults[slotIter]) < measSensitivity)
					m_opvlSlot[slotIter].EVM = ".00" + thePercentStr;
				else
					this.m_opvlSlot[slotIter].EVM = this.m_rmsEVMResults[slotIter].ToString("#.##") + thePercentStr;
				if(System.Math.Abs(m_rmsPhaseErrResults[slotIter]) < measSensitivity)
					m_opvlSlot[slotIter].PhaseError = ".00" + theDegreeString;
				else
					this.m_opvlSlot[slotIter].PhaseError = this.m_rmsPhaseErrResults[slotIter].ToString("#.##") + theDegreeString;
				if(System.Math.Abs(m_freqErrResults[slotIter]) < measSensitivity)
					m_opvlSlot[slotIter].FrequencyError = ".00 Hz";
				else
					this.m_opvlSlot[slotIter].FrequencyError = this.m_freqErrResults[slotIter].ToString("#.##") + " Hz";
				if(System.Math.Abs(m_rmsMagErrResults[slotIter]) < measSensitivity)
					m_opvlSlot[slotIter].MagError = ".00" + thePercentStr;
				else
					this.m_opvlSlot[slotIter].MagError = this.m_rmsMagErrResults[slotIter].ToString("#.##") + thePercentStr;
				if(System.Math.Abs(m_iqOffsetResults[slotIter]) < measSensitivity)
					m_opvlSlot[slotIter].IQOffset = ".00" + theDbStr;
				else
					this.m_opvlSlot[slotIter].IQOffset = this.m_iqOffsetResults[slotIter].ToString("#.##") + theDbStr;
				// The first row has no earlier slot to compare with, so its discontinuity cell
				// shows dashes.
				if(slotIter == 0)
					m_opvlSlot[slotIter].PhaseDiscon = theBlankString;
				else if(System.Math.Abs(m_slotPhaseDisconResults[slotIter]) < measSensitivity)
					m_opvlSlot[slotIter].PhaseDiscon = ".00" + theDegreeString;
				else
					this.m_opvlSlot[slotIter].PhaseDiscon = this.m_slotPhaseDisconResults[slotIter].ToString("#.##") + theDegreeString;
			}
			// Invalidate(true) also repaints the child controls, so the table shows the new rows.
			m_slotPhaseResultsWindow.AddSlotPhase(this.m_opvlSlot);
			this.m_slotPhaseResultsWindow.Invalidate(true);
		}

		/// <summary>
		/// Fills m_slotIndex, which must already hold at least numOfSlots*numOfDivSlot entries.
		/// Relative numbering starts at the first slot number and wraps modulo 15 slots: with first
		/// slot 13 and 5 full slots, the indices are 13, 14, 0, 1, 2. In half-slot mode the start
		/// and the wrap are both doubled. Absolute numbering uses the row position.
		/// </summary>
		void MakeIndex(int numOfSlots, int numOfDivSlot)
		{
			for(int slotIter = 0;slotIter < numOfSlots*numOfDivSlot;slotIter++)
			{
				if((AbsRelEnum)m_slotNumber.Value == AbsRelEnum.REL)
					m_slotIndex[slotIter] = (((slotIter + m_firstSlotNumber.Value * numOfDivSlot) % (15*numOfDivSlot)));
				else
					m_slotIndex[slotIter] = slotIter;
			}
		}

		void RefreshResultsData()
		{
			// Refresh repaints at once instead of waiting for the next paint cycle.
			this.m_slotPhaseResultsWindow.Refresh();
		}

		private void m_slotPhaseResultsWindow_SizeChanged(object sender, System.EventArgs e)
		{
			// Only the height is adjusted; the table keeps its current width and stays 55 pixels
			// shorter than the display.
			int width = this.m_slotPhaseResultsWindow.SlotPhaseTable.Width;
			int height = this.m_slotPhaseResultsWindow.Size.Height;

			this.m_slotPhaseResultsWindow.SlotPhaseTable.Size = new Size (width, height - 55);
		}
	}
}
