/*
 * Builds the Trace soft panel: keys that choose how the trace is averaged (Auto, Average, Max
 * Hold), plus a key that opens a detector sub-panel. The three averaging keys form one mutually
 * exclusive group bound to the trace average type parameter, and each key carries its TraceAvgType
 * value as ButtonData. The detector key is linked to the Detector and Detector Auto parameters and
 * branches to TxBandSpurDetectorPanelInfo, handing it the measurement format. The Auto key and the
 * detector key are added only when the GSM_ML license is present. Help topics switch between the
 * TNG and EDGE variants according to the format.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace Agilent.SA.Measurements.TxSpur
{
    public class TraceDetector : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo m_autoButton;
        IOneOfNSelectionSoftKeyInfo m_averageTrace;
        IOneOfNSelectionSoftKeyInfo m_maxHoldTrace;
        IAutoOneOfNSoftKeyInfo m_detector; // detector is linked to a softpanel

        public TraceDetector(IDataDictionary data, object[] constructorArgs)
            : base(data, constructorArgs)
        {
            // Unlike PanelInfoViewDisplay, this class reads the format from index 0 of
            // constructorArgs.
            MeasFormat format = (MeasFormat)constructorArgs[0];
            // The keys must be created before the one-of-N list below is assembled, because the
            // list takes the field values as they are at that moment.
            InitializeMeasSetupPanel(format);

            OneOfNInfoList oneOfNList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_autoButton, m_averageTrace, m_maxHoldTrace});
            // Choosing a key in the group ties SetupTraceAvgType to that key's TraceAvgType
            // ButtonData.
            oneOfNList.BindParameter = _dataDictionary["SetupTraceAvgType"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfNList);

            Name = "TraceDetectorPanel";
            Title = "Trace";
            HelpContext = format == MeasFormat.TNG ? HelpStrings.SetupTraceDisp : HelpStrings.EDGESetupTraceDisp;
        }

        private void InitializeMeasSetupPanel(MeasFormat format)
        {
            m_autoButton = SoftKeyInfoFactory.CreateInstance(m_autoButton);
            m_autoButton.ButtonStyle = ImmediateActionStyle.Standard;
            m_autoButton.LabelText1 = "Auto";
            m_autoButton.Enabled = true;
            m_autoButton.KeyState = SoftKeyStates.Undefined;
            m_autoButton.Name = "m_auto";
            m_autoButton.UserEnabled = false;
            m_autoButton.Visible = true;
            m_autoButton.ButtonData = TraceAvgType.Auto;
            m_autoButton.HelpContext = format == MeasFormat.TNG ? HelpStrings.SetupTraceAvgTypeAuto : HelpStrings.EDGESetupTraceAvgTypeAuto;

            m_averageTrace = SoftKeyInfoFactory.CreateInstance(m_averageTrace);
            m_averageTrace.ButtonStyle = ImmediateActionStyle.Standard;
            m_averageTrace.LabelText1 = "Average";
            m_averageTrace.Enabled = true;
            m_averageTrace.KeyState = SoftKeyStates.Undefined;
            m_averageTrace.Name = "m_averageTrace";
            m_averageTrace.UserEnabled = false;
            m_averageTrace.Visible = true;
            m_averageTrace.ButtonData = TraceAvgType.Average;
            m_averageTrace.HelpContext = format == MeasFormat.TNG ? HelpStrings.SetupTraceAvgTypeAuto : HelpStrings.EDGESetupTraceAvgTypeAuto;

            m_maxHoldTrace = SoftKeyInfoFactory.CreateInstance(m_maxHoldTrace);
            m_maxHoldTrace.ButtonStyle = ImmediateActionStyle.Standard;
            m_maxHoldTrace.LabelText1 = "Max Hold";
            m_maxHoldTrace.Enabled = true;
            m_maxHoldTrace.KeyState = SoftKeyStates.Undefined;
            m_maxHoldTrace.Name = "m_maxHoldTrace";
            m_maxHoldTrace.UserEnabled = false;
            m_maxHoldTrace.Visible = true;
            m_maxHoldTrace.ButtonData = TraceAvgType.MaxHold;
            m_maxHoldTrace.HelpContext = format == MeasFormat.TNG ? HelpStrings.SetupTraceAvgTypeAuto : HelpStrings.EDGESetupTraceAvgTypeAuto;

            m_detector = SoftKeyInfoFactory.CreateInstance(m_detector);
            m_detector.Name = "m_detector";
            m_detector.SetMultilineLabels(SoftpanelResources.Detector);
            // The activation args place the format at index 1, which is where
            // TxBandSpurDetectorPanelInfo reads it; index 0 is passed as null.
            m_detector.BranchContext = new SoftPanelActivationInfo(typeof(TxBandSpurDetectorPanelInfo), new object[] {null, format});
            // SelectedEnumParameter and AutoParameter link the key to the detector choice and to
            // the detector's auto flag, both fetched by name from the dictionary.
            m_detector.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Detector");
            m_detector.AutoParameter = _dataDictionary.SafeGet<IBooleanParameter>("Detector Auto");
            m_detector.HelpContext = format == MeasFormat.TNG ? HelpStrings.SetupDetector : HelpStrings.EDGESetupDetector;

            // The license is checked once and the result is used twice. As a result, the Auto key
            // and the blank-plus-detector pair are either both added or both left out.
            bool licensed = GsmCommonUtilities.IsLicensed(Agilent.SA.LogicalLicenseInterfaces.GSMType.GSM_ML);
            if (licensed)
            {
                Add(m_autoButton);
            }
            // Average and Max Hold are added regardless of the license, so an unlicensed panel
            // holds only these two keys.
            Add(m_averageTrace);
            Add(m_maxHoldTrace);
            if (licensed)
            {
                // The blank key leaves an empty slot between the averaging keys and the detector
                // key.
                AddBlankKey();
                Add(m_detector);
            }
        }
    }
}
