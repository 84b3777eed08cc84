/*
 * Builds a soft-key panel where the user picks an LO command set and edits five command strings
 * (power prefix and suffix, frequency prefix and suffix, auxiliary), each tied to a string
 * parameter in the data dictionary. The constructor looks up the parameters, creates one key per
 * parameter and then sets the keys' enabled state. Clicking a string key records which parameter
 * is being edited and opens an alpha editor. Done writes the text into that parameter, and the
 * parameter's AfterValueChanged handler copies it to the key's supplemental text. Choosing the
 * None command set disables all five string keys.
 */
using System;
using System.ComponentModel;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
	class ExtLOCustomCommandsPanelInfo : SoftPanelInfo
	{
		private IRotarySoftKeyInfo m_CommandSetKey;
		private IBranchSoftKeyInfo m_PowerPrefixKey;
		private IBranchSoftKeyInfo m_PowerSuffixKey;
		private IBranchSoftKeyInfo m_FreqPrefixKey;
		private IBranchSoftKeyInfo m_FreqSuffixKey;
		private IBranchSoftKeyInfo m_AuxiliaryKey;
		private IEnumParameter m_CommandSet;
		private IStringParameter m_PowerPrefix;
		private IStringParameter m_PowerSuffix;
		private IStringParameter m_FreqPrefix;
		private IStringParameter m_FreqSuffix;
		private IStringParameter m_AuxiliaryCommand;
		/// <summary>
		/// Holds the parameter behind the most recently clicked string key, so a later click
		/// replaces the target that OnEditDoneEvent writes into.
		/// </summary>
		private IStringParameter m_EditedParameter;
		private NoiseFigureViewContainer m_MeasView;

		public ExtLOCustomCommandsPanelInfo(IDataDictionary dd, object[] args)
			: base(dd, args)
		{
			// args[0] must be a NoiseFigureViewContainer and args[1] a boxed bool, otherwise these
			// casts throw.
			m_MeasView = (NoiseFigureViewContainer)args[0];
			bool isIntLO = (bool)args[1];
			string lo = string.Empty;

			// For an external LO every parameter name gets SysLOPrefix in front (for example
			// SysLOPrefix + CommandSet), while for the internal LO lo stays empty and the plain
			// names are used.
			if (!isIntLO)
			{
				lo = NameStrings.SysLOPrefix;
			}
			m_CommandSet = dd.SafeGet<IEnumParameter>(lo + NameStrings.CommandSet);
			m_PowerPrefix = dd.SafeGet<IStringParameter>(lo + NameStrings.PowerPrefix);
			m_PowerSuffix = dd.SafeGet<IStringParameter> (lo + NameStrings.PowerSuffix);
			m_FreqPrefix = dd.SafeGet<IStringParameter>(lo + NameStrings.FreqPrefix);
			m_FreqSuffix = dd.SafeGet<IStringParameter>(lo + NameStrings.FreqSuffix);
            m_AuxiliaryCommand = dd.SafeGet<IStringParameter>(lo + NameStrings.Auxiliary);
			// The parameters must be fetched before the Init methods run, because each key reads
			// its parameter's current Value for its supplemental text.
			InitAuxiliaryKey();
			InitCommandSetKey();
			InitFreqSuffixKey();
			InitPowerPrefixKey();
			InitPowerSuffixKey();
			InitPrefixKey();
			// Called directly with null sender and args to set the initial enabled state, since
			// the handler is only subscribed in ConnectEvents; the keys must already exist because
			// SetKeysEnabled touches all five string keys.
			CommandSetValueChanged(null, null);
			
			Name = "ExtLOCommandsPanel";
			Title = SoftpanelResources.LOCommandsTitle;
			HelpContext = 27413;
		}

		#region Events

		/// <summary>
		/// These subscriptions keep each key's text and the enabled state in step with later
		/// parameter changes; DisconnectEvents removes the same six handlers.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			m_PowerSuffix.AfterValueChanged += PowerSuffixValueChanged;
			m_PowerPrefix.AfterValueChanged += PowerPrefixValueChanged;
			m_FreqSuffix.AfterValueChanged += FreqSuffixValueChanged;
			m_FreqPrefix.AfterValueChanged += FreqPrefixValueChanged;
			m_AuxiliaryCommand.AfterValueChanged += AuxiliaryCommandValueChanged;
			m_CommandSet.AfterValueChanged += CommandSetValueChanged;
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			m_PowerSuffix.AfterValueChanged -= PowerSuffixValueChanged;
			m_PowerPrefix.AfterValueChanged -= PowerPrefixValueChanged;
			m_FreqSuffix.AfterValueChanged -= FreqSuffixValueChanged;
			m_FreqPrefix.AfterValueChanged -= FreqPrefixValueChanged;
			m_AuxiliaryCommand.AfterValueChanged -= AuxiliaryCommandValueChanged;
			m_CommandSet.AfterValueChanged -= CommandSetValueChanged;
		}

		#endregion

		#region SoftKeys Initialization

		/// <summary>
		/// Set up the Auxiliary softkey
		/// </summary>
		private void InitAuxiliaryKey()
		{
			m_AuxiliaryKey = SoftKeyInfoFactory.CreateInstance(m_AuxiliaryKey);
			m_AuxiliaryKey.Name = "AuxiliaryKey";
			m_AuxiliaryKey.ButtonStyle = BranchStyle.BranchTextWide;
			// Soft-key slots run from the command set at 0 through power prefix 1, power suffix 2,
			// frequency prefix 3 and frequency suffix 4 to auxiliary at 5.
			m_AuxiliaryKey.Position = 5;
			m_AuxiliaryKey.SetMultilineLabels(SoftpanelResources.Auxiliary);
			m_AuxiliaryKey.SupplementalText = m_AuxiliaryCommand.Value;
			m_AuxiliaryKey.HelpContext = 27418;
            m_AuxiliaryKey.Click += OnAuxiliaryClick;
			Add(m_AuxiliaryKey);
		}

		private void InitFreqSuffixKey()
		{
			m_FreqSuffixKey = SoftKeyInfoFactory.CreateInstance(m_FreqSuffixKey);
			m_FreqSuffixKey.Name = "FreqSuffixKey";
			m_FreqSuffixKey.ButtonStyle = BranchStyle.BranchText;
			m_FreqSuffixKey.Position = 4;
			m_FreqSuffixKey.SetMultilineLabels(SoftpanelResources.FreqSuffix);
			m_FreqSuffixKey.SupplementalText = m_FreqSuffix.Value;
			m_FreqSuffixKey.HelpContext = 27417;
			m_FreqSuffixKey.Click += OnFreqSuffixClick;
			Add(m_FreqSuffixKey);
		}

		private void InitPrefixKey()
		{
			m_FreqPrefixKey = SoftKeyInfoFactory.CreateInstance(m_FreqPrefixKey);
			m_FreqPrefixKey.Name = "FreqPrefixKey";
			m_FreqPrefixKey.ButtonStyle = BranchStyle.BranchText;
			m_FreqPrefixKey.Position = 3;
			m_FreqPrefixKey.SetMultilineLabels(SoftpanelResources.FreqPrefix);
			m_FreqPrefixKey.SupplementalText = m_FreqPrefix.Value;
			m_FreqPrefixKey.HelpContext = 27416;
			m_FreqPrefixKey.Click += OnFreqPrefixClick;
			Add(m_FreqPrefixKey);
		}

		private void InitPowerSuffixKey()
		{
			m_PowerSuffixKey = SoftKeyInfoFactory.CreateInstance(m_PowerSuffixKey);
			m_PowerSuffixKey.Name = "PowerSuffixKey";
			m_PowerSuffixKey.ButtonStyle = BranchStyle.BranchText;
			m_PowerSuffixKey.Position = 2;
			m_PowerSuffixKey.SetMultilineLabels(SoftpanelResources.PowerSuffix);
			m_PowerSuffixKey.SupplementalText = m_PowerSuffix.Value;
			m_PowerSuffixKey.HelpContext = 27415;
			m_PowerSuffixKey.Click += OnPowerSuffixClick;
			Add(m_PowerSuffixKey);
		}

		private void InitPowerPrefixKey()
		{
			m_PowerPrefixKey = SoftKeyInfoFactory.CreateInstance(m_PowerPrefixKey);
			m_PowerPrefixKey.Name = "PowerPrefixKey";
			m_PowerPrefixKey.ButtonStyle = BranchStyle.BranchText;
			m_PowerPrefixKey.Position = 1;
			m_PowerPrefixKey.SetMultilineLabels(SoftpanelResources.PowerPrefix);
			m_PowerPrefixKey.SupplementalText = m_PowerPrefix.Value;
			m_PowerPrefixKey.HelpContext = 27414;
			m_PowerPrefixKey.Click += OnPowerPrefixClick;
			Add(m_PowerPrefixKey);
		}

		private void InitCommandSetKey()
		{
			m_CommandSetKey = SoftKeyInfoFactory.CreateInstance(m_CommandSetKey);
			m_CommandSetKey.Name = "CommandSetKey";
			m_CommandSetKey.ButtonStyle = RotaryStyle.Rotary;
			m_CommandSetKey.Position = 0;
			m_CommandSetKey.SetMultilineLabels(SoftpanelResources.CommandSet);
			m_CommandSetKey.HelpContext = 27412;
			// Binding the enum parameter ties the rotary key to the command set, and a new
			// selection reaches CommandSetValueChanged through AfterValueChanged.
			m_CommandSetKey.SelectedEnumParameter = m_CommandSet;
			Add(m_CommandSetKey);
		}

		#endregion

		#region IBranchSoftKeyInfo Events

		private void OnPowerPrefixClick(object sender, EventArgs e)
		{
			ProcessKeyClick(m_PowerPrefix);
		}

		private void OnPowerSuffixClick(object sender, EventArgs e)
		{
			ProcessKeyClick(m_PowerSuffix);
		}

		private void OnFreqPrefixClick(object sender, EventArgs e)
		{
			ProcessKeyClick(m_FreqPrefix);
		}

		private void OnFreqSuffixClick(object sender, EventArgs e)
		{
			ProcessKeyClick(m_FreqSuffix);
		}

        private void OnAuxiliaryClick(object sender, EventArgs e)
        {
            ProcessKeyClick(m_AuxiliaryCommand);
        }

		private void ProcessKeyClick(IStringParameter parameter)
		{
			// The target is stored before the help check, so even in help mode the next Done would
			// write into this parameter.
			m_EditedParameter = parameter;
			// While help mode is active a click only records the target and opens no editor.
			if (AppHelpProvider.State)
			{
				return;
			}
			// If the panel is not hosted in a SoftPanelContainer, no editor is shown.
			SoftPanelContainer cont = ParentControl as SoftPanelContainer;
			if (cont != null)
			{
				AlphaEditorPanel p = new AlphaEditorPanel(m_MeasView);
				// Hides the active function's parameter display while the editor is open; the Done
				// and Cancel handlers set it back to visible.
				cont.ActiveFunction.ParameterVisible = false;
				// The editor starts with the current string, and every character class is enabled
				// so the command text can contain letters, digits, punctuation, symbols and
				// spaces.
				p.ShowEditBox(parameter.Value);
				p.AlphaEditor.AllowNumeric = true;
				p.AlphaEditor.AllowAlphabetic = true;
				p.AlphaEditor.AllowPunctuation = true;
				p.AlphaEditor.AllowPunctuationEmail = true;
				p.AlphaEditor.AllowPunctuationFilename = true;
				p.AlphaEditor.AllowSpaceCharacter = true;
				p.AlphaEditor.AllowSymbolic = true;
				// Both handlers are removed again by OnEditDoneEvent or OnCancelEvent before the
				// editor panel is disposed.
				p.DoneEvent += OnEditDoneEvent;
				p.CancelEvent += OnCancelEvent;
				cont.SetContext(p);
			}
		}

		private void OnEditDoneEvent(object sender, EventArgs e)
		{
			// In help mode Done returns at once: the value is not written, the parameter display
			// is not restored and the editor keeps its handlers.
			if (AppHelpProvider.State)
			{
				return;
			}
			// Only StringEventArgs carries the edited text; any other args leave the parameter and
			// the editor untouched.
			StringEventArgs args = e as StringEventArgs;
			if (args == null)
			{
				return;
			}
			// Writing the parameter raises AfterValueChanged, and while events are connected the
			// matching handler below refreshes the key's supplemental text.
			m_EditedParameter.Value = args.Value;
			SoftPanelContainer cont = ParentControl as SoftPanelContainer;
			if (cont != null)
			{
				cont.ActiveFunction.ParameterVisible = true;
			}
			AlphaEditorPanel panel = sender as AlphaEditorPanel;
			if (panel != null)
			{
				panel.DoneEvent -= OnEditDoneEvent;
				panel.CancelEvent -= OnCancelEvent;
				panel.Dispose();
			}
		}

		private void OnCancelEvent(object sender, EventArgs e)
		{
			SoftPanelContainer cont = ParentControl as SoftPanelContainer;
			if (cont != null)
			{
				cont.ActiveFunction.ParameterVisible = true;
			}
			AlphaEditorPanel panel = sender as AlphaEditorPanel;
			if (panel != null)
			{
				panel.DoneEvent -= OnEditDoneEvent;
				panel.CancelEvent -= OnCancelEvent;
				panel.Dispose();
			}
		}

		#endregion

		#region DataObject Events

		private void AuxiliaryCommandValueChanged(object sender, EventArgs e)
		{
			m_AuxiliaryKey.SupplementalText = m_AuxiliaryCommand.Value;
		}

		private void FreqPrefixValueChanged(object sender, EventArgs e)
		{
			m_FreqPrefixKey.SupplementalText = m_FreqPrefix.Value;
		}

		private void FreqSuffixValueChanged(object sender, EventArgs e)
		{
			m_FreqSuffixKey.SupplementalText = m_FreqSuffix.Value;
		}

		private void PowerPrefixValueChanged(object sender, EventArgs e)
		{
			m_PowerPrefixKey.SupplementalText = m_PowerPrefix.Value;
		}

		private void PowerSuffixValueChanged(object sender, EventArgs e)
		{
			m_PowerSuffixKey.SupplementalText = m_PowerSuffix.Value;
		}

		private void CommandSetValueChanged(object sender, EventArgs e)
		{
			// The enum value None disables the five string keys and any other value enables them;
			// the rotary key itself is never disabled, so the user can always pick another set.
			if ((NoiseFigureEnums.CommandSet)m_CommandSet.Value == NoiseFigureEnums.CommandSet.None)
			{
				SetKeysEnabled(false);
			}
			else
			{
				SetKeysEnabled(true);
			}
		}

		private void SetKeysEnabled(bool enabled)
		{
			m_FreqPrefixKey.Enabled = enabled;
			m_FreqSuffixKey.Enabled = enabled;
			m_PowerPrefixKey.Enabled = enabled;
			m_PowerSuffixKey.Enabled = enabled;
			m_AuxiliaryKey.Enabled = enabled;
		}

		#endregion
	}
}
