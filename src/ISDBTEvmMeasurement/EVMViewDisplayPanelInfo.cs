/*
 * Builds the View/Display soft-key panel for the ISDB-T EVM measurement. The panel holds ten
 * one-of-N keys, each carrying a ViewType value, laid out in two columns. The constructor runs
 * InitializePanelInfo1 (five keys), then a page break, then InitializePanelInfo2 (five more keys),
 * and only then BindData. BindData groups all ten keys into one OneOfNInfoList bound to the
 * "DispViewType" enum parameter, so the keys act as a single group of choices for that parameter.
 * Five of the keys are branch keys whose BranchContext also opens a further settings panel; the
 * other five only select a view. The call order matters because BindData reads the key fields that
 * the two init methods fill.
 */
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// EVM Meas - View/Display panel. Holds the soft keys that select the result view.
    /// </summary>
    public class EVMViewDisplayPanelInfo : global::Agilent.SA.Application.ViewDisplayPanelInfo
    {
        /// <summary>
        /// Dictionary passed to the constructor; the same dictionary is also handed to the base
        /// constructor.
        /// </summary>
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        /// <summary>
        /// The IQ polar view view keys
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_IQPolarView;

        /// <summary>
        /// The IQ error view view keys
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_IQErrorView;

        /// <summary>
        /// The frequency response view view keys
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_FreqResponseView;

        /// <summary>
        /// The impulse response view view keys
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_ImpulseRespView;

        /// <summary>
        /// The spectral flatness view view keys
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_SpecFlatView;

        /// <summary>
        /// The TMCC decoding view view keys
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_TMCCDecodingView;

        /// <summary>
        /// The AC decoding view
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_ACDecodingView;

        /// <summary>
        /// The tmm config view
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_TmmConfigView;
        
        /// <summary>
        /// The mer vs segment view
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_MERvsSegmentView;

        /// <summary>
        /// The numeric result view
        /// </summary>
        protected global::Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_NumericResultView;

        /// <summary>
        /// Initializes a new instance of the <see cref="EVMViewDisplayPanelInfo" /> class.
        /// </summary>
        /// <param name="data">The data dictionary.</param>
        /// <param name="args">The args.</param>
        public EVMViewDisplayPanelInfo(global::Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;
            // Fills the first column. Positions 1 to 5 hold IQ polar, IQ error, frequency
            // response, impulse response and spectral flatness, added in that order.
            this.InitializePanelInfo1();
            // InitializePanelInfo2 numbers its keys 0 to 4 in the column that follows this break.
            this.AddPageBreak(); // creates another column of softkeys
            // Fills the second column with TMCC decoding, AC decoding, TMM config, MER vs. segment
            // and numeric result.
            this.InitializePanelInfo2();

            // There are two separate help contexts, one on the Display object and one on the panel
            // itself. Each key also sets its own HelpContext inside the init methods.
            this.Display.HelpContext = 3440;
            this.HelpContext = 40390;
            // This call must come last. BindData puts every key field into the one-of-N list, and
            // until both init methods have run those fields are still null.
            this.BindData();
        }

        /// <summary>
        /// Initializes the panel info.
        /// </summary>
        public void InitializePanelInfo1()
        {
            // Resources are looked up by this class's type, so each label name such as
            // "IQMeasuredLabelText1" or "Title" must exist in the resource set tied to
            // EVMViewDisplayPanelInfo. If a name is missing from a resource set that is found,
            // GetString gives a null label rather than throwing.
            global::System.Resources.ResourceManager res = new global::System.Resources.ResourceManager(typeof(EVMViewDisplayPanelInfo));

            // The field is still null here, so the factory call can only go by the field's
            // declared type. The object it returns is then cast below to IBranchSoftKeyInfo,
            // ISoftKeyInfo, IBranchInfo and IOneOfNSelectionInfo; a cast to an interface the
            // object does not implement would throw InvalidCastException. m_SpecFlatView is
            // declared as a plain selection key rather than a branch key, and is configured
            // through IImmediateActionSoftKeyInfo instead.
            this.m_IQPolarView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_IQPolarView);
            this.m_IQErrorView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_IQErrorView);
            this.m_FreqResponseView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_FreqResponseView);
            this.m_ImpulseRespView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_ImpulseRespView);
            this.m_SpecFlatView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_SpecFlatView);

            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_IQPolarView).ButtonStyle = global::Agilent.SA.AppCommon.BranchStyle.OneLineTwoRows;
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_IQPolarView).LabelText1 = res.GetString("IQMeasuredLabelText1");
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_IQPolarView).LabelText2 = res.GetString("PolarGraphLabelText2");
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQPolarView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQPolarView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQPolarView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQPolarView).Name = "m_IQPolarButton";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQPolarView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQPolarView).Visible = true;
            ((global::Agilent.SA.Application.IBranchInfo)this.m_IQPolarView).BranchContext = new global::Agilent.SA.Application.SoftPanelActivationInfo(typeof(CarrierNumSettingsPanelInfo));
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQPolarView).Position = 1;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_IQPolarView).ButtonData = ViewType.IQPolarView;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQPolarView).HelpContext = 40392;

            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_IQErrorView).ButtonStyle = global::Agilent.SA.AppCommon.BranchStyle.ManySmallRows;
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_IQErrorView).LabelText1 = res.GetString("IQErrorLabelText1");
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_IQErrorView).SupplementalText = "(Quad View)";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQErrorView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQErrorView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQErrorView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQErrorView).Name = "m_IQErrorButton";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQErrorView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQErrorView).Visible = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQErrorView).Position = 2;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_IQErrorView).ButtonData = ViewType.IQErrorView;
            ((global::Agilent.SA.Application.IBranchInfo)this.m_IQErrorView).BranchContext = new global::Agilent.SA.Application.SoftPanelActivationInfo(typeof(EVMLayerSegPanelInfo));
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_IQErrorView).HelpContext = 40395;

            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_FreqResponseView).ButtonStyle = global::Agilent.SA.AppCommon.BranchStyle.OneBigThreeSmallRows1;
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_FreqResponseView).LabelText1 = res.GetString("FreqRespLabelText1");
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_FreqResponseView).LabelText2 = res.GetString("FreqRespLabelText2");
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_FreqResponseView).LabelText3 = res.GetString("FreqRespLabelText3");
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_FreqResponseView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_FreqResponseView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_FreqResponseView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_FreqResponseView).Name = "m_FreqRespButton";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_FreqResponseView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_FreqResponseView).Visible = true;
            ((global::Agilent.SA.Application.IBranchInfo)this.m_FreqResponseView).BranchContext = new global::Agilent.SA.Application.SoftPanelActivationInfo(typeof(CFRPanelInfo));
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_FreqResponseView).Position = 3;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_FreqResponseView).ButtonData = ViewType.FrequencyResponse;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_FreqResponseView).HelpContext = 40402;

            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_ImpulseRespView).ButtonStyle = global::Agilent.SA.AppCommon.BranchStyle.OneBigThreeSmallRows1;
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_ImpulseRespView).LabelText1 = res.GetString("ImpulseRespLabelText1");
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_ImpulseRespView).LabelText2 = res.GetString("ImpulseRespLabelText2");
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_ImpulseRespView).LabelText3 = res.GetString("ImpulseRespLabelText3");
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ImpulseRespView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ImpulseRespView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ImpulseRespView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ImpulseRespView).Name = "m_ImpulseRespButton";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ImpulseRespView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ImpulseRespView).Visible = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ImpulseRespView).Position = 4;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_ImpulseRespView).ButtonData = ViewType.ImpulseResponse;
            ((global::Agilent.SA.Application.IBranchInfo)this.m_ImpulseRespView).BranchContext = new global::Agilent.SA.Application.SoftPanelActivationInfo(typeof(CIRPanelInfo));
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ImpulseRespView).HelpContext = 40403;

            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_SpecFlatView).ButtonStyle = global::Agilent.SA.AppCommon.ImmediateActionStyle.OneLineTwoRows;
            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_SpecFlatView).LabelText1 = res.GetString("SpecFlatLabelText1");
            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_SpecFlatView).LabelText2 = res.GetString("SpecFlatLabelText2");
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_SpecFlatView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_SpecFlatView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_SpecFlatView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_SpecFlatView).Name = "m_SpecFlatButton";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_SpecFlatView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_SpecFlatView).Visible = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_SpecFlatView).Position = 5;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_SpecFlatView).ButtonData = ViewType.SpectralFlatness;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_SpecFlatView).HelpContext = 40404;

            // Keys are added in position order. IQ polar, IQ error, frequency response and impulse
            // response are branch keys whose BranchContext opens CarrierNumSettingsPanelInfo,
            // EVMLayerSegPanelInfo, CFRPanelInfo and CIRPanelInfo respectively. Spectral flatness
            // has no BranchContext. Every key starts Enabled and Visible, with UserEnabled false,
            // KeyState NotSet and SelectedKeyState false. IQ error is the only key here with
            // supplemental text, and that text is a literal "(Quad View)" rather than a resource
            // string.
            this.Add(this.m_IQPolarView);
            this.Add(this.m_IQErrorView);
            this.Add(this.m_FreqResponseView);
            this.Add(this.m_ImpulseRespView);
            this.Add(this.m_SpecFlatView);

            // The panel info
            this.Title = res.GetString("Title");
            // Title comes from resources but Name is a fixed string, so Name stays the same
            // whatever culture supplies the Title text.
            this.Name = "View/Display";
        }


        /// <summary>
        /// Initializes the panel info.
        /// </summary>
        public void InitializePanelInfo2()
        {
            // This is a separate ResourceManager over the same type. Each init method creates its
            // own as a local, so either one can run without the other having run first.
            global::System.Resources.ResourceManager res = new global::System.Resources.ResourceManager(typeof(EVMViewDisplayPanelInfo));

            // The second column follows the same pattern as the first. TMCC decoding, AC decoding,
            // MER vs. segment and numeric result are immediate-action keys. Only m_TmmConfigView
            // is a branch key, and it opens TmmConfigSettingPanelInfo. The TMCC, AC and numeric
            // keys use the ThreeRow style with a single label; TMM config and MER vs. segment use
            // OneLineTwoRows with two labels.
            this.m_TMCCDecodingView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_TMCCDecodingView);
            this.m_ACDecodingView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_ACDecodingView);
            this.m_TmmConfigView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_TmmConfigView);
            this.m_MERvsSegmentView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_MERvsSegmentView);
            this.m_NumericResultView = global::Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_NumericResultView);

            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_TMCCDecodingView).ButtonStyle = global::Agilent.SA.AppCommon.ImmediateActionStyle.ThreeRow;
            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_TMCCDecodingView).LabelText1 = res.GetString("TMCCDecodingLabelText1");
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TMCCDecodingView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TMCCDecodingView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TMCCDecodingView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TMCCDecodingView).Name = "m_TMCCDecodingButton";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TMCCDecodingView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TMCCDecodingView).Visible = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TMCCDecodingView).Position = 0;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_TMCCDecodingView).ButtonData = ViewType.TmccTable;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TMCCDecodingView).HelpContext = 40405;

            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_ACDecodingView).ButtonStyle = global::Agilent.SA.AppCommon.ImmediateActionStyle.ThreeRow;
            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_ACDecodingView).LabelText1 = res.GetString("ACDecodingLabelText1");
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ACDecodingView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ACDecodingView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ACDecodingView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ACDecodingView).Name = "m_ACDecodingView";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ACDecodingView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ACDecodingView).Visible = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ACDecodingView).Position = 1;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_ACDecodingView).ButtonData = ViewType.AcTable;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_ACDecodingView).HelpContext = 40424;

            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_TmmConfigView).ButtonStyle = global::Agilent.SA.AppCommon.BranchStyle.OneLineTwoRows;
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_TmmConfigView).LabelText1 = res.GetString("TmmConfigLabelText1");
            ((global::Agilent.SA.Application.IBranchSoftKeyInfo)this.m_TmmConfigView).LabelText2 = res.GetString("TmmConfigLabelText2");
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TmmConfigView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TmmConfigView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TmmConfigView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TmmConfigView).Name = "m_TmmConfigView";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TmmConfigView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TmmConfigView).Visible = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TmmConfigView).Position = 2;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_TmmConfigView).ButtonData = ViewType.TmmConfigView;
            ((global::Agilent.SA.Application.IBranchInfo)this.m_TmmConfigView).BranchContext = new global::Agilent.SA.Application.SoftPanelActivationInfo(typeof(TmmConfigSettingPanelInfo));
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_TmmConfigView).HelpContext = 40425;

            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_MERvsSegmentView).ButtonStyle = global::Agilent.SA.AppCommon.ImmediateActionStyle.OneLineTwoRows;
            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_MERvsSegmentView).LabelText1 = res.GetString("SegmentMERLabelText1");
            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_MERvsSegmentView).LabelText2 = res.GetString("SegmentMERLabelText2");
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_MERvsSegmentView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_MERvsSegmentView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_MERvsSegmentView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_MERvsSegmentView).Name = "m_MERvsSegmentView";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_MERvsSegmentView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_MERvsSegmentView).Visible = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_MERvsSegmentView).Position = 3;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_MERvsSegmentView).ButtonData = ViewType.MerSegmentView;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_MERvsSegmentView).HelpContext = 40427;

            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_NumericResultView).ButtonStyle = global::Agilent.SA.AppCommon.ImmediateActionStyle.ThreeRow;
            ((global::Agilent.SA.Application.IImmediateActionSoftKeyInfo)this.m_NumericResultView).LabelText1 = res.GetString("NumericResultLabelText1");
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_NumericResultView).Enabled = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_NumericResultView).KeyState = global::Agilent.SA.AppCommon.SoftKeyStates.NotSet;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_NumericResultView).SelectedKeyState = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_NumericResultView).Name = "m_NumericResultButton";
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_NumericResultView).UserEnabled = false;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_NumericResultView).Visible = true;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_NumericResultView).Position = 4;
            ((global::Agilent.SA.Application.IOneOfNSelectionInfo)this.m_NumericResultView).ButtonData = ViewType.NumericPlot;
            ((global::Agilent.SA.Application.ISoftKeyInfo)this.m_NumericResultView).HelpContext = 40406;

            // These keys are added at positions 0 to 4 of the column after the page break. This
            // method sets neither Title nor Name, so the panel keeps the values set in
            // InitializePanelInfo1.
            this.Add(this.m_TMCCDecodingView);
            this.Add(this.m_ACDecodingView);
            this.Add(this.m_TmmConfigView);
            this.Add(this.m_MERvsSegmentView);
            this.Add(this.m_NumericResultView);
        }

        /// <summary>
        /// Binds the data.
        /// </summary>
        private void BindData()
        {
            // The array fixes the member order of the list: the five first-column keys, then the
            // five second-column keys. Each key's ButtonData is a distinct ViewType value:
            // IQPolarView, IQErrorView, FrequencyResponse, ImpulseResponse, SpectralFlatness,
            // TmccTable, AcTable, TmmConfigView, MerSegmentView and NumericPlot. Those values tie
            // each key to one value of the bound parameter. A key left out of this array is not
            // part of this list, even though it was added to the panel.
            global::Agilent.SA.Application.OneOfNInfoList viewList = new global::Agilent.SA.Application.OneOfNInfoList(new Agilent.SA.Application.IOneOfNSelectionInfo[] { this.m_IQPolarView, this.m_IQErrorView, this.m_FreqResponseView, this.m_ImpulseRespView, this.m_SpecFlatView, this.m_TMCCDecodingView,
            this.m_ACDecodingView, this.m_TmmConfigView, this.m_MERvsSegmentView, this.m_NumericResultView});
            // _dataDictionary is read from the base class, not from m_data. The list is bound to
            // the "DispViewType" enum parameter, so the ViewType set as each key's ButtonData is
            // the value that key stands for in that parameter.
            viewList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DispViewType");
            // Registers the list with the panel; in the shown code this is the panel's only
            // one-of-N list.
            this.OneOfNInfoListCollection.Add(viewList);
        }
    }
}
