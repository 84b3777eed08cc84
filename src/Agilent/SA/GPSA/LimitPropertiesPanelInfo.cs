/*
 * Builds the soft-key panels for editing the properties of the selected limit. Every panel reads
 * the 1-based SelectedLimit parameter and subtracts one to index per-limit parameter arrays:
 * trace, type, interpolation, relative-to flags, description and comment. The properties panel
 * shows the current values as supplemental text on its keys. Its interpolation and fixed/relative
 * keys branch to two sub-panels, which bind rotary keys to the same array entries. Each panel
 * subscribes to SelectedLimit in ConnectEvents and unsubscribes in DisconnectEvents. On a real
 * change of limit, each panel repoints its keys to the new limit's entries.
 */
namespace Agilent.SA.GPSA {
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Types;
    using Keysight.Ccl.Api.UI;

    /// <summary>
    /// Main properties panel for one limit. It holds one key per property and keeps each key's
    /// supplemental text in step with the parameter instances it is currently bound to.
    /// </summary>
    internal class LimitPropertiesPanelInfo : SoftPanelInfo {

        #region Attributes

        private IOneOfNBranchSoftKeyInfo m_selectLimit;
        private IBranchSoftKeyInfo m_interpolation;
        private IBranchSoftKeyInfo m_fixedRelative;
        private IBranchSoftKeyInfo m_description;
        private IBranchSoftKeyInfo m_comment;
        private IOneOfNBranchSoftKeyInfo m_testTrace;
        private IRotarySoftKeyInfo m_type;
        /// <summary>
        /// These four fields hold the entries of the selected limit whose changes refresh the
        /// interpolation and fixed/relative labels. BindLimit replaces them, so event handlers must
        /// be attached to whatever instances these fields hold at that moment.
        /// </summary>
        private IEnumParameter _controlInterpolate;
        private IEnumParameter _amplInterpolate;
        private IBooleanParameter _relativeToCF;
        private IBooleanParameter _relativeToRL;
        private MeasurementViewContainer m_measView;
        /// <summary>
        /// 1-based selection; every array lookup uses Value - 1, so a selection of 1 reads element
        /// 0.
        /// </summary>
        private IIntParameter _selectedLimit;
        /// <summary>
        /// Character limit passed to both alpha editors, for description and comment.
        /// </summary>
        private const int m_alphaEditorMaxChars = 60;

        #endregion

        #region Constructor

        /// <summary>
        /// The interpolation and fixed/relative parameters are read here for the limit
        /// selected at construction time and rebound on connect and when the selected limit
        /// changes. The labels built from them follow those instances.
        /// </summary>
        public LimitPropertiesPanelInfo(IDataDictionary data, MeasurementViewContainer theView) : base(data, data, theView) {
            m_measView = theView;
            _selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            // Zero-based index into the per-limit arrays, for example SelectedLimit 3 gives
            // element 2.
            int limit = _selectedLimit.Value - 1;
            _controlInterpolate = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[limit];
            _amplInterpolate = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[limit];
            _relativeToCF = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[limit];
            _relativeToRL = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[limit];    
            AddKeys();

            // Assigned after AddKeys because the handler writes supplemental text on keys that
            // AddKeys creates. It recomputes all four labels from the currently bound parameters.
            ActiveContext = (sender, e) => {
                UpdateInterpolation();
                UpdateFixedRelative();
                UpdateComment();
                UpdateDescription();
            };
        }

        #endregion

        #region Functions

        /// <summary>
        /// BindLimit runs before the handlers are attached. This way the subscriptions go to the
        /// entries for the selection current at connect time, not the ones captured in the
        /// constructor if the selection has moved since.
        /// </summary>
        protected override void ConnectEvents() {
            _selectedLimit.AfterValueChanged += OnSelectedLimitValueChanged;
            BindLimit(_selectedLimit.Value - 1);
            _controlInterpolate.AfterValueChanged += OnInterpolationChanged;
            _amplInterpolate.AfterValueChanged += OnInterpolationChanged;
            _relativeToCF.AfterValueChanged += OnFixedRelativeChanged;
            _relativeToRL.AfterValueChanged += OnFixedRelativeChanged;
            base.ConnectEvents();
        }

        /// <summary>
        /// Detaches from the instances now held in the fields. These are the ones last subscribed,
        /// either here in ConnectEvents or in OnSelectedLimitValueChanged.
        /// </summary>
        protected override void DisconnectEvents() {
            _selectedLimit.AfterValueChanged -= OnSelectedLimitValueChanged;
            _controlInterpolate.AfterValueChanged -= OnInterpolationChanged;
            _amplInterpolate.AfterValueChanged -= OnInterpolationChanged;
            _relativeToCF.AfterValueChanged -= OnFixedRelativeChanged;
            _relativeToRL.AfterValueChanged -= OnFixedRelativeChanged;
            base.DisconnectEvents();
        }

        /// <summary>
        /// Creates every key through the factory, assigns help contexts, and binds each key to the
        /// current limit's entries. The labels set here are initial values; the ActiveContext
        /// handler and the change handlers overwrite them.
        /// </summary>
        private void AddKeys() {
            Title = SoftpanelResources.PropertiesTitle;

            m_selectLimit = SoftKeyInfoFactory.CreateInstance(m_selectLimit);
            m_interpolation = SoftKeyInfoFactory.CreateInstance(m_interpolation);
            m_fixedRelative = SoftKeyInfoFactory.CreateInstance(m_fixedRelative);
            m_description = SoftKeyInfoFactory.CreateInstance(m_description);
            m_comment = SoftKeyInfoFactory.CreateInstance(m_comment);
            m_testTrace = SoftKeyInfoFactory.CreateInstance(m_testTrace);
            m_type = SoftKeyInfoFactory.CreateInstance(m_type);

            HelpContext = 3835;
            m_selectLimit.HelpContext = 3836;
            m_testTrace.HelpContext = 3837;
            m_type.HelpContext = 3838;
            m_interpolation.HelpContext = 3839;
            m_fixedRelative.HelpContext = 3842;
            m_description.HelpContext = 3845;
            m_comment.HelpContext = 3846;

            // Zero-based index of the selected limit, used for all per-limit bindings below.
            var theLimit = this._dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;

            m_selectLimit.Name = "m_selectLimit";
            m_selectLimit.ButtonStyle = OneOfNBranchStyle.Nested;
            m_selectLimit.SetMultilineLabels(SoftpanelResources.SelectLimit);
            m_selectLimit.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            // The selection sub-panel is bound to SelectedLimit itself. Choosing a limit there
            // changes SelectedLimit, which drives OnSelectedLimitValueChanged in every connected
            // panel.
            m_selectLimit.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNSelectPanelInfo), _dataDictionary, 6, SoftpanelResources.SelectLimitTitle, SoftpanelResources.Limit, -1, _dataDictionary.SafeGet<IIntParameter>("SelectedLimit"));
            Add(m_selectLimit);
            m_testTrace.Name = "m_testTrace";
            m_testTrace.ButtonStyle = OneOfNBranchStyle.Nested;
            m_testTrace.SetMultilineLabels(SoftpanelResources.TestTrace);
            // The trace picker is bound to the current limit's entry of LimitTrace. It is rebound
            // in BindLimit, both the selected-value part and this branch context.
            m_testTrace.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNSelectPanelInfo), _dataDictionary, 6, SoftpanelResources.TestTraceTitle, SoftpanelResources.Trace, -1, _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace")[theLimit]);
            m_testTrace.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace")[theLimit];
            Add(m_testTrace);
            m_type.Name = "m_type";
            m_type.ButtonStyle = RotaryStyle.Momentary;
            m_type.SetMultilineLabels(SoftpanelResources.Type);
            // The choice list is added from LimitType element 0, while the selected value below
            // follows the current limit's entry.
            m_type.AddElement(_dataDictionary.SafeGet<IEnumParameterArray>("LimitType")[0]);
            m_type.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>("LimitType")[theLimit];
            Add(m_type);
            m_interpolation.Name = "m_interpolation";
            m_interpolation.ButtonStyle = BranchStyle.MomentaryWithHidden;
            m_interpolation.SetMultilineLabels(SoftpanelResources.Interpolation);
            // Fixed placeholder text; UpdateInterpolation replaces it with the actual frequency
            // and amplitude modes.
            m_interpolation.SetMultilineSupplemental(string.Format(SoftpanelResources.LimitInterpolation, SoftpanelResources.Linear, SoftpanelResources.Logarthmic));
            m_interpolation.BranchContext = new SoftPanelActivationInfo(typeof(LimitInterpoliationPanelInfo));
            Add(m_interpolation);
            m_fixedRelative.Name = "m_fixedRelative";
            m_fixedRelative.ButtonStyle = BranchStyle.NonModalDialog;
            m_fixedRelative.SetMultilineLabels(SoftpanelResources.LimitFixedRelative);
            m_fixedRelative.BranchContext = new SoftPanelActivationInfo(typeof(LimitFixedRelativePanelInfo));
            Add(m_fixedRelative);
            m_description.Name = "m_description";
            m_description.ButtonStyle = BranchStyle.NonModalDialog;
            m_description.SetMultilineLabels(SoftpanelResources.Description);
            // The editor receives the whole LimitDescription list, the zero-based index of the
            // entry to edit and the character limit. The index is captured here, so BindLimit must
            // rebuild this context after a selection change.
            m_description.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_measView, _dataDictionary.SafeGet<IListParameter>("LimitDescription"), _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1, m_alphaEditorMaxChars);
            Add(m_description);
            m_comment.Name = "m_comment";
            m_comment.ButtonStyle = BranchStyle.NonModalDialog;
            m_comment.SetMultilineLabels(SoftpanelResources.Comment);
            m_comment.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_measView, _dataDictionary.SafeGet<IListParameter>("LimitComment"), _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1, m_alphaEditorMaxChars);
            Add(m_comment);
        }

        /// <summary>
        /// Each enum value maps to the Linear text when it equals Linear, otherwise to the
        /// Logarithmic text. The control value fills the first format slot and the amplitude value
        /// the second, so control Linear with amplitude Logarithmic yields
        /// format(LimitInterpolation, Linear, Logarthmic).
        /// </summary>
        private void UpdateInterpolation() {
            var theLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;

            string controlInterpolate = (EnumLogLin)_controlInterpolate.Value == EnumLogLin.Linear ? SoftpanelResources.Linear : SoftpanelResources.Logarthmic;
            string amplInterpolate = (EnumLogLin)_amplInterpolate.Value == EnumLogLin.Linear ? SoftpanelResources.Linear : SoftpanelResources.Logarthmic;
            m_interpolation.SetMultilineSupplemental(string.Format(SoftpanelResources.LimitInterpolation, controlInterpolate, amplInterpolate));
        }

        /// <summary>
        /// Repoints the trace, type, description and comment keys and the four tracked fields to
        /// the entries at summaryLimit. It attaches no handlers, so callers must subscribe to the
        /// new field values themselves afterward.
        /// </summary>
        private void BindLimit(int summaryLimit) {
            IIntParameter trace = _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace")[summaryLimit];
            m_testTrace.SelectedDataParameter = trace;
            // The branch context holds the parameter instance, so it is rebuilt along with
            // SelectedDataParameter. Without this, the trace picker would keep editing the old
            // limit's trace.
            m_testTrace.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNSelectPanelInfo), _dataDictionary, 6, SoftpanelResources.TestTraceTitle, SoftpanelResources.Trace, -1, trace);
            _controlInterpolate = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[summaryLimit];
            _amplInterpolate = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[summaryLimit];
            _relativeToCF = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[summaryLimit];
            _relativeToRL = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[summaryLimit];
            m_type.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>("LimitType")[summaryLimit];	// LimitType
            // The description and comment indexes come from SelectedLimit directly rather than
            // from summaryLimit. Every shown caller passes SelectedLimit - 1, so the two agree.
            m_description.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_measView, _dataDictionary.SafeGet<IListParameter>("LimitDescription"), _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1, m_alphaEditorMaxChars);
            m_comment.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), m_measView, _dataDictionary.SafeGet<IListParameter>("LimitComment"), _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1, m_alphaEditorMaxChars);
        }

        // Selected Limit changed, update the controlled values
        private void OnSelectedLimitValueChanged(object sender, EventArgs e) {
            // New and previous selections converted to zero-based indexes.
            int summaryLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            int index = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").PreviousValue - 1;

            // If we are not actually changed limits, just return
            if (summaryLimit == index)
                return;

            // Bind and subscribe to the new limit's entries before refreshing, so the labels
            // reflect the new limit and later edits to it keep updating them.
            BindLimit(summaryLimit);
            _controlInterpolate.AfterValueChanged += OnInterpolationChanged;
            _amplInterpolate.AfterValueChanged += OnInterpolationChanged;
            _relativeToCF.AfterValueChanged += OnFixedRelativeChanged;
            _relativeToRL.AfterValueChanged += OnFixedRelativeChanged;
            UpdateDescription();
            UpdateComment();
            UpdateInterpolation();
            UpdateFixedRelative();

            // Disconnect limit index 
            if (index != -1) {
                var param = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[index];
                param.AfterValueChanged -= OnFixedRelativeChanged;
                param = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[index];
                param.AfterValueChanged -= OnFixedRelativeChanged;

                var enumParam = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[index];
                enumParam.AfterValueChanged -= OnInterpolationChanged;
                enumParam = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[index];
                enumParam.AfterValueChanged -= OnInterpolationChanged;
            }           
        }

        private void OnInterpolationChanged(object sender, EventArgs e) {
            UpdateInterpolation();
        }

        private void OnFixedRelativeChanged(object sender, EventArgs e) {
            UpdateFixedRelative();
        }

        /// <summary>
        /// Picks one of four labels from the two flags: both set gives RelToCfAndRl, only CF gives
        /// RelToCf, only RL gives RelToRl, and neither gives FixedWithBrackets.
        /// </summary>
        private void UpdateFixedRelative() {
            int theLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            if (_relativeToCF.Value) {
                if (_relativeToRL.Value) {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.RelToCfAndRl);
                }
                else {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.RelToCf);
                }
            }
            else {
                if (_relativeToRL.Value) {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.RelToRl);
                }
                else {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.FixedWithBrackets);
                }
            }
        }

        /// <summary>
        /// Reads the selected limit's entry from the description list, converts it to text and
        /// shortens it for the key.
        /// </summary>
        private void UpdateDescription() {
            int theLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            var description = _dataDictionary.SafeGet<IListParameter>("LimitDescription").Value[theLimit];          // LimitDescription
            string val = description.ToString();
            m_description.SupplementalText = AbbrevString(val);
        }

        /// <summary>
        /// Same as UpdateDescription, but for the comment list.
        /// </summary>
        private void UpdateComment() {
            int theLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            var comment = _dataDictionary.SafeGet<IListParameter>("LimitComment").Value[theLimit];             // LimitComment
            string val = comment.ToString();
            m_comment.SupplementalText = AbbrevString(val);
        }

        /// <summary>
        /// Strings of length 9 or less are returned unchanged. Longer ones become their first 8
        /// characters plus "...", so "ABCDEFGHIJ" becomes "ABCDEFGH...". A null argument throws on
        /// the Length access.
        /// </summary>
        private static string AbbrevString(string s) {
            if (s.Length > 9) {
                return s.Substring(0, 8) + "...";
            }
            return s;
        }

        #endregion
    }

    /// <summary>
    /// Sub-panel with two rotary keys that edit the frequency (control) and amplitude interpolation
    /// of the selected limit.
    /// </summary>
    internal class LimitInterpoliationPanelInfo : SoftPanelInfo {

        #region Attributes

        private IRotarySoftKeyInfo m_frequency;
        private IRotarySoftKeyInfo m_amplitude;
        /// <summary>
        /// Used only for the initial key binding in AddKeys; the change handler repoints the keys
        /// without updating these fields.
        /// </summary>
        private IEnumParameter _controlInterpolate;
        private IEnumParameter _amplInterpolate;
        private IIntParameter _selectedLimit;

        #endregion

        #region Constructor

        public LimitInterpoliationPanelInfo(IDataDictionary data)
            : base(data) {
            _selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            int limit = _selectedLimit.Value - 1;

            _controlInterpolate = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[limit];
            _amplInterpolate = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[limit];
 
            AddKeys();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Only the selection is watched; the keys are repointed when it changes.
        /// </summary>
        protected override void ConnectEvents() {
            // Connect to any data required
            _selectedLimit.AfterValueChanged += OnSelectedLimitValueChanged;
            base.ConnectEvents ();
        }

        protected override void DisconnectEvents()  {
            // Disconnect from any data accesses to avoid MVP2 leak
            _selectedLimit.AfterValueChanged -= OnSelectedLimitValueChanged;
            base.DisconnectEvents ();
        }

        private void AddKeys() {
            Title = SoftpanelResources.InterpolationTitle;

            m_frequency = SoftKeyInfoFactory.CreateInstance(m_frequency);
            m_amplitude = SoftKeyInfoFactory.CreateInstance(m_amplitude);

            HelpContext = 3839;
            m_frequency.HelpContext = 3840;
            m_amplitude.HelpContext = 3841;

            m_frequency.Name = "m_frequency";
            m_frequency.ButtonStyle = RotaryStyle.Momentary;
            m_frequency.SetMultilineLabels(SoftpanelResources.Frequency);
            // The two choices map the Logarithmic and Linear texts to the matching EnumLogLin
            // values, in that order, on both keys.
            m_frequency.AddElement(SoftpanelResources.Logarthmic, EnumLogLin.Logarithmic);
            m_frequency.AddElement(SoftpanelResources.Linear, EnumLogLin.Linear);
            m_frequency.SelectedEnumParameter = _controlInterpolate;
            Add(m_frequency);

            m_amplitude.Name = "m_amplitude";
            m_amplitude.ButtonStyle = RotaryStyle.Momentary;
            m_amplitude.SetMultilineLabels(SoftpanelResources.Amplitude);
            m_amplitude.AddElement(SoftpanelResources.Logarthmic, EnumLogLin.Logarithmic);
            m_amplitude.AddElement(SoftpanelResources.Linear, EnumLogLin.Linear);
            m_amplitude.SelectedEnumParameter = _amplInterpolate;
            Add(m_amplitude);
        }

        // Selected Limit changed, update the controlled values
        private void OnSelectedLimitValueChanged(object sender, EventArgs e) {
            int summaryLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            int index = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").PreviousValue - 1;

            // If we are not actually changed limits, just return
            if (summaryLimit == index)
                return;

            var enumParam = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[summaryLimit];
            m_frequency.SelectedEnumParameter = enumParam;
            enumParam = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[summaryLimit];
            m_amplitude.SelectedEnumParameter = enumParam;
        }

        #endregion
    }

    /// <summary>
    /// Sub-panel with two stepped rotary keys that toggle whether the selected limit is relative to
    /// center frequency and to reference level.
    /// </summary>
    internal class LimitFixedRelativePanelInfo : SoftPanelInfo {

        #region Attributes

        private IRotarySoftKeyInfo m_relativeToCF;
        private IRotarySoftKeyInfo m_relativeToRL;
        private IIntParameter _selectedLimit;

        #endregion

        #region Constructors

        public LimitFixedRelativePanelInfo(IDataDictionary data)
            : base(data) {
            _selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            AddKeys();
        }

        #endregion

        #region Functions

        protected override void ConnectEvents() {
            // Connect to any data required
            _selectedLimit.AfterValueChanged += OnSelectedLimitValueChanged;
            base.ConnectEvents();
        }

        protected override void DisconnectEvents() {
            // Disconnect from any data accesses to avoid MVP2 leak
            _selectedLimit.AfterValueChanged -= OnSelectedLimitValueChanged;
            base.DisconnectEvents();
        }

        private void AddKeys() {
            Title = SoftpanelResources.LimitFixedRelativeTitle;

            m_relativeToCF = SoftKeyInfoFactory.CreateInstance(m_relativeToCF);
            m_relativeToRL = SoftKeyInfoFactory.CreateInstance(m_relativeToRL);

            HelpContext = 3842;
            m_relativeToCF.HelpContext = 3843;
            m_relativeToRL.HelpContext = 3844;

            var theLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            // Captured by the Click handler below. The handler keeps reading this entry even after
            // a selection change rebinds the key to another limit.
            var reltoCf = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[theLimit];

            m_relativeToCF.Name = ":m_relativeToCF";
            m_relativeToCF.ButtonStyle = RotaryStyle.Stepped;
            m_relativeToCF.SetMultilineLabels(SoftpanelResources.XRelativeToCenterFreq);
            m_relativeToCF.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_relativeToCF.SelectedBooleanParameter = reltoCf;
            // When the captured flag is false, clicking makes the Center Frequency UI parameter
            // the container's active function. Nothing happens if the parent is not a
            // SoftPanelContainer.
            m_relativeToCF.Click = (sender, e) => {
                if (reltoCf.Value == false) { // if (FIXED)
                    var softPanelContainer = this.ParentControl as SoftPanelContainer;
                    if (softPanelContainer != null) {
                        softPanelContainer.ActiveFunction.SelectedObject = _dataDictionary["Center Frequency UI"] as INumericParameter;
                    }
                }
            };
            Add(m_relativeToCF);

            m_relativeToRL.Name = "m_relativeToRL";
            m_relativeToRL.ButtonStyle = RotaryStyle.Stepped;
            m_relativeToRL.SetMultilineLabels(SoftpanelResources.YRelativeToRefLevel);
            m_relativeToRL.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            // Bound to the current limit's RL entry; OnSelectedLimitValueChanged rebinds it.
            m_relativeToRL.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[theLimit];
            Add(m_relativeToRL);
        }

        // Selected Limit changed, update the controlled values
        private void OnSelectedLimitValueChanged(object sender, EventArgs e) {
            int summaryLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            int index = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").PreviousValue - 1;

            // If we are not actually changed limits, just return
            if (summaryLimit == index)
                return;

            var booleanParam = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[summaryLimit];
            m_relativeToCF.SelectedBooleanParameter = booleanParam;
            booleanParam = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[summaryLimit];
            m_relativeToRL.SelectedBooleanParameter = booleanParam;
        }

        #endregion
    }
}
