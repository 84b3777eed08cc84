/*
 * Adapts the SEM view for WLAN. It points the frequency and meas setup keys at WLAN panels, picks
 * an input/output panel setup from amplitude correction support, and shows a reduced trigger panel
 * when the LO cannot sweep. BindDataObjects caches the radio standard and the two segment
 * channel-power parameters, which UpdateCarrierResults then reads, so binding has to come before
 * results are updated. A radio-standard change handler moves the active function between Center
 * Frequency and the two segment carrier frequencies. For Wlan80 and Wlan80212Tx the metrics show a
 * second carrier line with per-segment powers; other standards show one.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using System;
using System.Collections;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Sem
{
	public class WlanSemMeasurementViewContainer : SemMeasurementViewContainer
	{
		/// <summary>
		/// Set in BindDataObjects with an as cast, so it stays null if the entry is missing or has
		/// another type; UpdateCarrierResults dereferences it and the two segment powers.
		/// </summary>
		private IEnumParameter m_radioStd;
        private IAmplitudeParameter m_chpSeg1;
        private IAmplitudeParameter m_chpSeg2;

		public WlanSemMeasurementViewContainer(IMeasurement theMeas, IApplicationView parentView) : base(theMeas, parentView, MeasMode.WLAN)
		{
			// The frequency panel gets the measurement plus two flags. ProcessFrequencyKey passes
			// the same argument list, so the default panel and the key-driven panel match.
			base.DefaultPanel = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.WlanTwo80MFreqPanelInfo), new object[3]
			{
				base.Measurement,
				true,
				false
			});
		}

		protected override void ProcessFrequencyKey()
		{
			// A new activation info is built on each press rather than reusing DefaultPanel.
			base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.WlanTwo80MFreqPanelInfo), new object[3]
			{
				base.Measurement,
				true,
				false
			}));
		}

		protected override void AddDisplays()
		{
			base.AddDisplays();
			// Hides the carrier label right after the base builds the displays;
			// UpdateCarrierResults turns it back on only for Wlan80 and Wlan80212Tx.
			base.m_resultMetrics.m_MetricsWindow.CarrierLableVisible = false;
		}

		protected override void ProcessMeasSetupKey()
		{
			// The setup panel receives m_SemMeas, whereas the frequency panels receive
			// base.Measurement.
			base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(WlanMeasSetupPanelInfo), new object[1]
			{
				m_SemMeas
			}));
		}

		protected override void BindDataObjects()
		{
			base.BindDataObjects();
			m_radioStd = (base._dataDictionary.SafeGet("WLANRadioStd") as IEnumParameter);
            m_chpSeg1 = (base._dataDictionary.SafeGet("WlanTwo80MChanPowerSegment1") as IAmplitudeParameter);
            m_chpSeg2 = (base._dataDictionary.SafeGet("WlanTwo80MChanPowerSegment2") as IAmplitudeParameter);

		    
            
		}

		protected override void InitializeEvents()
		{
			base.InitializeEvents();
			// The handler looks up every parameter again when it runs instead of using the cached
			// m_radioStd.
			IEnumParameter radioStdParam = base.DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
			base.EventConnectionManager.Add(radioStdParam, OnRadioValueChanged);
            
            
		}

		/// <summary>
		/// The switching logic is handed to ControlsHelper.SafeBeginInvoke with this control rather
		/// than run inline in the parameter's change notification.
		/// </summary>
		private void OnRadioValueChanged(object sender, EventArgs e)
		{
			MethodInvoker method = delegate
			{
				IFrequencyParameter centerFreq = base.DataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
				IFrequencyParameter carrierFreqSeg1 = base.DataDictionary.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
				IFrequencyParameter carrierFreqSeg2 = base.DataDictionary.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
				IEnumParameter radioStd = base.DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
				// Without both segment frequency parameters there is nothing to switch between, so
				// the handler leaves the active function as it is.
				if (carrierFreqSeg1 == null || carrierFreqSeg2 == null)
				{
					return;
				}
				if (base.ActiveFunction == null)
				{
					return;
				}
				// Example: with Center Frequency active and the standard changed to Wlan80, the
				// active function moves to CarrierFreqSegment1. The next check then sees segment 1
				// under an 80 standard and leaves it there.
				if (base.ActiveFunction.SelectedObject == centerFreq)
				{
					if ((WLANRadioStandard)(object)radioStd.Value == WLANRadioStandard.Wlan80 || (WLANRadioStandard)(object)radioStd.Value == WLANRadioStandard.Wlan80212Tx)
					{
						base.ActiveFunction.SelectedObject = carrierFreqSeg1;
					}
				}
				// Reverse case: with either segment frequency active and any other standard, focus
				// returns to Center Frequency. The two checks need opposite standards, so at most
				// one switch happens per change.
				if (base.ActiveFunction.SelectedObject == carrierFreqSeg1 || base.ActiveFunction.SelectedObject == carrierFreqSeg2)
				{
					if ((WLANRadioStandard)(object)radioStd.Value != WLANRadioStandard.Wlan80 && (WLANRadioStandard)(object)radioStd.Value != WLANRadioStandard.Wlan80212Tx)
					{
						base.ActiveFunction.SelectedObject = centerFreq;
					}
				}
			};
			ControlsHelper.SafeBeginInvoke(this, method);
		}

		protected override void ProcessInputOutputKey()
		{
			// Both branches pass IOPanelInfo the same seven-slot layout. Without amplitude
			// correction support, the second slot becomes Disabled, the fourth becomes null and
			// the fifth becomes Disabled.
			if (m_SemMeas.MeasConfig.SupportAmpcor)
			{
				base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.IOPanelInfo), new object[7]
				{
					this,
					KeyState.Normal,
					null,
					KeyState.Disabled,
					KeyState.Normal,
					KeyState.Disabled,
					KeyState.Grayed
				}));
			}
			else
			{
				base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(Agilent.SA.Application.IOPanelInfo), new object[7]
				{
					this,
					KeyState.Disabled,
					null,
					null,
					KeyState.Disabled,
					KeyState.Disabled,
					KeyState.Grayed
				}));
			}
		}

		protected override void ProcessTriggerKey()
		{

            // PlatformDatabase must hold a boxed bool under LOCanSweep; the unboxing cast throws
            // if the key is absent, because the Hashtable then returns null, or if it holds
            // another type.
            Hashtable platformData = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool loCanSweep =(bool) platformData["LOCanSweep"]; 

            // When the LO cannot sweep, TriggerPanelInfoEx is shown with the data dictionary and
            // three flags, and the base trigger handling is skipped entirely.
            if (!loCanSweep)
                {             
                base.PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), new object[] { base.DataDictionary, true, false, true }));
                return;
                }

            base.ProcessTriggerKey();
		}

		/// <summary>
		/// Every reference type first writes the channel power reference into CarrierTPRefPower.
		/// The selected reference's annotation is then set in 14 pt bold, while the other two stay
		/// 13 pt regular. For Wlan80 and Wlan80212Tx, the total-power text is overwritten with
		/// segment 1's power, and a second line shows segment 2's power.
		/// </summary>
		public override void UpdateCarrierResults()
		{
			base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = m_chanPwrRef.FormattedValue + " /";
          
			// Values outside the three named cases fall into the total-power branch through the
			// shared default label.
			switch ((RefType)(object)m_MeasType.Value)
			{
			case RefType.TotalPowerRef:
			default:
                base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Font = new System.Drawing.Font("Arial", (float)14, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,  (Byte)128);

                base.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Font = new System.Drawing.Font("Arial", (float)13, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  (Byte)128);

                base.m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Font = new System.Drawing.Font("Arial", (float)13, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  (Byte)128);

				// In total-power mode the PSD annotation is blanked, while the other two modes
				// label both rows.
				base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Text = "Total Power Ref";
				base.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Text = "";

                if ((WLANRadioStandard)(object)m_radioStd.Value == WLANRadioStandard.Wlan80  || (WLANRadioStandard)(object)m_radioStd.Value == WLANRadioStandard.Wlan80212Tx)
				{
					
					base.m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = true;

                    // The integration bandwidth entry is picked by the current radio device index
                    // and divided by 1e6; for example, a stored 80000000 displays as 80.
                    base.m_resultMetrics.m_MetricsWindow.CarrierIntegBW = m_ChanIntegBW[((IParameter<int>)_radioDeviceIndex).Value].Value / 1000000.0;

                    // Replaces the m_chanPwrRef text written at the top of the method with segment
                    // 1's channel power.
                    base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = ((IParameter)m_chpSeg1).FormattedValue + " /";
                    base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerSecond.FormatedString = ((IParameter)m_chpSeg2).FormattedValue + " /";


                    // Uses the same bandwidth entry as the first carrier, so both carriers show an
                    // identical integration bandwidth.
                    base.m_resultMetrics.m_MetricsWindow.CarrierIntegBWSecond = m_ChanIntegBW[((IParameter<int>)_radioDeviceIndex).Value].Value / 1000000.0;

					base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Text = "Total Power";

                    base.m_resultMetrics.m_MetricsWindow.CarrierLableVisible = true;
				}
				else
				{
					base.m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = false;
                    base.m_resultMetrics.m_MetricsWindow.CarrierIntegBW = m_ChanIntegBW[((IParameter<int>)_radioDeviceIndex).Value].Value / 1000000.0;

                    base.m_resultMetrics.m_MetricsWindow.CarrierLableVisible = false;
				}
				break;
			case RefType.PsdRef:
				// Only the PSD value field is refreshed here; the total-power field keeps the
				// m_chanPwrRef text unless the 80 branch below replaces it.
				base.m_resultMetrics.m_MetricsWindow.CarrierPsdRefPower.FormatedString = m_chanPsdRef.FormattedValue + "/Hz";

                base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Font = new System.Drawing.Font("Arial", (float)13, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (Byte)128);

                base.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Font = new System.Drawing.Font("Arial", (float)14, System.Drawing.FontStyle.Bold,  System.Drawing.GraphicsUnit.Point, (Byte)128);

                base.m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Font = new System.Drawing.Font("Arial", (float)13, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (Byte)128);

				base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Text = "Total Power";
				base.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Text = "PSD Ref";

				if ((WLANRadioStandard)(object)m_radioStd.Value == WLANRadioStandard.Wlan80 || (WLANRadioStandard)(object)m_radioStd.Value == WLANRadioStandard.Wlan80212Tx)
				{
                

					base.m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = true;

                    base.m_resultMetrics.m_MetricsWindow.CarrierIntegBW = m_ChanIntegBW[((IParameter<int>)_radioDeviceIndex).Value].Value / 1000000.0;

                    base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = ((IParameter)m_chpSeg1).FormattedValue + " /";
                    base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerSecond.FormatedString = ((IParameter)m_chpSeg2).FormattedValue + " /";

                    base.m_resultMetrics.m_MetricsWindow.CarrierIntegBWSecond = m_ChanIntegBW[((IParameter<int>)_radioDeviceIndex).Value].Value / 1000000.0;

                    base.m_resultMetrics.m_MetricsWindow.CarrierLableVisible = true;
				}
				else
				{
					base.m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = false;
                    base.m_resultMetrics.m_MetricsWindow.CarrierIntegBW = m_ChanIntegBW[((IParameter<int>)_radioDeviceIndex).Value].Value / 1000000.0;

                    base.m_resultMetrics.m_MetricsWindow.CarrierLableVisible = false;
				}
				break;
			case RefType.SpectrumPeakRef:
				{
					// The peak value gets no unit suffix, unlike the "/Hz" and " /" strings
					// written in the other modes.
					base.m_resultMetrics.m_MetricsWindow.CarrierPeakRefPower.FormatedString = m_chanPeakRef.FormattedValue;

                    base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Font = new System.Drawing.Font("Arial", (float)13, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (Byte)128);

                    base.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Font = new System.Drawing.Font("Arial", (float)13, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (Byte)128);

                    base.m_resultMetrics.m_MetricsWindow.CarrierPeakRefPowerAnnot.Font = new System.Drawing.Font("Arial", (float)14, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (Byte)128);

					base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerAnnot.Text = "Total Power";
					base.m_resultMetrics.m_MetricsWindow.CarrierPSDRefPowerAnnot.Text = "Spectrum Peak Ref";
                    if ((WLANRadioStandard)(object)m_radioStd.Value == WLANRadioStandard.Wlan80 || (WLANRadioStandard)(object)m_radioStd.Value == WLANRadioStandard.Wlan80212Tx)
					{
						base.m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = true;

                        base.m_resultMetrics.m_MetricsWindow.CarrierIntegBW = m_ChanIntegBW[((IParameter<int>)_radioDeviceIndex).Value].Value / 1000000.0;

                        base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPower.FormatedString = ((IParameter)m_chpSeg1).FormattedValue + " /";
                        base.m_resultMetrics.m_MetricsWindow.CarrierTPRefPowerSecond.FormatedString = ((IParameter)m_chpSeg2).FormattedValue + " /";

                        base.m_resultMetrics.m_MetricsWindow.CarrierIntegBWSecond = m_ChanIntegBW[((IParameter<int>)_radioDeviceIndex).Value].Value / 1000000.0;

						
                        base.m_resultMetrics.m_MetricsWindow.CarrierLableVisible = true;
					}
					else
					{
						base.m_resultMetrics.m_MetricsWindow.CarrierPowSecondVisible = false;
                        base.m_resultMetrics.m_MetricsWindow.CarrierIntegBW = m_ChanIntegBW[((IParameter<int>)_radioDeviceIndex).Value].Value / 1000000.0;

						
                        base.m_resultMetrics.m_MetricsWindow.CarrierLableVisible = false;
					}
					break;
				}
			}
		}

	    /// <summary>
	    /// Its parameters mirror the four values OnRadioValueChanged looks up: center frequency,
	    /// the two segment frequencies and the radio standard.
	    /// </summary>
	    public delegate void UpdateAfunDel(IFrequencyParameter cf, IFrequencyParameter cf1, IFrequencyParameter cf2, IEnumParameter radio);
	}
}
