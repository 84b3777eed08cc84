/*
 * Builds the soft-key panels that import saved data into the measurement and starts the import.
 * The top panel picks a data type: amplitude correction, trace, limit or signal list. Its branch
 * keys open sub-panels that pick a trace, a limit or correction slot, or a default directory.
 * Every choice is kept in an enum parameter in the shared data dictionary, not in the panels. The
 * top panel reads those parameters back to build its key text each time it becomes active. Its
 * Open key reads them again, passes the chosen type and slot to the save/recall service's
 * ImportDataFromFile, and steps back one panel.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.InstConfInterfaces.Util;
using Agilent.SA.InstConfInterfaces.Util.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.MeasInterfaces;
using Agilent.SA.Types;
using Agilent.SAPhysics;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Keysight.SA.Data.Interfaces;
using Keysight.SA.Data.Services;
using Agilent.TMFramework;
using Agilent.TMFrameworkInternal;
using Agilent.TMFramework.ElementNames;

namespace Agilent.SA.Measurements.Apd
{
    #region "Import Data Panel"
    /// <summary>
    /// Top-level import panel: four one-of-N type keys at positions 0 to 3, all bound to one
    /// parameter, plus an Open key at position 6, which leaves positions 4 and 5 empty.
    /// </summary>
    public class ApdImportDataPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The key fields are kept so the constructor can group them into one bound list and
        /// UpdateSelectedParameter can rewrite their supplemental text later.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_trace;
        private IOneOfNSelectionBranchSoftKeyInfo m_amptdCorr;
        private IOneOfNSelectionBranchSoftKeyInfo m_limitLines;
        private IOneOfNSelectionSoftKeyInfo m_signalList;
        private IImmediateActionSoftKeyInfo m_open;

        // SaveRecall service
        private ISaveRecallService m_saveRecallService;
  
        public ApdImportDataPanelInfo(IDataDictionary data) : base(data)
        {
            Title = SoftpanelResources.ImportData;
            HelpContext = ApdHelpContext.ApdAppPanelsImportData;

            // The service may come back null; OnClickOpen checks for null before importing, so the
            // panel still builds and still navigates without it.
            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            m_amptdCorr = AddOneOfNSelBranchKey(BranchStyle.NoAutoReset, SoftpanelResources.AmplitudeCorrection, null, null);
            // Pairs this key with the ApdImportExportDataType value that OnClickOpen switches on
            // once the choice is stored in the bound parameter.
            m_amptdCorr.ButtonData = ApdImportExportDataType.AmptdCorr;
            // Selecting this key branches to ImportAmptdCorrPanelInfo, where the correction slot
            // and its default directory are chosen.
            m_amptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(ImportAmptdCorrPanelInfo));
            m_amptdCorr.HelpContext = ApdHelpContext.ApdAppPanelsImportAmptdCorr;
            m_amptdCorr.Position = 0;

            m_trace = AddOneOfNSelBranchKey(BranchStyle.NoAutoResetNoHelp, SoftpanelResources.Trace);
            m_trace.ButtonData = ApdImportExportDataType.Trace;
            // Branches to ImportTracePanelInfo, which writes the chosen trace into
            // ApdImportSelectedTrace.
            m_trace.BranchContext = new SoftPanelActivationInfo(typeof(ImportTracePanelInfo));
            m_trace.HelpContext = ApdHelpContext.ApdAppPanelsImportTrace;
            m_trace.Position = 1;

            m_limitLines = AddOneOfNSelBranchKey(BranchStyle.NoAutoResetNoHelp, SoftpanelResources.Limit);
            m_limitLines.ButtonData = ApdImportExportDataType.Limit;
            // Branches to ImportLimitLinesPanelInfo, which sets the limit slot and the limit
            // directory.
            m_limitLines.BranchContext = new SoftPanelActivationInfo(typeof(ImportLimitLinesPanelInfo));
            m_limitLines.HelpContext = ApdHelpContext.ApdAppPanelsImportLimit;
            m_limitLines.Position = 2;

            // The signal list key has no branch panel because the import always uses slot 1 (see
            // OnClickOpen).
            m_signalList = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.SignalList);
            m_signalList.ButtonData = ApdImportExportDataType.SignalList;
            m_signalList.HelpContext = ApdHelpContext.ApdAppPanelsImportSignalList;
            m_signalList.Position = 3;

            //Bind the one of with the data dictionary
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_amptdCorr, m_trace, m_limitLines, m_signalList });
            // ApdImportDataType is the parameter that OnClickOpen reads to decide which container
            // type to import.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdImportDataType);
            OneOfNInfoListCollection.Add(list);

            // Import data
            m_open = AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.Open);
            m_open.Position = 6;
            m_open.HelpContext = ApdHelpContext.ApdAppPanelsImportDataOpenInternal;
            // Open is a plain action key and is not part of the bound one-of-N list, so pressing
            // it does not change the selected data type.
            m_open.Click = OnClickOpen;

            // The first call fills the key text at construction. The handler refreshes it on each
            // activation, so a choice made in a sub-panel shows up once control returns here.
            UpdateSelectedParameter();
            ActiveContext += (sender, e) => UpdateSelectedParameter();
        }

        /// <summary>
        /// Builds the supplemental text from the data dictionary. It runs from the constructor and
        /// each time the panel becomes active, so the text follows a choice made in a sub-panel.
        /// </summary>
        void UpdateSelectedParameter()
        {
            // Update the selected trace
            var selectedTrace = _dataDictionary[NameStrings.ApdImportSelectedTrace] as IEnumParameter;
            // Only the two trace values set text; any other value leaves the trace key's text as
            // it was.
            switch ((ApdTraceWOAll)selectedTrace.Value)
            {
                case ApdTraceWOAll.Measured:
                    m_trace.SupplementalText = SoftpanelResources.Measured;
                    break;
                case ApdTraceWOAll.Measured2:
                    m_trace.SupplementalText = SoftpanelResources.Measured2;
                    break;
            }

            // Update the selected amptdCorr
            string StringValues = ((object)_dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory").Value).ToString();
            int aIntValue = (int)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdImportSelectedAmptdCorr).Value;
            // For example, a directory that prints as User and correction slot 2 give the text
            // "[User,2]".
            m_amptdCorr.SupplementalText = "[" + StringValues + "," + aIntValue.ToString() + "]";

            // Update the selected limit
            StringValues = ((object)_dataDictionary.SafeGet<IEnumParameter>("Emi Import Limit Def Directory").Value).ToString();
            aIntValue = (int)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdImportSelectedLimit).Value;
            // For example, a directory printing as Preloaded and limit slot 1 give
            // "[Preloaded,1]".
            m_limitLines.SupplementalText = "[" + StringValues + "," + aIntValue.ToString() + "]";
        }

        /// <summary>
        /// Runs the import for the selected data type, then returns to the previous panel. The
        /// service call receives a container type and a slot number.
        /// </summary>
        private void OnClickOpen(object sender, EventArgs e)
        {
            // When AppHelpProvider.State is true the click does nothing at all: no import and no
            // navigation.
            if (AppHelpProvider.State == false)
            {
                // With no service the import is skipped, but the code still steps back a panel
                // below.
                if (m_saveRecallService != null)
                {
                    // All selections are read up front even though only one is used. The switch
                    // dereferences them, so each entry must exist as an IEnumParameter.
                    var dataTypeSelection = _dataDictionary[NameStrings.ApdImportDataType] as IEnumParameter;
                    var TraceSelection = _dataDictionary[NameStrings.ApdImportSelectedTrace] as IEnumParameter;
                    var amptdCorrCorSelection = _dataDictionary[NameStrings.ApdImportSelectedAmptdCorr] as IEnumParameter;
                    var limitSelection = _dataDictionary[NameStrings.ApdImportSelectedLimit] as IEnumParameter;
                    // The current number of signals decides whether the user is asked to confirm
                    // before a signal list import.
                    var SignalListData = _dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");

                    // The confirmation text is shown only for the signal list branch, when signals
                    // already exist.
                    string aMsgString1 = "This will delete all signals. Are you sure you want to do this?" + "\n" +
                                         "\n" +
                                         "Please press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";

                    // Any value outside the four listed types imports nothing and falls through to
                    // the navigation step.
                    switch ((ApdImportExportDataType)dataTypeSelection.Value)
                    {
                        case ApdImportExportDataType.Trace:
                            // The trace enum value becomes the slot number, for example the value
                            // stored by the Measured2 key.
                            m_saveRecallService.ImportDataFromFile(ApdMeasurement.TraceDataContainerType, (int)TraceSelection.Value);
                            break;
                        case ApdImportExportDataType.AmptdCorr:
                            // The correction slot comes from ApdImportSelectedAmptdCorr, which is
                            // set by the correction selection panel.
                            m_saveRecallService.ImportDataFromFile(ApdMeasurement.AmptdCorrDataContainerType, (int)amptdCorrCorSelection.Value);
                            break;
                        case ApdImportExportDataType.Limit:
                            // The limit slot comes from ApdImportSelectedLimit, which
                            // SelectLimitLinesPanelInfo binds.
                            m_saveRecallService.ImportDataFromFile(ApdMeasurement.LimitDataContainerType, (int)limitSelection.Value);
                            break;
                        case ApdImportExportDataType.SignalList:
                            // A non-zero count means an import would replace existing signals, as
                            // the message warns, so the user must confirm first. An empty list is
                            // imported at once. Slot 1 is used in both cases.
                            if (SignalListData.Value != 0)
                            {
                                // Cancel, Escape or closing the dialog skips the import, but the
                                // panel still steps back afterwards.
                                if (MessageBox.Show(aMsgString1,
                                                    "Import Signal List",
                                                    MessageBoxButtons.OKCancel,
                                                    MessageBoxIcon.Exclamation) == DialogResult.OK)
                                    m_saveRecallService.ImportDataFromFile(ApdMeasurement.SignalListContainerType, 1);
                            }
                            else
                            {
                                m_saveRecallService.ImportDataFromFile(ApdMeasurement.SignalListContainerType, 1);
                            }
                            break;
                    }
                }
                //Jump back to immediate action panel
                SoftPanelContainer spc = ParentControl as SoftPanelContainer;
                // Navigation works only when the parent is a SoftPanelContainer; otherwise the
                // panel stays where it is.
                if (spc != null)
                    spc.Previous();
            }
        }
    }
    #endregion

    #region "Import Trace"
    // Import Trace panel
    public class ImportTracePanelInfo : SoftPanelInfo
    {
        #region Protected fields
        /// <summary>
        /// The two keys map the Measured and Measured2 traces onto the ApdImportSelectedTrace
        /// parameter.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_trace1;
        protected IOneOfNSelectionSoftKeyInfo m_trace2;
        #endregion


        /// <summary>
        /// Builds the trace selection sub-panel opened from the import panel's Trace key.
        /// </summary>
        public ImportTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            Title = SoftpanelResources.Trace;
            HelpContext = ApdHelpContext.ApdAppPanelsImportTrace;


            m_trace1 = SoftKeyInfoFactory.CreateInstance(m_trace1);
            m_trace2 = SoftKeyInfoFactory.CreateInstance(m_trace2);

            m_trace1 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Measured);
            // These ButtonData values are the same ApdTraceWOAll values that
            // UpdateSelectedParameter switches on to label the parent key.
            m_trace1.ButtonData = ApdTraceWOAll.Measured;
            m_trace1.Position = 0;
            // Picking either trace returns straight to the import panel, whose activation handler
            // then relabels the Trace key.
            m_trace1.Click = OnClick;

            m_trace2 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Measured2); ;
            m_trace2.ButtonData = ApdTraceWOAll.Measured2;
            m_trace2.Position = 1;
            m_trace2.Click = OnClick;

            //Bind the one of with the data dictionary
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_trace1, m_trace2 });
            // OnClickOpen reads this parameter and casts it to int as the trace slot.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdImportSelectedTrace);
            OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// Shared click handler for both trace keys: a choice closes this level.
        /// </summary>
        void OnClick(object sender, EventArgs e)
        {
            // jump back to importing data level
            Previous();
        }
    }

    #endregion

    #region "Import Limit Lines"
    // Import Limit Lines panel
    public class ImportLimitLinesPanelInfo : SoftPanelInfo
    {
        #region Protected fields
        /// <summary>
        /// The branch key opens limit slot selection; the two one-of-N keys choose the default
        /// directory for limits.
        /// </summary>
        protected IBranchSoftKeyInfo m_selectLimit;
        protected IOneOfNSelectionSoftKeyInfo m_user;
        protected IOneOfNSelectionSoftKeyInfo m_preloaded;
        #endregion


        /// <summary>
        /// Builds the limit sub-panel that sits between the import panel and
        /// SelectLimitLinesPanelInfo.
        /// </summary>
        public ImportLimitLinesPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "ImportLimitLinesPanelInfo";
            Title = SoftpanelResources.Limit;
            HelpContext = ApdHelpContext.ApdAppPanelsImportLimit;

            m_selectLimit = AddBranchKey(BranchStyle.NoAutoResetNoHelp, SoftpanelResources.SelectLimit);
            // Opens SelectLimitLinesPanelInfo to choose which limit slot is imported.
            m_selectLimit.BranchContext = new SoftPanelActivationInfo(typeof(SelectLimitLinesPanelInfo));
            m_selectLimit.Position = 0;
            m_selectLimit.HelpContext = ApdHelpContext.ApdAppPanelsImportLimit;

            m_user = AddOneOfnSelectionKey(ImmediateActionStyle.MultilineSupplemental, SoftpanelResources.Limit);
            m_user.SetMultilineSupplemental(SoftpanelResources.UserInBracket);
            // User and Preloaded are the DefaultDirectory values stored in the directory parameter
            // bound below.
            m_user.ButtonData = DefaultDirectory.User;
            // A press on a disabled key posts a settings-conflict error instead of doing nothing
            // silently.
            m_user.DisabledClick = OnDisabledClick;
            m_user.Position = 1;
            m_user.HelpContext = ApdHelpContext.VsaSwitchingImportDataPreLimits;

            m_preloaded = AddOneOfnSelectionKey(ImmediateActionStyle.NoAutoReset, SoftpanelResources.PreloadedLimits);
            m_preloaded.ButtonData = DefaultDirectory.Preloaded;
            m_preloaded.DisabledClick = OnDisabledClick;
            m_preloaded.Position = 2;
            m_preloaded.HelpContext = ApdHelpContext.VsaSwitchingImportDataPreLimits;

            //Bind the one of with the data dictionary
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_user, m_preloaded });
            // This key string must stay identical to the one UpdateSelectedParameter reads for the
            // limit text.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Limit Def Directory");
            OneOfNInfoListCollection.Add(list);

            // The handler is attached after the keys exist, because it writes to m_selectLimit.
            ActiveContext += OnActiveContext;
        }

        /// <summary>
        /// Shows the limit slot number on the Select Limit key, for example "1". It is refreshed on
        /// each activation, so it follows a choice made in SelectLimitLinesPanelInfo.
        /// </summary>
        void OnActiveContext(object sender, EventArgs e)
        {
            m_selectLimit.SupplementalText = ((int)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdImportSelectedLimit).Value).ToString();
        }

        /// <summary>
        /// Posts SettingsConflict with the common "could not be performed" message through the
        /// instrument message service.
        /// </summary>
        void OnDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                                                Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.TheOperationCouldNotBePerformed);
        }
    }

    #endregion

    #region "Import Amplitude Correction"
    // Default Amptd Corr Def panel
    public class ImportAmptdCorrPanelInfo : SoftPanelInfo
    {
        #region Private fields
        /// <summary>
        /// Mirrors the limit panel: the branch key picks the correction slot, and the two keys pick
        /// its default directory.
        /// </summary>
        private IBranchSoftKeyInfo m_selectAmptdCorr;
        private IOneOfNSelectionSoftKeyInfo m_user;
        private IOneOfNSelectionSoftKeyInfo m_preloaded;
        #endregion

        /// <summary>
        /// Builds the correction sub-panel opened from the import panel's Amplitude Correction key.
        /// </summary>
        public ImportAmptdCorrPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "ImportAmptdCorrPanelInfo";
            Title = SoftpanelResources.Correction;
            HelpContext = ApdHelpContext.ApdAppPanelsImportAmptdCorr;

            m_selectAmptdCorr = AddBranchKey(BranchStyle.NoAutoReset, SoftpanelResources.SelectCorrection);
            // Opens SelectAmptdCorrPanelInfo to choose the correction slot that OnClickOpen
            // imports.
            m_selectAmptdCorr.BranchContext = new SoftPanelActivationInfo(typeof(SelectAmptdCorrPanelInfo));
            m_selectAmptdCorr.Position = 0;
            m_selectAmptdCorr.HelpContext = ApdHelpContext.ApdAppPanelsImportAmptdCorr;

            m_user = AddOneOfnSelectionKey(ImmediateActionStyle.MultilineSupplemental, SoftpanelResources.Correction);
            m_user.SetMultilineSupplemental(SoftpanelResources.UserInBracket);
            m_user.ButtonData = DefaultDirectory.User;
            m_user.DisabledClick = OnDisabledClick;
            m_user.Position = 1;
            m_user.HelpContext = ApdHelpContext.VsaSwitchingImportDataPreCorrections;

            // The same User and Preloaded pairing as the limit panel, but this key uses the
            // MultilineSupplementalWithReset style.
            m_preloaded = AddOneOfnSelectionKey(ImmediateActionStyle.MultilineSupplementalWithReset, SoftpanelResources.PreloadedCorrections);
            m_preloaded.ButtonData = DefaultDirectory.Preloaded;
            m_preloaded.DisabledClick = OnDisabledClick;
            m_preloaded.Position = 2;
            m_preloaded.HelpContext = ApdHelpContext.VsaSwitchingImportDataPreCorrections;

            //Bind the one of with the data dictionary
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_user, m_preloaded });
            // This key string must match the one UpdateSelectedParameter reads, so the parent key
            // shows this directory.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("Emi Import Amptd Corr Def Directory");
            OneOfNInfoListCollection.Add(list);

            ActiveContext += OnActiveContext;
        }

        /// <summary>
        /// Relabels the Select Correction key with the current slot number each time the panel
        /// becomes active.
        /// </summary>
        void OnActiveContext(object sender, EventArgs e)
        {
            m_selectAmptdCorr.SupplementalText = ((int)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdImportSelectedAmptdCorr).Value).ToString();
        }

        /// <summary>
        /// The same disabled-key error as the limit panel.
        /// </summary>
        void OnDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                                                Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.TheOperationCouldNotBePerformed);
        }
    }

    #endregion

    #region "Select Limit"
    // Limit Lines panel
    public class SelectLimitLinesPanelInfo : SoftPanelInfo
    {
        #region Protected fields
        /// <summary>
        /// Six slot keys bound to ApdImportSelectedLimit; only m_limit1 is given a ButtonData value
        /// here.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_limit1;
        protected IOneOfNSelectionSoftKeyInfo m_limit2;
        protected IOneOfNSelectionSoftKeyInfo m_limit3;
        protected IOneOfNSelectionSoftKeyInfo m_limit4;
        protected IOneOfNSelectionSoftKeyInfo m_limit5;
        protected IOneOfNSelectionSoftKeyInfo m_limit6;
        #endregion


        /// <summary>
        /// Builds the limit slot list opened from ImportLimitLinesPanelInfo.
        /// </summary>
        public SelectLimitLinesPanelInfo(IDataDictionary data)
            : base(data)
        {
            Title = SoftpanelResources.Limit;
            HelpContext = ApdHelpContext.ApdAppPanelsImportLimit;

            m_limit1 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 1");
            // LimitLines1 is the value stored when Limit 1 is picked; cast to int it is the slot
            // number passed to the import.
            m_limit1.ButtonData = ApdLimitLines.LimitLines1;
            m_limit1.Position = 0;
            m_limit1.Click = OnClick;

            m_limit2 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 2");
            // Keys 2 to 6 are set UserEnabled but start with Enabled false and have no ButtonData
            // here, so Limit 1 is the only slot that can be chosen as constructed.
            m_limit2.UserEnabled = true;
            m_limit2.Enabled = false;
            m_limit2.Position = 1;
            m_limit2.Click = OnClick;

            m_limit3 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 3");
            m_limit3.UserEnabled = true;
            m_limit3.Enabled = false;
            m_limit3.Position = 2;
            m_limit3.Click = OnClick;

            m_limit4 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 4");
            m_limit4.UserEnabled = true;
            m_limit4.Enabled = false;
            m_limit4.Position = 3;
            m_limit4.Click = OnClick;

            m_limit5 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 5");
            m_limit5.UserEnabled = true;
            m_limit5.Enabled = false;
            m_limit5.Position = 4;
            m_limit5.Click = OnClick;

            m_limit6 = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Limit + " 6");
            m_limit6.UserEnabled = true;
            m_limit6.Enabled = false;
            m_limit6.Position = 5;
            m_limit6.Click = OnClick;

            //Bind the one of with the data dictionary
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_limit1, m_limit2, m_limit3, m_limit4, m_limit5, m_limit6 });
            // Binding the slot parameter here is what OnClickOpen and the limit panel's activation
            // handler read back.
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.ApdImportSelectedLimit);
            OneOfNInfoListCollection.Add(list);
        }

        /// <summary>
        /// Choosing a slot closes this level and returns to the limit panel, whose activation
        /// handler refreshes the slot number.
        /// </summary>
        void OnClick(object sender, EventArgs e)
        {
            // jump back to importing data level
            Previous();
        }
    }

    #endregion

}
