/*
 * Builds the preset-to-standard menus. PresetToStandardPanel holds four branch keys that open
 * sub-panels for cellular, wireless, digital video and other standards. StdsPanel is the shared
 * base for those sub-panels: it sets the common help anchor and supplies one click handler. That
 * handler writes a key's Standards value into the PresetToStandard parameter. CellularStdsPanel
 * adds one key per cellular standard, each tagged with its Standards value and wired to that
 * shared handler.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.UI.VSA.Common;

using Agilent.SA.APP.UI.Util;
using Agilent.SA.UI;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.BaseClasses;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Packages.LTEUI;
using Agilent.SA.Packages.LTEUI.PropertyEditor;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.Data;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DemodDig
{
	/// <summary>
	/// Summary description for PresetToStandardPanel.
	/// </summary>
	internal class PresetToStandardPanel : VsaPanelBase
	{
		public PresetToStandardPanel(IDataDictionary data) : base(data)
		{}

	    protected override void InitializePanel()
		{
			base.InitializePanel();

			ResourceManager rm = ResourceMgr;
			
			base.HelpContext = (int)SoftPanelHelpContexts.PA_PresetToStandardPanel_anchor;

			_cellularStds.ButtonStyle = BranchStyle.Normal;
			// Each branch key names the sub-panel type to show through a SoftPanelActivationInfo.
			_cellularStds.BranchContext = new SoftPanelActivationInfo(typeof(CellularStdsPanel));
			this.Add(_cellularStds);

			// Only the wireless key uses LinkToFunctionLast; the other three keys use Normal.
			_wirelessStds.ButtonStyle = BranchStyle.LinkToFunctionLast;
			_wirelessStds.BranchContext = new SoftPanelActivationInfo(typeof(WirelessStdsPanel));
			this.Add(_wirelessStds);

			_digVideoStds.ButtonStyle = BranchStyle.Normal;
			_digVideoStds.BranchContext = new SoftPanelActivationInfo(typeof(DigVideoStdsPanel));
			this.Add(_digVideoStds);

			_otherStds.ButtonStyle = BranchStyle.Normal;
			_otherStds.BranchContext = new SoftPanelActivationInfo(typeof(OtherStdsPanel));
			this.Add(_otherStds);
		}

		protected ResourceManager ResourceMgr { get { return new  ResourceManager(typeof(MeasSetupPanel)); } }
		
		private IBranchSoftKeyInfo _cellularStds;
		private IBranchSoftKeyInfo _wirelessStds;
		private IBranchSoftKeyInfo _digVideoStds;
		private IBranchSoftKeyInfo _otherStds;
	}

    /// <summary>
    /// Base class for all panels with the standard choices.
    /// </summary>
    internal abstract class StdsPanel : VsaPanelBase
    {
        public StdsPanel(IDataDictionary data)
            : base(data)
        {
        }
        protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MeasSetupPanel)); } }
		protected override  void InitializePanel()
		{
			base.InitializePanel();
			// Sub-panels use the preset panel's help anchor rather than one of their own.
			base.HelpContext = (int)SoftPanelHelpContexts.PA_PresetToStandardPanel_anchor;

		}

        /// <summary>
        /// One handler serves every key, and the key's ButtonData picks the standard. Example:
        /// pressing the GSM key casts its ButtonData to Standards.GSM and assigns that value to
        /// PresetToStandard.
        /// </summary>
        protected void OnButtonClick(object sender, EventArgs e)
        {
            // The sender must be an ImmediateActionButton whose ButtonData holds a Standards
            // value.
            var button = sender as ImmediateActionButton;
            var std = (Standards)button.ButtonData;
            var param = _dataDictionary[NameStringDemod.PresetToStandard] as IEnumParameter;
            param.Value = std;

        }

    }

    /// <summary>
	/// Summary description for cellularStdsPanel.
	/// </summary>
	internal class CellularStdsPanel : StdsPanel
	{
        public CellularStdsPanel(IDataDictionary data)
            : base(data)
        {
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;
            // One delegate instance is shared by all nine keys below.
            EventHandler handler = new EventHandler(this.OnButtonClick);


            _cdmaBase.ButtonStyle = ImmediateActionStyle.Normal;
            // ButtonData holds the Standards value that the shared handler reads back on click.
            _cdmaBase.ButtonData = Standards.CdmaBase;
            _cdmaBase.Click = handler;

            this.Add(_cdmaBase);

            _cdmaMobile.ButtonStyle = ImmediateActionStyle.Normal;
            _cdmaMobile.ButtonData = Standards.CdmaMobile;
            _cdmaMobile.Click = handler;
            this.Add(_cdmaMobile);

            _cdpd.ButtonStyle = ImmediateActionStyle.Normal;
            _cdpd.ButtonData = Standards.Cdpd;
            _cdpd.Click = handler;
            this.Add(_cdpd);

            _edge.ButtonStyle = ImmediateActionStyle.Normal;
            _edge.ButtonData = Standards.Edge;
            _edge.Click = handler;
            this.Add(_edge);

            _gsm.ButtonStyle = ImmediateActionStyle.Normal;
            _gsm.ButtonData = Standards.GSM;
            _gsm.Click = handler;
            this.Add(_gsm);

            _nadc.ButtonStyle = ImmediateActionStyle.Normal;
            _nadc.ButtonData = Standards.Nadc;
            _nadc.Click = handler;
            this.Add(_nadc);

            _pdc.ButtonStyle = ImmediateActionStyle.Normal;
            _pdc.ButtonData = Standards.PDC;
            _pdc.Click = handler;
            this.Add(_pdc);

            _php.ButtonStyle = ImmediateActionStyle.Normal;
            _php.ButtonData = Standards.Php;
            _php.Click = handler;
            this.Add(_php);

            // This is the ninth and last key, giving one key per cellular standard in the order
            // listed.
            _wcdma.ButtonStyle = ImmediateActionStyle.Normal;
            _wcdma.ButtonData = Standards.Wcdma;
            _wcdma.Click = handler;
            this.Add(_wcdma);

        }

        private IImmediateActionSoftKeyInfo _cdmaBase;
        private IImmediateActionSoftKeyInfo _cdmaMobile;
        private IImmediateActionSoftKeyInfo _cdpd;
        private IImmediateActionSoftKeyInfo _edge;
        private IImmediateActionSoftKeyInfo _gsm;
        private IImmediateActionSoftKeyInfo _nadc;
        private IImmediateActionSoftKeyInfo _pdc;
        private IImmediateActionSoftKeyInfo _php;
        private IImmediateActionSoftKeyInfo _wcdma;
    }
}
