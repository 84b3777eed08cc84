//C-----------------------------------------------------------------------------
using System;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Utils;
using IPSParameter = Keysight.SA.Data.IParameter;
using Agilent.SA.Types;
using System.ComponentModel;

namespace Agilent.SA.Measurements
{
	//This class implements the measurement bar for LTE Tdd .
	/// <include file='doc\CcdfMeasBarLteTdd.cs.doc.xml' path='doc/class[@name="CcdfMeasBarLteTdd"]/*' />
	[System.ComponentModel.DesignerCategory("")]
    public class CcdfMeasBarLteTdd : CcdfMeasBarLte
	{
		///---------------------Class Members ---
		protected IEnumParameter m_analysisTimeslot;
		/// <summary>
		/// Used together with m_analysisTimeslot to build the timeslot text, because the slot
		/// description depends on the uplink/downlink allocation.
		/// </summary>
		protected IEnumParameter m_ulDlAllocation;
        private System.ComponentModel.IContainer components;


		///---------------------------------------------------------- CcdfMeasBarLteTdd ---
		/// <summary>
		/// Constructor sets up the variables for updating the measurement bar
		/// </summary>
		/// <param name="meas">A reference to the parent measurement.</param>
		/// <include file='doc\CcdfMeasBarLteTdd.cs.doc.xml' path='doc/member[@name="CcdfMeasBarLteTdd.CcdfMeasBarLteTdd"]/*' />
		public CcdfMeasBarLteTdd(IMeasurement meas)
			: base(meas)
		{
            InitializeComponent();
		}
		///--------------------------------------------------- InitializeMeasurementBar ---
		/// <summary>
		/// Initializes the measurement bar.
		/// </summary>
		/// <param name="manager">The parent event connection manager.</param>
		/// <include file='doc\CcdfMeasBarLteTdd.cs.doc.xml' path='doc/member[@name="CcdfMeasBarLteTdd.InitializeMeasurementBar"]/*' />
		public override void InitializeMeasurementBar(EventConnectionManager manager)
		{
			// The base call also runs InitSpecificParameters, so m_ulDlAllocation is set before
			// the timeslot lookup below.
			base.InitializeMeasurementBar(manager);
			m_analysisTimeslot = m_parentMeas.DataDictionary.SafeGet<IEnumParameter>("AnalysisSlot");
		}
		///--------------------------------------------------------------- InitSpecificParameters ---
		protected override void InitSpecificParameters()
		{
			// Keeps the bandwidth lookup from the LTE bar and adds the allocation lookup.
			base.InitSpecificParameters();
            m_ulDlAllocation = m_parentMeas.DataDictionary.SafeGet<IEnumParameter>("DemodLTEUlDlAllocation");
		}

		///--------------------------------------------------------------- InitializeEvents ---
		/// <summary>
		/// Sets up the event connection manager to trigger an update when the bar 
		/// needs to be updated.  Required method for MeasBar interface.
		/// </summary>
		/// <param name="eventConnectManager">The parent event connection manager.</param>
		/// <include file='doc\CcdfMeasBarLteTdd.cs.doc.xml' path='doc/member[@name="CcdfMeasBarLteTdd.InitializeEvents"]/*' />
		public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);

			// Both handlers write the same cell E2 from both parameters, so a change to either the
			// slot or the allocation refreshes the full timeslot text.
			if (m_analysisTimeslot != null)
			{
				eventConnectManager.Add(m_analysisTimeslot, OnTddLteAnalysisSlot_ValueChanged);
				// Called once right away so the cell holds a value before any change event fires.
				OnTddLteAnalysisSlot_ValueChanged(m_analysisTimeslot, EventArgs.Empty);
			}
            if (m_ulDlAllocation != null)
            {
                eventConnectManager.Add(m_ulDlAllocation, OnTddLteULDLAllocation_ValueChanged);
                OnTddLteULDLAllocation_ValueChanged(m_ulDlAllocation, EventArgs.Empty);
            }
		}

		///----------------------------------------------------OnTddLteAnalysisSlot_ValueChanged ---
		/// <summary>
		/// Sets the value of the Tdd Lte Analysis Slot label on the Measurement Bar.
		/// </summary>
		/// <include file='doc\CcdfMeasBarLteTdd.cs.doc.xml' path='doc/method[@name="CcdfMeasBarLteTdd.OnTddLteAnalysisSlot_ValueChanged"]/*' />
		protected virtual void OnTddLteAnalysisSlot_ValueChanged(object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                CellE2 = NameStringMeasBarLte.TimeSlot + LteTddMeasBar.SlotString(m_analysisTimeslot, m_ulDlAllocation, LteDuplexDivisionMode.Tdd);
            }));
		}
        ///-----------------------------------------------------------------OnTddLteULDLAllocation_ValueChanged ---
        /// <summary>
        /// Sets the value of the Tdd Lte Analysis Slot label on the Measurement Bar.
        /// </summary>
        /// <include file='doc\CcdfMeasBarLteTdd.cs.doc.xml' path='doc/method[@name="CcdfMeasBarLteTdd.OnTddLteULDLAllocation_ValueChanged"]/*' />
        private void OnTddLteULDLAllocation_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // Both parameters are passed even if one is null; the resulting text depends on
                // how SlotString handles that.
                CellE2 = NameStringMeasBarLte.TimeSlot + LteTddMeasBar.SlotString(m_analysisTimeslot, m_ulDlAllocation , LteDuplexDivisionMode.Tdd);
            }));

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    } // End of class
} // End of namespace
//C-----------------------------------------------------------------------------
