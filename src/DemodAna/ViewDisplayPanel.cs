/*
 * Builds a soft-key panel with two immediate-action keys, each of which writes a view preset into
 * the measurement's preset-view parameter. InitializePanel creates both keys, labels them from
 * resource strings keyed by each key's Name, and wires them to one shared click handler. The
 * handler reads the preset stored in the clicked button's ButtonData and assigns it to the enum
 * parameter looked up in the data dictionary.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.UI.VSA.Common;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.VSA;

namespace Agilent.SA.Measurements.DemodAna
{
	internal class ViewDisplayPanel : Agilent.SA.UI.VSA.Common.ViewDisplayPanel
	{
		private IImmediateActionSoftKeyInfo _presetStd;
		private IImmediateActionSoftKeyInfo _presetStat;

		public ViewDisplayPanel( IDataDictionary data, object[] args)
			: base( data, args)
		{
		}
        protected override void InitializePanel()
		{
		    base.InitializePanel();

            // Read once here because each access of ResourceMgr constructs a new ResourceManager.
            ResourceManager rMgr = ResourceMgr;
            // One handler serves both keys and tells them apart only by the ButtonData each key
            // carries.
            EventHandler eHndlr = this.OnPresetClick;
            
            ////////////////////////////////////////////////////////////////
            // SoftKey Info Setup
            //
			
			this.HelpContext = 21212;

            //
            // Std View
            //
            this._presetStd = SoftKeyInfoFactory.CreateInstance(this._presetStd);
			// The Name doubles as the resource-key prefix, so renaming it changes which label
			// strings are looked up, for example "_presetStd_LabelText1".
			this._presetStd.Name = "_presetStd";
            this._presetStd.ButtonStyle = ImmediateActionStyle.DualLine;
            this._presetStd.ButtonData = AnDemodViewPresets.Std;
            this._presetStd.LabelText1 = ResString(rMgr, this._presetStd.Name + "_LabelText1");
            this._presetStd.LabelText2 = ResString(rMgr, this._presetStd.Name + "_LabelText2");
            this._presetStd.LabelText3 = ResString(rMgr, this._presetStd.Name + "_LabelText3");
			this._presetStd.Click = eHndlr;
			this._presetStd.HelpContext = 21213;
            this.Add(this._presetStd);

            //
            // Stat View
            //
            this._presetStat = SoftKeyInfoFactory.CreateInstance(this._presetStat);
			this._presetStat.Name = "_presetStat";
            this._presetStat.ButtonStyle = ImmediateActionStyle.Normal;
            this._presetStat.ButtonData = AnDemodViewPresets.Stat;
            this._presetStat.LabelText1 = ResString(rMgr, this._presetStat.Name + "_LabelText1");
            this._presetStat.LabelText2 = ResString(rMgr, this._presetStat.Name + "_LabelText2");
            this._presetStat.Click = eHndlr;
			this._presetStat.HelpContext = 21214;
            this.Add(this._presetStat);

            }

        private ResourceManager ResourceMgr
            { get { return new ResourceManager(typeof(ViewDisplayPanel)); } }

        /// <summary>
        /// The sender is expected to be the button built from one of the soft-key infos above, so
        /// its ButtonData holds the AnDemodViewPresets value set in InitializePanel.
        /// </summary>
        private void OnPresetClick(object sender, EventArgs e)
        {
            ImmediateActionButton btn = sender as ImmediateActionButton;
            AnDemodViewPresets val = (AnDemodViewPresets)btn.ButtonData;
   
            IEnumParameter param = _dataDictionary[NameStringAnDemod.PresetView] as IEnumParameter;
            param.Value = val;
        }
    }
}
