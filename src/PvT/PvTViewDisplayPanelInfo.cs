using System;
using System.Diagnostics;
using System.Resources;

using Keysight.SA.Data;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.PvT
{
    /// <summary>
    /// PVT's View/Display soft panel information for GSM_EDGE/WIMAX.
    /// </summary>
    public class PvTViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _burst;
        private IOneOfNSelectionSoftKeyInfo _riseAndFall;
        private IOneOfNSelectionSoftKeyInfo _multiSlot;
        private IRotarySoftKeyInfo _limitMask;
        private IBranchSoftKeyInfo _scroll;
        private EventHandler _clickEventHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="PvTViewDisplayPanelInfo"/> class.
        /// </summary>
        /// <param name="dic">The DataDictionary.</param>
        /// <param name="args">The arguments, which must contain the following:
        /// [0]: DataDictionary dictionary
        /// [1]: SoftKeyInfo irp - InstrumentPropertyChangedEventProcessor
        /// [2]: Agilent.SA.Measurements.MeasMode - Measurement mode
        /// [3]: EventHandler subscribingEventHandler
        /// </param>
        public PvTViewDisplayPanelInfo(
            Agilent.SA.InstInterfaces.IDataDictionary dic,
            object[] args)
            : base(dic, args)
        {
            // With fewer than four arguments the panel is left empty: no keys are created and
            // _clickEventHandler stays null.
            if (args.Length < 4)
            {
                return;
            }
            
            // args[2] and args[3] are cast directly, so a wrong type at either index throws
            // InvalidCastException here.
            MeasMode measMode = (MeasMode)args[2];
            _clickEventHandler = (EventHandler)args[3];
            
            // The same resource set serves both modes; only the key prefixes passed to
            // SetPropertiesFromResource differ.
            ResourceManager res = new ResourceManager(
                "Agilent.SA.MeasPresentation.PvT.PvTWimax.SoftpanelInfos.Resources.PvTViewDisplayPanelInfo",
                System.Reflection.Assembly.GetExecutingAssembly());
            // Modes other than Wimax, GsmEdge and GsmEdgeEvo fall through, leaving the base panel
            // with no PvT keys.
            switch (measMode)
            {
                case MeasMode.Wimax:
                    InitializePanel_WiMAX(res);
                    break;
                case MeasMode.GsmEdge:
                case MeasMode.GsmEdgeEvo:
                    InitializePanel_GsmEdge(res, measMode);
                    break;
            }
        }

        /// <summary>
        /// For GSM_EDGE/EDGE_EVO mode, adds the View Burst, View Rise and Fall time,
        /// and View Multi-slot key to the panel.
        /// Also adds the Limit Mask softkey to the panel.
        /// </summary>
        /// <param name="res">The resource Manager</param>
        /// <param name="measMode">The measure mode</param>
        private void InitializePanel_GsmEdge(ResourceManager res, MeasMode measMode)
        {
            // The factory takes the current field value, which is still null at this point, and
            // returns the instance to store.
            _burst = SoftKeyInfoFactory.CreateInstance(_burst);
            _riseAndFall = SoftKeyInfoFactory.CreateInstance(_riseAndFall);
            _multiSlot = SoftKeyInfoFactory.CreateInstance(_multiSlot);
            _limitMask = SoftKeyInfoFactory.CreateInstance(_limitMask);

            // View PvT
            _burst.SetPropertiesFromResource("PvTViewDisplay.Burst.", res);
            // The three view keys are not rotary or branch keys; one press selects the view
            // through the one-of-N group bound below.
            _burst.ButtonStyle = ImmediateActionStyle.Normal;            
            _burst.Position = 1;
            // ButtonData is the value written to the "ViewSwitch" parameter when this key is the
            // selected member of the group.
            _burst.ButtonData = ViewSelect.PowerVsTimeGSM;

            // View Rise and Fall
            _riseAndFall.SetPropertiesFromResource("PvTViewDisplay.RiseAndFall.", res);
            _riseAndFall.ButtonStyle = ImmediateActionStyle.Normal;
            _riseAndFall.Position = 2;
            _riseAndFall.ButtonData = ViewSelect.RiseAndFallTime;

            // View Multi-slot
            _multiSlot.SetPropertiesFromResource("PvTViewDisplay.MultiSlot.", res);
            _multiSlot.ButtonStyle = ImmediateActionStyle.Normal;
            _multiSlot.Position = 3;
            _multiSlot.ButtonData = ViewSelect.MultiSlot;

            // Limit Mask
            _limitMask.SetPropertiesFromResource("PvTViewDisplay.LimitMask.", res);
            // AddElement lists "On" before "Off", matching the OnOff style of the key.
            _limitMask.ButtonStyle = RotaryStyle.OnOff;
            _limitMask.Position = 4;
            _limitMask.AddElement("On", "Off");
            // The "as" cast yields null if the entry is not an IBooleanParameter, which leaves the
            // key unbound.
            _limitMask.SelectedBooleanParameter = _dataDictionary["PVT_LimitMaskState"] as IBooleanParameter;

            // Keys are added before their HelpContext values are assigned; the switch below
            // changes the objects already on the panel.
            Add(_burst);
            Add(_riseAndFall);
            Add(_multiSlot);
            Add(_limitMask);

            // Update the help that is used for each soft key
            switch (measMode)
            {
                // GsmEdge and GsmEdgeEvo share the same keys but use separate help-topic sets.
                case MeasMode.GsmEdge:
                    HelpContext = 15014;
                    this.Display.HelpContext = 15012;
                    _burst.HelpContext = 15056; 
                    _riseAndFall.HelpContext = 15057;
                    _multiSlot.HelpContext = 15058;
                    _limitMask.HelpContext = 15016;
                    break;
                case MeasMode.GsmEdgeEvo:
                    HelpContext = 11562;
                    this.Display.HelpContext = 3440;
                    _burst.HelpContext = 11559;
                    _riseAndFall.HelpContext = 11560;
                    _multiSlot.HelpContext = 11561;
                    _limitMask.HelpContext = 11516;
                    break;
                // Unreachable from the constructor, which only calls this method for the two GSM
                // modes.
                default:
                    Debug.Write("PvtViewDisplayPanelInfo.cs: Error, should not get here");
                    break;
            }

            // Set up the parameter collection for the oneOfN view select group
            OneOfNInfoList viewList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
			{
				_burst, _riseAndFall, _multiSlot
			});

            // Binding ties the selection state of the three view keys to "ViewSwitch", so exactly
            // one of them shows as active.
            viewList.BindParameter = _dataDictionary["ViewSwitch"] as IParameter;
            OneOfNInfoListCollection.Add(viewList);
        }
				
        /// <summary>
        /// For WiMAX modes, adds a scroll branch key which links to the Scroll panel.
        /// Also adds the Limit Mask softkey to the panel.
        /// </summary>
        /// <param name="res">The resource Manager</param>
        private void InitializePanel_WiMAX(ResourceManager res)
        {
            // WiMAX creates no view keys, so slots 1 to 3 stay empty and the limit mask keeps
            // position 4, as it has in GSM mode.
            _limitMask = SoftKeyInfoFactory.CreateInstance(_limitMask);
            _scroll = SoftKeyInfoFactory.CreateInstance(_scroll);

            _limitMask.SetPropertiesFromResource("PvTViewDisplay.LimitMask.", res);
            _limitMask.ButtonStyle = RotaryStyle.OnOff;
            _limitMask.HelpContext = 20709;
            _limitMask.Position = 4;
            _limitMask.AddElement("On", "Off");
            _limitMask.SelectedBooleanParameter = _dataDictionary["PVT_LimitMaskState"] as IBooleanParameter;

            _scroll.SetPropertiesFromResource("PvTViewDisplay.Scroll.", res);
            _scroll.ButtonStyle = BranchStyle.Normal;
            _scroll.HelpContext = 20763;
            _scroll.Position = 5;
            // The scroll panel is created on demand with OnTableScrollMenuActivated as its single
            // argument, and the scroll panel raises it with itself as sender.
            _scroll.BranchContext = new SoftPanelActivationInfo(typeof(ScrollPanelInfo), new object[] { new EventHandler(OnTableScrollMenuActivated) });
            
            Add(_limitMask);
            Add(_scroll);

            HelpContext = 20761;
        }
				
        /// <summary>
        /// Executes when a button on the Scroll panel is pressed.  This event handler
        /// subscribes the event provided from the HighLevelMeas to the corresponding buttons
        /// on the Scroll panel to post a marker-to-manual-marker-in-progress update to the graph
        /// display.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The arguements for this method.</param>
        private void OnTableScrollMenuActivated(object sender, EventArgs e)
        {
            // Any other sender is ignored.
            ScrollPanelInfo panel = sender as ScrollPanelInfo;
            if (panel != null)
            {
                // The handler from args[3] is attached to all six navigation buttons, so every
                // page or scroll press also reaches the measurement. Nothing here detaches it, so
                // a second activation of the same panel object would add it twice.
                panel.PrevPage_Btn.Click += _clickEventHandler;
                panel.NextPage_Btn.Click += _clickEventHandler;
                panel.ScrollUp_Btn.Click += _clickEventHandler;
                panel.ScrollDown_Btn.Click += _clickEventHandler;
                panel.FirstPage_Btn.Click += _clickEventHandler;
                panel.LastPage_Btn.Click += _clickEventHandler;

			    
				// Help for the scroll panel is set here and not in ScrollPanelInfo, so the WiMAX
				// PvT topics apply only when it is opened from this menu.
				panel.HelpContext = 20763;
				panel.PrevPage_Btn.HelpContext = 20710;
				panel.NextPage_Btn.HelpContext = 20711;
				panel.ScrollUp_Btn.HelpContext = 20712;
				panel.ScrollDown_Btn.HelpContext = 20713;
				panel.FirstPage_Btn.HelpContext = 20714;
				panel.LastPage_Btn.HelpContext = 20715;
            }
        }
    }
}
