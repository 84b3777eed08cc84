/*
 * Builds the IF Gain panel, which offers Auto, an optional Other entry for a numeric gain value,
 * and fixed Low and High gain choices. Initialize creates and styles the keys, wires their click
 * handlers and adds them to the panel, adding Other only when the IF path supports a gain offset.
 * It also installs OnActiveContext. The constructor then groups Other, Low and High in a one-of-N
 * list bound to the IF gain level parameter and gives each key its IfGainState value. Clicking a
 * key sets the IFGainAuto flag, true for Auto and false for the others, and Auto, Low and High
 * then return to the previous panel. OnActiveContext highlights the key that matches the stored
 * gain level.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Measurements.WlanEvm.Native;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// Represents the SoftkeyPanel to set up IF Gain
    /// </summary>
    public class IFGainPanelInfo : SoftPanelInfo
    {
        #region Constructor
        /// <summary>
        /// Constructor for IF Gain Panels
        /// </summary>
        public IFGainPanelInfo(IDataDictionary data)
            : base(data)
        {
            // Initialize must run first, because the group and the ButtonData assignments below
            // use the key fields it creates.
            Initialize();

            // Auto is left out of the group because it changes only the IFGainAuto flag, not the
            // gain level parameter.
            OneOfNInfoList selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_Other_Button, m_IFGainLowGain_Button, m_IFGainHighGain_Button });
            selections.BindParameter = data.SafeGet<IEnumParameter>(NameStrings.IfGainLevel);
            OneOfNInfoListCollection.Add(selections);

            // ButtonData gives the IfGainState value that each grouped key stands for in the bound
            // parameter, and OnActiveContext reads the same parameter back as an IfGainState.
            m_IFGainLowGain_Button.ButtonData = IfGainState.Low;
            m_IFGainHighGain_Button.ButtonData = IfGainState.High;
            m_Other_Button.ButtonData = IfGainState.Other;
        }
        #endregion
        
        //#########################################################################
        #region Click Event Methods
        private void AutoClick(object sender, EventArgs e)
        {
            // Turning auto on leaves the gain level parameter unchanged; only the flag is set
            // before the panel is left.
            IBooleanParameter autoParam = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            autoParam.Value = true;
            
            ExitToPreviousPage();
        }

        /// <summary>
        /// Other stays on this panel instead of exiting. It marks itself as the active function so
        /// its linked gain value can be entered, and it clears the Low and High highlights
        /// directly.
        /// </summary>
        private void OtherButtonClick(object sender, EventArgs e)
        {
            IBooleanParameter autoParam = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            autoParam.Value = false;

            m_Other_Button.KeyState = SoftKeyStates.ActiveFunctionSelected;
            m_IFGainLowGain_Button.KeyState = SoftKeyStates.ButtonUpNotSelected;
            m_IFGainHighGain_Button.KeyState = SoftKeyStates.ButtonUpNotSelected;
        }

        /// <summary>
        /// Low and High share this handler: picking a fixed gain turns auto off and then leaves the
        /// panel.
        /// </summary>
        private void SelectionClick(object sender, EventArgs e)
        {
            IBooleanParameter autoParam = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            autoParam.Value = false;

            ExitToPreviousPage();
        }
        #endregion

        /// <summary>
        /// The parent must be a SoftPanelContainer; with any other parent, the as cast yields null
        /// and the call throws a NullReferenceException.
        /// </summary>
        private void ExitToPreviousPage()
        {
            (ParentControl as SoftPanelContainer).Previous();
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            IEnumParameter autoSource = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.IfGainLevel);

            // Reads the stored level and highlights the matching key. Only Other also becomes the
            // panel's active function, because it alone carries an editable value. Any value
            // outside these three cases leaves every key state unchanged.
            switch( (IfGainState) autoSource.Value )
            {
                case IfGainState.Other:
                    m_Other_Button.KeyState = SoftKeyStates.ActiveFunctionSelected;
                    this.ActiveFunction = m_Other_Button;
                    break;
                case IfGainState.High:
                    m_IFGainHighGain_Button.KeyState = SoftKeyStates.ActiveFunctionSelected;
                    break;
                case IfGainState.Low:
                    m_IFGainLowGain_Button.KeyState = SoftKeyStates.ActiveFunctionSelected;
                    break;
            }
        }
        
        //#########################################################################
        #region Initialize
        private void Initialize()
        {
            #region Variable Definitions

            // All four keys are created up front, because the constructor's group and the click
            // handlers reference each of them, even when Other is not placed on the panel.
            m_Auto_Button = SoftKeyInfoFactory.CreateInstance(m_Auto_Button);
            m_Other_Button = SoftKeyInfoFactory.CreateInstance(m_Other_Button);
            m_IFGainLowGain_Button = SoftKeyInfoFactory.CreateInstance(m_IFGainLowGain_Button);
            m_IFGainHighGain_Button = SoftKeyInfoFactory.CreateInstance(m_IFGainHighGain_Button);

            #endregion

            #region Initialize Auto_Button

            m_Auto_Button.ButtonStyle = ImmediateActionStyle.ButtonUpNoIndicator;
            m_Auto_Button.KeyState = SoftKeyStates.ButtonUpNotSelected;
            m_Auto_Button.LabelText1 = "Auto";
            m_Auto_Button.Name = "m_Auto_Button";
            m_Auto_Button.HelpContext = 46367;
            m_Auto_Button.Click = new EventHandler(AutoClick);

            #endregion

            #region Initialize Other_Button

            m_Other_Button.ButtonStyle = ActiveOneOfNSelectionStyle.Menu;
            m_Other_Button.KeyState = SoftKeyStates.ButtonUpNotSelected;
            m_Other_Button.LabelText1 = "Other";
            m_Other_Button.Name = "Other";
            // Other edits the IF gain value parameter, which is fetched as a relative amplitude
            // parameter and passed as a plain IParameter.
            m_Other_Button.SelectedDataParameter = (IParameter) _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.IfGainValue);
            m_Other_Button.HelpContext = 46454;
            m_Other_Button.Click += new EventHandler(OtherButtonClick);

            #endregion

            #region Initialize IFGainLowGain_Button

            m_IFGainLowGain_Button.ButtonStyle = ImmediateActionStyle.Latch;
            m_IFGainLowGain_Button.KeyState = SoftKeyStates.ButtonUpNotSelected;
            m_IFGainLowGain_Button.LabelText1 = "Low Gain";
            m_IFGainLowGain_Button.SupplementalText = "(Best for Large";
            m_IFGainLowGain_Button.SupplementalText2 = "Signals)";
            m_IFGainLowGain_Button.Name = "m_IFGainLowGain_Button";
            m_IFGainLowGain_Button.HelpContext = 46368;
            // Low and High are both wired to SelectionClick; only Other runs its own handler,
            // which keeps the panel open.
            m_IFGainLowGain_Button.Click = new EventHandler(SelectionClick);

            #endregion

            #region Initialize IFGainHighGain_Button

            m_IFGainHighGain_Button.ButtonStyle = ImmediateActionStyle.ButtonUpNoIndicator;
            m_IFGainHighGain_Button.KeyState = SoftKeyStates.ButtonUpNotSelected;
            m_IFGainHighGain_Button.LabelText1 = "High Gain";
            m_IFGainHighGain_Button.SupplementalText = "(Best Noise Level)";
            m_IFGainHighGain_Button.Name = "m_IFGainHighGain_Button";
            m_IFGainHighGain_Button.HelpContext = 46368;
            m_IFGainHighGain_Button.Click = new EventHandler(SelectionClick);

            #endregion

            Add(this.m_Auto_Button);
            // Other is shown only when the IF path offers a gain offset, but it is still created,
            // styled and included in the selection group either way.
            if (IFPathStateHelpers.IsIFGainOffsetAvailable)
            {
                Add(this.m_Other_Button);
            }
            Add(this.m_IFGainLowGain_Button);
            Add(this.m_IFGainHighGain_Button);
            // The active-context handler is attached only after every key exists, because it sets
            // key states and the active function.
            ActiveContext = new EventHandler(OnActiveContext);

            this.Name = "IFGainPanelInfo";
            this.Title = "IF Gain";
            this.HelpContext = 46366;
        }
        #endregion
        #region Member Variables

        /// <summary>
        /// The keys are fields because the click handlers and OnActiveContext change their states
        /// after construction.
        /// </summary>
        private IImmediateActionSoftKeyInfo m_Auto_Button;
        private IOneOfNSelectionSoftKeyInfo m_IFGainLowGain_Button;
        private IOneOfNSelectionSoftKeyInfo m_IFGainHighGain_Button;
        private IActiveOneOfNSelectionSoftKeyInfo m_Other_Button;
        #endregion
    }
}
