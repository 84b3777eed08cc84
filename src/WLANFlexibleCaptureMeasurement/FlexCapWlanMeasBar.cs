/*
 * Drives the measurement bar for the WLAN flexible-capture measurement. It looks up test-enable
 * flags and attenuation parameters by name in the data dictionary and mirrors their values into
 * bar cells. Once InitializeValueChangedEvents has registered the handlers, each parameter change
 * posts a cell update to the control's thread through SafeBeginInvoke. Each handler also runs once
 * at registration, so the cells start out matching the current values. Cells E2, F2 and G2 show
 * ON/OFF for transmit power, output spec and modulation accuracy, and G0 shows mechanical
 * attenuation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.Vsa.Measurements;
using Agilent.Vsa.Measurements.Wlan;
using Agilent.SA.Measurements.WLAN;
using Agilent.SA.Types;
using Agilent.Vsa.Utilities;

namespace Agilent.SA.Measurements.WLANFlexibleCaptureMeasurement
{
	[DesignerCategory("")]
	internal class FlexCapWlanMeasBar : CommonMeasBar
	{
		/// <summary>
		/// Holds designer-created components; they are disposed in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private IMeasurement m_meas;
		private IBooleanParameter m_semOn;
		private IBooleanParameter m_txpowerOn;
		private IBooleanParameter m_demodOn;
		private IRelativeAmplitudeParameter m_MechAtten = null;
		private IRelativeAmplitudeParameter m_ActualMechAtten= null;
		private IEnumParameter m_AutoSetRfLevelRules = null;
		/// <summary>
		/// Label prefixes; the handlers append " ON" or " OFF" to build the full cell text.
		/// </summary>
		private const string TxOutput = "TxOutputSpec:";
		private const string TxPower = "TxPower:";
		private const string Demod = "Mod Accuracy:";

		public FlexCapWlanMeasBar(IMeasurement meas):base(meas,false, false, false)
		{
			m_meas = meas;
			InitializeComponent();

			// Any lookup can yield null; the enable-flag handlers and the registration code check
			// their field before using it.
			m_txpowerOn = DataDictionary.SafeGet<IBooleanParameter>("TXP Enable");
			m_semOn = DataDictionary.SafeGet<IBooleanParameter>("SEM Enable");
			m_demodOn = DataDictionary.SafeGet<IBooleanParameter>("EVM Enable");
			m_MechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("List Seq Mech Atten");
			m_AutoSetRfLevelRules = DataDictionary.SafeGet<IEnumParameter>("Auto Set Rf Level Rules");
			m_ActualMechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("List Seq Actual Mech Atten");
			// These OFF labels are placeholders until InitializeValueChangedEvents runs each
			// handler against the live values; E0 and F0 start blank.
			this.CellE2 = TxPower + "OFF";
			this.CellF2 = TxOutput + " OFF";
			this.CellG2 = Demod + " OFF";
			this.CellE0 = "";
			this.CellF0 = "";
		}

		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal, following the standard
			// Dispose(bool) pattern.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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

		/// <summary>
		/// Must run after construction, since it both subscribes to and immediately applies every
		/// parameter that the constructor found.
		/// </summary>
		public override void InitializeValueChangedEvents(Agilent.SA.Application.EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);
			if (m_semOn != null)
			{
                eventConnectManager.Add(m_semOn, new EventHandler(OnSemStatus_ValueChanged));
				// The direct call syncs the cell now instead of waiting for the first value
				// change.
				this.OnSemStatus_ValueChanged(m_semOn, EventArgs.Empty);
			}
			if (m_demodOn != null)
			{
                eventConnectManager.Add(m_demodOn, new EventHandler(OnDemodStatus_ValueChanged));
				this.OnDemodStatus_ValueChanged(m_demodOn, EventArgs.Empty);
			}
			if (m_txpowerOn != null)
			{
				eventConnectManager.Add(m_txpowerOn, new EventHandler(OnTxpowerStatus_ValueChanged));
				this.OnTxpowerStatus_ValueChanged(m_txpowerOn, EventArgs.Empty);
			}
			if (m_MechAtten != null)
			{
				eventConnectManager.Add(m_MechAtten, new EventHandler(this.OnMechAttenChanged));
				this.OnMechAttenChanged(m_MechAtten, EventArgs.Empty);
			}

			if (m_AutoSetRfLevelRules != null)
			{
				// The rule selector shares the attenuation handler because the G0 text depends on
				// the rule as well as on both attenuation values.
				eventConnectManager.Add(m_AutoSetRfLevelRules, new EventHandler(this.OnMechAttenChanged));
				this.OnMechAttenChanged(m_MechAtten, EventArgs.Empty);
			}
            if (m_ActualMechAtten != null)
            {
                eventConnectManager.Add(m_ActualMechAtten, new EventHandler(this.OnMechAttenChanged));
                this.OnMechAttenChanged(m_ActualMechAtten, EventArgs.Empty);
            }
		}

        protected override void OnCenterFrequency_ValueChanged(object sender, EventArgs e)
        {
            // Any centre-frequency change clears CellF0, queued to the control's thread.
            ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(delegate {
                CellF0 = "";
            }));
        }

        protected override void OnTriggerSource_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(delegate
            {
                // A trigger-source change clears CellF0 the same way as a centre-frequency change.
                CellF0 = "";
            }));
        }

		public void OnSemStatus_ValueChanged(object sender, EventArgs e)
		{
            // The flag is read inside the queued delegate, so the cell shows the value at the time
            // the delegate runs, not at event time.
            ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(delegate {

				if (this.m_semOn != null)
				{
					if (this.m_semOn.Value)
					{
						this.CellF2 = TxOutput + " ON";
					}
					else
					{
						this.CellF2 = TxOutput + " OFF";
					}
				}
			}));
		}

		public void OnDemodStatus_ValueChanged(object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(delegate {


				if (this.m_demodOn != null)
				{
					if (this.m_demodOn.Value)
					{
						this.CellG2 = Demod + " ON";
					}
					else
					{
						this.CellG2 = Demod + " OFF";
					}
				}
			}));
		}

		public void OnTxpowerStatus_ValueChanged(object sender, EventArgs e)
		{
            ControlsHelper.SafeBeginInvoke(this, new System.Windows.Forms.MethodInvoker(delegate {


				if (this.m_txpowerOn != null)
				{
					if (this.m_txpowerOn.Value)
					{
						this.CellE2 = TxPower + " ON";
					}
					else
					{
						this.CellE2 = TxPower + " OFF";
					}
				}
			}));
		}

		private void OnMechAttenChanged(object sender, EventArgs eventArgs)
		{
			System.Windows.Forms.MethodInvoker mtd = new System.Windows.Forms.MethodInvoker(delegate
			{
				// The enum parameter's value is cast to the list-sequencer rule type to choose
				// between auto and manual display.
				ListSequencerAutoRfLevelRules AutoSetRfLevelRules = (ListSequencerAutoRfLevelRules)m_AutoSetRfLevelRules.Value;
				if (AutoSetRfLevelRules == ListSequencerAutoRfLevelRules.AutoMechAtten)
				{
                    // In auto mode the actual attenuation is shown, followed by "Auto".
                    this.CellG0 = "Mech Atten(" + m_ActualMechAtten.FormattedValue + "): Auto";
				}
				else
				{
                    // Otherwise the set attenuation is shown, with a "#" prefix.
                    this.CellG0 = "#Mech Atten: " + m_MechAtten.FormattedValue;
				}
			});

			ControlsHelper.SafeBeginInvoke(this, mtd);
		}
	}
}
