/*
 * Extends the application's ViewDisplayPanelInfo of the same simple name. It appends one key,
 * bound to the IIntParameter "ResultMetricsCarrierIndex", after the base panel's keys.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Measurements.MsrCevm;
using Agilent.SA.Serialize;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MsrCevm
{
    /// <summary>
    /// The base type is written fully qualified because the bare name would resolve to this class
    /// itself.
    /// </summary>
    public class ViewDisplayPanelInfo : Agilent.SA.Application.ViewDisplayPanelInfo
    {
        private IActiveFunctionSoftKeyInfo _resultMetricsCarrierIndexBtn;
        

        public ViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        protected override void InitializePanel()
        {
            // Running the base first puts its keys ahead of the carrier-index key. Name and
            // HelpContext, assigned afterwards, replace any values the base set.
            base.InitializePanel();

            _resultMetricsCarrierIndexBtn = SoftKeyInfoFactory.CreateInstance(_resultMetricsCarrierIndexBtn);
            _resultMetricsCarrierIndexBtn.ButtonStyle = ActiveFunctionStyle.Binary;
            _resultMetricsCarrierIndexBtn.KeyState = SoftKeyStates.Enabled;
            _resultMetricsCarrierIndexBtn.LabelText1 = "Result Metrics";
            _resultMetricsCarrierIndexBtn.LabelText2 = "Carrier Index";
            _resultMetricsCarrierIndexBtn.Name = "_resultMetricsCarrierIndexBtn";
            _resultMetricsCarrierIndexBtn.HelpContext = 45318;
            _resultMetricsCarrierIndexBtn.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("ResultMetricsCarrierIndex");

            Add(_resultMetricsCarrierIndexBtn);

            Name = "ViewDisplayPanelInfo";
            HelpContext = 45317;
        }
    }
}
