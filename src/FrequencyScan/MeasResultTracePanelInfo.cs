/*
 * Builds the trace sub-panel of the measurement-results export menu. Three On/Off rotary keys
 * bound to boolean parameters choose whether the trace header, settings and trace data are
 * included, and a branch key opens the header-editing panel. As in the results panel, the
 * constructor taking args stores a view container in a static field before InitializeParameters
 * runs. That container is then passed on to the header-editing panel.
 */
using System;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.FrameworkPresentationCommon;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class MeasResultTracePanelInfo : SoftPanelInfo
    {
        protected IRotarySoftKeyInfo m_header;
        protected IRotarySoftKeyInfo m_setting;
        protected IRotarySoftKeyInfo m_traceData;
        protected IBranchSoftKeyInfo m_editHeader;

        /// <summary>
        /// Static and shared by all instances. The one-argument constructor leaves it untouched, so
        /// it keeps the value from the last args construction, or null if none has happened.
        /// </summary>
        static FreqScanViewContainer m_vc;//view controller passed in via args

        public MeasResultTracePanelInfo(IDataDictionary data, object[] args)
            : base(data)
        {
            // args[0] must be a FreqScanViewContainer. The results panel passes its own static
            // container here, which may itself be null; casting null simply stores null.
            m_vc = (FreqScanViewContainer)args[0];
	        InitializeParameters();
        }

        public MeasResultTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            InitializeParameters();
        }

        private void InitializeParameters()
        {
            Name = "MeasResultTracePanel";
            Title = SoftpanelResources.Trace;
            HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultTrace;

            // For each of the three rotary keys, the first element maps to true and the second to
            // false, and KeyState is set to None.
            m_header = AddRotaryKey(Agilent.SA.AppCommon.RotaryStyle.BooleanStyle,
                                       SoftpanelResources.Header);
            m_header.AddElement("On", true);
            m_header.AddElement("Off", false);
            m_header.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultTraceHeaderState);
            m_header.KeyState = SoftKeyStates.None;
            m_header.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultTraceHeader;
            m_header.Position = 0;

            m_setting = AddRotaryKey(Agilent.SA.AppCommon.RotaryStyle.BooleanStyle,
                                        SoftpanelResources.Setting);
            m_setting.AddElement("On", true);
            m_setting.AddElement("Off", false);
            m_setting.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultTraceSettingState);
            m_setting.KeyState = SoftKeyStates.None;
            m_setting.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultTraceSetting;
            m_setting.Position = 1;

            m_traceData = AddRotaryKey(Agilent.SA.AppCommon.RotaryStyle.BooleanStyle,
                                  SoftpanelResources.TraceData);
            m_traceData.AddElement("On", true);
            m_traceData.AddElement("Off", false);
            m_traceData.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultTraceDataState);
            m_traceData.KeyState = SoftKeyStates.None;
            m_traceData.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultTraceData;
            m_traceData.Position = 2;

            // Position 4 leaves slot 3 without a key. The branch passes m_vc as its only
            // activation argument, capturing its value at this moment.
            m_editHeader = AddBranchKey(BranchStyle.Action, SoftpanelResources.EditHeaderTitle, null, null);
            m_editHeader.Position = 4;
            m_editHeader.BranchContext = new SoftPanelActivationInfo(typeof(TraceEditHeaderPanelInfo), new object[] { m_vc });
            m_editHeader.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultTraceEditHeader;
        }
    }
}
