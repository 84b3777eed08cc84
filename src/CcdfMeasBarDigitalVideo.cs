//C-----------------------------------------------------------------------------
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Agilent.SA.SystemInternal;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Keysight.SA.Data;

using IPSParameter = Keysight.SA.Data.IParameter;

namespace Agilent.SA.Measurements
{
	// This class implements the measurement bar information for Digital Video measurements
	//
	/// <include file='doc\CcdfMeasBarDigitalVideo.cs.doc.xml' path='doc/class[@name="CcdfMeasBarDigitalVideo"]/*' />
	[System.ComponentModel.DesignerCategory("")]
	public class CcdfMeasBarDigitalVideo : CcdfMeasBar
	{
        private System.ComponentModel.Container components;
        private IDoubleParameter m_ChanNum;
        private IFrequencyParameter m_CF;
        private DVBUtilities m_DVBUtilities;

        ///-------------------------------------------------- CcdfMeasBarDigitalVideo constructor ---
        ///  This constructor creates the measurement bar implementation for Digital Video measurements. 
        ///  It adds the channel number and center frequency text in the measurement.
        ///  
        /// <param name="meas">          A reference to the parent measurement.</param>
        /// <param name="radioStandard"> Radio standard cell enable or disable.</param>
        /// <param name="radioDevice">   Radio device cell enable or disable.</param>
        /// <param name="chFreq">        Channel frequency cell enable or disable.</param>
        ///
        /// <include file='doc\CcdfMeasBarDigitalVideo.cs.doc.xml'  path='doc/member[@name="CcdfMeasBarDigitalVideo.CcdfMeasBarDigitalVideo"]/*' />
        public CcdfMeasBarDigitalVideo(IMeasurement meas, bool radioStandard,
                                        bool radioDevice, bool chFreq)
            : base(meas, radioStandard, radioDevice, chFreq)
        {
            // InitializeComponent runs first so the component container exists before anything
            // else; InitializeDataObjects must come before InitializeMeasBar, which reads the
            // channel number and utilities it fetches.
            InitializeComponent();
            InitializeDataObjects();
            InitializeMeasBar();
        }
        ///------------------------------------------------------------------- Dispose ---
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, never from the finalizer
            // path, and always before the base class releases its own resources.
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
            components = new System.ComponentModel.Container();
        }
        #endregion

		///---------------------------------------------------------- InitializeDataObjects ---
		/// <include file='doc\CcdfMeasBarDigitalVideo.cs.doc.xml' path='doc/member[@name="CcdfMeasBarDigitalVideo.InitializeDataObjects"]/*' />
		protected void InitializeDataObjects()
		{
			// A failed lookup or a failed DVBUtilities construction is logged rather than thrown,
			// so construction of the bar still completes; callers must then expect m_ChanNum, m_CF
			// or m_DVBUtilities to be null.
			try
			{
				// get the dll specific data objects from the dictionary.
				m_ChanNum = DataDictionary.SafeGet<IDoubleParameter>("DVB Channel Number");
                m_CF = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                m_DVBUtilities = new DVBUtilities();
			}
			catch (Exception exception)
			{
				MessageLogger.Instance.Publish("DigitalVideoMeasBar.InitializeDataObject", EventLogEntryType.Error, 
					exception.Message.ToString());
			}
		}

		///------------------------------------------------------------ InitializeMeasBar ---
		/// <include file='doc\CcdfMeasBarDigitalVideo.cs.doc.xml' path='doc/method[@name="CcdfMeasBarDigitalVideo.MessageLogger.Instance.Publish"]/*' />
		private void InitializeMeasBar()
		{
            // Initial text uses the raw formatted center frequency, without the three-digit
            // spacing that UpdateCenterFrequencyAnnot applies later.
            CellE0 = NameStringMeasBar.ChannelFreq + m_centerFrequency.FormattedValue + "(CH Num: " + GetChanNumString() + ")";
		}

		///------------------------------------------------------------ InitializeEvents ---
		/// <include file='doc\CcdfMeasBarDigitalVideo.cs.doc.xml' path='doc/method[@name="CcdfMeasBarDigitalVideo.InitializeEvents"]/*' />
		public override void InitializeValueChangedEvents(EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);

			// Add any dll specific events to the UI.
			if (m_ChanNum != null)
			{
				// The channel number change is routed to the center-frequency handler because the
				// cell shows both values together, so either change must rebuild the whole cell.
				eventConnectManager.Add(m_ChanNum, OnCenterFrequency_ValueChanged);
				OnCenterFrequency_ValueChanged(m_ChanNum, EventArgs.Empty);
			}
            // Rebuilds the cell synchronously; the handler call above only queues its update on
            // the UI thread.
            InitializeMeasBar();
		}

        protected override void OnCenterFrequency_ValueChanged(object sender, EventArgs e)
        {
            // Parameter events may arrive off the UI thread, so the cell update is marshalled onto
            // the control's thread.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(UpdateCenterFrequencyAnnot));
        }

        private void UpdateCenterFrequencyAnnot()
        {
            string icfString = m_centerFrequency.FormattedValue;
            // Digit grouping is applied to the formatted string, so the displayed frequency can
            // differ from FormattedValue alone.
            icfString = m_DVBUtilities.InsertSpaceEveryThreeDigit(icfString);
            CellE0 = NameStringMeasBar.ChannelFreq + icfString + "(CH Num: " + GetChanNumString() + ")";
        }

        private string GetChanNumString()
        {
            // Stays empty when there is no channel parameter or the channel lies outside the
            // plan's range, so the cell then shows "(CH Num: )".
            string ChanNumString = "";
            if (m_ChanNum != null)
            {
                System.Collections.Hashtable planTable = new System.Collections.Hashtable();
                string planName = "";
                m_DVBUtilities.GetPlanTable(DataDictionary, ref planTable, ref planName);
                int chanNumDouble = Convert.ToInt32(m_ChanNum.Value);
                int startChan = (int)(planTable[planName + "." + DVBUtilities.Name_StartChan]);
                // The range is inclusive at both ends, e.g. start 21 with 49 channels accepts 21
                // through 70.
                int endChan = (int)(planTable[planName + "." + DVBUtilities.Name_StartChan]) + (int)(planTable[planName + "." + DVBUtilities.Name_ChanNum]);
                if (chanNumDouble >= startChan && chanNumDouble <= endChan)
                {
                    System.Collections.Hashtable chanIndex = (System.Collections.Hashtable)(planTable[planName + "." + chanNumDouble.ToString()]);
                    // The channel number is shown only when the center frequency exactly equals
                    // that channel's planned center; any other frequency shows "---".
                    if (m_CF.Value == (double)(chanIndex[planName + "." + chanNumDouble.ToString() + "." + DVBUtilities.Name_ChanCF]))
                    {
                        ChanNumString = m_ChanNum.Value.ToString();
                    }
                    else
                    {
                        ChanNumString = "---";
                    }
                }
            }
            return ChanNumString;
        }
	} // End of class
} // End of namespace
//C-----------------------------------------------------------------------------
