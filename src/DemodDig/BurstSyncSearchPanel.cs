/*
 * Builds the burst and sync search soft-key menu: a search length, pulse and sync search switches,
 * a sync pattern key and a sync offset, each bound to a data dictionary parameter except the
 * pattern key. Pressing the sync pattern key asks the parent soft panel container to open
 * HexEntryPanel. While the panel is connected, it listens for changes to the sync pattern string.
 * On each change it redraws that key's style and summary text to match the pattern.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.UI.VSA.Common;

using Agilent.SA.APP.UI.Util;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DemodDig
{
	/// <summary>
	/// Summary description for BurstSyncSearchPanel.
	/// </summary>
	internal class BurstSyncSearchPanel : VsaPanelBase
	{
		/// <summary>
		/// args is passed to the base constructor unchanged.
		/// </summary>
		public BurstSyncSearchPanel(IDataDictionary data, object[] args) : base (data, args)
		{}
		
		protected override void InitializePanel()
		{
			base.InitializePanel();

			ResourceManager rm = ResourceMgr;
			base.HelpContext = (int)SoftPanelHelpContexts.PA_BurstSyncSearch_anchor;

			_searchLen.ButtonStyle = ActiveFunctionStyle.Normal;
			_searchLen.SelectedDataParameter = _dataDictionary[NameStringDemod.SearchLength] as INumericParameter;
			_searchLen.HelpContext = (int)SoftPanelHelpContexts.PA_searchLen_anchor;
			this.Add(_searchLen);

			_burstSearch.ButtonStyle = RotaryStyle.Normal;
			_burstSearch.AddElement(ResString(rm, "_burstSearch_LeftLabel"), ResString(rm, "_burstSearch_RightLabel"));
			_burstSearch.SelectedBooleanParameter = _dataDictionary[NameStringDemod.PulseSearch] as IBooleanParameter;
			_burstSearch.HelpContext = (int)SoftPanelHelpContexts.PA_burstSearch_anchor;
			this.Add(_burstSearch);

			_syncSearch.ButtonStyle = RotaryStyle.Normal;
			_syncSearch.AddElement(ResString(rm, "_syncSearch_LeftLabel"), ResString(rm, "_syncSearch_RightLabel"));
			_syncSearch.SelectedBooleanParameter = _dataDictionary[NameStringDemod.SyncSearch] as IBooleanParameter;
			_syncSearch.HelpContext = (int)SoftPanelHelpContexts.PA_syncSearch_anchor;
			this.Add(_syncSearch);

            // This key opens the hex entry panel instead of editing a value directly; see
            // OnSyncPatternClick.
            _syncPattern.Click = new EventHandler(OnSyncPatternClick);
            _syncPattern.HelpContext = (int)SoftPanelHelpContexts.PA_syncPattern_anchor;
            Add(_syncPattern);

            _syncOffset.ButtonStyle = ActiveFunctionStyle.Normal;
            _syncOffset.SelectedDataParameter = _dataDictionary[NameStringDemod.SyncOffset] as INumericParameter;
            _syncOffset.HelpContext = (int)SoftPanelHelpContexts.PA_syncOffset_anchor;
            this.Add(_syncOffset);

		}
		protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MeasSetupPanel)); } }

		private IActiveFunctionSoftKeyInfo _searchLen;
		private IRotarySoftKeyInfo _burstSearch ;
		private IRotarySoftKeyInfo _syncSearch;
        private IImmediateActionSoftKeyInfo _syncPattern;
        private IActiveFunctionSoftKeyInfo _syncOffset;

        /// <summary>
        /// Subscribes to pattern changes and then calls the handler directly, so the key shows the
        /// current pattern before any change happens.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IStringParameter syncPattern = _dataDictionary[NameStringDemod.SyncPattern] as IStringParameter;
            syncPattern.AfterValueChanged += new EventHandler(OnSyncPatternChanged);
            OnSyncPatternChanged(syncPattern, null);
            
        }
        /// <summary>
        /// Removing through a new delegate works because delegates compare equal when their target
        /// and method match. The null check skips removal when the entry is not a string parameter.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IStringParameter syncPattern = _dataDictionary[NameStringDemod.SyncPattern] as IStringParameter;
            if (syncPattern != null)
            {
                syncPattern.AfterValueChanged -= new EventHandler(OnSyncPatternChanged);
            }
        }

        private void OnSyncPatternClick(object sender, EventArgs e)
        {
            // If help mode is on, then we don't pop up a child panel
            if (AppHelpProvider.State)
                return;
            // Only a SoftPanelContainer parent can switch the context; with any other parent, the
            // press does nothing.
            SoftPanelContainer parent = ParentControl as SoftPanelContainer;
            if (parent != null)
            {
                parent.SetContext(new SoftPanelActivationInfo(typeof(HexEntryPanel)));
            }
        }

        /// <summary>
        /// The sender must be the sync pattern string parameter; ConnectEvents passes it directly,
        /// and the change event supplies it afterwards.
        /// </summary>
        private void OnSyncPatternChanged(object sender, EventArgs e)
        {
            IStringParameter syncPattern = sender as IStringParameter;
            // Switch button style depending on whether there's any string there
            // Style is used to show a glyph (bolt) when pattern exists
		    _syncPattern.ButtonStyle = 
                    syncPattern.Value.Length == 0 ? 
                        ImmediateActionStyle.Normal : ImmediateActionStyle.IndicateSettings ;
            // Set the text to indicate whether the string is shortened
		    string syncText;
            // Patterns longer than 14 characters are cut. A 20-character pattern shows its first
            // 14 characters plus "...", 17 characters in all, while a pattern of exactly 14 shows
            // whole.
            if (syncPattern.Value.Length > 14)
                syncText = syncPattern.Value.Substring(0, 14) + "...";
            else
                syncText = syncPattern.Value;

            // An empty pattern shows empty supplemental text with the Normal style.
            _syncPattern.SupplementalText = syncText;
        }
	}
}
