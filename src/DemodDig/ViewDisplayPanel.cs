/*
 * Adds one preset button to the inherited view/display panel. The button's label texts come from
 * this class's resources. Clicking it writes the button's current DemodViewPresets value to the
 * demodulation PresetView parameter in the data dictionary.
 */
using System;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.UI.VSA;
using Agilent.SA.UI;
using Agilent.SA.UI.VSA.Common;
using Keysight.SA.Data;
namespace Agilent.SA.Measurements.DemodDig
{
    internal class ViewDisplayPanel : Agilent.SA.UI.VSA.Common.ViewDisplayPanel
    {
        private IImmediateActionSoftKeyInfo _presetDemod;


        public ViewDisplayPanel( IDataDictionary data, object[] args )
            : base( data, args )
        {
        }


        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager res = ResourceMgr;

            base.HelpContext = 22213;

            // Create a collection of Presets.
            _presetDemod = SoftKeyInfoFactory.CreateInstance( _presetDemod );
            _presetDemod.Name = "_presetDemod";
            // The three-state button carries a DemodViewPresets value in ButtonData. It starts at
            // SymbolConst, and the click handler reads whatever value the button holds at the time
            // of the click.
            _presetDemod.ButtonStyle = ImmediateActionStyle.ThreeState;
            _presetDemod.ButtonData = DemodViewPresets.SymbolConst;
            _presetDemod.LabelText1 = ResString( res, _presetDemod.Name + "_LabelText1" );
            _presetDemod.LabelText2 = ResString( res, _presetDemod.Name + "_LabelText2" );
            _presetDemod.Click = new EventHandler( OnPresetClick );
            _presetDemod.HelpContext = 22214;
            Add( _presetDemod );

        }

        /// <summary>
        /// Each read builds a new ResourceManager for this class's resources, so InitializePanel
        /// keeps one in a local.
        /// </summary>
        private ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager( typeof( ViewDisplayPanel ) );
            }
        }

        /// <summary>
        /// The sender must be an ImmediateActionButton whose ButtonData holds a DemodViewPresets
        /// value. The PresetView entry must be an IEnumParameter.
        /// </summary>
        private void OnPresetClick( object sender, EventArgs e )
        {
            ImmediateActionButton ab = sender as ImmediateActionButton;
            DemodViewPresets p = (DemodViewPresets)ab.ButtonData;
            IEnumParameter presetView = _dataDictionary[NameStringDemod.PresetView] as IEnumParameter;
            presetView.Value = p;
        }
    }
}
