/*
 * Builds a two-page soft-key panel for limit lines, binding each key to a parameter in the data
 * dictionary. Keys tied to one limit, Limit display and Margin, are bound to the array element of
 * the selected limit, found by turning the 1-based SelectedLimit into a 0-based index.
 * ConnectEvents rebinds these keys to the current selection and subscribes to selection,
 * margin-state and view-state changes, and DisconnectEvents removes those subscriptions. When the
 * selection changes, OnSelectedLimitChanged rebinds the keys and moves the margin-state
 * subscription to the new element. The Edit key is disabled while zone span, trace zoom or
 * spectrogram is on, and otherwise opens the limit table editor.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Data;
using Keysight.Ccl.Api;

using System.Windows.Forms;

namespace Agilent.SA.GPSA
{
	
	internal partial class LimitPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Text for the X axis units warning box; AddPage2 fills it once and copies it into the
		/// key.
		/// </summary>
		StringBuilder m_ChangeXAxisMsgBoxText = new StringBuilder();
		IOneOfNBranchSoftKeyInfo m_selectLimit;
		IRotarySoftKeyInfo m_limit;
		IActiveFunctionSoftKeyInfo m_margin;
		IBranchSoftKeyInfo m_edit;
		IImmediateActionSoftKeyInfo m_deleteLimit;
		IBranchSoftKeyInfo m_properties;

		IImmediateActionSoftKeyInfo m_deleteAllLimits;
		IRotarySoftKeyInfo m_testLimits;
		IAlertRotarySoftkeyInfo m_xAxisUnits;
		IBranchSoftKeyInfo m_testResultsLog;

		/// <summary>
		/// Margin-state element for the limit that was selected when the panel was constructed.
		/// </summary>
		IBooleanParameter m_marginState;
		/// <summary>
		/// Holds a 1-based limit number, so every array lookup subtracts one.
		/// </summary>
		IIntParameter m_selectedLimit;
		MeasurementViewContainer m_measView;
		IBooleanParameter m_ChangeXAxisUnitsCheckBoxChecked;

        /// <summary>
        /// If any of these three flags is true, the Edit key is disabled.
        /// </summary>
        IBooleanParameter m_zoneSpanViewState;
        IBooleanParameter m_traceZoomViewState;
        IBooleanParameter m_spectrogramState;

		public LimitPanelInfo(IDataDictionary data, MeasurementViewContainer theView)
			: base(data, data, theView)
		{
			// Converts the 1-based selection into an array index, e.g. SelectedLimit 1 reads
			// element 0 of LimitMarginState.
			int idx = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
			m_marginState = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitMarginState")[idx];
			m_selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			m_ChangeXAxisUnitsCheckBoxChecked = 
                _dataDictionary.SafeGet<IBooleanParameter>("ChangeXAxisUnitsCheckBoxChecked");
            // ConnectEvents subscribes to these three entries without a null check, so each must
            // exist in the dictionary as a boolean parameter.
            m_zoneSpanViewState = _dataDictionary["ZoneSpanViewOn"] as IBooleanParameter;
            m_traceZoomViewState = _dataDictionary["TraceZoom"] as IBooleanParameter;
            m_spectrogramState = 
                _dataDictionary["SpectrogramResultState"] as IBooleanParameter;
			m_measView = theView;
			// AddKeys reads m_marginState and m_measView, so both must be assigned before this
			// call.
			AddKeys();
		}

		protected override void ConnectEvents()
		{
			// Rebind the Limit and Margin keys to the current selection, which may have changed
			// while the panel was disconnected.
			int idx = m_selectedLimit.Value - 1;
			m_limit.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay")[idx];
			m_margin.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitMarginState")[idx];
			m_margin.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal")[idx];

			// Subscribes to the element in m_marginState; OnSelectedLimitChanged adds and removes
			// subscriptions on the other elements.
			m_selectedLimit.AfterValueChanged += new EventHandler(OnSelectedLimitChanged);
			m_marginState.AfterValueChanged += new EventHandler(OnMarginStateChanged);

            m_zoneSpanViewState.AfterValueChanged += new EventHandler(OnEdpViewState_AfterValueChanged);
            m_traceZoomViewState.AfterValueChanged += 
                new EventHandler(OnEdpViewState_AfterValueChanged);
            m_spectrogramState.AfterValueChanged += new EventHandler(OnEdpViewState_AfterValueChanged);

            // Runs the handler once so Edit's enabled state matches the current view flags at
            // once, instead of waiting for one of them to change.
            OnEdpViewState_AfterValueChanged(this, null);

            base.ConnectEvents();
		}

        protected override void DisconnectEvents()
        {
			// Removing a newly created delegate still works, because delegates with the same
			// target and method compare equal.
			m_selectedLimit.AfterValueChanged -= new EventHandler(OnSelectedLimitChanged);
			m_marginState.AfterValueChanged -= new EventHandler(OnMarginStateChanged);

            m_zoneSpanViewState.AfterValueChanged -= new EventHandler(OnEdpViewState_AfterValueChanged);
            m_traceZoomViewState.AfterValueChanged -= 
                new EventHandler(OnEdpViewState_AfterValueChanged);
            m_spectrogramState.AfterValueChanged -= new EventHandler(OnEdpViewState_AfterValueChanged);
            base.DisconnectEvents();
        }

		/// <summary>
		/// Keys added before the page break form page one, and the rest form page two.
		/// </summary>
		private void AddKeys()
		{
			AddPage1();
			AddPageBreak();
			AddPage2();
		}

		private void AddPage1()
		{
			Title = SoftpanelResources.LimitsTitle;

			m_selectLimit = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>();
			m_limit = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>();
			m_margin = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>();
			m_edit = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>();
			m_deleteLimit = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>();
			m_properties = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>();

			this.HelpContext = 3832;
			m_selectLimit.HelpContext = 3833;
			m_limit.HelpContext = 3834;
			m_properties.HelpContext = 3835;
			m_margin.HelpContext = 3847;
			m_edit.HelpContext = 3848 ;
			m_deleteLimit.HelpContext = 3854 ;
			

			// Same 1-based to 0-based conversion as in the constructor; this index picks the Limit
			// and Margin elements below.
			int idx = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
			
			#region SELECT LIMIT KEY
			m_selectLimit.Name = "m_selectLimit";
			m_selectLimit.ButtonStyle = OneOfNBranchStyle.Center;
			m_selectLimit.SetMultilineLabels(SoftpanelResources.SelectLimit);
			m_selectLimit.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			// Branches to a one-of-N selection panel that writes the chosen limit number back into
			// SelectedLimit.
			m_selectLimit.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNSelectPanelInfo),
																  _dataDictionary,
																  6,
																  SoftpanelResources.SelectLimitTitle,
																  SoftpanelResources.Limit,
																  -1,
                                                                  _dataDictionary.SafeGet<IIntParameter>("SelectedLimit"));
			Add(m_selectLimit);
			#endregion SELECT LIMIT KEY

			#region LIMIT KEY (Display on/off)
			m_limit.Name = "m_limit";
			m_limit.ButtonStyle = RotaryStyle.Left;
			m_limit.SetMultilineLabels(SoftpanelResources.Limit);
			m_limit.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			// Bound to the element for the current selection only; ConnectEvents and
			// OnSelectedLimitChanged rebind it when the selection moves.
			m_limit.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay")[idx];
			Add(m_limit);			
			#endregion LIMIT KEY (Display on/off)

			#region LIMIT PROPERTIES SOFTKEY
			m_properties.Name = "m_properties";
			m_properties.ButtonStyle = BranchStyle.None;
			m_properties.SetMultilineLabels(SoftpanelResources.Properties);
			m_properties.BranchContext = new SoftPanelActivationInfo(typeof(LimitPropertiesPanelInfo), _dataDictionary, m_measView);
			Add(m_properties);
			#endregion LIMIT PROPERTIES SOFTKEY

			#region MARGIN ACTIVE FUNCTION KEY
			m_margin.Name = "m_margin";
			// Combines an On/Off toggle with an editable value: the toggle drives the margin state
			// and the value drives the margin amount.
			m_margin.ButtonStyle = ActiveFunctionStyle.BinaryChoice | ActiveFunctionStyle.EditValue;
			m_margin.SetMultilineLabels(SoftpanelResources.Margin);
			m_margin.BinaryLeftText  = SoftpanelResources.On;
			m_margin.BinaryRightText = SoftpanelResources.Off;
			// The initial toggle position comes from the selected limit's margin state.
			m_margin.BinaryToggle = m_marginState.Value;
			m_margin.SelectedBooleanParameter = m_marginState;
			m_margin.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal")[idx];
			Add(m_margin);
			#endregion MARGIN ACTIVE FUNCTION KEY

			#region EDIT LIMIT LINE DATA SOFTKEY
			m_edit.Name = "m_edit";
			m_edit.ButtonStyle = BranchStyle.None;
			m_edit.SetMultilineLabels(SoftpanelResources.Edit);
			// DisabledClick fires when Edit is pressed while disabled, which
			// OnEdpViewState_AfterValueChanged sets up while one of the three view flags is on;
			// the user then gets a settings-conflict error.
			m_edit.DisabledClick += delegate
				{
					IMessageService MsgSvc = InstrumentServiceProvider.GetService<IMessageService>();
					MsgSvc.PostErrorMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.PropertyControlNoProperty));
				};
			m_edit.Click += delegate
			{
               
				// The editor state and control are read from the dictionary on each click and
				// passed unchanged to LimitTableEditPanel.
				IBooleanParameter limitsTableEditorState = _dataDictionary["LimitsTableEditorState"] as IBooleanParameter;
				TableEditorControl limitsTableEditorControl= _dataDictionary["LimitTableEditorControl"] as TableEditorControl;
                
				IListParameter xaxis,yaxis;
				// LimitsXY returns the X and Y axis list parameters; their display names label the
				// editor's columns.
				GpsaLimitsTableEditorView.LimitsXY(_dataDictionary, out xaxis, out yaxis);
				IIntParameter selectedLimit = _dataDictionary["SelectedLimit"] as IIntParameter;
				// Appends the 1-based limit number to the title, e.g. selected limit 3 gives the
				// EditLimitTitle text followed by "3".
				string title = SoftpanelResources.EditLimitTitle + selectedLimit.Value.ToString();
				SoftPanelContainer panel = ParentControl as SoftPanelContainer;
                // The editor opens only when the panel is hosted in a SoftPanelContainer; in any
                // other host the click has no effect.
                if (panel != null)
                    panel.SetContext(new SoftPanelActivationInfo(typeof(LimitTableEditPanel), 
                        limitsTableEditorState, 
						limitsTableEditorControl, 
						xaxis.DisplayName,
						yaxis.DisplayName,
						title));
			};
			Add(m_edit);
			#endregion EDIT LIMIT LINE DATA SOFTKEY

			#region DELETE LIMIT FUNCTION KEY
			m_deleteLimit.Name = "m_deleteLimit";
			m_deleteLimit.ButtonStyle = ImmediateActionStyle.Standard;
			m_deleteLimit.SetMultilineLabels(SoftpanelResources.DeleteLimit);
			m_deleteLimit.Click += new System.EventHandler(m_deleteLimit_Click);
			Add(m_deleteLimit);
			#endregion DELETE LIMIT FUNCTION KEY
		}

		private void AddPage2()
		{
			m_deleteAllLimits = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>();
			m_testLimits = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>();
			m_xAxisUnits = SoftKeyInfoFactory.CreateInstance<IAlertRotarySoftkeyInfo>();
            m_testResultsLog = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>();

			this.HelpContext = 3832;
			m_testLimits.HelpContext = 3855;
			m_xAxisUnits.HelpContext = 3856;
			m_deleteAllLimits.HelpContext = 3857;
			
#region TEST RESULTS LOG KEY
			m_testResultsLog.Name = "m_testResultsLog";
            // The test results log key is added with HardBranchHide style and starts hidden.
            m_testResultsLog.ButtonStyle = BranchStyle.HardBranchHide;
            m_testResultsLog.SetMultilineLabels(SoftpanelResources.TestResultsLog);
            m_testResultsLog.Visible = false;
            Add(m_testResultsLog);
#endregion TEST RESULTS LOG KEY
			#region TEST LIMITS FUNCTION KEY
			m_testLimits.Name = "m_testLimits";
			m_testLimits.ButtonStyle = RotaryStyle.MultiLine;
			m_testLimits.SetMultilineLabels(SoftpanelResources.TestLimits);
			m_testLimits.SetMultilineSupplemental(SoftpanelResources.AllLimits);
			m_testLimits.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
			m_testLimits.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LimitTest");
			Add(m_testLimits);
			#endregion

            // Two blank keys pad the page so the X axis units and Delete All keys fall after them.
            AddBlankKey();
            AddBlankKey();

			#region X AXUS UNITS
			m_xAxisUnits.Name = "m_xAxisUnits";
			m_xAxisUnits.ButtonStyle = RotaryStyle.MultiLine;
			m_xAxisUnits.SetMultilineLabels(SoftpanelResources.XAxisUnit);
			m_xAxisUnits.SetMultilineSupplemental(SoftpanelResources.AllLimits);
			m_xAxisUnits.AddElement(_dataDictionary.SafeGet<IEnumParameter>("LimitXUnits"));
			m_xAxisUnits.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("LimitXUnits");
			// The message format receives a newline as its argument, and a further blank line is
			// appended after it.
			m_ChangeXAxisMsgBoxText.Append(String.Format(MessageResource.MsgXAxisUnit, Environment.NewLine));
			m_ChangeXAxisMsgBoxText.Append(Environment.NewLine);
			m_xAxisUnits.MsgBoxCaption = MessageResource.MsgXAxisUnitHeader;
			m_xAxisUnits.MsgBoxMessage = m_ChangeXAxisMsgBoxText.ToString();
			m_xAxisUnits.MsgBoxButtons = MessageBoxButtons.OKCancel;
			m_xAxisUnits.MsgBoxIcon = MessageBoxIcon.Warning;
			// A check box is shown in the confirmation box, and its checked state is held in the
			// ChangeXAxisUnitsCheckBoxChecked parameter.
			m_xAxisUnits.MsgBoxCheckBox = true;
			m_xAxisUnits.MsgBoxCheckBoxChecked = m_ChangeXAxisUnitsCheckBoxChecked;
			Add(m_xAxisUnits);
			#endregion

			#region DELETE ALL LIMITS FUNCTION KEY
			m_deleteAllLimits.Name = "m_deleteAllLimits";
			m_deleteAllLimits.ButtonStyle = ImmediateActionStyle.Hard;
			m_deleteAllLimits.SetMultilineLabels(SoftpanelResources.DeleteAllLimits);
			m_deleteAllLimits.Click += new System.EventHandler(m_deleteAllLimits_Click);
			Add(m_deleteAllLimits);
			#endregion DELETE ALL LIMITS FUNCTION KEY

		}
		/// <summary>
		/// Rereads the current selection instead of using the sender, so it acts on whichever limit
		/// is selected now.
		/// </summary>
		private void OnMarginStateChanged(object sender, EventArgs e)
		{
			int idx = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            bool marginState = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitMarginState")[idx].Value;
			// When margin is turned off, the container's active function drops its selected
			// object, so the margin value is no longer the one being edited.
			if (!marginState)
			{
				SoftPanelContainer container = ParentControl as SoftPanelContainer;
                if (container != null)
                    container.ActiveFunction.SelectedObject = null;
			}

		}
		/// <summary>
		/// Example: SelectedLimit goes from 2 to 3, so idx is 2 and prevIdx is 1; the keys are
		/// rebound to element 2, element 2 gains the margin handler and element 1 loses it.
		/// </summary>
		private void OnSelectedLimitChanged(object sender, EventArgs e)
		{
			int idx = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
			int prevIdx = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").PreviousValue - 1;
			// If the value did not actually change, nothing is rebound or resubscribed.
			if (idx == prevIdx)
				return;
			IIntParameter traceParam = _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace")[idx];
			
			IBooleanParameter displayParam;
			IBooleanParameter marginStateParam;
			
			displayParam = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay")[idx];
			m_limit.SelectedBooleanParameter = displayParam;
			m_margin.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitMarginState")[idx];
			m_margin.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal")[idx];
					
			marginStateParam = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitMarginState")[idx];
			// If the new limit already has margin on, Margin becomes the active function so its
			// value can be edited directly.
			if (marginStateParam.Value)
			{
				ActiveFunction = m_margin;
			}
			marginStateParam.AfterValueChanged += new EventHandler(OnMarginStateChanged);
			// A PreviousValue of 0 gives prevIdx -1, which is not a valid array index, so
			// unsubscribing is skipped.
			if (prevIdx != -1)
			{
				marginStateParam = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitMarginState")[prevIdx];
				marginStateParam.AfterValueChanged -= new EventHandler(OnMarginStateChanged);
			}
		}

        /// <summary>
        /// Called for all three view flags and once from ConnectEvents; Edit stays disabled while
        /// any one of them is true.
        /// </summary>
        private void OnEdpViewState_AfterValueChanged(object sender, EventArgs e)
        {
            if (m_zoneSpanViewState.Value  || m_traceZoomViewState.Value || 
                    m_spectrogramState.Value)
            {
                m_edit.Enabled = false;
            }
            else
            {
                m_edit.Enabled = true;
            }
        }
	}
}
