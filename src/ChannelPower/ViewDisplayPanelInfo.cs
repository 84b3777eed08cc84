/*
 * Extends the shared view/display panel with a Bar Graph on/off rotary key bound to the
 * "BarGraphOnOff" parameter and exposed through the BarGraphButton property. Any EventHandler
 * among the constructor arguments is invoked after construction, with this panel as sender.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ViewDisplayPanelInfo : Application.ViewDisplayPanelInfo
    {
        private IRotarySoftKeyInfo _BarGraphButton;

        public ViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            :
            base(dic, args)
        {
            // Every argument that is an EventHandler is called in order with this panel, while
            // other arguments are skipped and a null or empty array runs nothing.
            if (args != null && args.Length > 0)
            {
                foreach (object arg in args)
                {
                    EventHandler updateAfterCreate = arg as EventHandler;
                    if (updateAfterCreate != null)
                        updateAfterCreate(this, EventArgs.Empty);
                }
            }
        }
        
        protected override void InitializePanel()
        {
            // The base setup runs first, and it provides the Display key whose help context is set
            // next.
            base.InitializePanel();

            Display.HelpContext = 6047;

            // Bar Graph
            _BarGraphButton = SoftKeyInfoFactory.CreateInstance(_BarGraphButton);
            _BarGraphButton.HelpContext = 6006;
            _BarGraphButton.KeyState = Agilent.SA.AppCommon.SoftKeyStates.ActiveAndAvailable;
            _BarGraphButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.BarGraph);
            _BarGraphButton.Name = "m_BarGraphButton";
            _BarGraphButton.Position = 4;
            _BarGraphButton.SelectedKeyState = false;
            
            IBooleanParameter barGraphOnOffParameter = _dataDictionary.SafeGet<IBooleanParameter>("BarGraphOnOff");
            _BarGraphButton.SelectedBooleanParameter = barGraphOnOffParameter;
            // This supplies the two labels the rotary key shows for the bound boolean.
            _BarGraphButton.AddElement(ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off);
            
            Add(_BarGraphButton);

            HelpContext = 6046;
        }

        public IRotarySoftKeyInfo BarGraphButton
        {
            get { return _BarGraphButton; }
        }
    }
}
