//C-----------------------------------------------------------------------------
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Utils;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	//This class implements the measurement bar for LTE.
	/// <include file='doc\CcdfMeasBarLte.cs.doc.xml' path='doc/class[@name="CcdfMeasBarLte"]/*' />
	[System.ComponentModel.DesignerCategory("")]
	public class CcdfMeasBarLte : CcdfMeasBar
	{   
		/// <summary>
		/// Looked up in InitSpecificParameters so derived bars can replace or skip the bandwidth
		/// lookup.
		/// </summary>
		private IEnumParameter m_BandWidth;
		private IEnumParameter m_LinkDirection;
        private System.ComponentModel.IContainer components;

		///---------------------------------------------------------- CcdfMeasBarLte ---
		/// <summary>
		/// Constructor sets up the variables for updating the measurement bar
		/// </summary>
		/// <param name="meas">A reference to the parent measurement.</param>
		/// <include file='doc\CcdfMeasBarLte.cs.doc.xml' path='doc/member[@name="CcdfMeasBarLte.CcdfMeasBarLte"]/*' />
        public CcdfMeasBarLte(IMeasurement meas)
			: base(meas, false, true, false)
		{
            InitializeComponent();
		}

		///--------------------------------------------------- InitializeMeasurementBar ---
		/// <summary>
		/// Initializes the measurement bar.
		/// </summary>
		/// <param name="manager">The parent event connection manager.</param>
		/// <include file='doc\CcdfMeasBarLte.cs.doc.xml' path='doc/member[@name="CcdfMeasBarLte.InitializeMeasurementBar"]/*' />
		public override void InitializeMeasurementBar(EventConnectionManager manager)
		{
			// The base setup runs first so m_parentMeas and its data dictionary are ready for the
			// lookups below.
			base.InitializeMeasurementBar(manager);

			// Virtual hook: derived classes may override it to fetch extra parameters or none at
			// all, leaving m_BandWidth null.
			InitSpecificParameters();

			m_LinkDirection = m_parentMeas.DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
		}

        //--------------------------------------------------------------- InitSpecificParameters ---   
        protected virtual void InitSpecificParameters()
		{
			m_BandWidth = m_parentMeas.DataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
		}

		///--------------------------------------------------------------- InitializeEvents ---
		/// <summary>
		/// Sets up the event connection manager to trigger an update when the bar 
		/// needs to be updated.  Required method for MeasBar interface.
		/// </summary>
		/// <param name="eventConnectManager">The parent event connection manager.</param>
		/// <include file='doc\CcdfMeasBarLte.cs.doc.xml' path='doc/member[@name="CcdfMeasBarLte.InitializeEvents"]/*' />
		public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);

			// Each parameter is connected only if found; a missing one leaves its cell unchanged.
			// The direct call fills the cell right away instead of waiting for the first change.
			if (m_BandWidth != null)
			{
				eventConnectManager.Add(m_BandWidth, OnLteBw_ValueChanged);
				OnLteBw_ValueChanged(m_BandWidth, EventArgs.Empty);
			}

			if (m_LinkDirection != null)            
			{
				eventConnectManager.Add(m_LinkDirection, OnLteLinkType_valueChanged);
				OnLteLinkType_valueChanged(m_LinkDirection, EventArgs.Empty);
			}
		}

		///----------------------------- OnLteBw_ValueChanged ---
		/// <summary>
		/// Sets the value of the Lte channel bandwidth label on the Measurement Bar.
		/// </summary>
		/// <include file='doc\CcdfMeasBarLte.cs.doc.xml' path='doc/method[@name="CcdfMeasBarLte.OnLteBw_ValueChanged"]/*' />
		private void OnLteBw_ValueChanged(object sender, EventArgs e)
		{
            // Marshalled to the UI thread because value change events may be raised from other
            // threads.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                // The parameter value is cast to LteStandards, so it has to hold one of that
                // enum's values to be shown with a bandwidth.
                CellG2 = NameStringMeasBarLte.Bw + getNominalBw((LteStandards)(this.m_BandWidth.Value));
            }));
		}

		///------------------------------------------------ OnLteLinkType_valueChanged ---
		/// <summary>
		/// Sets the value of the Lte linkDirection label on the Measurement Bar.
		/// </summary>
		/// <include file='doc\CcdfMeasBarLte.cs.doc.xml' path='doc/method[@name="CcdfMeasBarLte.OnLteLinkType_valueChanged"]/*' />
		private void OnLteLinkType_valueChanged(object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                CellF2 = NameStringMeasBarLte.Direction + m_LinkDirection.Value.ToString();
            }));
		}

		///--------------------------- Conversion from Enum to Nominal BandWidth String ---
		/// <include file='doc\CcdfMeasBarLte.cs.doc.xml' path='doc/method[@name="CcdfMeasBarLte.getNominalBw"]/*' />
		private string getNominalBw(LteStandards bwType)
		{
			string returnBwType = "";
			// Each nominal bandwidth is shown with its resource block count, e.g. 10 MHz with 50
			// RB. Any value not listed gives an empty string, so the cell shows only its label.
			switch (bwType)
			{
				case LteStandards.LTEfidelityBw1_4MHz:
					returnBwType = "1.4 MHz(6 RB)";
					break;
				case LteStandards.LTEfidelityBw3MHz:
					returnBwType = "3 MHz(15 RB)";
					break;
				case LteStandards.LTEfidelityBw5MHz:
					returnBwType = "5 MHz(25 RB)";
					break;
				case LteStandards.LTEfidelityBw10MHz:
					returnBwType = "10 MHz(50 RB)";
					break;
				case LteStandards.LTEfidelityBw15MHz:
					returnBwType = "15 MHz(75 RB)";
					break;
				case LteStandards.LTEfidelityBw20MHz:
					returnBwType = "20 MHz(100 RB)";
					break;
				case LteStandards.LTEfidelityBw200kHz:
					returnBwType = "200 kHz(1 RB)";
					break;
				default:
					returnBwType = "";
					break;
			}
			return returnBwType;
		}

		/// <summary>
		/// The radio-device cell is refreshed on the UI thread because device changes can arrive
		/// from other threads.
		/// </summary>
		protected override void OnRadioDevice_ValueChanged(object sender, EventArgs e)
		{
            MethodInvoker updateCell1 = new MethodInvoker(() =>
            {
                UpdateG1();
            });

            ControlsHelper.SafeBeginInvoke(this, updateCell1);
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
        }
        #endregion

	} // End of class
} // End of namespace
//C-----------------------------------------------------------------------------
