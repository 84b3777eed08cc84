using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Measurements.PowerRefTypeStateFactory;

namespace Agilent.SA.Measurements.Acpr
{
public partial class MsrAcprCarrierInfoResultControl : ResultControl
{

    private CarrierInfoDisplay _carrInfoView;
    private IDataDictionary _data;
    private const string UnitDBm = "Hz";
    private const string InvalidValueTextString = "---";
    private AcprMeasurement m_acprMeasurement;
   
    public MsrAcprCarrierInfoResultControl(IDataDictionary data, AcprMeasurement acprMeasurement)
    {
        _carrInfoView = new CarrierInfoDisplay();
        _carrInfoView.CarrierInfoTable.SelectionChanged += new EventHandler(CarrierInfoTable_SelectionChanged);
        _carrInfoView.Dock = DockStyle.Fill;
        this.Controls.Add(_carrInfoView);

        m_acprMeasurement = acprMeasurement;
        
        _data = data;
        this.EventConnectionManager.Add(_data.SafeGet<IEnumParameter>("MsrCarrierFreqType"), this.CarrierFreqType_ValueChanged);
        this.EventConnectionManager.Add(_data.SafeGet<IIntParameter>("SelectCarrier"), this.SelectedCarrier_ValueChanged);
        this.EventConnectionManager.Add(_data.SafeGet<IIntParameter>("AcpCarrierResult"), this.SelectedCarrier_ValueChanged);
    }

    private void CarrierInfoTable_SelectionChanged(object sender, EventArgs e)
    {
        IIntParameter selectedCarrierParam = _data.SafeGet<IIntParameter>("SelectCarrier");
        selectedCarrierParam.Value =  _carrInfoView.CarrierInfoTable.SelectedIndex + 1;
    }

    private void CarrierFreqType_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate()
        {
            IEnumParameter freqType = (IEnumParameter)sender;
            _carrInfoView.CarrierInfoTable.CarrierFreqType = (Agilent.SA.Graph.CarrierInfoTable.CarrierFreqAnnotType)freqType.Value;

        }));
    }

    private void SelectedCarrier_ValueChanged(object sender, EventArgs e)
    {
        ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate()
            {              
                IIntParameter selectCarrierParam = (IIntParameter)sender;
                _carrInfoView.CarrierInfoTable.SelectedIndex = selectCarrierParam.Value - 1;
            }));
    }

    internal void UpdateTable()
    {
        lock (Keysight.SA.Data.DataObject.SyncRoot)
        {
            IIntParameter numOfCarriers = _data.SafeGet<IIntParameter>("NumOfCarriers");
            IFrequencyParameterArray offsetFreqArray = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset");
            IEnumParameter freqType = _data.SafeGet<IEnumParameter>("MsrCarrierFreqType");
           
            CarrierAllocationType carrierAllocation = (CarrierAllocationType)_data.SafeGet<IEnumParameter>("CarrierAllocation").Value;
            
            if(carrierAllocation == CarrierAllocationType.CDMA)
            {
                _carrInfoView.CarrierInfoTable.ColumnVisibleSubBlockIndex = true;
            }
            else
            {
                _carrInfoView.CarrierInfoTable.ColumnVisibleSubBlockIndex = false;
            }
            _carrInfoView.CarrierInfoTable.Count = numOfCarriers.Value;

            for (int i = 0; i < numOfCarriers.Value; i++)
            {
                string offsetFreqText = freqType.Value.Equals(CarrierFreqType.OFFSET) ? offsetFreqArray[i].FormattedValue : MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierAbsFreqFormattedValue;
             
                _carrInfoView.CarrierInfoTable[i].IntegBW = MsrEntireCarrierInfo.MsrCarrierInfoList[i].ACPMeasNoiseBWText;
                _carrInfoView.CarrierInfoTable[i].Filter = MsrEntireCarrierInfo.MsrCarrierInfoList[i].RRCFilterStateText;
                _carrInfoView.CarrierInfoTable[i].OffsetFreq = offsetFreqText;
                _carrInfoView.CarrierInfoTable[i].PowerPresent = MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureCarrierText;
                _carrInfoView.CarrierInfoTable[i].ParamSetName = MsrEntireCarrierInfo.MsrCarrierInfoList[i].ParamSetName;
                _carrInfoView.CarrierInfoTable[i].SubBlockIndex = carrierAllocation == CarrierAllocationType.CDMA ? MsrEntireCarrierInfo.MsrCarrierInfoList[i].SubBlockIndex.ToString() : InvalidValueTextString;
            }

            HeaderVisiblityControl();
        }
    }

    internal void UpdatePowerResults()
    {

        IAcpResultsHolder acpResult = m_acprMeasurement.AcpResults;
        if (acpResult != null && m_acprMeasurement.MeasResultReady)
        {
            ICarrierResultsHolder[] powerArray = acpResult.CarrierResults;
            if (powerArray == null)
                throw new NullReferenceException("ACP carrier results are not ready.");

            StringBuilder sb = new StringBuilder();

            
            IIntParameter numOfCarriers = _data.SafeGet<IIntParameter>("NumOfCarriers");
            IEnumParameter multiCarrierAearchType = _data.SafeGet<IEnumParameter>("AcpMeasurementType");
            IEnumParameter<RadioDevice> radioDevParam = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            int rd = (int)radioDevParam.Value;
            IEnumParameterArray<PowerRefType> powerReferenceTypeArray = _data.SafeGet<IEnumParameterArray<PowerRefType>>("PowerReferenceType");
            IEnumParameter<PowerRefType> powerReferenceType = powerReferenceTypeArray[rd];

            IEnumParameter<PowerSpectralDensityUnit> psdUnit = _data.SafeGet<IEnumParameter<PowerSpectralDensityUnit>>("PSD Unit");

            // Find the carrier that has maximum power
            int maxCarrierIndex = -1;
            double maxCarrierPower = Double.NegativeInfinity;
            for (int i = 0; i < numOfCarriers.Value; i++)
            {
                if (powerArray != null && i < powerArray.Length)
                {
                    if (MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureCarrierText == "Off")
                    {
                        _carrInfoView.CarrierInfoTable[i].CarrierPower = InvalidValueTextString;
                    }
                    else
                    {
                        _carrInfoView.CarrierInfoTable[i].CarrierPower = string.Format(NumericStringFormatter.ToFourDigitsStringWithNanHandling(powerArray[i].ResultPower, true)) + " dBm";
                        if (powerReferenceType.Value == PowerRefType.Max && maxCarrierPower < powerArray[i].ResultPower)
                        {
                            maxCarrierPower = powerArray[i].ResultPower;
                            maxCarrierIndex = i;
                        }
                    }
                }
            }

           
            string psdUnitStr = psdUnit.Value == PowerSpectralDensityUnit.DBMHZ ? " dBm / Hz" : " dBm / MHz";
            _carrInfoView.TotalPowerValue.FormatedString = NumericStringFormatter.ToFourDigitsStringWithNanHandling(acpResult.TotalCarrierPower, true) + " dBm / " + double.Parse(NumericStringFormatter.ToFourDigitsStringWithNanHandling(acpResult.TotalCarrierWidth, true)) + NumericStringFormatter.FreqUnitString(acpResult.TotalCarrierWidth);
            double Bw10Log = 10 * Math.Log10(acpResult.TotalCarrierWidth);
            if (psdUnit.Value == PowerSpectralDensityUnit.DBMMHZ) { Bw10Log -= 10 * Math.Log10(1e6); }//need to convert to dB offset for MHZ.

            _carrInfoView.TotalPsdValue.FormatedString = NumericStringFormatter.ToFourDigitsStringWithNanHandling((acpResult.TotalCarrierPower - Bw10Log), true) + psdUnitStr;

            double rfbw = MsrEntireCarrierInfo.RFBW;
            _carrInfoView.RfBwValue.FormatedString = NumericStringFormatter.ToFourDigitsStringWithNanHandling(rfbw, true) + " " + NumericStringFormatter.FreqUnitString(rfbw);

            PowerRefType pwrRT = powerReferenceType.Value;

            if (pwrRT == PowerRefType.CarrierList)
            {
                IIntParameter param = _data.SafeGet<IIntParameterArray>("CarrierIndex")[rd];
                int calcInBandCarrierIndex = param.Value;
                MsrSingleCarrierInfo item = MsrEntireCarrierInfo.MsrCarrierInfoList[calcInBandCarrierIndex-1];
                bool result = false;
                ICarrierResultsHolder powerObject = null;
                if (powerArray.Length >= param.Value)
                {
                    powerObject = powerArray[calcInBandCarrierIndex - 1];
                    if (powerObject != null && !double.IsNaN(powerObject.ResultPower))
                    {
                        result = true;
                    }
                }
                if(result && item.MeasureCarrierText == "Off")
                {
                    result = false;
                }

                string integBW = result ? MsrEntireCarrierInfo.MsrCarrierInfoList[calcInBandCarrierIndex - 1].ACPMeasNoiseBWText : InvalidValueTextString;
                sb.Clear();
                if (result)
                {
                    sb.Append(NumericStringFormatter.ToFourDigitsStringWithNanHandling(powerObject.ResultPower, true));
                    sb.Append(" ");
                    sb.Append(powerObject.ResultUnit);
                }
                else
                {
                    sb.Append(InvalidValueTextString);
                    sb.Append(" dBm");                   
                }
                sb.Append(" / ");
                sb.Append(integBW);

                _carrInfoView.RefPowLeftValue.FormatedString = sb.ToString();
                _carrInfoView.CarrierNumLeftLabel.Text = "(Carrier #" + calcInBandCarrierIndex + ")";

                string refPsd = "";
                if (result)
                {
                    double psdVal = (m_acprMeasurement.ScpiRes1.Length > 4) ? m_acprMeasurement.ScpiRes1[3+(0)] : double.NaN;
                    refPsd = NumericStringFormatter.ToFourDigitsStringWithNanHandling(psdVal, true);
                }
                else
                {
                    refPsd = InvalidValueTextString;
                }
                
                _carrInfoView.RefPsdPowLeftValue.FormatedString = refPsd + psdUnitStr;
            }
            else if(pwrRT == PowerRefType.PowerList)
            {  
                IAmplitudeParameter refPow = _data.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray")[rd];
                IDoubleParameter refPsd = _data.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray")[rd];

                if ((MeasurementType)multiCarrierAearchType.Value != MeasurementType.MCACPR)
                {
                    _carrInfoView.RefPowLeftValue.FormatedString = refPow.FormattedValue;
                }
                else
                {
                    _carrInfoView.RefPowLeftValue.FormatedString = InvalidValueTextString;
                }

                _carrInfoView.RefPsdPowLeftValue.FormatedString = refPsd.FormattedValue;
            }
            else if (pwrRT == PowerRefType.LeftmostRightmost)
            {
                AcpSingleRefCarrierResult leftmostCarrRes = m_acprMeasurement.LeftmostRefResult;
                AcpSingleRefCarrierResult rightmostCarrRes = m_acprMeasurement.RightmostRefResult;
                int leftmostCarrierIndex = leftmostCarrRes.RefIndex;
                int rightmostCarrierIndex = rightmostCarrRes.RefIndex;
                ICarrierResultsHolder leftCarrResObject = (leftmostCarrierIndex < 0) ? null : powerArray[leftmostCarrierIndex];
                ICarrierResultsHolder rightCarrResObject = (rightmostCarrierIndex < 0) ? null : powerArray[rightmostCarrierIndex];
                AddPowerResultsToStringBuilder(sb, leftCarrResObject, " / ", leftmostCarrierIndex); 
                _carrInfoView.RefPowLeftValue.FormatedString = sb.ToString();
                AddPowerResultsToStringBuilder(sb, rightCarrResObject, " / ", rightmostCarrierIndex);
                _carrInfoView.RefPowRightValue.FormatedString = sb.ToString();

                double leftPsd = m_acprMeasurement.ScpiRes1[2+(0)];
                double rightPsd = m_acprMeasurement.ScpiRes1[2+(1)];

                SetPsdValue(leftmostCarrierIndex, leftPsd, ":Left)", psdUnitStr, _carrInfoView.CarrierNumLeftLabel, _carrInfoView.RefPsdPowLeftValue);
                SetPsdValue(rightmostCarrierIndex, rightPsd, ":Right)", psdUnitStr, _carrInfoView.CarrierNumRightLabel, _carrInfoView.RefPsdPowRightValue);
            }
            else
            {
                ICarrierResultsHolder maxCarrResObject = (maxCarrierIndex < 0) ? null : powerArray[maxCarrierIndex];
                AddPowerResultsToStringBuilder(sb, maxCarrResObject, " / ", maxCarrierIndex);
                _carrInfoView.RefPowLeftValue.FormatedString = sb.ToString();

                double maxPsd = m_acprMeasurement.ScpiRes1[3];

                SetPsdValue(maxCarrierIndex, maxPsd, ": Max)", psdUnitStr, _carrInfoView.CarrierNumLeftLabel, _carrInfoView.RefPsdPowLeftValue);
            }
        }

        _carrInfoView.Invalidate(true);
    }

    private static void SetPsdValue(int carrierIndex, double psdResult, string indexSuffix, string psdUnitString, Label carrierLabel, TextDisplay psdResultTextDisplay)
    {
        string carrNumString, psdResultString;
        if (carrierIndex >= 0)
        {
            carrNumString = (carrierIndex  + 1).ToString();
            psdResultString = NumericStringFormatter.ToFourDigitsStringWithNanHandling(psdResult, true);
        }
        else
        {
            carrNumString = psdResultString = InvalidValueTextString;
        }

        carrierLabel.Text = "(Carrier #" + carrNumString + indexSuffix;
        psdResultTextDisplay.FormatedString = psdResultString + psdUnitString;
    }

    private static void AddPowerResultsToStringBuilder(StringBuilder sb, ICarrierResultsHolder results, string spaceSlash, int carrierIndex)        
    {
        string unit = null;
        double resultPow = double.NaN;
        if (results != null)
        {
            resultPow = results.ResultPower;
            unit = results.ResultUnit;
        }
        sb.Clear();
        sb.Append(NumericStringFormatter.ToFourDigitsStringWithNanHandling(resultPow, true));
        sb.Append(" ");
        sb.Append(unit);
        sb.Append(spaceSlash);
        if (carrierIndex >= 0)
            sb.Append(MsrEntireCarrierInfo.MsrCarrierInfoList[carrierIndex].ACPMeasNoiseBWText);
        else
            sb.Append(InvalidValueTextString);
    }
 
    private void HeaderVisiblityControl()
    {
        int rd = (int)_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
        IEnumParameter<PowerRefType> powerReferenceType = _data.SafeGet<IEnumParameterArray<PowerRefType>>("PowerReferenceType")[rd];
        switch ((MeasurementType)_data.SafeGet<IEnumParameter>("AcpMeasurementType").Value)
        {
            case MeasurementType.ACPR:
            default:
                _carrInfoView.TotalPsdLabel.Visible = false;
                _carrInfoView.TotalPsdValue.Visible = false;
                _carrInfoView.RefPsdLeftLabel.Visible = false;
                _carrInfoView.RefPsdPowLeftValue.Visible = false;
                _carrInfoView.RefPsdRightLabel.Visible = false;
                _carrInfoView.RefPsdPowRightValue.Visible = false;
                break;
            case MeasurementType.MCACPR:
                _carrInfoView.TotalPsdLabel.Visible = true;
                _carrInfoView.TotalPsdValue.Visible = true;
                _carrInfoView.RefPsdLeftLabel.Visible = true;
                _carrInfoView.RefPsdPowLeftValue.Visible = true;
                _carrInfoView.RefPsdRightLabel.Visible = true;
                _carrInfoView.RefPsdPowRightValue.Visible = true;
                break;
        }

        if (powerReferenceType.Value == PowerRefType.LeftmostRightmost)
        {
            _carrInfoView.RefPowLeftValue.Visible = true;
            _carrInfoView.CarrierNumLeftLabel.Visible = true;
            _carrInfoView.RefPowRightValue.Visible = true;
            _carrInfoView.CarrierNumRightLabel.Visible = true;
        }
        else if (powerReferenceType.Value == PowerRefType.PowerList)
        {
            _carrInfoView.RefPowLeftValue.Visible = true;
            _carrInfoView.CarrierNumLeftLabel.Visible = false;
            _carrInfoView.RefPowRightValue.Visible = false;
            _carrInfoView.CarrierNumRightLabel.Visible = false;
            _carrInfoView.RefPsdRightLabel.Visible = false;
            _carrInfoView.RefPsdPowRightValue.Visible = false;
        }
        else
        {
            _carrInfoView.RefPowLeftValue.Visible = true;
            _carrInfoView.CarrierNumLeftLabel.Visible = true;            
            _carrInfoView.RefPowRightValue.Visible = false;
            _carrInfoView.CarrierNumRightLabel.Visible = false;
            _carrInfoView.RefPsdRightLabel.Visible = false;
            _carrInfoView.RefPsdPowRightValue.Visible = false;
        }
    }
}
}
