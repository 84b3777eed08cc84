/*
 * Keeps the analog demodulation measurement bar's text cells in step with the measurement's
 * parameters. The constructor first blanks the cells and makes them bold. ConnectEvents then looks
 * up each parameter by key in the shared data dictionary, subscribes a handler to its
 * AfterValueChanged event, and calls that handler once so the cell shows the current value
 * straight away. Each handler rebuilds one or two cells from its parameter's current value. The
 * averaging and demodulation time handlers pass their work to ControlsHelper.SafeBeginInvoke with
 * this control, and attenuation changes end with Invalidate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data.Cache.Catalog;
using Agilent.SA.FrameworkCommon.ObjectModel;
using Agilent.SA.FrameworkCommon.Serialize;
using Agilent.SA.FrameworkPresentationCommon;
using Agilent.SA.GpsaDriverInterfaces;
using Agilent.SA.GpsaHardwareInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Common;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Agilent.SA.MeasurementInterfaces.ViewControllers;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
    using MeasBar = Agilent.SA.MeasPresentation.Common.MeasBar;
	
	[DesignerCategory("")]
	class ADemodMeasBar : MeasurementBar
	{
		/// <summary>
		/// Every parameter below is looked up in this dictionary by string key, so the keys used
		/// here must match the ones the measurement registers.
		/// </summary>
		IDataDictionary m_data;
		/// <summary>
		/// The owning measurement's Name gates the de-emphasis cell. Its CounterSurpassed event
		/// refreshes the averaging cell, and it is passed to Averaging.GetAvgHoldAnnotation.
		/// </summary>
		IMeasurement m_parentMeas;
		IFrequencyParameter m_cf;
		IFrequencyParameter m_channelBW;
		ITimeParameter m_demodTime;
        IBooleanParameter m_demodTimeAuto;
		IEnumParameter m_hpFilter;
		IEnumParameter m_bpFilter;
		IEnumParameter m_lpFilter;
		IEnumParameter m_deemphasis;
		IEnumParameter m_trigSource;
		IEnumParameter m_coupling;
		IBooleanParameter m_averageState;
		IIntParameter m_averageNumber;
		IIntParameter m_averageCounter;
		IRelativeAmplitudeParameter m_totalAtten;
		IRelativeAmplitudeParameter m_elecAtten;
		IBooleanParameter m_enableElecAtten;
        IAmplitudeParameter m_rfInputPowerRange;
        IEnumParameter m_preAdjustAtten;
        /// <summary>
        /// Read from the "SingleAttenuator" entry of the platform database at the end of
        /// ConnectEvents, and passed to the attenuation range formatter.
        /// </summary>
        bool m_singleAtten;
	    System.Collections.Hashtable m_platformDatabase;
		IBooleanParameter m_preampMode;

        /// <summary>
        /// Order matters here: SetupFields blanks the cells and sets their styles first, so the
        /// handler calls made inside ConnectEvents write over blank cells instead of being cleared
        /// afterwards.
        /// </summary>
        public ADemodMeasBar(IDataDictionary data, IMeasurement parentMeas)
		{
			m_data = data;
			m_parentMeas = parentMeas;
		 
			SetupFields();
			ConnectEvents();
		}
 

        /// <summary>
        /// Each block fetches a parameter, subscribes its handler, then calls that handler directly
        /// so the bar is filled before any change event fires. Blocks with a null check tolerate a
        /// parameter that is missing from the dictionary. The other blocks use the result directly,
        /// so those keys must exist.
        /// </summary>
        void ConnectEvents()
		{
			//Preamp Change
			m_preampMode = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
			m_preampMode.AfterValueChanged += m_preampMode_ValueChanged;

			//CF Change
			m_cf = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_cf.AfterValueChanged += CF_ValueChanged;
			// The handlers invoked with null arguments read only their field, never sender or e,
			// so a direct call behaves the same as a real event.
			CF_ValueChanged(null, null);

			//Channel BW Change
			m_channelBW = m_data.SafeGet<IFrequencyParameter>("ChannelBW");
			m_channelBW.AfterValueChanged += ChannelBW_ValueChanged;
			ChannelBW_ValueChanged(null, null);

			//Demod Time Change (its handler reads the auto state too)
			m_demodTimeAuto = m_data.SafeGet<IBooleanParameter>("DemodTimeAuto");
			m_demodTime = m_data.SafeGet<ITimeParameter>("DemodTime");
			if (m_demodTime != null)
			{
				m_demodTime.AfterValueChanged += DemodTime_ValueChanged;
				DemodTime_ValueChanged(m_demodTime, EventArgs.Empty);
			}

            //Demod Time Auto Change
		    m_demodTimeAuto = m_data.SafeGet<IBooleanParameter>("DemodTimeAuto");
            if (m_demodTimeAuto != null)
            {
                m_demodTimeAuto.AfterValueChanged += DemodTimeAuto_ValueChanged;
                DemodTimeAuto_ValueChanged(m_demodTimeAuto, EventArgs.Empty);
            }


		    //BBlpFilter Change
			m_lpFilter = m_data.SafeGet<IEnumParameter>("LPFilter");
			m_lpFilter.AfterValueChanged += LpFilter_ValueChanged;
			LpFilter_ValueChanged(null, null);

			//BBhpFilter Change
			m_hpFilter = m_data.SafeGet<IEnumParameter>("HPFilter");
			m_hpFilter.AfterValueChanged += HpFilter_ValueChanged;
			HpFilter_ValueChanged(null, null);

			//BBbpFilter Change
			m_bpFilter = m_data.SafeGet<IEnumParameter>("BPFilter");
			m_bpFilter.AfterValueChanged += BpFilter_ValueChanged;
			BpFilter_ValueChanged(null, null);

			//Deemphasis Change
			if (m_parentMeas.Name == "FM" || m_parentMeas.Name == "FMSTereo")
			{
				m_deemphasis = m_data.SafeGet<IEnumParameter>("Deemphasis");
				if (m_deemphasis != null)
				{
					m_deemphasis.AfterValueChanged += Deemphasis_ValueChanged;
					Deemphasis_ValueChanged(m_deemphasis, EventArgs.Empty);
				}
			}

			//Trigger Source Change
			m_trigSource = m_data.SafeGet<IEnumParameter>("TriggerSource");
			m_trigSource.AfterValueChanged += TrigSource_ValueChanged;
			TrigSource_ValueChanged(null, null);

			//Input coupling Change
			m_coupling = m_data.SafeGet<IEnumParameter>("Input Coupling");
			m_coupling.AfterValueChanged += Coupling_ValueChanged;
			Coupling_ValueChanged(null, null);

			//Signal input
			m_inputPort = m_data.SafeGet<IEnumParameter>("Input Port");
			m_inputPort.AfterValueChanged += InputPortChanged;

			m_rfInput = m_data.SafeGet<IEnumParameter>("RF Signal Input");
			m_rfInput.AfterValueChanged += RfInputChanged;
			m_bbiqInput = m_data.SafeGet<IEnumParameter>("BBIQ SignalInput");
			m_bbiqInput.AfterValueChanged += BbiqInputChanged;
			// The initial input refresh goes through InputChanged once, after all three input
			// parameters have been fetched and subscribed.
			InputChanged(null, null);

			//Average Change
			m_averageNumber = m_data.SafeGet<IIntParameter>("Average Number");
			m_averageCounter = m_data.SafeGet<IIntParameter>("Average Counter");
			m_averageState = m_data.SafeGet<IBooleanParameter>("Average State");
			// Four sources share one handler: the counter, the target number, the on/off state and
			// the measurement's CounterSurpassed event. A change in any of them rebuilds CellF1.
			m_averageCounter.AfterValueChanged += AverageCounts_ValueChanged;
			m_averageNumber.AfterValueChanged += AverageCounts_ValueChanged;
			m_averageState.AfterValueChanged += AverageCounts_ValueChanged;
			m_parentMeas.CounterSurpassed += AverageCounts_ValueChanged;
			AverageCounts_ValueChanged(this, EventArgs.Empty);

            //AtttenChanged

		    m_totalAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
		    if (m_totalAtten != null)
		    {
		        m_totalAtten.AfterValueChanged += AttenChanged;
		        AttenChanged(m_totalAtten, EventArgs.Empty);
		    }

		    m_elecAtten = m_data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            if (m_elecAtten != null)
            {
                m_elecAtten.AfterValueChanged += AttenChanged;
                AttenChanged(m_elecAtten, EventArgs.Empty);
            }

            m_enableElecAtten = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
            if (m_enableElecAtten != null)
            {
                m_enableElecAtten.AfterValueChanged += AttenChanged;
                AttenChanged(m_enableElecAtten, EventArgs.Empty);
            }

		    m_rfInputPowerRange = m_data.SafeGet<IAmplitudeParameter>("RangeInDbm");
		    if (m_rfInputPowerRange != null)
		    {
		        m_rfInputPowerRange.AfterValueChanged += AttenChanged;
		        AttenChanged(m_rfInputPowerRange, EventArgs.Empty);
		    }

		    m_preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
		    if (m_preAdjustAtten != null)
		    {
                m_preAdjustAtten.AfterValueChanged += AttenChanged;
                AttenChanged(m_preAdjustAtten, EventArgs.Empty);
		    }

		    m_platformDatabase = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
		    // This runs after the AttenChanged calls above, so those first calls see m_singleAtten
		    // at its default of false. The stored value applies from the next attenuation-related
		    // event onward.
		    m_singleAtten = m_platformDatabase.SafeGet<bool>("SingleAttenuator");
        }


        /// <summary>
        /// Chooses CellG0 text from the input port. Baseband IQ and external mixer show nothing. RF
        /// input, or any other port, formats the attenuation range only when the total, electrical
        /// and electrical-enable parameters all exist. A missing power range is passed as NaN, and
        /// a missing pre-adjust setting is passed as Auto.
        /// </summary>
        protected override void AttenChanged(object sender, EventArgs e)
        {
            switch (InputPort)
            {
                case SignalInput.BBIQ:
                    CellG0 = string.Empty; // Atten range does not exist in this case.
                    break;

                case SignalInput.ExtMixer:
                    CellG0 = string.Empty; // Atten range does not exist in this case.
                    break;

                case SignalInput.RFIN:
                default:
                    if (m_totalAtten != null && m_elecAtten != null && m_enableElecAtten != null)
                    {
                        CellG0 = MeasBar.MeasBarUtils.GetAttenRangeValueStringForMeasBar(m_totalAtten.Value,
                            m_elecAtten.Value, m_enableElecAtten.Value,
                            m_rfInputPowerRange != null ? m_rfInputPowerRange.Value : Double.NaN,
                            m_preAdjustAtten != null ? (PreAdjustAttenMethod) m_preAdjustAtten.Value : PreAdjustAttenMethod.Auto,
                            m_singleAtten, IoUtils.RFInputPowerRangingAvailable);
                    }
                    else
                    {
                        CellG0 = string.Empty; // Atten range does not exist in this case.
                    }

                    break;
            }

		    // Requests a repaint once CellG0 has been set, whichever branch set it.
		    Invalidate();
        }

        /// <summary>
        /// When the preamp is off, CellB1 gets a single space rather than an empty string; when it
        /// is on, it gets "PREAMP".
        /// </summary>
        void m_preampMode_ValueChanged(object sender, EventArgs e)
        {
            if (m_preampMode.Value == false)
                CellB1 = " ";
            else 
            CellB1 = "PREAMP";
        }

		/// <summary>
		/// Runs for counter, number, state and CounterSurpassed events, with the cell update passed
		/// to ControlsHelper.SafeBeginInvoke. With averaging off, CellF1 is cleared. With averaging
		/// on, the text comes from Averaging for the parent measurement.
		/// </summary>
		void AverageCounts_ValueChanged(object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, delegate
                                                     {
                                                         if(m_averageState.Value.Equals(false))
                                                             CellF1 = string.Empty;
                                                         else
                                                             CellF1 = Averaging.GetAvgHoldAnnotation(m_parentMeas);
                                                     });
		}

		/// <summary>
		/// Free Run and RF Burst get fixed labels. Every other source shows the parameter's own
		/// formatted text after "Trig: ".
		/// </summary>
		void TrigSource_ValueChanged(object sender, EventArgs e)
		{
			switch ((TriggerSource)m_trigSource.Value)
			{
				case TriggerSource.FreeRun:
					CellF0 = "Trig: Free Run";
					break;
				case TriggerSource.RFBurst:
					CellF0 = "Trig: RF Burst";
					break;
				default:
					CellF0 = "Trig: " + m_trigSource.FormattedValue;
					break;
			}
		}

		void Coupling_ValueChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// All three filter handlers write a prefix plus the parameter's formatted value: high-pass
		/// goes to CellF2, band-pass to CellG2 and low-pass to CellE2.
		/// </summary>
		void HpFilter_ValueChanged(object sender, EventArgs e)
		{
			CellF2 = "HPF: " + m_hpFilter.FormattedValue;
		}

		void BpFilter_ValueChanged(object sender, EventArgs e)
		{
			CellG2 = "BPF: " + m_bpFilter.FormattedValue;
		}

		void LpFilter_ValueChanged(object sender, EventArgs e)
		{
			CellE2 = "LPF: " + m_lpFilter.FormattedValue;
		}

		/// <summary>
		/// FormatString belongs to the shared parameter. It is set to A6 only while CellE0 is
		/// built, then set to A13. Any later reader of m_cf.FormattedValue sees the A13 format,
		/// whatever format was set before this handler ran.
		/// </summary>
		void CF_ValueChanged(object sender, EventArgs e)
		{
			m_cf.FormatString = "{0:A6}Hz";
			CellE0 = "Center: " + m_cf.FormattedValue;
			m_cf.FormatString = "{0:A13}Hz";
		}

		void ChannelBW_ValueChanged(object sender, EventArgs e)
		{
			CellE1 = "Channel BW: " + m_channelBW.FormattedValue;
		}

		void DemodTime_ValueChanged(object sender, EventArgs e)
		{
            // The leading '#' marks a manually set demodulation time, and no '#' means auto. This
            // uses m_demodTimeAuto, which may be null when DemodTime exists and DemodTimeAuto does
            // not; then no '#' is shown.
            ControlsHelper.SafeBeginInvoke(this, delegate
                                                     {
                                                         if (m_demodTimeAuto == null || m_demodTimeAuto.Value)
                                                         {
                                                             CellA2 = "DemodTime";
                                                             CellA3 = m_demodTime.FormattedValue;
                                                         }
                                                         else
                                                         {
                                                             CellA2 = "#DemodTime";
                                                             CellA3 = m_demodTime.FormattedValue;
                                                         }
                                                     });
	    }
		 
	    /// <summary>
	    /// Gives the same labels as DemodTime_ValueChanged. It reads m_demodTimeAuto directly
	    /// because it is subscribed only when that parameter was found.
	    /// </summary>
	    void DemodTimeAuto_ValueChanged(object sender, EventArgs e)
	    {
            ControlsHelper.SafeBeginInvoke(this, delegate
                                                     {
                                                         if (m_demodTimeAuto.Value)
                                                         {
                                                             CellA2 = "DemodTime";
                                                             CellA3 = m_demodTime.FormattedValue;
                                                         }
                                                         else
                                                         {
                                                             CellA2 = "#DemodTime";
                                                             CellA3 = m_demodTime.FormattedValue;
                                                         }
                                                     });
                                                     
	    }

		/// <summary>
		/// Maps each of the five listed de-emphasis settings to fixed text in CellG1. A value
		/// outside these cases leaves CellG1 unchanged.
		/// </summary>
		void Deemphasis_ValueChanged(object sender, EventArgs e)
		{
			switch ((Deemphasis)m_deemphasis.Value)
			{
				case Deemphasis.Off:
					CellG1 = "De-emphasis: Off";
					break;
				case Deemphasis.J25US:
					CellG1 = "De-emphasis: 25 us";
					break;
				case Deemphasis.J50US:
					CellG1 = "De-emphasis: 50 us";
					break;
				case Deemphasis.J75US:
					CellG1 = "De-emphasis: 75 us";
					break;
				case Deemphasis.J750US:
					CellG1 = "De-emphasis: 750 us";
					break;
			}
		}

		/// <summary>
		/// Turns off the A/B cell area, clears the A/B cells and CellG1, and sets bold on all
		/// twelve cells this class writes. It must run before ConnectEvents so the handlers' first
		/// writes are not wiped.
		/// </summary>
		void SetupFields()
		{
			UseCellAB = false;
			CellA0 = CellB0 = CellA1 = CellB1 = CellA2 = CellB2 = CellA3 = CellB3 = CellG1 = "";
			CellF1 = string.Empty;

			CellA2Style = CellA3Style = CellB1Style = CellE0Style = CellE1Style =
				CellG0Style = CellF0Style = CellF1Style = CellE2Style = CellF2Style =
				CellG2Style = CellG1Style = FontStyle.Bold;
		}
	}
}
