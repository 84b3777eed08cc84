/*
 * Builds the IF gain soft panel: an Auto key plus three mutually exclusive gain keys (Autorange,
 * Low Gain, High Gain). The constructor sets the panel's identity, then CreateKeys builds and
 * configures every key, AddKeys places them on the panel, and only then is the disabled-click
 * handler attached. The three gain keys are grouped in one one-of-N list bound to the "WAV_IFGain"
 * enum parameter, and each key carries the AutoIfGainState value it stands for. The Auto key is
 * bound separately to the "IFGainAuto" boolean parameter.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Vsa;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Waveform
{
    /// <summary>
    /// Contains soft panel keys for controlling IFGain.
    /// </summary>
    public class IFGainPanelInfo : SoftPanelInfo
    {
        private IAutoSoftKeyInfo _Auto_Button;
        private IOneOfNSelectionSoftKeyInfo _IFGainAutoRange_Button;
        private IOneOfNSelectionSoftKeyInfo _IFGainLowGain_Button;
        private IOneOfNSelectionSoftKeyInfo _IFGainHighGain_Button;
        /// <summary>
        /// Constructor for IFGain panel.
        /// </summary>
        /// <param name="data">The data dictionary which contains the application's parameters</param>
        public IFGainPanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "IFGainPanelInfo";
            Title = SoftpanelResources.IfGainTitle;
            HelpContext = 9554;

            // CreateKeys must run first: AddKeys skips any key that is still null, and the
            // subscription below would throw a NullReferenceException on a null autorange key.
            CreateKeys();
            // AddKeys is virtual and is called from this constructor, so a derived override runs
            // before the derived class's own constructor body.
            AddKeys();

            // Clicking the autorange key while it is disabled posts an advisory message instead of
            // changing the gain.
            _IFGainAutoRange_Button.DisabledClick += new EventHandler(AutorangeButton_DisabledClick);
        }

        /// <summary>
        /// Create every key as a SoftKeyInfo and perform basic initialization (order of creation does not matter)
        /// </summary>
        private void CreateKeys()
        {
            _Auto_Button = SoftKeyInfoFactory.CreateInstance(_Auto_Button);
            _IFGainAutoRange_Button = SoftKeyInfoFactory.CreateInstance(_IFGainAutoRange_Button);
            _IFGainLowGain_Button = SoftKeyInfoFactory.CreateInstance(_IFGainLowGain_Button);
            _IFGainHighGain_Button = SoftKeyInfoFactory.CreateInstance(_IFGainHighGain_Button);

            // The group can only be built after the three keys exist, because it is given the
            // instances themselves. Pressing one key selects it and deselects the other two.
            OneOfNInfoList oneOfNIfGain = new OneOfNInfoList(_IFGainAutoRange_Button, _IFGainLowGain_Button, _IFGainHighGain_Button);
            // This is a direct cast, so a dictionary value of another type throws
            // InvalidCastException.
            oneOfNIfGain.BindParameter = (IEnumParameter)_dataDictionary.SafeGet("WAV_IFGain");
            OneOfNInfoListCollection.Add(oneOfNIfGain);


            // These values tie each key to one state of the enum parameter bound to the group
            // above.
            _IFGainAutoRange_Button.ButtonData = AutoIfGainState.FollowSignal;
            _IFGainLowGain_Button.ButtonData = AutoIfGainState.LowGainForLargeSignal;
            _IFGainHighGain_Button.ButtonData = AutoIfGainState.HighGainForLowNoise;


            _Auto_Button.ButtonStyle = ImmediateActionStyle.DiscreteWord;
            _Auto_Button.KeyState = SoftKeyStates.Available;
            _Auto_Button.SetMultilineLabels(SoftpanelResources.Auto);
            _Auto_Button.Name = "m_Auto_Button";
            _Auto_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            // The Auto key follows the "IFGainAuto" boolean rather than the one-of-N group, so it
            // is not exclusive with the gain keys.
            _Auto_Button.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            _Auto_Button.SelectedKeyState = true;
            _Auto_Button.HelpContext = 9528;

            _IFGainAutoRange_Button.ButtonStyle = ImmediateActionStyle.PreferredChoice;
            _IFGainAutoRange_Button.KeyState = SoftKeyStates.Available;
            _IFGainAutoRange_Button.SetMultilineLabels(SoftpanelResources.Autorange);
            _IFGainAutoRange_Button.SetMultilineSupplemental(SoftpanelResources.SlowerFollowsSignals);
            _IFGainAutoRange_Button.Name = "m_IFGainAutoRange_Button";
            _IFGainAutoRange_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _IFGainAutoRange_Button.HelpContext = 9529;

            _IFGainLowGain_Button.ButtonStyle = ImmediateActionStyle.PreferredChoice;
            _IFGainLowGain_Button.KeyState = SoftKeyStates.Available;
            _IFGainLowGain_Button.SetMultilineLabels(SoftpanelResources.LowGain);
            _IFGainLowGain_Button.SetMultilineSupplemental(SoftpanelResources.BestforLargeSignals);
            _IFGainLowGain_Button.Name = "m_IFGainLowGain_Button";
            _IFGainLowGain_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _IFGainLowGain_Button.HelpContext = 9529;

            // Only the High Gain key uses this style; Autorange and Low Gain both use
            // PreferredChoice.
            _IFGainHighGain_Button.ButtonStyle = ImmediateActionStyle.PreferredAlterenate;
            _IFGainHighGain_Button.KeyState = SoftKeyStates.Available;
            _IFGainHighGain_Button.SetMultilineLabels(SoftpanelResources.HighGain);
            _IFGainHighGain_Button.SetMultilineSupplemental(SoftpanelResources.BestNoiseLevelSupp);
            _IFGainHighGain_Button.Name = "m_IFGainHighGain_Button";
            _IFGainHighGain_Button.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _IFGainHighGain_Button.HelpContext = 9529;
        }

        /// <summary>
        /// Add the keys to the panel
        /// </summary>
        protected virtual void AddKeys()
        {
            // Keys are added in the order Auto, Autorange, Low Gain, High Gain, and any key that
            // is null is skipped rather than passed to Add.
            if (_Auto_Button != null)
            {
                Add(_Auto_Button);
            }

            if (_IFGainAutoRange_Button != null)
            {
                Add(_IFGainAutoRange_Button);
            }

            if (_IFGainLowGain_Button != null)
            {
                Add(_IFGainLowGain_Button);
            }

            if (_IFGainHighGain_Button != null)
            {
                Add(_IFGainHighGain_Button);
            }
        }

        /// <summary>
        /// Runs only through the DisabledClick subscription made in the constructor.
        /// </summary>
        private void AutorangeButton_DisabledClick(object sender, EventArgs e)
        {
            // The message service is looked up again on every disabled click rather than being
            // stored in a field.
            IMessageService messages = InstrumentServiceProvider.GetService<IMessageService>();

            string autoRange = MessageResource.Common_IFGainAutorangeWithDBus;
            messages.PostAdvisoryMsg(autoRange);
        }
    }
}
