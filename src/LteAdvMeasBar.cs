/*
 * Draws the LTE-Advanced annotation bar: the frequency cell follows either the carrier reference
 * frequency or the center frequency, F2 shows the link direction, and G2 shows the number of
 * component carriers. Each cell is redrawn on the UI thread through ControlsHelper.SafeBeginInvoke
 * when its parameter changes, and once right after its event is hooked.
 */
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace Agilent.SA.Measurements
{
	[DesignerCategory("")]
	public class LteAdvMeasBar : CommonMeasBar
	{
		private IEnumParameter _linkDirection;
		private IIntParameter _numCC;


        /// <summary>
        /// With freqUseCarrierRef set, the base's frequency label and m_centerFrequency are
        /// replaced by the CarrierRefFreq parameter; otherwise the "Center Frequency UI" key is
        /// preferred over "Center Frequency" when the dictionary contains it.
        /// </summary>
        public LteAdvMeasBar(Agilent.SA.Application.IMeasurement parentMeas, bool freqUseCarrierRef = true, bool activeTraceIndicatorSupported = false)
           : base(parentMeas, false, true, true, true, false, activeTraceIndicatorSupported)
		{
			InitializeDataObject();
			if (freqUseCarrierRef)
			{
				m_centerFreqText = "Carrier Ref Freq: ";
				m_centerFrequency = DataDictionary.SafeGet<IFrequencyParameter> ("CarrierRefFreq");
			}
			else
			{
				m_centerFreqText = NameStringMeasBar.CenterFreq;
				if (DataDictionary.Contains("Center Frequency UI"))
				{
					// Use alias key if it presents in the data dictionary.
					m_centerFrequency = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
				}
				else
				{
					m_centerFrequency = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
				}
			}
		}

		protected override void InitializeDataObject()
		{
			base.InitializeDataObject();
            _linkDirection = DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
            _numCC = DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
		}

		public override void InitializeValueChangedEvents(Agilent.SA.Application.EventConnectionManager eventConnectManager)
		{
			base.InitializeValueChangedEvents(eventConnectManager);

			if (_linkDirection != null)
			{
				eventConnectManager.Add(_linkDirection, OnLteLinkType_valueChanged);
				// Called once directly so that F2 is filled before any change arrives; the same
				// happens for G2 below.
				OnLteLinkType_valueChanged(_linkDirection, EventArgs.Empty);
			}
			if (_numCC != null)
			{
				eventConnectManager.Add(_numCC, OnNumCC_valueChanged);
				OnNumCC_valueChanged(_numCC, EventArgs.Empty);
			}
		}

		private void OnLteLinkType_valueChanged(object sender, EventArgs e)
		{
			Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke (this, () => {
				CellF2 = NameStringMeasBarLte.Direction + _linkDirection.Value.ToString ();
			});
		}

		private void OnNumCC_valueChanged(object sender, EventArgs e)
		{
			Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke (this, () => {
				CellG2 = NameStringMeasBarLte.NumberOfComponentCarrier + _numCC.FormattedValue;
			});
		}

		/// <summary>
		/// A device change redraws only G1 in this bar.
		/// </summary>
		protected override void OnRadioDevice_ValueChanged(object sender, EventArgs e)
		{
			Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke (this, () => {
				UpdateG1();
			});
		}
	}
}
