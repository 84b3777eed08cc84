/*
 * Builds the two-page Limits menu. Page one selects one of six limits, turns its display on or
 * off, and opens properties, margin and the table editor; page two switches limit testing on or
 * off and deletes one or all limits. The per-limit keys are bound to array elements chosen by the
 * 1-based SelectedLimit value, and UpdateContext rebinds them whenever the panel becomes active or
 * SelectedLimit changes. The Edit key fills in the arguments LimitTableEditPanelInfo needs at
 * click time, and the delete keys ask for confirmation before calling the shared
 * LimitFunctionality object.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Input;
using System.Windows.Forms;

namespace Agilent.SA.Measurements
{
	public class LimitsPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// View container passed on to the properties panel; it stays null when the first argument
		/// is missing.
		/// </summary>
		protected MeasurementViewContainer m_vc;
		protected IOneOfNMenuSoftKeyInfo m_selectLimit;
		protected IRotarySoftKeyInfo m_limitState;
		protected IBranchSoftKeyInfo m_properties;
		protected IActiveFunctionSoftKeyInfo m_margin;
		protected IBranchSoftKeyInfo m_edit;
		protected IRotarySoftKeyInfo m_testLimits;
		protected IImmediateActionSoftKeyInfo m_deleteLimit;
		protected IImmediateActionSoftKeyInfo m_deleteAllLimits;

		/// <summary>
		/// When false, the margin key is never created and m_margin stays null; each later use of
		/// the margin key is guarded by this flag or a null check.
		/// </summary>
		protected bool m_supportMargin { get; set; }

		public LimitsPanelInfo(IDataDictionary data, object[] args)
		  : base(data, args)
		{
		    // Argument 0 is the view container, and the optional argument 1 disables the margin
		    // key when false; margin support defaults to on.
		    if (args != null && args[0] != null)
		        m_vc = (MeasurementViewContainer) args[0];

		    m_supportMargin = true;
		    if (args != null && args.Length > 1 && args[1]!=null)
		    {
		        m_supportMargin = (bool) args[1];
		    }

			// Both pages must exist before AddHelpMapID sets their help contexts.
			InitializePanel1();
			AddPageBreak();
			InitializePanel2();
			AddHelpMapID();

			// Rebinds the per-limit keys after each SelectedLimit change.
			AddEventInfo(_dataDictionary["SelectedLimit"], OnSelectedLimitChanged, "AfterValueChanged", true);
		}

		/// <summary>
		/// The panel first page; virtual so that the derived class can change input UIs. 
		/// </summary>
		protected virtual void InitializePanel1()
		{
			m_selectLimit = SoftKeyInfoFactory.CreateInstance(m_selectLimit);
			m_selectLimit.ButtonStyle = OneOfNBranchStyle.CloseAfterSelection;
			m_selectLimit.MenuTitle = SoftpanelResources.SelectLimitTitle;
			m_selectLimit.SetMultilineLabels(SoftpanelResources.SelectLimit);
			m_selectLimit.Name = "m_selectLimit";

			// Set the initial selected value
			m_selectLimit.Param = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");

			// Add the data elements
			m_selectLimit.Add(1, string.Format(SoftpanelResources.LimitFormat, 1), null, "1");
			m_selectLimit.Add(2, string.Format(SoftpanelResources.LimitFormat, 2), null, "2");
			m_selectLimit.Add(3, string.Format(SoftpanelResources.LimitFormat, 3), null, "3");
			m_selectLimit.Add(4, string.Format(SoftpanelResources.LimitFormat, 4), null, "4");
			m_selectLimit.Add(5, string.Format(SoftpanelResources.LimitFormat, 5), null, "5");
			m_selectLimit.Add(6, string.Format(SoftpanelResources.LimitFormat, 6), null, "6");

			m_selectLimit.Position = 0;
			Add(m_selectLimit);

			// Left unbound here; UpdateContext points it at the LimitDisplay element of the
			// selected limit.
			m_limitState = AddRotaryKey(RotaryStyle.Binary, SoftpanelResources.Limit);
			m_limitState.AddElement(SoftpanelResources.On, true);
			m_limitState.AddElement(SoftpanelResources.Off, false);
			m_limitState.Position = 1;

			m_properties = AddBranchKey(BranchStyle.PanelLaunch, SoftpanelResources.Properties);
			// The properties panel receives the view container, which may be null.
			m_properties.BranchContext = new SoftPanelActivationInfo(typeof(LimitPropertiesPanelInfo),
				new object[] { m_vc });
			m_properties.Position = 2;

			if ( m_supportMargin )
			{
			    m_margin = AddActiveFunctionKey(ActiveFunctionStyle.Discrete2of2, SoftpanelResources.Margin);
			    m_margin.BinaryLeftText = SoftpanelResources.On;
			    m_margin.BinaryRightText = SoftpanelResources.Off;
			    m_margin.Position = 3;
			}
			m_edit = AddBranchKey(BranchStyle.PanelLaunch, SoftpanelResources.Edit);
			m_edit.Click += OnEditClick;
			m_edit.Position = 4;

            // Margin becomes the default active function only when it was created.
            if (m_margin != null)    // default active function pop up
			    ActiveFunction = m_margin;
			Name = "LimitsPanelInfo";
			Title = SoftpanelResources.LimitsTitle;

			ActiveContext += OnActiveContext;
		}

		/// <summary>
		/// The panel second page; virtual so that the derived class can change input UIs. 
		/// </summary>
		protected virtual void InitializePanel2()
		{
		    // top level key: softkeys in second page
		    m_testLimits = AddRotaryKey(RotaryStyle.View, SoftpanelResources.TestLimits);
		    m_testLimits.SetMultilineSupplemental(SoftpanelResources.AllLimits);
		    m_testLimits.Name = "m_testAllLimits";

		    // Set the selector
		    m_testLimits.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LimitTest");

		    m_testLimits.AddElement(SoftpanelResources.On, true);
		    m_testLimits.AddElement(SoftpanelResources.Off, false);
		    m_testLimits.Position = 1;

		    m_deleteLimit = AddImmediateActionKey(ImmediateActionStyle.DeleteAfterFeedback, SoftpanelResources.DeleteLimit);
		    m_deleteLimit.Name = "m_deleteLimit";
		    m_deleteLimit.Click += OnDeleteLimitClick;
		    m_deleteLimit.Position = 4;

			m_deleteAllLimits = AddImmediateActionKey(ImmediateActionStyle.NoCloseAfterExecute, SoftpanelResources.DeleteAllLimits);
			m_deleteAllLimits.Click += OnDeleteAllLimitsClick;
			m_deleteAllLimits.Position = 5;

			Name = "LimitsPanelInfo";
			Title = SoftpanelResources.LimitsTitle;
			ActiveContext += OnActiveContext;
		}

		/// <summary>
		/// Add help map ID for all the softkeys
		/// </summary>
		protected virtual void AddHelpMapID()
		{
			HelpContext = 47558;            // Page 1
			m_selectLimit.HelpContext = 47559;
			m_limitState.HelpContext = 47560;
			m_properties.HelpContext = 47561;
			if (m_supportMargin)
				m_margin.HelpContext = 47572;


			m_edit.HelpContext = 47573;
			m_testLimits.HelpContext = 47586;       // Page 2
			m_deleteLimit.HelpContext = 47587;
			m_deleteAllLimits.HelpContext = 47588;
		}

		private void OnActiveContext(Object sender, EventArgs e)
		{
			UpdateContext();
		}

		private void OnSelectedLimitChanged(object sender, EventArgs e)
		{
			UpdateContext();
		}

		/// <summary>
		/// Each lookup is null-checked before use. The index is the 0-based position of the
		/// selected limit; for example, limit 1 uses element 0 of LimitDisplay, LimitMarginVal and
		/// LimitMarginState.
		/// </summary>
		protected virtual void UpdateContext()
		{
			IIntParameter selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			if (selectedLimit != null)
			{
				int index = selectedLimit.Value - 1;
				
				IBooleanParameterArray limitDisplayArray = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
				if (limitDisplayArray != null)
				{
					m_limitState.SelectedBooleanParameter = limitDisplayArray[index];
				}

				IRelativeAmplitudeParameterArray limitMarginValArray = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal");
				if (limitMarginValArray != null && m_margin!=null)
				{
					m_margin.SelectedDataParameter = limitMarginValArray[index];
				}

				IBooleanParameterArray limitMarginStateArray = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitMarginState");
				if (limitMarginStateArray != null && m_margin != null)
				{
					m_margin.SelectedBooleanParameter = limitMarginStateArray[index];
				}
			}
		}

		/// <summary>
		/// Sets the branch target at click time, so the editor receives the state flag, the table
		/// control, the display names of the selected limit's X and upper Y lists, and a label
		/// prefix such as "Edit Limit 2".
		/// </summary>
		protected virtual void OnEditClick(object sender, EventArgs e)
		{
			IBooleanParameter limitsTableEditorState = _dataDictionary.SafeGet<IBooleanParameter>("LimitsTableEditorState");
			TableEditorControl tableControl = _dataDictionary.SafeGet<TableEditorControl>("LimitTableEditorControl");

			IIntParameter selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");

			// Get the corresponding parameter from LimitX and Y;
			IListParameter limitX = _dataDictionary.SafeGet<IListParameterArray>("LimitX")[selectedLimit.Value - 1];
			IListParameter limitY = _dataDictionary.SafeGet<IListParameterArray>("LimitUpper")[selectedLimit.Value - 1];

			string labelPrefix = "Edit Limit " + selectedLimit.Value.ToString();

			m_edit.BranchContext = new SoftPanelActivationInfo(typeof(LimitTableEditPanelInfo),
				new object[] { limitsTableEditorState, tableControl, limitX.DisplayName, limitY.DisplayName, labelPrefix });
		}

		protected virtual void OnDeleteLimitClick(object sender, EventArgs e)
		{
			// The confirmation text and the deletion both use the 1-based number, so selecting
			// limit 4 deletes limit 4. Cancel, or closing the dialog, deletes nothing.
			int index = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value;
			string message = "Please press Enter or OK key to delete limit " + index.ToString() + ".\nPress Esc or Cancel to close this dialog.\n";
			if (MessageBox.Show(message, "Delete Limit " + index.ToString(), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				// Delete the limit
				_dataDictionary.SafeGet<EmiLimitUiFunctionality>("LimitFunctionality").DeleteLimit(index);
			}
		}

		/// <summary>
		/// Only an OK result deletes every limit.
		/// </summary>
		protected virtual void OnDeleteAllLimitsClick(object sender, EventArgs e)
		{
			string message = "Please press Enter or OK key to delete all limits.\nPress Esc or Cancel to close this dialog.\n";
			if (MessageBox.Show(message, "Delete All Limits", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				// Delete all limits
				_dataDictionary.SafeGet<EmiLimitUiFunctionality>("LimitFunctionality").DeleteAllLimits();
			}
		}
	}
}
