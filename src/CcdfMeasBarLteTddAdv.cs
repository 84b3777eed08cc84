//C------------------------------------------------------------------------------
using System;
using System.Reflection;
using System.Windows.Forms;


using Agilent.SA.Utils;
using Agilent.SA.SystemInternal;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    //This class implements the measurement bar for LTE TDD Adv.
	/// <include file='doc\CcdfMeasBarLteTddAdv.cs.doc.xml' path='doc/class[@name="CcdfMeasBarLteTddAdv"]/*' />
    public class CcdfMeasBarLteTddAdv : CcdfMeasBarLteTdd
    {
        private IEnumParameter m_tddConfigRelativeToCC;
        private IEnumParameterArray m_UlDlAllocArray;
        private IIntParameter _numCC;

        ///---------------------------------------------------------- CcdfMeasBarLteTddAdv ---
		/// <include file='doc\CcdfMeasBarLteTddAdv.cs.doc.xml' path='doc/member[@name="CcdfMeasBarLteTddAdv.CcdfMeasBarLteTddAdv"]/*' />
        public CcdfMeasBarLteTddAdv(IMeasurement meas)
            : base(meas)
        {
        }
        ///--------------------------------------------------- InitializeMeasurementBar ---
		/// <include file='doc\CcdfMeasBarLteTddAdv.cs.doc.xml' path='doc/member[@name="CcdfMeasBarLteTddAdv.InitializeMeasurementBar"]/*' />
        public override void InitializeMeasurementBar(EventConnectionManager manager)
        {
            // The base chain calls InitSpecificParameters, which this class overrides as empty, so
            // m_BandWidth and m_ulDlAllocation stay null; the base event wiring then skips their
            // handlers, which also leaves CellG2 free for the carrier count.
            base.InitializeMeasurementBar(manager);

            // Fetched after the base call so these lookups happen once the analysis slot parameter
            // has already been taken from the dictionary.
            m_UlDlAllocArray = m_parentMeas.DataDictionary.SafeGet<IEnumParameterArray>("ModeUlDlAlloc");
            m_tddConfigRelativeToCC = m_parentMeas.DataDictionary.SafeGet<IEnumParameter>("TddConfigRelativeToComponentCarrier");
            _numCC = m_parentMeas.DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
        }

		//--------------------------------------------------------------- InitSpecificParameters ---   
		protected override void InitSpecificParameters()
		{
        }

        //--------------------------------------------------------------- InitializeEvents ---   
		/// <include file='doc\CcdfMeasBarLteTddAdv.cs.doc.xml' path='doc/member[@name="CcdfMeasBarLteTddAdv.InitializeValueChangedEvents"]/*' />
        public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
        {
            base.InitializeValueChangedEvents(eventConnectManager);

            // A change to the analysis slot, to the carrier selector, or to any single allocation
            // element all re-render the same CellE2 text.
            eventConnectManager.Add(m_analysisTimeslot, OnTddLteAdvAnalysisSlot_ValueChanged);
            eventConnectManager.Add(m_tddConfigRelativeToCC, OnTddLteAdvAnalysisSlot_ValueChanged);
            foreach (IEnumParameter enumParameter in m_UlDlAllocArray)
            {
                eventConnectManager.Add(enumParameter, OnTddLteAdvAnalysisSlot_ValueChanged);
            }
            // One direct call fills CellE2 at start-up instead of waiting for the first change
            // event.
            OnTddLteAdvAnalysisSlot_ValueChanged(m_analysisTimeslot, EventArgs.Empty);

            if( _numCC != null )
            {
                eventConnectManager.Add(_numCC, OnNumCC_valueChanged);
                // Called once here so CellG2 shows the carrier count before the value ever
                // changes.
                OnNumCC_valueChanged( _numCC, EventArgs.Empty );
            }
        }

        private void OnNumCC_valueChanged(object sender, EventArgs e)
        {
            // The update is queued on the control's UI thread, so the lambda reads _numCC when it
            // runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                CellG2 = NameStringMeasBarLte.NumberOfComponentCarrier + _numCC.FormattedValue;
            }));
        }

        private void OnTddLteAdvAnalysisSlot_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // The selector's enum value, cast to int, indexes the allocation array; for
                // example, a value that casts to 1 picks the second element, and that carrier's
                // allocation goes with the analysis slot into SlotString.
                CellE2 = NameStringMeasBarLte.TimeSlot + LteTddMeasBar.SlotString(m_analysisTimeslot, m_UlDlAllocArray[(int)m_tddConfigRelativeToCC.Value], LteDuplexDivisionMode.Tdd);
            }));
        }
    } // End of class
}// End of namespace
///C--------------------------------------------------------------------------
