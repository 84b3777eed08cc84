//C------------------------------------------------------------------------------
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements
{
	//This class implements the measurement bar for WLAN CCDF
	[System.ComponentModel.DesignerCategory("")]
	/// <include file='doc\WLANCCdfMeasBar.cs.doc.xml' path='doc/class[@name="WLANCCDFMeasBar"]/*' />
	public class WLANCCdfMeasBar : CcdfMeasBar
	{
        private System.ComponentModel.Container components;
        ///--------------------------------Members -----
		protected IEnumParameter m_radioStd;
		/// <summary>
		/// Kept so the constructor can look up WLANRadioStd before the base setup runs.
		/// </summary>
		private IMeasurement m_meas;


		///------------------------------------------------------------------ Constructor ---
		/// <summary>
		/// Constructor for the measurement bar for WLAN CCDF.
		/// </summary>
		/// <include file='doc\WLANCCdfMeasBar.cs.doc.xml' path='doc/member[@name="WLANCCDFMeasBar.WLANCCdfMeasBar"]/*' />
        public WLANCCdfMeasBar(IMeasurement meas)
			: base(meas, false, true, false)
		{
			m_meas = meas;
            // Set before InitializeComponent so the base class shows the device cell with the
            // base-station wording.
            m_deviceStrBS = NameStringMeasBar.DeviceBS;
            InitializeComponent();
            // Uses the indexer with an "as" cast, so a parameter of a different type yields null
            // rather than an exception.
            m_radioStd = (m_meas.DataDictionary["WLANRadioStd"] as IEnumParameter);
		}

        ///------------------------------------------------------------------- Dispose ---
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

		///-------------------------------------------------------- InitializeValueChangedEvents ---
		/// <include file='doc\WLANCCdfMeasBar.cs.doc.xml' path='doc/member[@name="WLANCCDFMeasBar.InitializeValueChangedEvents"]/*' />
		public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);
            InitializeWLANEvents(eventConnectManager);
		}

		///-------------------------------------------------------- InitializeWLANEvents ---
		/// <include file='doc\WLANCCdfMeasBar.cs.doc.xml' path='doc/member[@name="WLANCCDFMeasBar.InitializeWLANEvents"]/*' />
		public void InitializeWLANEvents(EventConnectionManager eventConnectManager)
		{
			EventHandler newEvent = new EventHandler(OnMeasBarValueChanged);
	
			if (m_radioStd != null)
				eventConnectManager.Add(m_radioStd, newEvent);

			// Called even when m_radioStd is null, and the handler reads its value, so the
			// parameter is required in practice.
			OnMeasBarValueChanged(m_radioStd, EventArgs.Empty);
		}
		///------------------------------------------------------------ OnMeasBarValueChanged---
		/// <include file='doc\WLANCCdfMeasBar.cs.doc.xml' path='doc/member[@name="WLANCCDFMeasBar.OnMeasBarValueChanged"]/*' />
		public virtual void OnMeasBarValueChanged(object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                    string cell = NameStringMeasBar.RadioStandard + WlanMeasBarUtility.GetRaidoStdString((WLANRadioStandard)m_radioStd.Value);
                    CellE2 = cell;
                    // Cell G2 is always cleared, so no text shows beside the radio standard.
                    CellG2 = string.Empty;
            }));
		}
	} // End of class
} // End of namespace
//C-----------------------------------------------------------------------------
