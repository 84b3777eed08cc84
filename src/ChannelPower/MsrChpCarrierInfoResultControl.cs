/*
 * Shows a per-carrier table and summary values for a channel power measurement in a result control
 * filled by a CarrierInfoDisplay. The constructor subscribes to the carrier frequency type and
 * carrier selection parameters, so the table's frequency mode and selected row follow them, with
 * each change queued through ControlsHelper.SafeBeginInvoke. UpdateTable rebuilds every row from
 * the data dictionary and MsrEntireCarrierInfo while holding DataObject.SyncRoot.
 * UpdatePowerResults, only when MeasResultsReady is true, refreshes the carrier powers and the
 * total power, PSD and RF bandwidth texts. Both methods read carrier powers from element 3 of the
 * "MEAS/READ/FETC Results" list array.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Graph;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SAPhysics;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ChannelPower
{
    internal class MsrChpCarrierInfoResultControl : ResultControl
	{
		private CarrierInfoDisplay _carrInfoView;
		private IDataDictionary _data;
        /// <summary>
        /// Shown in place of a carrier's power when its MeasureCarrierText is "Off", and in place
        /// of the sub-block index when allocation is not Multiple.
        /// </summary>
        private const string INVALID_VALUE_TEXT_STRING = "---";

		private IContainer components;
		
		public MsrChpCarrierInfoResultControl(IDataDictionary data)
		{
			_carrInfoView = new CarrierInfoDisplay();
			_carrInfoView.Dock = DockStyle.Fill;
			this.Controls.Add(_carrInfoView);
			_data = data;
            EventConnectionManager.Add(_data.SafeGet<IEnumParameter>("MsrCarrierFreqType"), CarrierFreqType_ValueChanged);
            EventConnectionManager.Add(_data.SafeGet<IIntParameter>("SelectCarrier"), SelectedCarrier_ValueChanged);
            // SelectCarrier and CarrierResult share one handler, so whichever of them changed last
            // sets the selected row.
            EventConnectionManager.Add(_data.SafeGet<IIntParameter>("CarrierResult"), SelectedCarrier_ValueChanged);


		}

		private void CarrierFreqType_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
			{
				IEnumParameter ep = (IEnumParameter)sender;
				// The enum value is cast directly, so the order of the table's annotation type
				// must match the parameter's values.
				_carrInfoView.CarrierInfoTable.CarrierFreqType = (CarrierInfoTable.CarrierFreqAnnotType)ep.Value;
			}));
			
		}

		private void SelectedCarrier_ValueChanged(object sender, EventArgs e)
		{
			ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
			{
				IIntParameter ip = (IIntParameter)sender;
				// Converts the 1-based parameter to a 0-based row, so a value of 1 selects row 0.
				_carrInfoView.CarrierInfoTable.SelectedIndex = ip.Value - 1;
			}));
		}

		internal void UpdateTable()
		{
            // Holding the lock keeps all the values read below consistent with one another while
            // the rows are filled.
            lock (DataObject.SyncRoot)
            {
                IIntParameter numOfCarr = _data.SafeGet<IIntParameter>("NumOfCarriers");
                IFrequencyParameterArray carFreqs = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
                IEnumParameter msrCarFreqType = _data.SafeGet<IEnumParameter>("MsrCarrierFreqType");
                var carrierPowers = _data.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[3];
                CarrierAllocationType carrAllocType = (CarrierAllocationType)_data.SafeGet<IEnumParameter>("CarrierAllocation").Value;
                // The sub-block column is shown only for multiple-carrier allocation.
                if (carrAllocType == CarrierAllocationType.Multiple)
                {
                    _carrInfoView.CarrierInfoTable.ColumnVisibleSubBlockIndex = true;
                }
                else
                {
                    _carrInfoView.CarrierInfoTable.ColumnVisibleSubBlockIndex = false;
                }
                // Sets the row count before the loop writes rows 0 to NumOfCarriers minus 1.
                _carrInfoView.CarrierInfoTable.Count = numOfCarr.Value;
                

                for (int i = 0; i < numOfCarr.Value; ++i)
                {
                    // Uses the offset array's text when the frequency type is Offset, and
                    // otherwise the absolute frequency text from MsrEntireCarrierInfo.
                    var offsetOrAbsFormattedVal = msrCarFreqType.Value.Equals(CarrierFreqType.Offset) ? carFreqs[i].FormattedValue : MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierAbsFreqFormattedValue;

                    // Rows past the end of the power array keep whatever power text they already
                    // held.
                    if (i < carrierPowers.Value.Length)
                    {
                        if (MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureCarrierText == "Off")
                        {
                            _carrInfoView.CarrierInfoTable[i].CarrierPower = INVALID_VALUE_TEXT_STRING;
                        }
                        else
                        {
                            // Two decimals are kept, so a power of -12.346 shows as "-12.35 dBm".
                            _carrInfoView.CarrierInfoTable[i].CarrierPower = string.Format("{0:f2} dBm", carrierPowers.Value[i]);
                        }
                    }
                    _carrInfoView.CarrierInfoTable[i].IntegBW = MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChpIntegBWText;
                    // The filter column always shows "OFF".
                    _carrInfoView.CarrierInfoTable[i].Filter = "OFF";
                    _carrInfoView.CarrierInfoTable[i].OffsetFreq = offsetOrAbsFormattedVal;
                    _carrInfoView.CarrierInfoTable[i].PowerPresent = MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureCarrierText;
                    _carrInfoView.CarrierInfoTable[i].ParamSetName = MsrEntireCarrierInfo.MsrCarrierInfoList[i].ParamSetName;
                    _carrInfoView.CarrierInfoTable[i].SubBlockIndex = carrAllocType == CarrierAllocationType.Multiple ? MsrEntireCarrierInfo.MsrCarrierInfoList[i].SubBlockIndex.ToString() : INVALID_VALUE_TEXT_STRING;
                }
            }

		}
		
		internal void UpdatePowerResults()
		{

			IBooleanParameter measResultsReady = _data.SafeGet<IBooleanParameter>("MeasResultsReady");
			// Until results are ready, neither the table nor the summary values change.
			if (measResultsReady.Value)
			{
				IIntParameter numOfCarr = _data.SafeGet<IIntParameter>("NumOfCarriers");
                var carrierPowers = _data.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results")[3];
                var psdUnit = _data.SafeGet<IEnumParameter>("PSD Unit");
				for (int i = 0; i < numOfCarr.Value; ++i)
				{
                    if (i < carrierPowers.Value.Length)
                    {
                        if (MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureCarrierText == "Off")
                        {
                            _carrInfoView.CarrierInfoTable[i].CarrierPower = INVALID_VALUE_TEXT_STRING;
                        }
                        else
                        {
                            _carrInfoView.CarrierInfoTable[i].CarrierPower = string.Format("{0:f2} dBm", carrierPowers.Value[i]);
                        }
                    }
				}

            // The reference carrier and reference PSD labels and values are always hidden by this
            // method.
            _carrInfoView.RefCarrierPowLabel.Visible = false;
            _carrInfoView.RefPowLeftValue.Visible = false;
            _carrInfoView.CarrierNumLeftLabel.Visible = false;
            _carrInfoView.RefPowRightValue.Visible = false;
            _carrInfoView.CarrierNumRightLabel.Visible = false;
            _carrInfoView.RefPsdLeftLabel.Visible = false;
            _carrInfoView.RefPsdPowLeftValue.Visible = false;
            _carrInfoView.RefPsdRightLabel.Visible = false;
            _carrInfoView.RefPsdPowRightValue.Visible = false;

            var chpResult = _data.SafeGet<IDoubleParameter>("ChannelPowerResult");
            var integBW = _data.SafeGet<IDoubleParameter>("Integ BW").Value;
            var psdResult = _data.SafeGet<IDoubleParameter>("PowerSpecralDensityResult");
            string psdUnitString;
            // A Milliwatt PSD unit gives a " / Hz" suffix, and any other unit gives " / MHz".
            if ((PowerSpectralDensityUnit)psdUnit.Value == PowerSpectralDensityUnit.Milliwatt)
            {
                psdUnitString = " / Hz";
            }
            else
            {
                psdUnitString = " / MHz";
            }
            // The integration bandwidth is shortened to four digits, parsed back to a double and
            // written with its frequency unit after the channel power text.
            _carrInfoView.TotalPowerValue.FormatedString = chpResult.FormattedValue + " / " + (double.Parse(integBW.ToFourDigitsString())) + NumericStringFormatter.FreqUnitString(integBW);
            _carrInfoView.TotalPsdValue.FormatedString = psdResult.FormattedValue + psdUnitString;
            _carrInfoView.RfBwValue.FormatedString = MsrEntireCarrierInfo.RFBW.ToFourDigitsString() + " " + NumericStringFormatter.FreqUnitString(MsrEntireCarrierInfo.RFBW);
            // Passing true also repaints the display's child controls.
            _carrInfoView.Invalidate(true);
			}

			
			
		}
		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit dispose and only when it
			// was created.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);

		}
		
		#endregion
		
	}
}
