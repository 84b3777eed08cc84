/*
 * Lets the user edit one entry at a time of the ORFS custom-offset lists held in the data
 * dictionary. Each list parameter stores one value per offset index. The panel keeps local array
 * copies of those lists, plus six standalone parameters that show the values at the selected
 * index. When the user edits a standalone parameter, its handler updates the local array and
 * writes the whole array back to the list. When a list changes elsewhere, or the panel becomes
 * active, the arrays are reloaded and the standalone parameters are refreshed. A shared flag,
 * m_valueChangedEventSuppressed, stops these two directions from triggering each other.
 */
using Keysight.SA.Data;
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using ApplicationResourceHelper = Agilent.SA.Application.ApplicationResourceHelper;

namespace Agilent.SA.Measurements.Orfs
{
	/// <summary>
	/// Soft panel with six keys: an offset selector, offset frequency with an on/off state,
	/// resolution bandwidth, relative and absolute limit offsets, and the apply-level-offset
	/// choice. The selected offset index decides which list entry the keys show and edit.
	/// </summary>
	public class CustomOffsetsPanelInfo : SoftPanelInfo
	{
		#region Member Data

		/// <summary>
		/// Dictionary from which every data key passed in through the constructor arguments is
		/// resolved.
		/// </summary>
		private IDataDictionary m_dataDictionary;
		/// <summary>
		/// Compared with the display name of the soft panel's currently selected active-function
		/// object in OnActiveContext, to decide which key to make current again.
		/// </summary>
		private const string OffsetFreqDisplayName = "Offset Freq";
		private const string RelLimitOffsetDisplayName = "Rel Limit Level Offset";
		private const string AbsLimitOffsetDisplayName = "Abs Limit Level Offset";

		/// <summary>
		/// Keys stay null until InitializePanel creates them, so help contexts and the branch
		/// context can only be assigned after that call.
		/// </summary>
		protected IBranchSoftKeyInfo m_offsetButton;
		protected IActiveFunctionSoftKeyInfo m_offsetFreqButton;
		protected IActiveFunctionSoftKeyInfo m_resBwButton;
		protected IActiveFunctionSoftKeyInfo m_relLimitOffsetButton;
		protected IActiveFunctionSoftKeyInfo m_absLimitOffsetButton;
		protected IRotarySoftKeyInfo m_applyLevelOffsetButton;

		/// <summary>
		/// Key of the selected-index parameter. It is also handed to the index selection panel, so
		/// both panels read and write the same index.
		/// </summary>
		protected string m_selectedIndexKey;
		/// <summary>
		/// Zero-based offset index that every array lookup in this class uses. Index 0 is shown as
		/// "A".
		/// </summary>
		protected IIntParameter m_selectedIndex;

		/// <summary>
		/// Standalone parameters bound to the keys. They hold only the values at the selected index
		/// and are not list entries themselves.
		/// </summary>
		protected IFrequencyParameter m_offsetFreq;
		protected IBooleanParameter m_offsetState;
		protected IFrequencyParameter m_resBw;
		protected IRelativeAmplitudeParameter m_relLimitOffset;
		protected IRelativeAmplitudeParameter m_absLimitOffset;
		protected IEnumParameter m_applyLevelOffset;

		/// <summary>
		/// Dictionary parameters used only as templates: range, display name, accuracy and
		/// knob/step providers are copied from them in the constructor.
		/// </summary>
		protected IFrequencyParameter m_customOffsetFreq;
		protected IFrequencyParameter m_customResBw;
		protected IRelativeAmplitudeParameter m_customRelLimit;
		protected IRelativeAmplitudeParameter m_customAbsLimit;

		/// <summary>
		/// Dictionary lists with one entry per offset index. Changes to them arrive through
		/// OnListParameterValueChanged.
		/// </summary>
		protected IListParameter m_offsetFreqList;
		protected IListParameter m_offsetStateList;
		protected IListParameter m_resBwList;
		protected IListParameter m_relLimitOffsetList;
		protected IListParameter m_absLimitOffsetList;
		protected IListParameter m_applyLevelOffsetList;

		/// <summary>
		/// Local copies of the list values. UpdateLocalArrays replaces them wholesale, and the
		/// value-changed handlers write them back to the lists as a whole.
		/// </summary>
		protected double[] m_offsetFreqArray;
		protected bool[] m_offsetStateArray;
		protected double[] m_resBwArray;
		protected double[] m_relLimitOffsetArray;
		protected double[] m_absLimitOffsetArray;        
		private OrfsMeasurement.ApplyLevelOffset[] m_applyLevelOffsetArray;

		/// <summary>
		/// While true, every value-changed handler in this class returns without doing anything. It
		/// is set around each write that this class makes to a list or to a standalone parameter.
		/// </summary>
		protected bool m_valueChangedEventSuppressed;
		#endregion Member Data

		#region construction & initialization
		/// <summary>
		/// Expects args as [0] name, [1] title, [2] string[] of data keys, [3] int[] of help
		/// contexts. With fewer than four arguments, only the base construction runs.
		/// </summary>
		public CustomOffsetsPanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			m_dataDictionary = dic;

			if (args != null && args.Length > 3)
			{
				Name = args[0].ToString();
				Title = args[1].ToString();
				string[] dataFields = (string[])args[2];
				int[] helpContexts = (int[])args[3];

                // Key order: [0] selected index, [1]–[6] lists for offset frequency, offset state,
                // RBW, relative limit, absolute limit and apply level offset, [7]–[10] template
                // parameters for frequency, RBW, relative limit and absolute limit.
                if (dataFields != null && dataFields.Length > 10)
                {
	                m_selectedIndexKey = dataFields[0];
	                m_selectedIndex = DDUtil.NullCheck(m_dataDictionary, m_selectedIndexKey) as IIntParameter;
	                m_offsetFreqList = DDUtil.NullCheck(m_dataDictionary, dataFields[1]) as IListParameter;
	                m_offsetStateList = DDUtil.NullCheck(m_dataDictionary, dataFields[2]) as IListParameter;
	                m_resBwList = DDUtil.NullCheck(m_dataDictionary, dataFields[3]) as IListParameter;
	                m_relLimitOffsetList = DDUtil.NullCheck(m_dataDictionary, dataFields[4]) as IListParameter;
	                m_absLimitOffsetList = DDUtil.NullCheck(m_dataDictionary, dataFields[5]) as IListParameter;
	                m_applyLevelOffsetList = DDUtil.NullCheck(m_dataDictionary, dataFields[6]) as IListParameter;
	                m_customOffsetFreq = DDUtil.NullCheck(m_dataDictionary, dataFields[7]) as IFrequencyParameter;
	                m_customResBw = DDUtil.NullCheck(m_dataDictionary, dataFields[8]) as IFrequencyParameter;
	                m_customRelLimit = DDUtil.NullCheck(m_dataDictionary, dataFields[9]) as IRelativeAmplitudeParameter;
	                m_customAbsLimit = DDUtil.NullCheck(m_dataDictionary, dataFields[10]) as IRelativeAmplitudeParameter;
                }

                // Loads the arrays from the lists so every handler and UpdateLocalDataObjects find
                // populated arrays from the start.
                UpdateLocalArrays();

                // Each standalone parameter has its Value set before its AfterValueChanged handler
                // is attached. As a result, these starting values never reach the lists. On
                // activation, UpdateLocalDataObjects replaces them with the list values.
                m_offsetFreq = new FrequencyParameter();
                m_offsetFreq.Value = 0;
                m_offsetFreq.MinValue = m_customOffsetFreq.MinValue;
                m_offsetFreq.MaxValue = m_customOffsetFreq.MaxValue;
                m_offsetFreq.DisplayName = m_customOffsetFreq.DisplayName;
                m_offsetFreq.FormatString = m_customOffsetFreq.FormatString;
                m_offsetFreq.Accuracy = m_customOffsetFreq.Accuracy;
                m_offsetFreq.RpgProvider = m_customOffsetFreq.RpgProvider;
                m_offsetFreq.StepProvider = m_customOffsetFreq.StepProvider;
                m_offsetFreq.AfterValueChanged += OnOffsetFreqValueChanged;

                m_offsetState = new BooleanParameter();
                // Starts on, which matches the binary On/Off shown by the offset frequency key.
                m_offsetState.Value = true;
                m_offsetState.AfterValueChanged += OnOffsetStateValueChanged;

                m_resBw = new FrequencyParameter();
                // Starting RBW of 30e3. It is replaced by the stored or default list value once an
                // index is shown.
                m_resBw.Value = 30e3;
                m_resBw.MinValue = m_customResBw.MinValue;
                m_resBw.MaxValue = m_customResBw.MaxValue;
                m_resBw.DisplayName = m_customResBw.DisplayName;
                m_resBw.FormatString = m_customResBw.FormatString;
                m_resBw.Accuracy = m_customResBw.Accuracy;
                m_resBw.RpgProvider = m_customResBw.RpgProvider;
                m_resBw.StepProvider = m_customResBw.StepProvider;
                m_resBw.AfterValueChanged += OnResBwValueChanged;

                // The limit offsets copy range, display name, providers and accuracy from their
                // templates. Unlike the two frequency parameters, they do not copy a format
                // string.
                m_relLimitOffset = new RelativeAmplitudeParameter();
                m_relLimitOffset.Value = 0;
                m_relLimitOffset.MinValue = m_customRelLimit.MinValue;
                m_relLimitOffset.MaxValue = m_customRelLimit.MaxValue;
                m_relLimitOffset.DisplayName = m_customRelLimit.DisplayName;
                m_relLimitOffset.RpgProvider = m_customRelLimit.RpgProvider;
                m_relLimitOffset.StepProvider = m_customRelLimit.StepProvider;
                m_relLimitOffset.Accuracy = m_customRelLimit.Accuracy;
                m_relLimitOffset.AfterValueChanged += OnRelLimitOffsetValueChanged;

                m_absLimitOffset = new RelativeAmplitudeParameter();
                m_absLimitOffset.Value = 0;
                m_absLimitOffset.MinValue = m_customAbsLimit.MinValue;
                m_absLimitOffset.MaxValue = m_customAbsLimit.MaxValue;
                m_absLimitOffset.DisplayName = m_customAbsLimit.DisplayName;
                m_absLimitOffset.RpgProvider = m_customAbsLimit.RpgProvider;
                m_absLimitOffset.StepProvider = m_customAbsLimit.StepProvider;
                m_absLimitOffset.Accuracy = m_customAbsLimit.Accuracy;
                m_absLimitOffset.AfterValueChanged += OnAbsLimitOffsetValueChanged;

                m_applyLevelOffset = new EnumParameter<OrfsMeasurement.ApplyLevelOffset>(true, null);
                // Auto matches the value UpdateLocalDataObjects shows when the list has no entry
                // at the selected index.
                m_applyLevelOffset.Value = OrfsMeasurement.ApplyLevelOffset.Auto;
                m_applyLevelOffset.AfterValueChanged += OnApplyLevelOffsetValueChanged; 

				// Must follow the creation of the standalone parameters, because each key binds to
				// one of them. Must come before the help contexts, because the keys do not exist
				// until this call.
				InitializePanel();

				// Needs at least seven help contexts: [0] for the panel and [1]–[6] for the keys
				// in the order they are added. The offset key's branch to the index selection
				// panel is also set only here, using the help context just assigned.
				if (helpContexts != null && helpContexts.Length > 6)
				{
					HelpContext = helpContexts[0];

					m_offsetButton.HelpContext = helpContexts[1];
					m_offsetFreqButton.HelpContext = helpContexts[2];
					m_resBwButton.HelpContext = helpContexts[3];
					m_relLimitOffsetButton.HelpContext = helpContexts[4];
					m_absLimitOffsetButton.HelpContext = helpContexts[5];
					m_applyLevelOffsetButton.HelpContext = helpContexts[6];
					m_offsetButton.BranchContext = new SoftPanelActivationInfo(typeof(IndexSelectionPanelInfo), 
						new object[] { new IndexSelectionPanelInfoArg(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Offset),
							m_offsetButton.HelpContext,											// context id
							m_selectedIndexKey,													// selected offset index key
							15,																	// tag type
							string.Empty,														// no units
							true)});
				}

                // Runs on every activation, so the panel reflects the current index and list
                // contents each time it is shown.
                ActiveContext = OnActiveContext;
			}
		}

		/// <summary>
		/// Creates the six keys through the factory, sets their style and labels, binds each to its
		/// standalone parameter, then adds them to the panel in a fixed order.
		/// </summary>
		protected void InitializePanel()
		{
			m_offsetButton = SoftKeyInfoFactory.CreateInstance( m_offsetButton );
			m_offsetFreqButton = SoftKeyInfoFactory.CreateInstance( m_offsetFreqButton );
			m_resBwButton = SoftKeyInfoFactory.CreateInstance( m_resBwButton );
			m_relLimitOffsetButton = SoftKeyInfoFactory.CreateInstance( m_relLimitOffsetButton );
			m_absLimitOffsetButton = SoftKeyInfoFactory.CreateInstance( m_absLimitOffsetButton );
			m_applyLevelOffsetButton = SoftKeyInfoFactory.CreateInstance( m_applyLevelOffsetButton );

			// Initialize DataObject objects
			//
			m_offsetButton.ButtonStyle = BranchStyle.Continuous;
			m_offsetButton.KeyState = SoftKeyStates.Normal;
			m_offsetButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Offset);
			m_offsetButton.Name = "m_offsetButton";
			m_offsetButton.SelectedKeyState = false;
			// Matches index 0. OnActiveContext replaces it with the letter for the current index.
			m_offsetButton.SupplementalText ="A";
			m_offsetButton.UserEnabled = false;
			m_offsetButton.Visible = true;

			// One key edits two parameters: the frequency value and, through the On/Off binary,
			// the offset state.
			m_offsetFreqButton.BinaryVisible = true;
			m_offsetFreqButton.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On);
			m_offsetFreqButton.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off);
			m_offsetFreqButton.ButtonStyle = ActiveFunctionStyle.Freq1BinLeft;
			m_offsetFreqButton.Enabled = true;
			m_offsetFreqButton.KeyState = SoftKeyStates.Normal;
			m_offsetFreqButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.OffsetFreq);
			m_offsetFreqButton.Name = "m_offsetFreqButton";
			m_offsetFreqButton.UserEnabled = false;
			m_offsetFreqButton.Visible = true;
			m_offsetFreqButton.SelectedDataParameter = m_offsetFreq;
			m_offsetFreqButton.SelectedBooleanParameter = m_offsetState;

			m_resBwButton.ButtonStyle = ActiveFunctionStyle.Freq;
			m_resBwButton.Enabled = true;
			m_resBwButton.KeyState = SoftKeyStates.Normal;
			m_resBwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ResBw);
			m_resBwButton.Name = "m_resBwButton";
			m_resBwButton.UserEnabled = false;
			m_resBwButton.Visible = true;
			m_resBwButton.SelectedDataParameter = m_resBw;

			m_relLimitOffsetButton.ButtonStyle = ActiveFunctionStyle.RelativeAmpl;
			m_relLimitOffsetButton.Enabled = true;
			m_relLimitOffsetButton.KeyState = SoftKeyStates.Normal;
			m_relLimitOffsetButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RelLimitLevel);
			m_relLimitOffsetButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Offset);
			m_relLimitOffsetButton.Name = "m_relLimitOffsetButton";
			m_relLimitOffsetButton.UserEnabled = false;
			m_relLimitOffsetButton.Visible = true;
			m_relLimitOffsetButton.SelectedDataParameter = m_relLimitOffset;

			m_absLimitOffsetButton.ButtonStyle = ActiveFunctionStyle.RelativeAmpl;
			m_absLimitOffsetButton.Enabled = true;
			m_absLimitOffsetButton.KeyState = SoftKeyStates.Normal;
			m_absLimitOffsetButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AbsLimitLevel);
			m_absLimitOffsetButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Offset);
			m_absLimitOffsetButton.Name = "m_absLimitOffsetButton";
			m_absLimitOffsetButton.UserEnabled = false;
			m_absLimitOffsetButton.Visible = true;
			m_absLimitOffsetButton.SelectedDataParameter = m_absLimitOffset;

			m_applyLevelOffsetButton.ButtonStyle = RotaryStyle.ONOFF;
			m_applyLevelOffsetButton.Enabled = true;
			m_applyLevelOffsetButton.KeyState = SoftKeyStates.Normal;
			m_applyLevelOffsetButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ApplyLevel);
			m_applyLevelOffsetButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Offset);
			m_applyLevelOffsetButton.Name = "m_applyLevelOffsetButton";
			m_applyLevelOffsetButton.UserEnabled = false;
			m_applyLevelOffsetButton.Visible = true;
			// The apply-level-offset key is a rotary key bound to the enum parameter, not a data
			// parameter.
			m_applyLevelOffsetButton.SelectedEnumParameter = m_applyLevelOffset;

			// Add DataObject objects to aggregate Panel
			//
			Add( m_offsetButton );
			Add( m_offsetFreqButton );
			Add( m_resBwButton );
			Add( m_relLimitOffsetButton );
			Add( m_absLimitOffsetButton );
			Add( m_applyLevelOffsetButton );
		}

		#endregion construction & initialization

        /// <summary>
        /// Subscribes to all six lists so changes made outside this panel reload the arrays.
        /// DisconnectEvents must remove exactly the same handlers; otherwise a list keeps calling
        /// into this panel.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

			m_offsetFreqList.AfterValueChanged += OnListParameterValueChanged;
			m_offsetStateList.AfterValueChanged += OnListParameterValueChanged;
			m_resBwList.AfterValueChanged += OnListParameterValueChanged;
			m_relLimitOffsetList.AfterValueChanged += OnListParameterValueChanged;
			m_absLimitOffsetList.AfterValueChanged += OnListParameterValueChanged;
			m_applyLevelOffsetList.AfterValueChanged += OnListParameterValueChanged;
        }

		/// <summary>
		/// Mirror of ConnectEvents, one removal for each of the six list subscriptions.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			m_offsetFreqList.AfterValueChanged -= OnListParameterValueChanged;
			m_offsetStateList.AfterValueChanged -= OnListParameterValueChanged;
			m_resBwList.AfterValueChanged -= OnListParameterValueChanged;
			m_relLimitOffsetList.AfterValueChanged -= OnListParameterValueChanged;
			m_absLimitOffsetList.AfterValueChanged -= OnListParameterValueChanged;
			m_applyLevelOffsetList.AfterValueChanged -= OnListParameterValueChanged;
		}

		#region Event Handlers

		/// <summary>
		/// Refreshes the panel for the current index. Example: index 2 gives 'A' + 2 = 'C'.
		/// </summary>
		private void OnActiveContext(object sender, EventArgs e)
        {
			var supplementaryText = (char)('A' + m_selectedIndex.Value);
			m_offsetButton.SupplementalText = supplementaryText.ToString();

            // The arrays are reloaded before the standalone parameters are updated, because
            // UpdateLocalDataObjects reads from those arrays.
            UpdateLocalArrays();
            UpdateLocalDataObjects();

            // Disabling the offset frequency key at index 0 also removes the On/Off state from
            // editing, since both share that key.
            if (m_selectedIndex.Value == 0)
            {
                // disable everything except the res BW.
                m_offsetFreqButton.Enabled = false;
                m_relLimitOffsetButton.Enabled = false;
                m_absLimitOffsetButton.Enabled = false;
                m_applyLevelOffsetButton.Enabled = false;
            }
            else
            {
                m_offsetFreqButton.Enabled = true;
                m_relLimitOffsetButton.Enabled = true;
                m_absLimitOffsetButton.Enabled = true;
                m_applyLevelOffsetButton.Enabled = true;
            }

            // Re-selects the key whose parameter was the active function before activation,
            // matched by display name. At index 0, only the RBW key can become current, so a
            // frequency or limit active function is not restored there.
            if (SoftPanel.ActiveFunction.SelectedObject != null)
            {
				string dataObject = SoftPanel.ActiveFunction.SelectedObject.DisplayName;
                if (dataObject == OffsetFreqDisplayName)
                {
                    if (m_selectedIndex.Value > 0)
                        SoftPanel.CurrentActiveFunction = m_offsetFreqButton.SoftKey as ActiveFunctionButton;
                }
                else if (dataObject == Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ResBw)
                {
                    SoftPanel.CurrentActiveFunction = m_resBwButton.SoftKey as ActiveFunctionButton;
                }
                else if (dataObject == RelLimitOffsetDisplayName)
                {
                    if (m_selectedIndex.Value > 0)
                        SoftPanel.CurrentActiveFunction = m_relLimitOffsetButton.SoftKey as ActiveFunctionButton;
                }
                else if (dataObject == AbsLimitOffsetDisplayName)
                {
                    if (m_selectedIndex.Value > 0)
                        SoftPanel.CurrentActiveFunction = m_absLimitOffsetButton.SoftKey as ActiveFunctionButton;
                }
            }
        }

        /// <summary>
        /// Writes the edited frequency into the selected entry and pushes the whole array to the
        /// list. If the entry already holds the same value, it returns without touching the list.
        /// If the index lies past the end of the array, the array is grown to index + 1 and the gap
        /// is filled with NaN. Example: [f0, f1] with index 4 and value 1e6 becomes [f0, f1, NaN,
        /// NaN, 1e6].
        /// </summary>
        private void OnOffsetFreqValueChanged(object sender, EventArgs e)
        {
            if (!m_valueChangedEventSuppressed)
            {
                if (m_selectedIndex.Value < m_offsetFreqArray.Length)
                {
                    if (m_offsetFreq.Value != m_offsetFreqArray[m_selectedIndex.Value])
                        m_offsetFreqArray[m_selectedIndex.Value] = m_offsetFreq.Value;
                    else
                        return;
                }
                else
                {
                    double[] tempArray = new double[m_selectedIndex.Value + 1];
                    for (int i = 0; i < m_offsetFreqArray.Length; i++)
                        tempArray[i] = m_offsetFreqArray[i];
                    for (int j = m_offsetFreqArray.Length; j < m_selectedIndex.Value; j++)
                        tempArray[j] = Double.NaN;
                    tempArray[m_selectedIndex.Value] = m_offsetFreq.Value;
                    m_offsetFreqArray = tempArray;
                }

                // The flag is raised around the list write so that OnListParameterValueChanged, if
                // fired by this write, does not reload the arrays and standalone parameters.
                m_valueChangedEventSuppressed = true;
				m_offsetFreqList.Value = new Keysight.Ccl.Api.UI.ListValue(m_offsetFreqArray);
                m_valueChangedEventSuppressed = false;
            }
        }

        /// <summary>
        /// Same pattern as the offset frequency handler, applied to the on/off state. Example:
        /// [true] with index 2 and value true becomes [true, false, true].
        /// </summary>
        private void OnOffsetStateValueChanged(object sender, EventArgs e)
        {
            if (!m_valueChangedEventSuppressed)
            {
                if (m_selectedIndex.Value < m_offsetStateArray.Length)
                {
                    if (m_offsetState.Value != m_offsetStateArray[m_selectedIndex.Value])
                        m_offsetStateArray[m_selectedIndex.Value] = m_offsetState.Value;
                    else
                        return;
                }
                else
                {
                    // need to resize it, and fill in false values according to the old one
                    bool[] tempArray = new bool[m_selectedIndex.Value + 1];
                    for (int i = 0; i < m_offsetStateArray.Length; i++)
                        tempArray[i] = m_offsetStateArray[i];
                    for (int j = m_offsetStateArray.Length; j < m_selectedIndex.Value; j++)
                        tempArray[j] = false;
                    tempArray[m_selectedIndex.Value] = m_offsetState.Value;
                    m_offsetStateArray = tempArray;
                }

                m_valueChangedEventSuppressed = true;
				m_offsetStateList.Value = new Keysight.Ccl.Api.UI.ListValue(m_offsetStateArray);
                m_valueChangedEventSuppressed = false;
            }
        }

        /// <summary>
        /// Same pattern, applied to RBW, with NaN filling the gap. Example: [3e4] with index 2 and
        /// value 1e5 becomes [3e4, NaN, 1e5].
        /// </summary>
        private void OnResBwValueChanged(object sender, EventArgs e)
        {
            if (!m_valueChangedEventSuppressed)
            {
                if (m_selectedIndex.Value < m_resBwArray.Length)
                {
                    if (m_resBw.Value != m_resBwArray[m_selectedIndex.Value])
                        m_resBwArray[m_selectedIndex.Value] = m_resBw.Value;
                    else
                        return;
                }
                else
                {
                    double[] tempArray = new double[m_selectedIndex.Value + 1];
                    for (int i = 0; i < m_resBwArray.Length; i++)
                        tempArray[i] = m_resBwArray[i];
                    for (int j = m_resBwArray.Length; j < m_selectedIndex.Value; j++)
                        tempArray[j] = Double.NaN;
                    tempArray[m_selectedIndex.Value] = m_resBw.Value;
                    m_resBwArray = tempArray;
                }

                m_valueChangedEventSuppressed = true;
				m_resBwList.Value = new Keysight.Ccl.Api.UI.ListValue(m_resBwArray);
                m_valueChangedEventSuppressed = false;
            }
        }

        /// <summary>
        /// Same pattern, applied to the relative limit offset, with 0 filling the gap. Example: []
        /// with index 1 and value -3 becomes [0, -3].
        /// </summary>
        private void OnRelLimitOffsetValueChanged(object sender, EventArgs e)
        {
            if (!m_valueChangedEventSuppressed)
            {
                if (m_selectedIndex.Value < m_relLimitOffsetArray.Length)
                {
                    if (m_relLimitOffset.Value != m_relLimitOffsetArray[m_selectedIndex.Value])
                        m_relLimitOffsetArray[m_selectedIndex.Value] = m_relLimitOffset.Value;
                    else
                        return;
                }
                else
                {
                    double[] tempArray = new double[m_selectedIndex.Value + 1];
                    for (int i = 0; i < m_relLimitOffsetArray.Length; i++)
                        tempArray[i] = m_relLimitOffsetArray[i];
                    for (int j = m_relLimitOffsetArray.Length; j < m_selectedIndex.Value; j++)
                        tempArray[j] = 0;
                    tempArray[m_selectedIndex.Value] = m_relLimitOffset.Value;
                    m_relLimitOffsetArray = tempArray;
                }

                m_valueChangedEventSuppressed = true;
				m_relLimitOffsetList.Value = new Keysight.Ccl.Api.UI.ListValue(m_relLimitOffsetArray);
                m_valueChangedEventSuppressed = false;
            }
        }

        /// <summary>
        /// Same pattern, applied to the absolute limit offset, with 0 filling the gap.
        /// </summary>
        private void OnAbsLimitOffsetValueChanged(object sender, EventArgs e)
        {
            if (!m_valueChangedEventSuppressed)
            {
                if (m_selectedIndex.Value < m_absLimitOffsetArray.Length)
                {
                    if (m_absLimitOffset.Value != m_absLimitOffsetArray[m_selectedIndex.Value])
                        m_absLimitOffsetArray[m_selectedIndex.Value] = m_absLimitOffset.Value;
                    else
                        return;
                }
                else
                {
                    double[] tempArray = new double[m_selectedIndex.Value + 1];
                    for (int i = 0; i < m_absLimitOffsetArray.Length; i++)
                        tempArray[i] = m_absLimitOffsetArray[i];
                    for (int j = m_absLimitOffsetArray.Length; j < m_selectedIndex.Value; j++)
                        tempArray[j] = 0;
                    tempArray[m_selectedIndex.Value] = m_absLimitOffset.Value;
                    m_absLimitOffsetArray = tempArray;
                }

                m_valueChangedEventSuppressed = true;
				m_absLimitOffsetList.Value = new Keysight.Ccl.Api.UI.ListValue(m_absLimitOffsetArray);
                m_valueChangedEventSuppressed = false;
            }
        }

        /// <summary>
        /// Same pattern, applied to the enum choice. The parameter's value is cast to the enum for
        /// both the comparison and the stored value. New gap entries become No, while the selected
        /// entry takes the chosen value.
        /// </summary>
        private void OnApplyLevelOffsetValueChanged(object sender, EventArgs e)
        {
            if (!m_valueChangedEventSuppressed)
            {
                if (m_selectedIndex.Value < m_applyLevelOffsetArray.Length)
                {
                    if ((OrfsMeasurement.ApplyLevelOffset)m_applyLevelOffset.Value != m_applyLevelOffsetArray[m_selectedIndex.Value])
                        m_applyLevelOffsetArray[m_selectedIndex.Value] = (OrfsMeasurement.ApplyLevelOffset)m_applyLevelOffset.Value;
                    else
                        return;
                }
                else
                {
                    OrfsMeasurement.ApplyLevelOffset[] tempArray = new OrfsMeasurement.ApplyLevelOffset[m_selectedIndex.Value + 1];
                    for (int i = 0; i < m_applyLevelOffsetArray.Length; i++)
                        tempArray[i] = m_applyLevelOffsetArray[i];
                    for (int j = m_applyLevelOffsetArray.Length; j < m_selectedIndex.Value; j++)
                        tempArray[j] = OrfsMeasurement.ApplyLevelOffset.No;
                    tempArray[m_selectedIndex.Value] = (OrfsMeasurement.ApplyLevelOffset)m_applyLevelOffset.Value;
                    m_applyLevelOffsetArray = tempArray;
                }

                m_valueChangedEventSuppressed = true;
				m_applyLevelOffsetList.Value = new Keysight.Ccl.Api.UI.ListValue(m_applyLevelOffsetArray);
                m_valueChangedEventSuppressed = false;
            }
        }

        /// <summary>
        /// Handles a change to any of the six lists by rebuilding the local state. It is skipped
        /// while this class is writing a list itself.
        /// </summary>
        private void OnListParameterValueChanged(object sender, EventArgs e)
        {
            if (!m_valueChangedEventSuppressed)
            {
                UpdateLocalArrays();
                UpdateLocalDataObjects();
            }
        }
		
        /// <summary>
        /// Copies the entry at the selected index from each array into its standalone parameter.
        /// The flag keeps these assignments from running the handlers, which would otherwise write
        /// the same values back to the lists. Entries missing past an array's end fall back to
        /// false for the state, 0 for the frequency and limits, and the list's default for RBW.
        /// </summary>
        private void UpdateLocalDataObjects()
        {
            m_valueChangedEventSuppressed = true;
            if (m_selectedIndex.Value < m_offsetStateArray.Length)
                m_offsetState.Value = m_offsetStateArray[m_selectedIndex.Value];
            else
                m_offsetState.Value = false;
            if (m_selectedIndex.Value < m_offsetFreqArray.Length)
            {
                m_offsetFreq.Value = m_offsetFreqArray[m_selectedIndex.Value];
                // Inside this branch the offset has a stored frequency, but the RBW array can
                // still be shorter. Example: frequency array length 3, RBW array length 2, index
                // 2: the RBW comes from the default list value at index 2.
                m_resBw.Value = m_selectedIndex.Value < m_resBwArray.Length
                    ? m_resBwArray[m_selectedIndex.Value]
                    : (double)m_resBwList.DefaultValue[m_selectedIndex.Value];
            }
            else
            {
                m_offsetFreq.Value = 0;
				// When the offset has no stored frequency, the RBW comes from the list's default
				// value at the same index. The RBW is read from the RBW array only when that
				// array is long enough.
				m_resBw.Value = (double)m_resBwList.DefaultValue[m_selectedIndex.Value];
            }
            if (m_selectedIndex.Value < m_relLimitOffsetArray.Length)
                m_relLimitOffset.Value = m_relLimitOffsetArray[m_selectedIndex.Value];
            else
                m_relLimitOffset.Value = 0;
            if (m_selectedIndex.Value < m_absLimitOffsetArray.Length)
                m_absLimitOffset.Value = m_absLimitOffsetArray[m_selectedIndex.Value];
            else
                m_absLimitOffset.Value = 0;
            // When the apply-level-offset list has no entry at the selected index, Auto is shown.
            if (m_selectedIndex.Value < m_applyLevelOffsetArray.Length)
                m_applyLevelOffset.Value = m_applyLevelOffsetArray[m_selectedIndex.Value];
            else
                m_applyLevelOffset.Value = OrfsMeasurement.ApplyLevelOffset.Auto;
            // Cleared only after every parameter has been assigned, so no handler runs part-way
            // through the refresh.
            m_valueChangedEventSuppressed = false;
        }

        /// <summary>
        /// Replaces each local array with a fresh copy of its list's current value. Each cast
        /// requires the list's element type to match: double, bool or the ApplyLevelOffset enum.
        /// </summary>
        private void UpdateLocalArrays()
        {
			m_offsetFreqArray = (double[])m_offsetFreqList.Value.ToArray();
			m_offsetStateArray = (bool[])m_offsetStateList.Value.ToArray();
			m_resBwArray = (double[])m_resBwList.Value.ToArray();
			m_relLimitOffsetArray = (double[])m_relLimitOffsetList.Value.ToArray();
			m_absLimitOffsetArray = (double[])m_absLimitOffsetList.Value.ToArray();
			m_applyLevelOffsetArray = (OrfsMeasurement.ApplyLevelOffset[])m_applyLevelOffsetList.Value.ToArray();
        }

		#endregion Event Handlers
	}
}
