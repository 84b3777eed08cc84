/*
 * Builds a one-key soft panel that edits averaging for one radio format. The caller passes the
 * format as the first element of args. A switch then picks that format's count and on/off
 * parameters from the data dictionary, along with the panel title and the key's help context.
 * Initialize configures the key, binds it, adds it and then names the panel.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Keysight.SA.Data;
using Agilent.SA.Measurements.Msr;
using Agilent.SA.Serialize;

namespace Agilent.SA.Measurements.MsrCevm
{
    public class AveragePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The panel's only key: a number paired with an On/Off toggle, bound by the switch in
        /// Initialize to the chosen format's parameters.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _avgHoldNumBtn;

        public AveragePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            
            Initialize(args);
        }

        private void Initialize(object[] args)
        {
            _avgHoldNumBtn = SoftKeyInfoFactory.CreateInstance(_avgHoldNumBtn);
            _avgHoldNumBtn.ButtonStyle = ActiveFunctionStyle.HoldNum;
            _avgHoldNumBtn.BinaryLeftText = "On";
            _avgHoldNumBtn.BinaryRightText = "Off";
            _avgHoldNumBtn.KeyState = SoftKeyStates.Enabled;
            _avgHoldNumBtn.LabelText1 = SoftpanelResources.AverageHoldNumber;
            _avgHoldNumBtn.Name = "_avgHoldNumBtn";
            // With null args the switch is skipped. The key is still added, but it has no bound
            // parameters and Title is not set here.
            if (args != null)
            {
                // Only args[0] is read. An empty array throws IndexOutOfRangeException, a null
                // element throws NullReferenceException, and a value that cannot be unboxed to
                // MsrRadioFormat throws InvalidCastException. A format with no case below leaves
                // the key unbound and Title unset, just as null args do.
                switch ((MsrRadioFormat)args[0])
                {
                    case MsrRadioFormat.EvmLteFdd:
                        // The cast yields null if SafeGet returns null, and throws
                        // InvalidCastException if the stored object is not an IIntParameter. The
                        // LTE and TD-SCDMA keys end in "Count", while the others end in "Number".
                        _avgHoldNumBtn.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("LteFddAverageCount");
                        _avgHoldNumBtn.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("LteFddAverageState");
                        Title = "LTE FDD";
                        _avgHoldNumBtn.HelpContext = 45306;
                        break;

                    case MsrRadioFormat.EvmWcdma:
                        _avgHoldNumBtn.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("WcdmaAverageNumber");
                        _avgHoldNumBtn.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("WcdmaAverageState");
                        Title = "W-CDMA";
                        _avgHoldNumBtn.HelpContext = 45307;
                        break;

                    case MsrRadioFormat.EvmGsm:
                        _avgHoldNumBtn.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("GsmAverageNumber");
                        _avgHoldNumBtn.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("GsmAverageState");
                        Title = "GSM/EDGE";
                        _avgHoldNumBtn.HelpContext = 45308;
                        break;

                    case MsrRadioFormat.EvmCdma:
                        _avgHoldNumBtn.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("Cdma2kAverageNumber");
                        _avgHoldNumBtn.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("Cdma2kAverageState");
                        Title = "cdma2000";
                        _avgHoldNumBtn.HelpContext = 45321;
                        break;

                    case MsrRadioFormat.EvmEvdo:
                        _avgHoldNumBtn.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("EvdoAverageNumber");
                        _avgHoldNumBtn.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("EvdoAverageState");
                        Title = "1xEV-DO";
                        _avgHoldNumBtn.HelpContext = 45322;
                        break;

                    case MsrRadioFormat.EvmLteTdd:
                        _avgHoldNumBtn.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("LteTddAverageCount");
                        _avgHoldNumBtn.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("LteTddAverageState");
                        Title = "LTE TDD";
                        _avgHoldNumBtn.HelpContext = 45325;
                        break;

                    case MsrRadioFormat.EvmTdscdma:
                        _avgHoldNumBtn.SelectedDataParameter = (IIntParameter)_dataDictionary.SafeGet("TdscdmaAverageCount");
                        _avgHoldNumBtn.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("TdscdmaAverageState");
                        Title = "TD-SCDMA";
                        _avgHoldNumBtn.HelpContext = 45326;
                        break;
                }
            }
            
            // The key is added whether or not a format matched. The panel's Name and HelpContext
            // 45305 are the same for every format, while the key's own HelpContext differs per
            // case.
            Add(_avgHoldNumBtn);
            
            Name = "AveragePanelInfo";
            HelpContext = 45305;
        }
        
    }
}
