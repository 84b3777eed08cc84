/*
 * Builds the limits soft panel of four keys. One key picks limit 1 to 6 through the SelectedLimit
 * parameter, one turns the chosen limit's display on or off, and two delete one limit or all
 * limits after an OK/Cancel dialog. The on/off key has no fixed binding: UpdateContext rebinds it
 * to the LimitDisplay entry of the current limit. This happens each time the panel becomes active
 * and each time SelectedLimit changes. ConnectEvents and DisconnectEvents add and remove the
 * SelectedLimit listener as a pair.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
	internal class LimitsPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		#region Control Declaration
		/// <summary>
		/// One-of-N key whose value is the number of the limit that the on/off and single-delete
		/// keys act on.
		/// </summary>
		protected Agilent.SA.Application.IOneOfNMenuSoftKeyInfo m_selectLimit;
		/// <summary>
		/// Radio key that UpdateContext rebinds to a different boolean parameter for each limit, so
		/// its target changes with the selected limit.
		/// </summary>
		protected Agilent.SA.Application.IRotarySoftKeyInfo m_limitState;
		protected Agilent.SA.Application.IImmediateActionSoftKeyInfo m_deleteLimit;
		protected Agilent.SA.Application.IImmediateActionSoftKeyInfo m_deleteAllLimits;
		#endregion

		public LimitsPanelInfo(IDataDictionary data)
			: base(data)
		{
			// The keys must exist before AddHelpMapID assigns their help contexts, so this call
			// order matters.
			InitializePanel();

			AddHelpMapID();
		}

		private void InitializePanel()
		{
			m_selectLimit = SoftKeyInfoFactory.CreateInstance(m_selectLimit);
			m_selectLimit.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Dots;
			m_selectLimit.MenuTitle = SoftpanelResources.SelectLimitTitle;
			m_selectLimit.SetMultilineLabels(SoftpanelResources.SelectLimit);
			m_selectLimit.Name = "m_selectLimit";
			m_selectLimit.Param = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			// The values 1 to 6 are 1-based limit numbers matching SelectedLimit; UpdateContext
			// subtracts one to index LimitDisplay.
			m_selectLimit.Add(1, string.Format(SoftpanelResources.LimitFormat, 1), null, "1");
			m_selectLimit.Add(2, string.Format(SoftpanelResources.LimitFormat, 2), null, "2");
			m_selectLimit.Add(3, string.Format(SoftpanelResources.LimitFormat, 3), null, "3");
			m_selectLimit.Add(4, string.Format(SoftpanelResources.LimitFormat, 4), null, "4");
			m_selectLimit.Add(5, string.Format(SoftpanelResources.LimitFormat, 5), null, "5");
			m_selectLimit.Add(6, string.Format(SoftpanelResources.LimitFormat, 6), null, "6");

			// Positions 0 to 3 place the four keys in consecutive slots on the panel.
			m_selectLimit.Position = 0;


			m_limitState = SoftKeyInfoFactory.CreateInstance(m_limitState);
			m_limitState.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Radio;
			m_limitState.SetMultilineLabels(SoftpanelResources.Limit);
			m_limitState.Name = "m_limitOnOff";
			m_limitState.AddElement(SoftpanelResources.On, true);
			m_limitState.AddElement(SoftpanelResources.Off, false);

			// No boolean parameter is bound here; UpdateContext supplies it from LimitDisplay.
			m_limitState.Position = 1;
			
			m_deleteLimit = SoftKeyInfoFactory.CreateInstance(m_deleteLimit);
			m_deleteLimit.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ImmediateAction;
			m_deleteLimit.SetMultilineLabels(SoftpanelResources.DeleteLimit);
			m_deleteLimit.Name = "m_deleteLimit";
			m_deleteLimit.Click += OnDeleteLimitClick;
			m_deleteLimit.Position = 2;


			m_deleteAllLimits = SoftKeyInfoFactory.CreateInstance(m_deleteAllLimits);
			// Confirm style, unlike the single-delete key; both click handlers still show their
			// own OK/Cancel dialog.
			m_deleteAllLimits.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Confirm;
			m_deleteAllLimits.SetMultilineLabels(SoftpanelResources.DeleteAllLimits);
			m_deleteAllLimits.Name = "m_deleteAllLimits";
			m_deleteAllLimits.Click += OnDeleteAllLimitsClick;
			m_deleteAllLimits.Position = 3;		


			Add(m_selectLimit);
			Add(m_limitState);
			Add(m_deleteLimit);
			Add(m_deleteAllLimits);
			Name = "LimitsPanelInfo";
			Title = SoftpanelResources.LimitsTitle;
			// Rebinds the on/off key each time the panel is activated, not only when SelectedLimit
			// changes.
			ActiveContext = OnActiveContext;
		}

		private void AddHelpMapID()
		{
			HelpContext = 56024;
			m_selectLimit.HelpContext = 56025;
			m_limitState.HelpContext = 56026;
			m_deleteLimit.HelpContext = 56027;
			m_deleteAllLimits.HelpContext = 56028;

		}

		/// <summary>
		/// Subscribes to SelectedLimit so that a change made elsewhere rebinds the on/off key;
		/// DisconnectEvents must remove the same handler from the same parameter.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			IIntParameter selectedLimitParam = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			selectedLimitParam.AfterValueChanged += OnSelectedLimitChanged;

		}

		/// <summary>
		/// Mirrors ConnectEvents; leaving the handler attached would keep this panel reacting to
		/// SelectedLimit after it is disconnected.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

			IIntParameter selectedLimitParam = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			selectedLimitParam.AfterValueChanged -= OnSelectedLimitChanged;
		}

		private void OnActiveContext(object sender, EventArgs e)
		{
			UpdateContext();
		}

		private void OnSelectedLimitChanged(object sender, EventArgs e)
		{
			UpdateContext();
		}

		/// <summary>
		/// Virtual so a subclass can change how the on/off key is bound. Both lookups are
		/// null-checked, so a missing parameter leaves the current binding as it was.
		/// </summary>
		protected virtual void UpdateContext()
		{
			IIntParameter selectedLimitParam = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			if (selectedLimitParam != null)
			{
				// Converts the 1-based limit number to a 0-based array index: limit 3 reads
				// LimitDisplay[2].
				int selectedLimitIndex = selectedLimitParam.Value - 1;

				IBooleanParameterArray limitDisplayParamArray = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
				if (limitDisplayParamArray != null)
				{
					m_limitState.SelectedBooleanParameter = limitDisplayParamArray[selectedLimitIndex];
				}
			}
		}


		/// <summary>
		/// Reads the 1-based limit number and, only on OK, passes it unchanged to DeleteLimit of
		/// the LimitFunctionality object; Cancel or Esc does nothing.
		/// </summary>
		private void OnDeleteLimitClick(object sender, EventArgs e)
		{
			IIntParameter selectedLimitParam = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			int selectedLimit = selectedLimitParam.Value;

			string message = "Please press Enter or OK key to delete limit " + selectedLimit+ ".\nPress Esc or Cancel to close this dialog.\n";

			if (
				MessageBox.Show(
				message, 
				"Delete Limit " + selectedLimit,
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Exclamation
				) == DialogResult.OK)
			{
				LimitsStateFactory limits = _dataDictionary.SafeGet<LimitsStateFactory>("LimitFunctionality");
				limits.DeleteLimit(selectedLimit);
			}
		}

		/// <summary>
		/// Runs the DeleteAllLimits action's callback only after OK, and only when both the action
		/// and its delegate are found; otherwise the click has no effect.
		/// </summary>
		private void OnDeleteAllLimitsClick(object sender, EventArgs e)
		{
			string message = "Please press Enter or OK key to delete all limits.\nPress Esc or Cancel to close this dialog.\n";
			if (
				MessageBox.Show(
				message,
				"Delete All Limits",
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Exclamation)
				== DialogResult.OK
				)
			{
				ImmediateAction deleteAct = _dataDictionary.SafeGet<ImmediateAction>(Agilent.SA.Measurements.EMINameStrings.DeleteAllLimits);
				if (deleteAct != null && deleteAct.CallbackDelegate != null)
				{
					// DynamicInvoke is given no arguments, so the callback must take none.
					deleteAct.CallbackDelegate.DynamicInvoke();
				}
			}
		}
	}
}
