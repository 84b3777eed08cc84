/*
 * Builds the soft-key panels that set inputs for the noise figure uncertainty calculator: noise
 * source, noise source frequency, external preamp, and the DUT input, DUT output and noise source
 * match panels. Each constructor creates its keys and binds them to parameters fetched from the
 * data dictionary with SafeGet. Where a key's state or label depends on a parameter, an
 * "AfterValueChanged" handler is registered through AddEventInfo to update it. The noise source
 * and preamp panels group their keys into a OneOfNInfoList bound to an enum parameter. The enable
 * state of each panel's Auto key follows instrument-state booleans. MatchPanelInfoBase is a
 * template: its constructor calls virtual hooks in a fixed order, and the three derived match
 * panels fill those hooks in.
 */
using System;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.InstInterfaces.DataElements;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.SCPI;
using Agilent.SA.Shared;
using Agilent.SA.Physics;
using Agilent.SA.Measurements.Soa.Activate;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// The Uncertainty Calc Noise Source panel.
    /// </summary>
    public class UncertaintyCalcNoiseSourcePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Choice keys for the bound enum parameter, in slots 0 to 4. They stay null until
        /// CreateSoftKeys runs.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_AutoSnsKey;
        private IOneOfNSelectionSoftKeyInfo m_ManualKey;
        private IOneOfNSelectionSoftKeyInfo m_A346AKey;
        private IOneOfNSelectionSoftKeyInfo m_A346BKey;
        private IOneOfNSelectionSoftKeyInfo m_A346CKey;
        /// <summary>
        /// Read from the dictionary by a literal name rather than a NameStrings constant. Together
        /// with m_NoneSourcePreference below, it decides whether the Auto(SNS) choice may be
        /// picked.
        /// </summary>
        private IBooleanParameter m_SnsAttached;
        private IEnumParameter m_NoiseSourcePreference;
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">The instrument data dictionary</param>
        public UncertaintyCalcNoiseSourcePanelInfo(IDataDictionary dic) : base(dic)
        {
            Title = "Noise Source";
            HelpContext = 57005;
            // Must run before the list is built and the ButtonData is assigned below, since those
            // lines dereference the key fields, which are null until CreateSoftKeys fills them.
            CreateSoftKeys();

            m_SnsAttached = dic.SafeGet<IBooleanParameter>("SNS Attached");
            m_NoiseSourcePreference = dic.SafeGet<IEnumParameter>(NameStrings.NoiseSourcePreference);

            // Groups the five keys as one selection set. Each key's ButtonData is the enum value
            // that the bound parameter takes when that key is chosen.
            OneOfNInfoList list = new OneOfNInfoList(m_AutoSnsKey, m_ManualKey, m_A346AKey, m_A346BKey, m_A346CKey);
            this.m_AutoSnsKey.ButtonData = NoiseFigureEnums.UncertaintyCalcNoiseSource.AutoSns;
            this.m_ManualKey.ButtonData = NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual;
            this.m_A346AKey.ButtonData = NoiseFigureEnums.UncertaintyCalcNoiseSource.A346A;
            this.m_A346BKey.ButtonData = NoiseFigureEnums.UncertaintyCalcNoiseSource.A346B;
            this.m_A346CKey.ButtonData = NoiseFigureEnums.UncertaintyCalcNoiseSource.A346C;

            // Overrides the Enabled = true set in CreateSoftKeys. For example, SNS attached but a
            // preference other than SNS gives false, so Auto(SNS) is disabled. The same expression
            // is repeated in NoiseSourceStateChanged; keep the two identical if either changes.
            this.m_AutoSnsKey.Enabled = m_SnsAttached.Value && (NoiseFigureEnums.NFNoiseSourceType)this.m_NoiseSourcePreference.Value == NoiseFigureEnums.NFNoiseSourceType.SNS;
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSource);
            this.OneOfNInfoListCollection.Add(list);

            // One handler instance serves both parameters because the enable condition reads both;
            // a change to either recomputes the same result.
            EventHandler handler = new EventHandler(NoiseSourceStateChanged);
            AddEventInfo(m_SnsAttached, handler, "AfterValueChanged", true);
            AddEventInfo(m_NoiseSourcePreference, handler, "AfterValueChanged", true);
        }

        #endregion //Constructor
        /// <summary>
        /// Ignores sender and args and recomputes the Auto(SNS) enable state from the current
        /// values of both parameters.
        /// </summary>
        private void NoiseSourceStateChanged(object sender, EventArgs e)
        {
            m_AutoSnsKey.Enabled = m_SnsAttached.Value && (NoiseFigureEnums.NFNoiseSourceType)this.m_NoiseSourcePreference.Value == NoiseFigureEnums.NFNoiseSourceType.SNS;
        } //NoiseSourceStateChanged

        /// <summary>
        /// ConnectEvents override
        /// </summary>
        protected override void ConnectEvents()
        {
            // Base wiring runs first. The extra step below depends only on the panel's parent
            // control.
            base.ConnectEvents();

            // The as-cast yields null when the parent is not a SoftPanelContainer; the
            // active-function update is then skipped without error.
            SoftPanelContainer container = SoftPanel.ParentControl as SoftPanelContainer;
            if (container != null)
            {
                var acf = container.ActiveFunction;
                // Points the container's active function at the same enum parameter that the key
                // list is bound to in the constructor.
                acf.SelectedObject = this._dataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSource);
            }

        } //ConnectEvents

        #region SoftKeys
        private void CreateSoftKeys()
        {
            // The still-null field is passed to the factory and the returned instance is cast back
            // to the key interface. The same pattern is used for every key in this file.
            m_AutoSnsKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_AutoSnsKey);
            m_AutoSnsKey.ButtonStyle = ImmediateActionStyle.Normal;
            m_AutoSnsKey.Enabled = true;
            m_AutoSnsKey.KeyState = SoftKeyStates.Normal;
            m_AutoSnsKey.SetMultilineLabels("Auto(SNS)");
            m_AutoSnsKey.Name = "m_AutoSnsKey";
            m_AutoSnsKey.Position = 0;
            // Only the Auto(SNS) key sets UserEnabled true; the other four noise source keys set
            // it false.
            m_AutoSnsKey.UserEnabled = true;
            m_AutoSnsKey.Visible = true;
            m_AutoSnsKey.HelpContext = 57005;
            Add(m_AutoSnsKey);

            // Slot 1. Unlike Auto(SNS) and A346A, no ButtonStyle is assigned here, so the
            // factory's value stands.
            m_ManualKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_ManualKey);
            m_ManualKey.Enabled = true;
            m_ManualKey.KeyState = SoftKeyStates.Normal;
            m_ManualKey.SetMultilineLabels("Manual");
            m_ManualKey.Name = "m_ManualKey";
            m_ManualKey.Position = 1;
            m_ManualKey.UserEnabled = false;
            m_ManualKey.Visible = true;
            m_ManualKey.HelpContext = 57005;
            Add(m_ManualKey);

            // Slots 2 to 4 hold the A346A, A346B and A346C choices, each sharing the panel's help
            // context.
            m_A346AKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_A346AKey);
            m_A346AKey.ButtonStyle = ImmediateActionStyle.Normal;
            m_A346AKey.Enabled = true;
            m_A346AKey.KeyState = SoftKeyStates.Normal;
            m_A346AKey.SetMultilineLabels("A346A");
            m_A346AKey.Name = "m_A346AKey";
            m_A346AKey.Position = 2;
            m_A346AKey.UserEnabled = false;
            m_A346AKey.Visible = true;
            m_A346AKey.HelpContext = 57005;
            Add(m_A346AKey);

            m_A346BKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_A346BKey);
            m_A346BKey.Enabled = true;
            m_A346BKey.KeyState = SoftKeyStates.Normal;
            m_A346BKey.SetMultilineLabels("A346B");
            m_A346BKey.Name = "m_A346BKey";
            m_A346BKey.Position = 3;
            m_A346BKey.UserEnabled = false;
            m_A346BKey.Visible = true;
            m_A346BKey.HelpContext = 57005;
            Add(m_A346BKey);

            m_A346CKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_A346CKey);
            m_A346CKey.Enabled = true;
            m_A346CKey.KeyState = SoftKeyStates.Normal;
            m_A346CKey.SetMultilineLabels("A346C");
            m_A346CKey.Name = "m_A346CKey";
            m_A346CKey.Position = 4;
            m_A346CKey.UserEnabled = false;
            m_A346CKey.Visible = true;
            m_A346CKey.HelpContext = 57005;
            Add(m_A346CKey);
        } //CreateSoftKeys
        #endregion //SoftKeys
    } // end of UncertaintyCalcNoiseSourcePanelInfo class

    /// <summary>
    /// The Uncertainty Calc noise source frequency panel.
    /// </summary>
    public class UncertaintyCalcNSFreqPanelInfo : SoftPanelInfo
    {
        #region Soft Key Declarations

        private IActiveFunctionSoftKeyInfo m_NsFreqKey;

        #endregion //Soft Key Declarations

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">The instrument data dictionary</param>
        public UncertaintyCalcNSFreqPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "NS Freq";
            HelpContext = 57006;

            // A single active-function key edits the noise source frequency parameter directly;
            // the panel has no selection list.
            m_NsFreqKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_NsFreqKey);
            m_NsFreqKey.ButtonStyle = ActiveFunctionStyle.Normal;
            m_NsFreqKey.Name = "m_NsFreqKey";
            m_NsFreqKey.Position = 0;
            m_NsFreqKey.SetMultilineLabels("NS Frequency");
            m_NsFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.UncertaintyCalcNoiseSourceFreq);
            m_NsFreqKey.HelpContext = 57006;
            Add(m_NsFreqKey);

            // Makes this key the panel's active function, so the frequency parameter is the one
            // edited when the panel opens.
            ActiveFunction = m_NsFreqKey;
        }
        #endregion //Constructor

    } // end of UncertaintyCalcNSFreqPanelInfo class

    /// <summary>
    /// The UncertCalc External Preamp panel.
    /// </summary>
    public class UncertCalcExtPreampPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Choice keys for the external preamp enum, in slots 0 to 2, created in CreateSoftKeys
        /// before any use.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_AutoKey;
        private IOneOfNSelectionSoftKeyInfo m_ManualKey;
        private IOneOfNSelectionSoftKeyInfo m_NoneKey;
        /// <summary>
        /// Boolean read by a literal dictionary name. Its value alone drives whether the Auto key
        /// is enabled.
        /// </summary>
        private IBooleanParameter m_UsbPaConnected;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">The instrument data dictionary</param>
        public UncertCalcExtPreampPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Ext Preamp";
            HelpContext = 57009;
            CreateSoftKeys();
            // Must be fetched before the direct handler call below, which dereferences this field.
            this.m_UsbPaConnected = dic.SafeGet<IBooleanParameter>("External Usb Preamp Connected");

            OneOfNInfoList list = new OneOfNInfoList(m_AutoKey, m_ManualKey, m_NoneKey);
            this.m_AutoKey.ButtonData = NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto;
            this.m_ManualKey.ButtonData = NoiseFigureEnums.UncertaintyCalcExtPreamp.Manual;
            this.m_NoneKey.ButtonData = NoiseFigureEnums.UncertaintyCalcExtPreamp.None;            
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreamp);

            // A direct call, not an event, so the Auto key's enable state matches the current
            // connection at construction and replaces the Enabled = true set in CreateSoftKeys.
            this.UsbPAConnectionValueChanged(this.m_UsbPaConnected, EventArgs.Empty);

            this.OneOfNInfoListCollection.Add(list);
            EventHandler handler = new EventHandler(UsbPAConnectionValueChanged);
            AddEventInfo(this.m_UsbPaConnected, handler, "AfterValueChanged", true);
        }
        #endregion //Constructor

        /// <summary>
        /// Copies the connection boolean into the Auto key's Enabled: connected gives enabled,
        /// disconnected gives disabled. Sender and args are not read.
        /// </summary>
        private void UsbPAConnectionValueChanged(object sender, EventArgs e)
        {
            this.m_AutoKey.Enabled = this.m_UsbPaConnected.Value;
        }

        #region SoftKeys
        private void CreateSoftKeys()
        {
            m_AutoKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_AutoKey);
            m_AutoKey.ButtonStyle = ImmediateActionStyle.Normal;
            m_AutoKey.Enabled = true;
            m_AutoKey.KeyState = SoftKeyStates.Normal;
            m_AutoKey.SetMultilineLabels("Auto");
            m_AutoKey.Name = "m_AutoKey";
            m_AutoKey.Position = 0;
            // As on the noise source panel, only the Auto key is UserEnabled; Manual and None set
            // it false.
            m_AutoKey.UserEnabled = true;
            m_AutoKey.Visible = true;
            m_AutoKey.HelpContext = 57009;
            Add(m_AutoKey);

            m_ManualKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_ManualKey);
            m_ManualKey.ButtonStyle = ImmediateActionStyle.Normal;
            m_ManualKey.Enabled = true;
            m_ManualKey.KeyState = SoftKeyStates.Normal;
            m_ManualKey.SetMultilineLabels("Manual");
            m_ManualKey.Name = "m_ManualKey";
            m_ManualKey.Position = 1;
            m_ManualKey.UserEnabled = false;
            m_ManualKey.Visible = true;
            m_ManualKey.HelpContext = 57009;
            Add(m_ManualKey);

            m_NoneKey = (IOneOfNSelectionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_NoneKey);
            m_NoneKey.ButtonStyle = ImmediateActionStyle.Normal;
            m_NoneKey.Enabled = true;
            m_NoneKey.KeyState = SoftKeyStates.Normal;
            m_NoneKey.SetMultilineLabels("None");
            m_NoneKey.Name = "m_NoneKey";
            m_NoneKey.Position = 2;
            m_NoneKey.UserEnabled = false;
            m_NoneKey.Visible = true;
            m_NoneKey.HelpContext = 57009;
            Add(m_NoneKey);
        } //CreateSoftKeys
        #endregion //SoftKeys
    } // end of UncertCalcExtPreampPanelInfo class

    /// <summary>
    /// Base class for UncertCalc DUT In, DUT Out, AND NS match panels.
    /// </summary>
    public class MatchPanelInfoBase : SoftPanelInfo
    {
        #region Data Members
        /// <summary>
        /// Set only by a derived CreateMatchKey. It stays null if a subclass does not override that
        /// method.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_MatchKey;

        protected IBranchSoftKeyInfo m_SpecStyleKey;
        protected IBranchSoftKeyInfo m_DistKey;

        /// <summary>
        /// Dictionary names and help IDs that derived AssignParametersAndHelpIDs fills in. The base
        /// class leaves them at null and zero.
        /// </summary>
        protected string m_SpecStyleNameString;
        protected string m_DistributionNameString;

        protected int m_SpecStyleHelpID;
        protected int m_DistHelpID;

        /// <summary>
        /// Enum parameters whose changes rewrite the supplemental text on the Spec Style and
        /// Distribution keys.
        /// </summary>
        protected IEnumParameter m_SpecStyle;
        protected IEnumParameter m_Dist;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">The instrument data dictionary</param>
        public MatchPanelInfoBase(IDataDictionary dic)
            : base(dic)
        {

            // Virtual call from the base constructor. The derived override runs before the derived
            // constructor body, so it may only set these base fields. It must come first because
            // CreateSpecStyleAndDistKey copies the name strings and help IDs into branch contexts
            // and help contexts when the keys are created.
            AssignParametersAndHelpIDs();

            this.CreateMatchKey();
            this.CreateSpecStyleAndDistKey();

            // Guards subclasses that do not override CreateMatchKey, where m_MatchKey is still
            // null.
            if (m_MatchKey != null)
            {
                ActiveFunction = m_MatchKey;
            }
            // Fetched after the keys exist because the handlers registered next write to
            // m_SpecStyleKey and m_DistKey.
            this.m_SpecStyle = dic.SafeGet<IEnumParameter>(m_SpecStyleNameString);
            this.m_Dist = dic.SafeGet<IEnumParameter>(m_DistributionNameString);

            // No direct initial call is made here. The keys start with the "Fixed" supplemental
            // text set in CreateSpecStyleAndDistKey.
            this.AddEventInfo(m_SpecStyle, new EventHandler(SpecStyleValueChanged), "AfterValueChanged", true);
            this.AddEventInfo(m_Dist, new EventHandler(DistValueChanged), "AfterValueChanged", true);

        } // end of MatchPanelInfoBase constructor

        #endregion //Constructor
        #region Soft Keys

        /// <summary>
        /// Empty hook. Overrides create the match key in slot 0 and assign it to m_MatchKey.
        /// </summary>
        protected virtual void CreateMatchKey()
        {
        } // end of CreateMatchKey

        /// <summary>
        /// Empty hook. Overrides must set the two name strings and the two help IDs that the key
        /// creation depends on.
        /// </summary>
        protected virtual void AssignParametersAndHelpIDs()
        {
        } // end of AssignParametersAndHelpIDs()

        /// <summary>
        /// Uses slots 1 and 2, leaving slot 0 for the match key.
        /// </summary>
        protected virtual void CreateSpecStyleAndDistKey()
        {
            m_SpecStyleKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_SpecStyleKey);
            m_SpecStyleKey.ButtonStyle = BranchStyle.LabelWithSupplementalData;
            m_SpecStyleKey.Enabled = true;
            m_SpecStyleKey.KeyState = SoftKeyStates.Normal;
            m_SpecStyleKey.SetMultilineLabels("Spec Style");
            m_SpecStyleKey.Name = "m_SpecStyleKey";
            m_SpecStyleKey.Position = 1;
            m_SpecStyleKey.SetMultilineSupplemental("Fixed");
            m_SpecStyleKey.UserEnabled = false;
            m_SpecStyleKey.Visible = true;
            // The activation info carries the spec-style parameter name and help ID as arguments
            // for SpecStylePanelInfo, so one branch panel type can serve every match panel.
            m_SpecStyleKey.BranchContext = new SoftPanelActivationInfo(typeof(SpecStylePanelInfo), new object[] { m_SpecStyleNameString,
                m_SpecStyleHelpID });
            m_SpecStyleKey.HelpContext = m_SpecStyleHelpID;
            Add(m_SpecStyleKey);

            m_DistKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_DistKey);
            m_DistKey.ButtonStyle = BranchStyle.LabelWithSupplementalData;
            m_DistKey.Enabled = true;
            m_DistKey.KeyState = SoftKeyStates.Normal;
            m_DistKey.SetMultilineLabels("Distribution");
            m_DistKey.Name = "m_DistKey";
            m_DistKey.Position = 2;
            m_DistKey.SetMultilineSupplemental("Fixed");
            m_DistKey.UserEnabled = false;
            m_DistKey.Visible = true;
            // Same pattern as the Spec Style branch, passing the distribution parameter name and
            // help ID to DistributionPanelInfo.
            m_DistKey.BranchContext = new SoftPanelActivationInfo(typeof(DistributionPanelInfo), new object[] { m_DistributionNameString,
                m_DistHelpID });
            m_DistKey.HelpContext = m_DistHelpID;
            Add(m_DistKey);
        } // end of CreateSpecStyleAndDistKey

        /// <summary>
        /// Casts the parameter value to the spec-style enum, then to int, and switches on the int.
        /// Any value not listed, Fixed included, falls to "Fixed"; for example, Max shows
        /// "Maximum".
        /// </summary>
        protected virtual void SpecStyleValueChanged(object sender, EventArgs args)
        {
            NoiseFigureEnums.UncertCalcSpecStyle tempSpecState = (NoiseFigureEnums.UncertCalcSpecStyle)this.m_SpecStyle.Value;
            int tempStringSpecState = (int)tempSpecState;

            switch (tempStringSpecState)
            {
                case (int)NoiseFigureEnums.UncertCalcSpecStyle.Ninety_Fifth_Percentile:
                    this.m_SpecStyleKey.SetMultilineSupplemental("95th %ile");
                    break;
                case (int)NoiseFigureEnums.UncertCalcSpecStyle.Eightieth_Percentile:
                    this.m_SpecStyleKey.SetMultilineSupplemental("80th %ile");
                    break;
                case (int)NoiseFigureEnums.UncertCalcSpecStyle.Max:
                    this.m_SpecStyleKey.SetMultilineSupplemental("Maximum");
                    break;
                case (int)NoiseFigureEnums.UncertCalcSpecStyle.Median:
                    this.m_SpecStyleKey.SetMultilineSupplemental("Median");
                    break;
                case (int)NoiseFigureEnums.UncertCalcSpecStyle.Mean:
                    this.m_SpecStyleKey.SetMultilineSupplemental("Mean");
                    break;
                case (int)NoiseFigureEnums.UncertCalcSpecStyle.Fixed:
                default:
                    this.m_SpecStyleKey.SetMultilineSupplemental("Fixed");
                    break;
            }
        } // end of SpecStyleValueChanged

        /// <summary>
        /// Maps the distribution enum to the key's supplemental text: Rayleigh and Uniform get
        /// their own labels, and every other value shows "Fixed".
        /// </summary>
        protected virtual void DistValueChanged(object sender, EventArgs e)
        {
            NoiseFigureEnums.UncertCalcDistribution tempDist = (NoiseFigureEnums.UncertCalcDistribution)this.m_Dist.Value;
            switch (tempDist)
            {
                case (NoiseFigureEnums.UncertCalcDistribution.Rayleigh):
                    this.m_DistKey.SetMultilineSupplemental("Rayleigh");
                    break;
                case (NoiseFigureEnums.UncertCalcDistribution.Uniform):
                    this.m_DistKey.SetMultilineSupplemental("Uniform");
                    break;
                default:
                    this.m_DistKey.SetMultilineSupplemental("Fixed"); // as default if it is 'fixed' or anything else
                    break;
            }
        } // end of DistValueChanged

        #endregion
    } // end of MatchPanelInfoBase class

    /// <summary>
    /// DUT input match panel. It supplies the DUT input spec-style and distribution parameter names
    /// and help IDs, and a match key bound to the DUT input match value.
    /// </summary>
    class DutInputMatchPanelInfo : MatchPanelInfoBase
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">The instrument data dictionary</param>
        public DutInputMatchPanelInfo(IDataDictionary dic)
            : base(dic)
        {

            // Runs after the whole base constructor, so the title and help context are set once
            // all keys exist.
            Title = "DUT In " + NFUnicode.Gamma;
            HelpContext = 57049;

        } // end of DutInputMatchPanelInfo constructor

        #endregion //Constructor
        #region Soft Keys

        /// <summary>
        /// Runs from inside the base constructor, before this class's constructor body, which is
        /// why only base fields are set here.
        /// </summary>
        protected override void AssignParametersAndHelpIDs()
        {
            base.AssignParametersAndHelpIDs();

            m_SpecStyleHelpID = 57010;
            m_DistHelpID = 57011;
            m_SpecStyleNameString = NameStrings.UncertaintyCalcDutInputMatchSpecStyle;
            m_DistributionNameString = NameStrings.UncertaintyCalcDutInputMatchDist;
        } // end of AssignParametersAndHelpIDs

        /// <summary>
        /// Creates the 'DUT In Match' panel soft key
        /// </summary>
        protected override void CreateMatchKey()
        {
            base.CreateMatchKey();

            // Created by the base constructor's call to CreateMatchKey. Slot 0 edits the DUT input
            // match double parameter, which the base then makes the active function.
            m_MatchKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MatchKey);
            m_MatchKey.ButtonStyle = ActiveFunctionStyle.LabeledParameterEdit;
            m_MatchKey.Name = "m_MatchKey";
            m_MatchKey.Position = 0;
            m_MatchKey.SetMultilineLabels("DUT Input\nMatch");
            m_MatchKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.DUTInputMatch);
            m_MatchKey.HelpContext = 57037;
            Add(m_MatchKey);

        } // end of CreateMatchKey
        #endregion
    } // end of DutInputMatchPanelInfo class

    /// <summary>
    /// DUT output match panel. It follows the same pattern as the input panel with the output
    /// parameters and help IDs.
    /// </summary>
    class DutOutputMatchPanelInfo : MatchPanelInfoBase
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">The instrument data dictionary</param>
        public DutOutputMatchPanelInfo(IDataDictionary dic)
            : base(dic)
        {

            Title = "DUT Out " + NFUnicode.Gamma;
            HelpContext = 57050;

        } // end of DutOutputMatchPanelInfo constructor

        #endregion //Constructor
        #region Soft Keys

        protected override void AssignParametersAndHelpIDs()
        {
            base.AssignParametersAndHelpIDs();

            // Paired help IDs for the Spec Style and Distribution branch keys and the panels they
            // open.
            m_SpecStyleHelpID = 57012;
            m_DistHelpID = 57013;
            m_SpecStyleNameString = NameStrings.UncertaintyCalcDutOutputMatchSpecStyle;
            m_DistributionNameString = NameStrings.UncertaintyCalcDutOutputMatchDist;
        } // end of AssignParametersAndHelpIDs

        /// <summary>
        /// Creates the 'DUT Out Match' panel soft key
        /// </summary>
        protected override void CreateMatchKey()
        {
            base.CreateMatchKey();

            // LabeledParameterEdit style, as on the input panel, bound to the DUT output match
            // double parameter.
            m_MatchKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MatchKey);
            m_MatchKey.ButtonStyle = ActiveFunctionStyle.LabeledParameterEdit;
            m_MatchKey.Name = "m_MatchKey";
            m_MatchKey.Position = 0;
            m_MatchKey.SetMultilineLabels("DUT Output\nMatch");
            m_MatchKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.DUTOutputMatch);
            m_MatchKey.HelpContext = 57038;
            Add(m_MatchKey);

        } // end of CreateMatchKey
        #endregion
    } // end of DutOutputMatchPanelInfo class

    /// <summary>
    /// Noise source match panel. It uses the noise source match spec-style and distribution
    /// parameters.
    /// </summary>
    class NSMatchPanelInfo : MatchPanelInfoBase
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">The instrument data dictionary</param>
        public NSMatchPanelInfo(IDataDictionary dic)
            : base(dic)
        {

            Title = "NS " + NFUnicode.Gamma;
            HelpContext = 57052;

        } // end of NSMatchPanelInfo constructor

        #endregion //Constructor
        #region Soft Keys

        protected override void AssignParametersAndHelpIDs()
        {
            base.AssignParametersAndHelpIDs();

            m_SpecStyleHelpID = 57014;
            m_DistHelpID = 57015;
            // These names are passed through the branch contexts to SpecStylePanelInfo and
            // DistributionPanelInfo.
            m_SpecStyleNameString = NameStrings.UncertaintyCalcNoiseSourceMatchSpecStyle;
            m_DistributionNameString = NameStrings.UncertaintyCalcNoiseSourceMatchDistribution;
        } // end of AssignParametersAndHelpIDs

        /// <summary>
        /// Creates the 'Noise Source Match' panel soft key
        /// </summary>
        protected override void CreateMatchKey()
        {
            base.CreateMatchKey();

            m_MatchKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_MatchKey);
            // Uses the Normal button style, unlike the LabeledParameterEdit style on the two DUT
            // match keys.
            m_MatchKey.ButtonStyle = ActiveFunctionStyle.Normal;
            m_MatchKey.Name = "m_MatchKey";
            m_MatchKey.Position = 0;
            m_MatchKey.SetMultilineLabels("NS Match");
            m_MatchKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.NoiseSourceMatch);
            m_MatchKey.HelpContext = 57040;
            Add(m_MatchKey);

        } // end of CreateMatchKey
        #endregion
    } // end of NSMatchPanelInfo class
}
