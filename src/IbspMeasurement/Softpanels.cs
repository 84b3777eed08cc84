/*
 * Two soft panels for a measurement's front panel. SpanPanel holds five x-axis scaling keys, each
 * bound by name to a data dictionary parameter, and shows or hides them to match the result window
 * chosen in its view container. ViewDisplayPanel offers a Display branch key plus two view keys
 * grouped as a one-of-N choice over the "ViewSelect" parameter. In both panels, ConnectEvents
 * subscribes a handler and DisconnectEvents removes it. The constructors also call that handler
 * once so the keys match the current state before any event fires.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Measurements.BluetoothEnums;
using Agilent.SA.Utils;
using InstDataDictionary = Agilent.SA.InstInterfaces.IDataDictionary;

namespace Agilent.SA.Measurements.IbspMeasurement
{
    // SoftpanelInfo that right hand panel info
    public class SpanPanel : SoftPanelInfo
    {
        // Constructor
        public SpanPanel(InstDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // The direct cast throws if args[0] is not an IbspMeasViewContainer. It must be stored
            // before InitializeKeys, because WindowChanged reads m_vc.CurrentWindow.
            m_vc = (IbspMeasViewContainer)args[0];
            InitializeKeys();

            // InitializeKeys already ran WindowChanged, which picks the active key for the current
            // result window, so the span key is made active only when it is the shown key.
            if (m_vc.CurrentWindow == ResultWindow.SlotTime)
                this.ActiveFunction = m_spanKey;
            this.Name = "SpanPanel";
            this.Title = SoftpanelResources.XScale;
            this.HelpContext = 42354;
        }

        private void InitializeKeys()
        {
            // Every key here follows one pattern: create it, set style, help page, label, name and
            // position slot, bind it to a parameter fetched by name, start it hidden, then add it
            // to the panel.
            m_spanKey = SoftKeyInfoFactory.CreateInstance(m_spanKey);
            m_spanKey.ButtonStyle = ActiveFunctionStyle.ValueAndUnit1;
            m_spanKey.HelpContext = 42355;
            m_spanKey.LabelText1 = SoftpanelResources.Span;
            m_spanKey.Name = "m_spanKey";
            m_spanKey.Position = 0;
            // The key shows and edits the "Span" parameter taken from the data dictionary with
            // SafeGet.
            m_spanKey.SelectedDataParameter = this._dataDictionary.SafeGet<IParameter>("Span");
            // Keys start hidden; the WindowChanged call at the end of InitializeKeys decides which
            // ones appear.
            m_spanKey.Visible = false;
            this.Add(m_spanKey);

            m_XRefLevelKey = SoftKeyInfoFactory.CreateInstance(m_XRefLevelKey);
            m_XRefLevelKey.ButtonStyle = ActiveFunctionStyle.ValueAndUnit1;
            m_XRefLevelKey.HelpContext = 42356;
            m_XRefLevelKey.LabelText1 = IbspResources.XRefValueSoftkey;
            m_XRefLevelKey.Name = "m_XRefLevelKey";
            m_XRefLevelKey.Position = 1;
            m_XRefLevelKey.SelectedDataParameter = this._dataDictionary.SafeGet<IParameter>("XReferenceValue");
            m_XRefLevelKey.Visible = false;
            this.Add(m_XRefLevelKey);

            m_XScalePerDivKey = SoftKeyInfoFactory.CreateInstance(m_XScalePerDivKey);
            m_XScalePerDivKey.ButtonStyle = ActiveFunctionStyle.ValueAndUnit1;
            m_XScalePerDivKey.HelpContext = 42357;
            m_XScalePerDivKey.LabelText1 = IbspResources.XScalePerDivSoftkey;
            m_XScalePerDivKey.Name = "m_XScalePerDivKey";
            m_XScalePerDivKey.Position = 2;
            m_XScalePerDivKey.SelectedDataParameter = this._dataDictionary.SafeGet<IParameter>("XScalePerDivision");
            m_XScalePerDivKey.Visible = false;
            this.Add(m_XScalePerDivKey);

            m_RefPosition_Btn = SoftKeyInfoFactory.CreateInstance(m_RefPosition_Btn);
            // Rotary keys step through the elements added below, each pairing a short label with
            // the value written to the bound parameter.
            m_RefPosition_Btn.ButtonStyle = RotaryStyle.AlwaysDisplayName;
            m_RefPosition_Btn.HelpContext = 42358;
            m_RefPosition_Btn.LabelText1 = SoftpanelResources.ReferencePosition;
            m_RefPosition_Btn.Name = "m_RefPosition";
            m_RefPosition_Btn.Position = 3;
            // add the appropriate enums for the rotary key
            m_RefPosition_Btn.AddElement("Left", XRefPosition.Left);
            m_RefPosition_Btn.AddElement("Ctr", XRefPosition.Center);
            m_RefPosition_Btn.AddElement("Right", XRefPosition.Right);
            // Left, Ctr and Right map to XRefPosition values stored in the "XRefPosition_RfEnv"
            // enum parameter.
            m_RefPosition_Btn.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
            m_RefPosition_Btn.Visible = false;
            this.Add(m_RefPosition_Btn);

            m_AutoScaling_Btn = SoftKeyInfoFactory.CreateInstance(m_AutoScaling_Btn);
            m_AutoScaling_Btn.ButtonStyle = RotaryStyle.AlwaysDisplayValue;
            m_AutoScaling_Btn.LabelText1 = SoftpanelResources.AutoScaling;
            m_AutoScaling_Btn.HelpContext = 42359;
            // On writes true and Off writes false into the "XAutoScale_RfEnv" boolean parameter.
            m_AutoScaling_Btn.AddElement("On", true);
            m_AutoScaling_Btn.AddElement("Off", false);
            m_AutoScaling_Btn.Position = 4;
            m_AutoScaling_Btn.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("XAutoScale_RfEnv");
            m_AutoScaling_Btn.Visible = false;
            this.Add(m_AutoScaling_Btn);

            // Runs the visibility switch once against the current window so the panel is right
            // before any ResultWindowChanged event arrives.
            WindowChanged(this, EventArgs.Empty);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Removal in DisconnectEvents works with a new delegate because delegates for the same
            // method on the same object compare equal.
            m_vc.ResultWindowChanged += new EventHandler(WindowChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_vc.ResultWindowChanged -= new EventHandler(WindowChanged);
        }

        /// <summary>
        /// RfPacketTiming and any other window show the four reference, scale, position and
        /// auto-scale keys and hide span. SlotTime shows only span. The windows differ in focus:
        /// RfPacketTiming makes the reference value key active, SlotTime makes span active, and the
        /// default case clears the view container's active function.
        /// </summary>
        private void WindowChanged(object sender, EventArgs e)
        {
            switch (m_vc.CurrentWindow)
            {
                case ResultWindow.RfPacketTiming:
                    m_spanKey.Visible = false;
                    m_XRefLevelKey.Visible = true;
                    m_XScalePerDivKey.Visible = true;
                    m_RefPosition_Btn.Visible = true;
                    m_AutoScaling_Btn.Visible = true;
                    this.ActiveFunction = m_XRefLevelKey;
                    break;
                case ResultWindow.SlotTime:
                    m_spanKey.Visible = true;
                    m_XRefLevelKey.Visible = false;
                    m_XScalePerDivKey.Visible = false;
                    m_RefPosition_Btn.Visible = false;
                    m_AutoScaling_Btn.Visible = false;
                    this.ActiveFunction = m_spanKey;
                    break;
                default:
                    m_spanKey.Visible = false;
                    m_XRefLevelKey.Visible = true;
                    m_XScalePerDivKey.Visible = true;
                    m_RefPosition_Btn.Visible = true;
                    m_AutoScaling_Btn.Visible = true;
                    // No key of this panel is made active for other windows, so any active
                    // function left from before is cleared.
                    m_vc.ActiveFunction.Clear();
                    break;
            }
        }

        private IbspMeasViewContainer m_vc;
        private IActiveFunctionSoftKeyInfo m_spanKey;
        private IActiveFunctionSoftKeyInfo m_XScalePerDivKey;
        private IActiveFunctionSoftKeyInfo m_XRefLevelKey;
        private IRotarySoftKeyInfo m_RefPosition_Btn;
        private IRotarySoftKeyInfo m_AutoScaling_Btn;
    }

    public class ViewDisplayPanel : SoftPanelInfo
    {
        public ViewDisplayPanel(Agilent.SA.InstInterfaces.IDataDictionary dd, object[] args)
            : base(dd, args)
        {

            //get values from dd and store them in local variables
            if (args[0] != null)
            {
                // The "as" cast leaves the field null when args[0] is not a
                // MeasurementViewContainer, and a null args[0] skips the assignment too; the value
                // is passed on when the Display branch opens.
                m_viewContainer = args[0] as MeasurementViewContainer;
            }
            // Caches the "MeasMethod" parameter that ConnectEvents and DisconnectEvents subscribe
            // to.
            InitializeObjests();
            //initial setup for measuremnt panel, ie
            //soft key definitions and handler implementations.
            InitializePanel();
            // Called after InitializePanel because it writes m_RFEnvelope.Enabled; a null
            // EventArgs is passed since the handler ignores it.
            MeasMethodChanged(this, null);
            // Groups the two view keys as a one-of-N choice; each key's ButtonData holds the
            // ViewSelect value it stands for.
            OneOfNInfoList group = new OneOfNInfoList(
                m_RFEnvelope,
                m_RfSpectrum);
            // The "as" cast gives null if "ViewSelect" is not an enum parameter.
            group.BindParameter = _dataDictionary["ViewSelect"] as IEnumParameter;
            OneOfNInfoListCollection.Add(group);

            //These are properties applying to the soft panel its
            //self, tat appear in the upper left corner of the SA
            //display when indicated by an analyzer mode
            Name = @"ViewDisplayPanel";
            Title = SoftpanelResources.ViewDisplayTitle;
            HelpContext = 42370; //Help button will invoke this page

        }

        private void InitializeObjests()
        {
            // Initialize local variables
            m_measMethod = _dataDictionary[@"MeasMethod"] as IEnumParameter;
        }

        // Initializes the contents of this panel.
        private void InitializePanel()
        {
            //reference the local controls with the dd
            // 1st level Softkeys
            m_Display = SoftKeyInfoFactory.CreateInstance(m_Display);
            m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
            m_RfSpectrum = SoftKeyInfoFactory.CreateInstance(m_RfSpectrum);


            //set the paramaters of the controls
            // Create the "Display" branch key
            m_Display.BranchContext = new SoftPanelActivationInfo(typeof(DisplayPanelInfo), _dataDictionary, m_viewContainer);
            m_Display.ButtonStyle = BranchStyle.Display;
            m_Display.Enabled = true;
            m_Display.LabelText1 = @"Display";
            m_Display.Name = @"m_Display";
            m_Display.Position = 0;
            m_Display.Visible = true;
            m_Display.HelpContext = 3440;

            // Create the One of N action keys for the view selection
            m_RFEnvelope.ButtonStyle = ImmediateActionStyle.ValueOnly;
            m_RFEnvelope.KeyState = SoftKeyStates.Normal;
            // The ViewSelect value this key represents within the one-of-N group.
            m_RFEnvelope.ButtonData = ViewSelect.RFEnvelope;
            
            m_RFEnvelope.LabelText1 = IbspResources.RFEnvelope;
            m_RFEnvelope.Name = "m_RFEnvelope";
            m_RFEnvelope.HelpContext = 42373;


            m_RfSpectrum.ButtonStyle = ImmediateActionStyle.ValueOnly;
            m_RfSpectrum.KeyState = SoftKeyStates.Normal;
            m_RfSpectrum.ButtonData = ViewSelect.RfSpectrum;
            
            m_RfSpectrum.LabelText1 = IbspResources.RfSpectrum;
            m_RfSpectrum.Name = "m_RfSpectrum";
            m_RfSpectrum.HelpContext = 42374;


            m_RFEnvelope.UserEnabled = true;

            // Layout the panel
            // 1st level Softkeys
            this.Add(m_Display);
            this.Add(m_RFEnvelope);
            this.Add(m_RfSpectrum);
            
        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_measMethod.AfterValueChanged += new EventHandler(MeasMethodChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.m_measMethod.AfterValueChanged -= new EventHandler(MeasMethodChanged);
        }

        private void MeasMethodChanged(object sender, EventArgs e)
        {
            // Reads the parameter again by name rather than using m_measMethod, then casts its
            // value to MeasureMethod.
            IEnumParameter param = this._dataDictionary.SafeGet("MeasMethod") as IEnumParameter;
            switch ((MeasureMethod)param.Value)
            {
                // The FreqHopping case and every other method both set RF Envelope enabled.
                case MeasureMethod.FreqHopping:
                    m_RFEnvelope.Enabled = true;
                    break;
                default:
                    m_RFEnvelope.Enabled = true;
                    break;

            }
        }


        // Local data items
        private IBranchSoftKeyInfo m_Display;
        private IOneOfNSelectionSoftKeyInfo m_RFEnvelope;
        private IOneOfNSelectionSoftKeyInfo m_RfSpectrum;
        /// <summary>
        /// Held only to attach and detach MeasMethodChanged.
        /// </summary>
        private IEnumParameter m_measMethod = null;

        /// <summary>
        /// May be null when args[0] was null or of another type.
        /// </summary>
        MeasurementViewContainer m_viewContainer;
    }
}
