/*
 * Builds the mask setup softkey menu: seven keys that build a mask from a trace, import or export
 * it through the save/recall service, and branch to the offset, fixed/relative, name-editing and
 * color submenus. The mask-dependent keys index per-mask arrays by the current FmtMaskType value.
 * For that reason the name key's label and its editor target are rebuilt whenever the panel
 * activates or the mask type changes. The build and import keys show an OK/Cancel alert first, and
 * the state of the alert's check box is held in dictionary booleans. The public click-event
 * methods reapply those alert settings to the live button before pseudo-clicking it.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Agilent.SA.Measurements
{
    public class FmtMaskSetupPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Passed to the base panel and forwarded as the first argument to the alpha editor panel
        /// each time the name key's branch is built.
        /// </summary>
        IMeasurementViewContainer m_measView;

        IAlertImmediateActionSoftKeyInfo m_importTrace;
        IImmediateActionSoftKeyInfo m_exportTrace;
        IAlertImmediateActionSoftKeyInfo m_buildFromTrace;
        IBranchSoftKeyInfo m_offset;
        IBranchSoftKeyInfo m_fixedRelative;
        IBranchSoftKeyInfo m_name;
        IBranchSoftKeyInfo m_maskColor;
        IBooleanParameter m_relativeToCF;
        IBooleanParameter m_relativeToRL;
        IIntParameter m_selectedTrace;

        IBooleanParameter m_importMaskCheckBoxChecked;
        IBooleanParameter m_buildFromTraceCheckBoxChecked;
        IEnumParameter m_maskTypeParam;
        IStringParameterArray m_maskName;

        /// <summary>
        /// Sent as the third argument to the alpha editor panel that the name key opens.
        /// </summary>
        const int m_alphaEditorMaxChars = 60;

        /// <summary>
        /// Confirmation text shared by the build-from-trace and import alerts; it is filled once in
        /// InitializeComponent before either key copies it with ToString.
        /// </summary>
        private StringBuilder m_msgBoxImportMaskText = new StringBuilder();
        private StringBuilder m_msgBoxDeleteMaskText = new StringBuilder();

        IFmtFeature m_fmtFeature;

        ISaveRecallService m_saveRecallService;

        /// <summary>
        /// Every dictionary lookup must happen before InitializeComponent, because building the
        /// keys reads m_maskTypeParam, m_maskName and the two check box flags.
        /// </summary>
        public FmtMaskSetupPanelInfo(IDataDictionary dic, IMeasurementViewContainer measView) : base(dic, dic, measView)
        {
            m_measView = measView;

            m_relativeToCF = _dataDictionary.SafeGet<IBooleanParameter>("FmtRelToCF");
            m_relativeToRL = _dataDictionary.SafeGet<IBooleanParameter>("FmtRelToRL");
            m_selectedTrace = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");

            m_importMaskCheckBoxChecked = _dataDictionary.SafeGet<IBooleanParameter>("FmtImportMaskCheckBoxChecked");
            m_buildFromTraceCheckBoxChecked = _dataDictionary.SafeGet<IBooleanParameter>("FmtBuildFromTraceCheckBoxChecked");

            m_maskTypeParam = _dataDictionary.SafeGet<IEnumParameter>("FmtMaskType");

            m_maskName = _dataDictionary.SafeGet<IStringParameterArray>("FmtMaskNames");
            m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            m_fmtFeature = _dataDictionary.SafeGet<IFmtFeature>("Fmt");

            InitializeComponent();

            // Refreshes both labels on each activation, so they show the current values rather
            // than changing only after a change event.
            ActiveContext = (sender, e) =>
                {
                    UpdateName();
                    UpdateFixedRelative();
                };
        }

        /// <summary>
        /// Hooks both relative flags and the mask type so the labels track changes;
        /// DisconnectEvents removes the same three handlers, which keeps the subscriptions
        /// balanced.
        /// </summary>
        protected override void ConnectEvents()
        {
            m_relativeToCF.AfterValueChanged += OnFixedRelativeChanged;
            m_relativeToRL.AfterValueChanged += OnFixedRelativeChanged;
            m_maskTypeParam.AfterValueChanged += OnMaskTypeChanged;

            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            m_relativeToCF.AfterValueChanged -= OnFixedRelativeChanged;
            m_relativeToRL.AfterValueChanged -= OnFixedRelativeChanged;
            m_maskTypeParam.AfterValueChanged -= OnMaskTypeChanged;

            base.DisconnectEvents();
        }

        /// <summary>
        /// Places the seven keys at positions 0 through 6 and sets the panel title and help. The
        /// build caption and the name editor target are computed from the mask type at this moment;
        /// BuildFromTraceClickEvent and UpdateName recompute them later.
        /// </summary>
        private void InitializeComponent()
        {

            m_msgBoxImportMaskText.Append("This will delete all the points in the current mask\n");
            m_msgBoxImportMaskText.Append("Are you sure you want to do this?\n\n");
            m_msgBoxImportMaskText.Append("Press Enter to proceed, or ESC to Cancel\n");

            #region Initialize BuildFromTrace
            m_buildFromTrace = SoftKeyInfoFactory.CreateInstance(m_buildFromTrace);
            m_buildFromTrace.Name = "m_buildFromTrace";
            m_buildFromTrace.ButtonStyle = ImmediateActionStyle.Alert;
            m_buildFromTrace.SetMultilineLabels(SoftpanelResources.BuildMaskFromTrace);
            m_buildFromTrace.Position = 0;
            m_buildFromTrace.MsgBoxCaption = "Build " + m_maskTypeParam.Value + " Mask";
            m_buildFromTrace.MsgBoxMessage = m_msgBoxImportMaskText.ToString();
            m_buildFromTrace.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_buildFromTrace.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_buildFromTrace.MsgBoxCheckBox = true;
            m_buildFromTrace.MsgBoxCheckBoxChecked = m_buildFromTraceCheckBoxChecked;
            m_buildFromTrace.Click = BuildFromTrace;
            m_buildFromTrace.HelpContext = 51024;
            Add(m_buildFromTrace);
            #endregion Initialize BuildFromTrace

            #region Initialize ImportMask
            m_importTrace = SoftKeyInfoFactory.CreateInstance(m_importTrace);
            m_importTrace.Name = "m_importTrace";
            m_importTrace.ButtonStyle = ImmediateActionStyle.Alert;
            m_importTrace.SetMultilineLabels(SoftpanelResources.ImportMaskFromFile);
            m_importTrace.Position = 1;
            m_importTrace.MsgBoxCaption = "Import Mask";
            m_importTrace.MsgBoxMessage = m_msgBoxImportMaskText.ToString();
            m_importTrace.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_importTrace.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_importTrace.MsgBoxCheckBox = true;
            m_importTrace.MsgBoxCheckBoxChecked = m_importMaskCheckBoxChecked;
            m_importTrace.Click = (sender, e) => { ImportTraceFromFile(); };
            m_importTrace.HelpContext = 51025;
            Add(m_importTrace);
            #endregion

            #region Initialize ExportMask
            m_exportTrace = SoftKeyInfoFactory.CreateInstance(m_exportTrace);
            m_exportTrace.Name = "m_exportTrace";
            m_exportTrace.ButtonStyle = ImmediateActionStyle.Alert;
            m_exportTrace.SetMultilineLabels(SoftpanelResources.ExportMaskToFile);
            m_exportTrace.Position = 2;
            m_exportTrace.Click = (sender, e) => { ExportTraceToFile(); };
            m_exportTrace.HelpContext = 51026;
            Add(m_exportTrace);
            #endregion

            #region Initialize Offset
            m_offset = SoftKeyInfoFactory.CreateInstance(m_offset);
            m_offset.Name = "m_offset";
            m_offset.ButtonStyle = BranchStyle.Normal;
            m_offset.SetMultilineLabels(SoftpanelResources.Offset);
            m_offset.Position = 3;
            m_offset.BranchContext = new SoftPanelActivationInfo(typeof(FmtOffsetPanelInfo));
            m_offset.HelpContext = 51042;
            Add(m_offset);
            #endregion

            #region Initialize Fixed/Relative
            m_fixedRelative = SoftKeyInfoFactory.CreateInstance(m_fixedRelative);
            m_fixedRelative.Name = "m_fixedRelative";
            m_fixedRelative.ButtonStyle = BranchStyle.TwoLine;
            m_fixedRelative.SetMultilineLabels(SoftpanelResources.LimitFixedRelative);
            m_fixedRelative.Position = 4;
            m_fixedRelative.BranchContext = new SoftPanelActivationInfo(typeof(FmtFixedRelativePanelInfo));
            m_fixedRelative.HelpContext = 51030;
            Add(m_fixedRelative);
            #endregion

            #region Initialize Name
            m_name = SoftKeyInfoFactory.CreateInstance(m_name);
            m_name.Name = "m_name";
            m_name.ButtonStyle = BranchStyle.TwoLine;
            m_name.SetMultilineLabels(SoftpanelResources.MaskName);
            m_name.Position = 5;

            object[] panelArgs = new object[] { m_measView, m_maskName[(int)m_maskTypeParam.Value], m_alphaEditorMaxChars };

            m_name.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel),
                                                                        panelArgs);
            m_name.HelpContext = 51033;
            Add(m_name);
            #endregion

            #region Initialize Color
            m_maskColor = SoftKeyInfoFactory.CreateInstance(m_maskColor);
            m_maskColor.ButtonStyle = BranchStyle.Normal;
            m_maskColor.SetMultilineLabels(SoftpanelResources.MaskColor);
            m_maskColor.Position = 6;
            m_maskColor.BranchContext = new SoftPanelActivationInfo(typeof(FmtMaskColorPanelInfo));
            m_maskColor.HelpContext = 51043;
            Add(m_maskColor);
            #endregion

            Title = SoftpanelResources.MaskSetupTitle;

            HelpContext = 51041;
        }


        /// <summary>
        /// Build the supplemental text for the button w/ the mask name within
        /// </summary>
        private void UpdateName()
        {
            // Reads the name for the current mask type; for example, a type value of 1 reads
            // element 1 of FmtMaskNames, whose abbreviated form becomes the key's supplemental
            // text.
            string maskname = _dataDictionary.SafeGet<IStringParameterArray>("FmtMaskNames")[(int)m_maskTypeParam.Value].Value.ToString();
            m_name.SupplementalText = AbbrevString(maskname);
            // The branch is rebuilt because the editor's target is a per-mask element chosen by
            // index; without this, the editor would keep editing the mask selected at
            // construction.
            m_name.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel),
                new object[] { m_measView, m_maskName[(int)m_maskTypeParam.Value], m_alphaEditorMaxChars });
        }

        private static string AbbrevString(string s)
        {
            // Names longer than 13 characters become their first 10 characters plus an ellipsis,
            // 13 in total; a 20-character name shows 10 characters and the ellipsis, while a
            // 13-character name is shown whole.
            if (s.Length > 13)
                return s.Substring(0, 10) + "...";
            else
                return s;
        }

        /// <summary>
        /// Sets up the import mask alert on the softkey and performs a pseudo click on it,
        /// so the import from file runs after the user confirms.
        /// </summary>
        /// <param name="e">event arguments passed to the pseudo click</param>
        public void ImportTraceClickEvent(EventArgs e)
        {
            // The cast requires the key's button to be an AlertImmediateActionButton. The alert
            // properties are set on the button itself before the pseudo click, so the confirmation
            // appears just as it does for a real key press.
            AlertImmediateActionButton button = (AlertImmediateActionButton)m_importTrace.SoftKey;
            button.MsgBoxCaption = "Import Mask";
            button.MsgBoxMessage = m_msgBoxImportMaskText.ToString();
            button.MsgBoxIcon = MessageBoxIcon.Exclamation;
            button.MsgBoxButtons = MessageBoxButtons.OKCancel;
            button.MsgBoxCheckBox = true;
            button.MsgBoxCheckBoxChecked = m_importMaskCheckBoxChecked;
            button.PsuedoClick(e);
        }

        /// <summary>
        /// exports the mask to a file
        /// </summary>
        /// <param name="e">event arguments</param>
        public void ExportTraceClickEvent(EventArgs e)
        {
            ExportTraceToFile();
        }

        private void BuildFromTrace(object sender, EventArgs e)
        {
            m_fmtFeature.BuildMaskFromTrace();
        }

        /// <summary>
        /// similar to the import stuff up above
        /// </summary>
        /// <param name="e">event arguments passed to the pseudo click</param>
        public void BuildFromTraceClickEvent(EventArgs e)
        {
            AlertImmediateActionButton button = (AlertImmediateActionButton)m_buildFromTrace.SoftKey;
            // The caption is recomputed here so that it names the current mask type, unlike the
            // caption set at construction.
            button.MsgBoxCaption = "Build " + m_maskTypeParam.Value + " Mask";
            button.MsgBoxMessage = m_msgBoxImportMaskText.ToString();
            button.MsgBoxIcon = MessageBoxIcon.Exclamation;
            button.MsgBoxButtons = MessageBoxButtons.OKCancel;
            button.MsgBoxCheckBox = true;
            button.MsgBoxCheckBoxChecked = m_buildFromTraceCheckBoxChecked;
            button.PsuedoClick(e);
        }

        public void ImportTraceFromFile()
        {

            // Import and export both use the FmtSaConvergedMask container with index 0 through the
            // same save/recall service.
            m_saveRecallService.ImportDataFromFile(DataContainerType.FmtSaConvergedMask, 0);
        }

        public void ExportTraceToFile()
        {

            m_saveRecallService.ExportAsDataToFile(DataContainerType.FmtSaConvergedMask, 0);
        }

        /// <summary>
        /// the fixed/relative setting changed, update the supplemental text of its softkey
        /// </summary>
        private void OnFixedRelativeChanged(object sender, EventArgs e)
        {
            UpdateFixedRelative();
        }

        /// <summary>
        /// the mask type changed, update the mask name shown on the softkey
        /// </summary>
        private void OnMaskTypeChanged(object sender, EventArgs e)
        {
            UpdateName();
        }

        private void UpdateFixedRelative()
        {
            // Covers four cases: relative to both CF and RL, CF only, RL only, or neither, which
            // shows the fixed label.
            if (m_relativeToCF.Value) // CF relative
            {
                if (m_relativeToRL.Value) // <-- RL relative
                {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.RelToCfAndRl);
                }
                else
                {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.RelToCf);
                }
            }
            else
            {
                if (m_relativeToRL.Value) // <-- RL relative
                {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.RelToRl);
                }
                else
                {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.FixedWithBrackets);
                }
            }
 
        }
    }
}
