/*
 * Builds the view-settings softkey panel for the current result window and picks one of three key
 * groups. Code domain bar windows get Code Order, Base Code Length and Consolidated Marker. Symbol
 * power windows get Composite Chip Power. The demod bits table gets six paging keys. The view
 * switch, the radio device and the current window choose the group once, at construction.
 * OnViewSwitch later hides every group and shows the matching one again. Radio device and code
 * order changes enable or disable keys through handlers hooked in ConnectEvents, and the same
 * handlers run again when the panel becomes active. Paging keys send a PagingEventArgs to the
 * demod bits table of the current view.
 */
using System;

using Agilent.SA.Types;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

using PNameStrings = Agilent.SA.Application.PropertyNameStrings;
using TypeNameStrings = Agilent.SA.Application.TypeNameStrings;
using ResCat = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Agilent.SA.Vsa.LTE.UI;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	internal class ViewSettingsPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Key fields stay null unless AddKeys created their group. For that reason every handler
		/// and visibility setter checks for null before touching a key.
		/// </summary>
		private IRotarySoftKeyInfo m_keyConsolidatedMarker = null;
		private IRotarySoftKeyInfo m_keyBaseCodeLength = null;
		
		private IBranchSoftKeyInfo m_keyCodeOrder = null;
		private IRotarySoftKeyInfo m_keyCompositeChipPower = null;

		private IImmediateActionSoftKeyInfo m_keyPrevPage = null;
		private IImmediateActionSoftKeyInfo m_keyNextPage = null;
		private IImmediateActionSoftKeyInfo m_keyScrollUp = null;
		private IImmediateActionSoftKeyInfo m_keyScrollDown = null;
		private IImmediateActionSoftKeyInfo m_keyFirstPage = null;
		private IImmediateActionSoftKeyInfo m_keyLastPage = null;

		/// <summary>
		/// All three are read once in the constructor. ConnectEvents and DisconnectEvents
		/// dereference them without a null check, so each one must exist in the dictionary.
		/// </summary>
		private IEnumParameter<RadioDevice> _radioDevice;
		private IEnumParameter _viewSwitch;
		private IEnumParameter _codeOrder;

        /// <summary>
        /// Supplies CurrentView, which is used both to choose key groups and to find the demod bits
        /// view that receives paging requests.
        /// </summary>
        MeasurementViewContainer _theMeasView;

        public ViewSettingsPanelInfo(IDataDictionary data, MeasurementViewContainer view)
			: base(data, new object[] { data, view })
		{
            // The parameters and the view are stored before AddKeys, because AddKeys reads the
            // view switch, the radio device and the current window to decide which keys to create.
            _radioDevice = data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            _viewSwitch  = data.SafeGet<IEnumParameter>(NameStrings.ViewSwitch);
			_codeOrder   = data.SafeGet<IEnumParameter>(DisplayNameStrings.CodeOrder);

            _theMeasView = view;

			Title       = "View Settings";
			Name        = "_viewSettings";
            HelpContext = 26215;
            AddKeys();

            // On activation, both handlers re-apply the Code Order supplemental text and the
            // enabled states, so the keys match the current parameter values when the panel is
            // shown.
            ActiveContext = 
                (sender, e) =>
                {
                    OnCodeOrderChanged(sender, e);
                    OnRadioDeviceChanged(sender, e);
                };
        }      
		#region Architecture

		/// <summary>
		/// Each += here has a matching -= in DisconnectEvents. Keep the two lists in step when
		/// adding a parameter.
		/// </summary>
		protected override void ConnectEvents()
		{
			_viewSwitch.AfterValueChanged  += OnViewSwitch;            
			_radioDevice.AfterValueChanged += OnRadioDeviceChanged;
			_codeOrder.AfterValueChanged   += OnCodeOrderChanged;
	
			base.ConnectEvents();
		}

		protected override void DisconnectEvents()
		{
			_viewSwitch.AfterValueChanged  -= OnViewSwitch;
            _radioDevice.AfterValueChanged -= OnRadioDeviceChanged;
			_codeOrder.AfterValueChanged   -= OnCodeOrderChanged;

			base.DisconnectEvents();
		}
		#endregion

        /// <summary>
        /// The base code length key is enabled only when the radio device is Base and is disabled
        /// for any other device. The method returns early when the code domain keys were never
        /// created.
        /// </summary>
        private void OnRadioDeviceChanged(object sender, EventArgs e)
        {
            if(m_keyBaseCodeLength == null)
                return;

            if (_radioDevice.Value == RadioDevice.Base)
            {
                m_keyBaseCodeLength.Enabled = true;
            }
            else
            {
                m_keyBaseCodeLength.Enabled = false;
            }
        }

		/// <summary>
		/// Casts the code order value to CodeOrderType. Hadamard shows "Hadamard" beside the Code
		/// Order key and enables Consolidated Marker. BitReverse shows "Bit Reverse" and disables
		/// Consolidated Marker. Any other value leaves both keys unchanged.
		/// </summary>
		public void OnCodeOrderChanged(object sender, EventArgs e)
		{
			CodeOrderType type = (CodeOrderType)_codeOrder.Value;

			if (type == CodeOrderType.Hadamard)
			{
				if (m_keyCodeOrder != null)
				{
					m_keyCodeOrder.SupplementalText = "Hadamard";
				}
				if (m_keyConsolidatedMarker != null)
				{
					m_keyConsolidatedMarker.Enabled = true;
				}
			}
			else if (type == CodeOrderType.BitReverse)
			{
				if (m_keyCodeOrder != null)
				{
					m_keyCodeOrder.SupplementalText = "Bit Reverse";
				}
				if (m_keyConsolidatedMarker != null)
				{
					m_keyConsolidatedMarker.Enabled = false;
				}
			}
		}

        /// <summary>
        /// Re-applies key visibility for the current view and window without a parameter change. It
        /// creates no keys, so only the groups built at construction can become visible.
        /// </summary>
        public void UpdatePanel()
        {
            OnViewSwitch(this, new EventArgs());

        }

		/// <summary>
		/// Hides all three groups first, then shows at most one. Which window type counts depends
		/// on the radio device: Base uses CodeDomainBarResultControl for the code domain keys, and
		/// any other device uses CodeDomainBarIqPhaseResultControl. For example, with radio Base,
		/// view ChipPower and current window SymbolPowerInChipResultControl, only Composite Chip
		/// Power is shown. Polar and any view value not listed leave everything hidden.
		/// </summary>
		public void OnViewSwitch(object sender, EventArgs e)
		{
			SetCdpCdeKeysVisibility(false);
			SetSymbolPowerKeysVisibility(false);
			SetDemodBitsKeysVisibility(false);

			ViewSelect viewTag = (ViewSelect)_viewSwitch.Value;
            
            // The type of the current window, and not only the view tag, selects the group.
            IResultsView view = this._theMeasView.CurrentView;

			switch (viewTag)
			{
				case ViewSelect.CodeDomainPower:
                    if (IsBase() && (view.CurrentWindow is CodeDomainBarResultControl))
                    {
                        SetCdpCdeKeysVisibility(true);
                    }
                    else if (!IsBase() && (view.CurrentWindow is CodeDomainBarIqPhaseResultControl))
                    {
                        SetCdpCdeKeysVisibility(true);
                    }
                    return;
				case ViewSelect.CodeDomainError:
                    if (IsBase() && (view.CurrentWindow is CodeDomainBarResultControl))
                    {
                        SetCdpCdeKeysVisibility(true);
                    }
                    else if (!IsBase() && (view.CurrentWindow is CodeDomainBarIqPhaseResultControl))
                    {
                        SetCdpCdeKeysVisibility(true);
                    }
                    return;
				case ViewSelect.ChipPower:
                    if (IsBase() && (view.CurrentWindow is CodeDomainBarResultControl))
                    {
                        SetCdpCdeKeysVisibility(true);
                    }
                    else if (IsBase() && (view.CurrentWindow is SymbolPowerInChipResultControl))
                    {
                        SetSymbolPowerKeysVisibility(true);
                    }
                    else if (!IsBase() && (view.CurrentWindow is CodeDomainBarIqPhaseResultControl))
                    {
                        SetCdpCdeKeysVisibility(true);
                    }
                    else if (!IsBase() && (view.CurrentWindow is SymbolPowerInChipResultControl))
                    {
                        SetSymbolPowerKeysVisibility(true);
                    }
                    return;
				case ViewSelect.Polar:
                    return;
				// DemodBits is the only view where all three groups can be reached, one for each
				// window type.
				case ViewSelect.DemodBits:
                    if (IsBase() && (view.CurrentWindow is CodeDomainBarResultControl))
                    {
                        SetCdpCdeKeysVisibility(true);
                    }
                    else if (IsBase() && (view.CurrentWindow is SymbolPowerInChipResultControl))
                    {
                        SetSymbolPowerKeysVisibility(true);
                    }
                    else if (IsBase() && (view.CurrentWindow is DemodBitsTableResultControl))
                    {
                        SetDemodBitsKeysVisibility(true);
                    }
                    else if (!IsBase() && (view.CurrentWindow is CodeDomainBarIqPhaseResultControl))
                    {
                        SetCdpCdeKeysVisibility(true);
                    }
                    else if (!IsBase() && (view.CurrentWindow is SymbolPowerInChipResultControl))
                    {
                        SetSymbolPowerKeysVisibility(true);
                    }
                    else if (!IsBase() && (view.CurrentWindow is DemodBitsTableResultControl))
                    {
                        SetDemodBitsKeysVisibility(true);
                    }
                    return;
			}
		}

        /// <summary>
        /// True only for RadioDevice.Base. Every other device takes the non-base branches here and
        /// in AddKeys.
        /// </summary>
        bool IsBase()
        {
            if (_radioDevice.Value == RadioDevice.Base)
                return true;
            else
                return false;
        }



		/// <summary>
		/// Uses the same decision table as OnViewSwitch, but creates keys instead of showing them.
		/// Keep the two switches in step. Otherwise OnViewSwitch would try to show a group that was
		/// never created, and its null checks would make that call do nothing.
		/// </summary>
		private void AddKeys()
		{
            ViewSelect viewTag = (ViewSelect)_viewSwitch.Value;

            IResultsView view = this._theMeasView.CurrentView;

			switch (viewTag)
			{
                case ViewSelect.CodeDomainPower:
                    if (IsBase() && (view.CurrentWindow is CodeDomainBarResultControl))
                    {
                        AddCdpCdeKeys();
                    }
                    else if (!IsBase() && (view.CurrentWindow is CodeDomainBarIqPhaseResultControl))
                    {
                        AddCdpCdeKeys();
                    }
                    return;
                case ViewSelect.CodeDomainError:
                    if (IsBase() && (view.CurrentWindow is CodeDomainBarResultControl))
                    {
                        AddCdpCdeKeys();
                    }
                    else if (!IsBase() && (view.CurrentWindow is CodeDomainBarIqPhaseResultControl))
                    {
                        AddCdpCdeKeys();
                    }
                    return;
                case ViewSelect.ChipPower:
                    if (IsBase() && (view.CurrentWindow is CodeDomainBarResultControl))
                    {
                        AddCdpCdeKeys();
                    }
                    else if (IsBase() && (view.CurrentWindow is SymbolPowerInChipResultControl))
                    {
                        AddSymbolPowerKeys();
                    }
                    else if (!IsBase() && (view.CurrentWindow is CodeDomainBarIqPhaseResultControl))
                    {
                        AddCdpCdeKeys();
                    }
                    else if (!IsBase() && (view.CurrentWindow is SymbolPowerInChipResultControl))
                    {
                        AddSymbolPowerKeys();
                    }
                    return;
                case ViewSelect.Polar:
                    return;
                case ViewSelect.DemodBits:
                    if (IsBase() && (view.CurrentWindow is CodeDomainBarResultControl))
                    {
                        AddCdpCdeKeys();
                    }
                    else if (IsBase() && (view.CurrentWindow is SymbolPowerInChipResultControl))
                    {
                        AddSymbolPowerKeys();
                    }
                    else if (IsBase() && (view.CurrentWindow is DemodBitsTableResultControl))
                    {
                        AddDemodBitsKeys();
                    }
                    else if (!IsBase() && (view.CurrentWindow is CodeDomainBarIqPhaseResultControl))
                    {
                        AddCdpCdeKeys();
                    }
                    else if (!IsBase() && (view.CurrentWindow is SymbolPowerInChipResultControl))
                    {
                        AddSymbolPowerKeys();
                    }
                    else if (!IsBase() && (view.CurrentWindow is DemodBitsTableResultControl))
                    {
                        AddDemodBitsKeys();
                    }
                    return;
			}
		}

		/// <summary>
		/// Sets the panel help context for this group and creates three keys. They are added in the
		/// order Code Order, a blank key, Base Code Length, Consolidated Marker.
		/// SetCdpCdeKeysVisibility later pins them to positions 0, 2 and 3, and leaves position 1
		/// to none of them.
		/// </summary>
		private void AddCdpCdeKeys()
		{
			HelpContext = 26224;
		
			m_keyCodeOrder = SoftKeyInfoFactory.CreateInstance(m_keyCodeOrder);
            m_keyCodeOrder.Name = "m_keyCodeOrder";
			m_keyCodeOrder.ButtonStyle = BranchStyle.TypeB;
			m_keyCodeOrder.LabelText1 = "Code Order";
			m_keyCodeOrder.HelpContext = 26225;
			// Empty at creation. OnCodeOrderChanged fills in the current order when the panel
			// becomes active or the parameter changes.
			m_keyCodeOrder.SupplementalText = "";
			
			// Pressing Code Order opens CodeOrderPanelInfo, whose keys are bound to a parameter
			// named DisplayNameStrings.CodeOrder, the same name OnCodeOrderChanged watches here.
			m_keyCodeOrder.BranchContext = new SoftPanelActivationInfo(typeof(CodeOrderPanelInfo));

			m_keyBaseCodeLength = SoftKeyInfoFactory.CreateInstance(m_keyBaseCodeLength);
			m_keyBaseCodeLength.Name = "m_keyBaseCodeLength";
			m_keyBaseCodeLength.ButtonStyle = RotaryStyle.TypeB;
			m_keyBaseCodeLength.LabelText1 = "Base Code";
			m_keyBaseCodeLength.LabelText2 = "Length";           
			// Two choices, 64 and 128, bound to the BaseCodeLengthFP enum parameter.
			m_keyBaseCodeLength.AddElement("64", BaseCodeLengthType.Type64);
			m_keyBaseCodeLength.AddElement("128", BaseCodeLengthType.Type128);
			m_keyBaseCodeLength.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.BaseCodeLengthFP);
			m_keyBaseCodeLength.HelpContext = 26226;
			m_keyBaseCodeLength.UserEnabled = true;
            // Applies the same rule as OnRadioDeviceChanged at creation, so the key starts in the
            // right state before any change event arrives.
            if (_radioDevice.Value == RadioDevice.Base)
            {
                m_keyBaseCodeLength.Enabled = true;
            }
            else
            {
                m_keyBaseCodeLength.Enabled = false;
            }


			m_keyConsolidatedMarker = SoftKeyInfoFactory.CreateInstance(m_keyConsolidatedMarker);
            m_keyConsolidatedMarker.Name = "m_keyConsolidatedMarker";
			m_keyConsolidatedMarker.ButtonStyle = RotaryStyle.TypeB;
			m_keyConsolidatedMarker.LabelText1 = "Consolidated";
			m_keyConsolidatedMarker.LabelText2 = "Marker";
			// On/Off rotary key bound to the ConsolidatedMarker boolean. Its Enabled state is set
			// later by OnCodeOrderChanged, not here.
			m_keyConsolidatedMarker.AddElement("On", "Off");
			m_keyConsolidatedMarker.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.ConsolidatedMarker);
			m_keyConsolidatedMarker.HelpContext = 26227;
			m_keyConsolidatedMarker.UserEnabled = true;


			base.Add(m_keyCodeOrder);
			AddBlankKey();
			base.Add(m_keyBaseCodeLength);
			base.Add(m_keyConsolidatedMarker);
		}

		/// <summary>
		/// Creates the single Composite Chip Power On/Off key, bound to the ChipPowerComposite
		/// boolean, and sets the panel help context for this group.
		/// </summary>
		private void AddSymbolPowerKeys()
		{
			HelpContext = 26222;
			
			m_keyCompositeChipPower = SoftKeyInfoFactory.CreateInstance(m_keyCompositeChipPower);
			m_keyCompositeChipPower.Name = "m_keyCompositeChipPower";
			m_keyCompositeChipPower.LabelText1 = "Composite Chip";
			m_keyCompositeChipPower.LabelText2 = "Power";
			m_keyCompositeChipPower.ButtonStyle = RotaryStyle.TypeB;
			m_keyCompositeChipPower.AddElement("On", "Off");
			m_keyCompositeChipPower.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.ChipPowerComposite);
			m_keyCompositeChipPower.HelpContext = 26230;
			
			base.Add(m_keyCompositeChipPower);
		}

		/// <summary>
		/// Creates six paging keys. AddImmediateActionKey adds each one to the panel, and
		/// SetDemodBitsKeysVisibility places them at positions 0 through 5 in the order they are
		/// created here.
		/// </summary>
		private void AddDemodBitsKeys()
		{
			HelpContext = 26231;
			
			m_keyPrevPage = AddImmediateActionKey("m_keyPrevPage", "Prev Page", PagingEventArgs.PagingType.PrevPage);
			m_keyNextPage = AddImmediateActionKey("m_keyNextPage", "Next Page", PagingEventArgs.PagingType.NextPage);
			m_keyScrollUp = AddImmediateActionKey("m_keyScrollUp", "Scroll Up", PagingEventArgs.PagingType.ScrollUp);
			m_keyScrollDown = AddImmediateActionKey("m_keyScrollDown", "Scroll Down", PagingEventArgs.PagingType.ScrollDown);
			m_keyFirstPage = AddImmediateActionKey("m_keyFirstPage", "First Page", PagingEventArgs.PagingType.FirstPage);
			m_keyLastPage = AddImmediateActionKey("m_keyLastPage", "Last Page", PagingEventArgs.PagingType.LastPage);

			m_keyPrevPage.HelpContext = 26232;
			m_keyNextPage.HelpContext = 26233;
			m_keyScrollUp.HelpContext = 26234;
			m_keyScrollDown.HelpContext = 26235;
			m_keyFirstPage.HelpContext = 26236;
			m_keyLastPage.HelpContext = 26237;
		}
		
        /// <summary>
        /// Each key stores its paging type as ButtonData, and its Click captures the same typeCode.
        /// For example, pressing Next Page sends PagingType.NextPage to ProcessPagingEvent.
        /// </summary>
        private IImmediateActionSoftKeyInfo AddImmediateActionKey(string name, string label1, Agilent.SA.Measurements.CodeDomainCdma2k.PagingEventArgs.PagingType typeCode)
		{
			IImmediateActionSoftKeyInfo keyInfo = null;
			keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
			keyInfo.Name = name;
			keyInfo.ButtonStyle = ImmediateActionStyle.TypeA;
			keyInfo.ButtonData = typeCode;
			keyInfo.LabelText1 = label1;
			keyInfo.Click = (s, e) => { ProcessPagingEvent(typeCode); };

			Add(keyInfo);
			return keyInfo;
		}
        

        
        /// <summary>
        /// Routes the request by radio device. Base goes to the DemodBitsViewDownlink table, and
        /// any other device goes to the DemodBitsViewUplink table. If the current view is not of
        /// the matching type, nothing happens.
        /// </summary>
        private void ProcessPagingEvent(Agilent.SA.Measurements.CodeDomainCdma2k.PagingEventArgs.PagingType typeCode)
		{
			PagingEventArgs pea = new PagingEventArgs(typeCode);

			DemodBitsViewDownlink view  = _theMeasView.CurrentView as DemodBitsViewDownlink; 
			DemodBitsViewUplink    view2 = _theMeasView.CurrentView as DemodBitsViewUplink;

            if (IsBase())
            {
                if (view != null)
                {
                    view.DemodBitsTable.OnPagingUpdate(this, pea);
                }
            }
            else
            {
                if (view2 != null)
                {
                    view2.DemodBitsTable.OnPagingUpdate(this, pea);
                }
            }
		}

		/// <summary>
		/// Sets visibility and re-applies fixed positions on every call: Code Order at 0, Base Code
		/// Length at 2 and Consolidated Marker at 3.
		/// </summary>
		private void SetCdpCdeKeysVisibility(bool visible)
		{
			if (m_keyCodeOrder != null)
			{
				m_keyCodeOrder.Visible = visible;
				m_keyCodeOrder.Position = 0;
			}
			if (m_keyBaseCodeLength != null)
			{
				m_keyBaseCodeLength.Visible = visible;
				m_keyBaseCodeLength.Position = 2;
			}
			if (m_keyConsolidatedMarker != null)
			{
				m_keyConsolidatedMarker.Visible = visible;
				m_keyConsolidatedMarker.Position = 3;
			}
		}

		/// <summary>
		/// Only one key belongs to this group, so it always takes position 0 when present.
		/// </summary>
		private void SetSymbolPowerKeysVisibility(bool visible)
		{
			if (m_keyCompositeChipPower != null)
			{
				m_keyCompositeChipPower.Visible = visible;
				m_keyCompositeChipPower.Position = 0;
			}
		}

		/// <summary>
		/// Positions 0 to 5 follow the creation order in AddDemodBitsKeys. Keys that were never
		/// created are skipped.
		/// </summary>
		private void SetDemodBitsKeysVisibility(bool visible)
		{
			if (m_keyPrevPage != null)
			{
				m_keyPrevPage.Visible = visible;
				m_keyPrevPage.Position = 0;
			}	
			if (m_keyNextPage != null)
			{
				m_keyNextPage.Visible = visible;
				m_keyNextPage.Position = 1;
			}
			if (m_keyScrollUp != null)
			{
				m_keyScrollUp.Visible = visible;
				m_keyScrollUp.Position = 2;
			}
			if (m_keyScrollDown != null)
			{
				m_keyScrollDown.Visible = visible;
				m_keyScrollDown.Position = 3;
			}
			if (m_keyFirstPage != null)
			{
				m_keyFirstPage.Visible = visible;
				m_keyFirstPage.Position = 4;
			}
			if (m_keyLastPage != null)
			{
				m_keyLastPage.Visible = visible;
				m_keyLastPage.Position = 5;
			}
		}

    }	
}
