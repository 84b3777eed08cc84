/*
 * Builds the measurement-results export menu. Branch keys open sub-panels for trace, amplitude
 * correction, limits, screen and output format, and two On/Off rotary keys bound to boolean
 * parameters choose whether the scan table and the signal list are included. Both constructors
 * lead into InitializeParameters; the one taking args first stores a view container in a static
 * field, which is handed on to the trace sub-panel. Once the keys exist, four value-change
 * subscriptions keep the supplemental text of the amplitude-correction, limit, screen and
 * output-format keys in step with their enum parameters. Each handler sets that text on the parent
 * control's thread.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.FrameworkPresentationCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public class FreqScanExportMeasResultPanelInfo : SoftPanelInfo
	{
		protected IBranchSoftKeyInfo m_trace;
		protected IBranchSoftKeyInfo m_ampCorr;
		protected IBranchSoftKeyInfo m_limit;
		protected IBranchSoftKeyInfo m_screen;
		protected IRotarySoftKeyInfo m_scanTable;
		protected IRotarySoftKeyInfo m_signalList;
 		private IBranchSoftKeyInfo m_outputFormat;

		/// <summary>
		/// Static, so every instance shares it. A construction without args uses whatever container
		/// the last args construction stored, or null if none has run.
		/// </summary>
		private static FreqScanViewContainer m_vc;//view controller passed in via args
		private ISaveRecallService m_saveRecallService;
	    /// <summary>
	    /// args[0] must be a FreqScanViewContainer. It is cast before InitializeParameters so that
	    /// the trace key's activation info captures it.
	    /// </summary>
	    public FreqScanExportMeasResultPanelInfo(IDataDictionary data, object[] args) : base(data)
	    {
            m_vc = (FreqScanViewContainer)args[0];
	        InitializeParameters();
        }
        public FreqScanExportMeasResultPanelInfo(IDataDictionary data) : base(data)
		{
            InitializeParameters();
        }

	    /// <summary>
	    /// Key positions run 0 to 6 in creation order. Only the trace branch passes arguments to
	    /// its sub-panel.
	    /// </summary>
	    private void InitializeParameters()
	    {
            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            Name = "FreqScanExportMeasResultPanel";
            Title = SoftpanelResources.MeasResults;
            HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResult;

            m_trace = AddBranchKey(Agilent.SA.AppCommon.BranchStyle.Action, SoftpanelResources.Trace, null, null);
            m_trace.Position = 0;
            // The array captures m_vc as it is at this moment, so a later assignment to the static
            // field does not change this activation info.
            m_trace.BranchContext = new SoftPanelActivationInfo(typeof(MeasResultTracePanelInfo), new object[] { m_vc });
            m_trace.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultTrace;

            m_ampCorr = AddBranchKey(BranchStyle.SelectButton, SoftpanelResources.AmptdCorr, null, null);
            m_ampCorr.Position = 1;
            m_ampCorr.BranchContext = new SoftPanelActivationInfo(typeof(MeasResultAmpCorrPanelInfo));
            m_ampCorr.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultAmpCorr;
            m_ampCorr.Visible = true; 

            m_limit = AddBranchKey(BranchStyle.SelectButton, SoftpanelResources.Limit, null, null);
            m_limit.Position = 2;
            m_limit.BranchContext = new SoftPanelActivationInfo(typeof(MeasResultLimitPanelInfo));
            m_limit.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultLimit;
            m_limit.Visible = true;

            m_screen = AddBranchKey(BranchStyle.SelectButton, SoftpanelResources.Screen, null, null);
            m_screen.Position = 3;
            m_screen.BranchContext = new SoftPanelActivationInfo(typeof(MeasResultScreenPanelInfo));
            m_screen.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultScreen;

            // The first element maps to true and the second to false, so the key shows On while
            // the bound boolean parameter is true. The signal-list key below follows the same
            // pattern.
            m_scanTable = AddRotaryKey(AppCommon.RotaryStyle.BooleanStyle,
                                       SoftpanelResources.ScanTable);
            m_scanTable.AddElement("On", true);
            m_scanTable.AddElement("Off", false);
            m_scanTable.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultScanTableState);
            m_scanTable.HelpContext = (int) FreqScanExResources.InternalHelpID.MeasResultInclScanTable;
            m_scanTable.Position = 4;

            m_signalList = AddRotaryKey(AppCommon.RotaryStyle.BooleanStyle,
                                       SoftpanelResources.SignalList);
            m_signalList.AddElement("On", true);
            m_signalList.AddElement("Off", false);
            m_signalList.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeasResultSignalListState);
            m_signalList.HelpContext = (int) FreqScanExResources.InternalHelpID.MeasResultInclSignalList;
            m_signalList.Position = 5;

            m_outputFormat = AddBranchKey(BranchStyle.SelectButton, SoftpanelResources.OutputFormat, null, null);
            m_outputFormat.HelpContext = (int)FreqScanExResources.InternalHelpID.MeasResultOutputFormat;
            m_outputFormat.Position = 6;
            m_outputFormat.BranchContext = new SoftPanelActivationInfo(typeof(MeasResultOutputFormatPanelInfo));

            // Each subscription links one mode parameter to the handler that rewrites the matching
            // key's supplemental text. The handlers look the parameter up again by name and do not
            // use the sender.
            AddEventInfo(_dataDictionary[NameStrings.MeasResultAmpCorrMode], OnMeasResultAmpCorrModeChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.MeasResultLimitMode], OnMeasResultLimitModeChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.MeasResultScreenMode], OnMeasResultScreenModeChanged, "AfterValueChanged", true);
            AddEventInfo(_dataDictionary[NameStrings.MeasResultOutputFormat], OnMeasResultOutputFormatChanged, "AfterValueChanged", true);
        }

		/// <summary>
		/// Posts the update through SafeBeginInvoke on ParentControl so the key text is set on the
		/// control's thread. A parameter that is missing or not an enum leaves the text unchanged,
		/// and so does any mode outside the three listed cases.
		/// </summary>
		private void OnMeasResultAmpCorrModeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                IEnumParameter param = _dataDictionary[NameStrings.MeasResultAmpCorrMode] as IEnumParameter;
                if (param != null)
                {
                    switch ((MeasResultAmpCorrMode)param.Value)
                    {
                        case MeasResultAmpCorrMode.Off:
                            m_ampCorr.SupplementalText = "Off";
                            break;
                        case MeasResultAmpCorrMode.DescriptionComment:
                            m_ampCorr.SupplementalText = "Desc && Comment";
                            break;
                        case MeasResultAmpCorrMode.FullData:
                            m_ampCorr.SupplementalText = "Full Data";
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Same scheme as the amplitude-correction handler, applied to the limit key and the limit
        /// mode parameter.
        /// </summary>
        private void OnMeasResultLimitModeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                IEnumParameter param = _dataDictionary[NameStrings.MeasResultLimitMode] as IEnumParameter;
                if (param != null)
                {
                    switch ((MeasResultLimitMode) param.Value)
                    {
                        case MeasResultLimitMode.Off:
                            m_limit.SupplementalText = "Off";
                            break;
                        case MeasResultLimitMode.DescriptionComment:
                            m_limit.SupplementalText = "Desc && Comment";
                            break;
                        case MeasResultLimitMode.FullData:
                            m_limit.SupplementalText = "Full Data";
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Maps the three screen modes to the labels Off, Flat Color and 3D Color on the screen
        /// key. Any other value leaves the previous text.
        /// </summary>
        private void OnMeasResultScreenModeChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                IEnumParameter param = _dataDictionary[NameStrings.MeasResultScreenMode] as IEnumParameter;
                if (param != null)
                {
                    switch ((MeasResultScreenMode)param.Value)
                    {
                        case MeasResultScreenMode.Off:
                            m_screen.SupplementalText = "Off";
                            break;
                        case MeasResultScreenMode.FlatColor:
                            m_screen.SupplementalText = "Flat Color";
                            break;
                        case MeasResultScreenMode.ThreeDColor:
                            m_screen.SupplementalText = "3D Color";
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// When called from a thread other than the control's, it re-posts itself to ParentControl
        /// without a sender or event data and returns. It never reads either, so the posted call
        /// does the actual work.
        /// </summary>
        private void OnMeasResultOutputFormatChanged(object sender, EventArgs e)
        {
            if (ParentControl.InvokeRequired)
            {
                ParentControl.BeginInvoke(new EventHandler(OnMeasResultOutputFormatChanged));
                return;
            }
            IEnumParameter param = _dataDictionary[NameStrings.MeasResultOutputFormat] as IEnumParameter;
            // Only HTML and PDF set text, using localized resources rather than the fixed strings
            // of the other handlers. Any other format keeps the previous text.
            switch ((MeasResultOutputFormat)param.Value)
            {
                case MeasResultOutputFormat.HTML:
                    m_outputFormat.SupplementalText = SoftpanelResources.HTML;
                    break;
                case MeasResultOutputFormat.PDF:
                    m_outputFormat.SupplementalText = SoftpanelResources.PDF;
                    break;
                default:
                    break;
            }
        }
       
    }
}
