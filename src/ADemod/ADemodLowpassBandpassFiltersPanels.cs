/*
 * Builds two softkey panels for the analog demodulation measurement: one chooses the lowpass
 * filter and one chooses the bandpass filter. Each constructor fetches its enum parameter from the
 * data dictionary and calls CreateKeys to build every key. It then adds the keys to the panel and
 * to a one-of-N list bound to the "LPFilter" or "BPFilter" parameter, which groups the keys as
 * mutually exclusive choices for that parameter. LicenseUtils.IsOptionAFPLicensed decides the
 * layout: the licensed layout spans two pages with extra keys, and the other layout shows fewer
 * keys. Each time the panel becomes active, OnActiveContext calls UpdateKeyState, which sets every
 * key to Normal and then marks the key matching the parameter's current value as Selected.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ApplicationCommon;
using Agilent.SA.ApplicationCommon.MeasView;
using Keysight.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.Graph.Geometry;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Common;
using Agilent.SA.Physics.UnitConversion;
using Agilent.SA.Types;
using Agilent.SA.GpsaEngine;
using System;

namespace Agilent.SA.Measurements.ADemod
{
    /*****************************************************************************
     * Function:    ADemodLowpassFiltersPanel ()
     *
     * Description: ADemodLowpassFiltersPanel softkey Panel 
     *              
     * Parameters:  IDataDictionary data
     * Notes:       None.
     ******************************************************************************/
    internal class ADemodLowpassFiltersPanel : SoftPanelInfo
    {
        /// <summary>
        /// Fixed-cutoff keys. Each is null until CreateKeys assigns it, and each carries its
        /// LPFilter value as ButtonData.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_off;
        protected IOneOfNSelectionSoftKeyInfo m_300;
        protected IOneOfNSelectionSoftKeyInfo m_3k;
        protected IOneOfNSelectionSoftKeyInfo m_15k;
        protected IOneOfNSelectionSoftKeyInfo m_30k;
        protected IOneOfNSelectionSoftKeyInfo m_80k;
        protected IOneOfNSelectionSoftKeyInfo m_100k;
        protected IOneOfNSelectionSoftKeyInfo m_300k;

        /// <summary>
        /// The Manual key is the panel's ActiveFunction. It shows the cutoff frequency as
        /// supplemental text and has m_cutoffFreq as its SelectedDataParameter.
        /// </summary>
        protected IActiveOneOfNSelectionSoftKeyInfo m_manual;

        /// <summary>
        /// Cutoff frequency parameter fetched under "LPFCutoffFrequency". CreateKeys reads it for
        /// the Manual key, so it must be assigned before CreateKeys runs.
        /// </summary>
        private IFrequencyParameter m_cutoffFreq;
        /// <summary>
        /// Filter-type parameter fetched under "LPFilter". UpdateKeyState reads it and does nothing
        /// while it is null.
        /// </summary>
        private IEnumParameter m_lpFilterType;

        public ADemodLowpassFiltersPanel(IDataDictionary data) : base(data)
        {
            // Both parameters are fetched before CreateKeys because CreateKeys dereferences
            // m_cutoffFreq when it builds the Manual key.
            m_cutoffFreq = data.SafeGet<IFrequencyParameter>("LPFCutoffFrequency");
            m_lpFilterType = data.SafeGet<IEnumParameter>("LPFilter");

            // Creates all nine keys. The Add calls below would otherwise receive unassigned
            // fields.
            CreateKeys();

            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();

            // The licensed layout has nine keys: six on the first page, then a page break, then
            // 100 kHz, 300 kHz and Manual. The other layout is seven keys on one page and leaves
            // out 100 kHz and Manual.
            if ( LicenseUtils.IsOptionAFPLicensed )
            {
                Add(m_off);
                Add(m_300);
                Add(m_3k);
                Add(m_15k);
                Add(m_30k);
                Add(m_80k);

                AddPageBreak();
                Add(m_100k);
                Add(m_300k);
                Add(m_manual);

                // The one-of-N list holds exactly the keys added to the panel in this branch, so
                // the exclusive choice covers only the keys the user can see.
                oneOfNInfoList.Add(m_off);
                oneOfNInfoList.Add(m_300);
                oneOfNInfoList.Add(m_3k);
                oneOfNInfoList.Add(m_15k);
                oneOfNInfoList.Add(m_30k);
                oneOfNInfoList.Add(m_80k);

                oneOfNInfoList.Add(m_100k);
                oneOfNInfoList.Add(m_300k);
                oneOfNInfoList.Add(m_manual);

            }
            else
            {
                Add(m_off);
                Add(m_300);
                Add(m_3k);
                Add(m_15k);
                Add(m_30k);
                Add(m_80k);

                Add(m_300k);

                // The list holds the same seven keys as the unlicensed panel layout above.
                oneOfNInfoList.Add(m_off);
                oneOfNInfoList.Add(m_300);
                oneOfNInfoList.Add(m_3k);
                oneOfNInfoList.Add(m_15k);
                oneOfNInfoList.Add(m_30k);
                oneOfNInfoList.Add(m_80k);
                oneOfNInfoList.Add(m_300k);

            }

            // Binds the list through the _dataDictionary indexer under the same "LPFilter" key
            // that m_lpFilterType was fetched with.
            oneOfNInfoList.BindParameter = _dataDictionary["LPFilter"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfNInfoList);
            Title = SoftpanelResources.LowpassFilterTitle;
            Name = "Lowpass Filters";
            HelpContext = 27176;
            // Manual is the active function in both layouts, even though only the licensed layout
            // adds it to the panel.
            ActiveFunction = m_manual;
            // Runs the state refresh each time the panel becomes the active context, so the
            // highlighted key follows any change to the parameter.
            ActiveContext = OnActiveContext;
        }

        private void CreateKeys()
        {
            // Every fixed key follows one pattern: an Immediate button style, an LPFilter value as
            // ButtonData, a label, a branch to ReturnToPrevious after the press, and its own help
            // context number.
            m_off = SoftKeyInfoFactory.CreateInstance(m_off);
            m_off.ButtonStyle = ImmediateActionStyle.Immediate;
            m_off.ButtonData = LPFilter.Off;
            m_off.SetMultilineLabels(SoftpanelResources.Off);
            m_off.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_off.HelpContext = 27177;

            m_300 = SoftKeyInfoFactory.CreateInstance(m_300);
            m_300.ButtonStyle = ImmediateActionStyle.Immediate;
            m_300.ButtonData = LPFilter._300Hz;
            m_300.SetMultilineLabels("300 Hz");
            m_300.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_300.HelpContext = 27178;

            m_3k = SoftKeyInfoFactory.CreateInstance(m_3k);
            m_3k.ButtonStyle = ImmediateActionStyle.Immediate;
            m_3k.ButtonData = LPFilter._3kHz;
            m_3k.SetMultilineLabels("3 kHz");
            m_3k.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_3k.HelpContext = 27179;

            m_15k = SoftKeyInfoFactory.CreateInstance(m_15k);
            m_15k.ButtonStyle = ImmediateActionStyle.Immediate;
            m_15k.ButtonData = LPFilter._15kHz;
            m_15k.SetMultilineLabels("15 kHz");
            m_15k.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_15k.HelpContext = 27180;

            m_30k = SoftKeyInfoFactory.CreateInstance(m_30k);
            m_30k.ButtonStyle = ImmediateActionStyle.Immediate;
            m_30k.ButtonData = LPFilter._30kHz;
            m_30k.SetMultilineLabels("30 kHz");
            m_30k.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_30k.HelpContext = 27181;

            m_80k = SoftKeyInfoFactory.CreateInstance(m_80k);
            m_80k.ButtonStyle = ImmediateActionStyle.Immediate;
            m_80k.ButtonData = LPFilter._80kHz;
            m_80k.SetMultilineLabels("80 kHz");
            m_80k.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_80k.HelpContext = 27182;

            m_100k = SoftKeyInfoFactory.CreateInstance(m_100k);
            // Unlike the other fixed keys, this one combines the Latched flag with Immediate. It
            // also shows a supplemental line, and its ButtonData is Bessel20_100KHz rather than a
            // plain cutoff value.
            m_100k.ButtonStyle = ImmediateActionStyle.Immediate | ImmediateActionStyle.Latched;
            m_100k.ButtonData = LPFilter.Bessel20_100KHz;
            m_100k.SetMultilineLabels("100 kHz");
            m_100k.SetMultilineSupplemental("(>20 kHz Bessel)");
            m_100k.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_100k.HelpContext = 56012;

            m_300k = SoftKeyInfoFactory.CreateInstance(m_300k);
            m_300k.ButtonStyle = ImmediateActionStyle.Immediate;
            m_300k.ButtonData = LPFilter._300kHz;
            m_300k.SetMultilineLabels("300 kHz");
            m_300k.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_300k.HelpContext = 27183;

            // The Manual key uses ActiveOneOfNSelectionStyle.Fixed and sets no BranchContext,
            // unlike the fixed keys. Its SupplementalText is copied from the cutoff parameter's
            // FormattedValue at creation time.
            m_manual = SoftKeyInfoFactory.CreateInstance(m_manual);
            m_manual.Name = "FixedKey";
            m_manual.ButtonStyle = ActiveOneOfNSelectionStyle.Fixed;
            m_manual.ButtonData = LPFilter.Fixed;
            m_manual.SetMultilineLabels("Manual");
            m_manual.SupplementalText = m_cutoffFreq.FormattedValue;
            // Links the key to the cutoff frequency parameter, in addition to its LPFilter.Fixed
            // ButtonData for the one-of-N list.
            m_manual.SelectedDataParameter = m_cutoffFreq;
            m_manual.HelpContext = 56013;
        }


        /// <summary>
        /// Handler attached to ActiveContext in the constructor. It ignores its arguments and only
        /// refreshes the key states.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateKeyState();
        }

        /// <summary>
        /// Method to update the key states as required by the context.
        /// </summary>
        private void UpdateKeyState()
        {
            // When the parameter is missing, every key keeps whatever state it had before.
            if (m_lpFilterType != null)
            {
                // Clearing all nine keys first ensures that at most one key is left Selected after
                // the switch below.
                m_off.KeyState = SoftKeyStates.Normal;
                m_300.KeyState = SoftKeyStates.Normal;
                m_3k.KeyState = SoftKeyStates.Normal;
                m_15k.KeyState = SoftKeyStates.Normal;
                m_30k.KeyState = SoftKeyStates.Normal;
                m_80k.KeyState = SoftKeyStates.Normal;
                m_100k.KeyState = SoftKeyStates.Normal;
                m_300k.KeyState = SoftKeyStates.Normal;
                m_manual.KeyState = SoftKeyStates.Normal;

                // Off shares its branch with default, so any value not listed marks Off as
                // Selected. For example, a value of Bessel20_100KHz selects m_100k and leaves the
                // other eight keys Normal. The switch sets the key's state even when that key is
                // not in the unlicensed layout.
                switch ((LPFilter)m_lpFilterType.Value)
                {
                    case LPFilter.Off:
                    default:
                        m_off.KeyState = SoftKeyStates.Selected;
                        break;
                    case LPFilter._300Hz:
                        m_300.KeyState = SoftKeyStates.Selected;
                        break;
                    case LPFilter._3kHz:
                        m_3k.KeyState = SoftKeyStates.Selected;
                        break;
                    case LPFilter._15kHz:
                        m_15k.KeyState = SoftKeyStates.Selected;
                        break;
                    case LPFilter._30kHz:
                        m_30k.KeyState = SoftKeyStates.Selected;
                        break;
                    case LPFilter._80kHz:
                        m_80k.KeyState = SoftKeyStates.Selected;
                        break;
                    case LPFilter._300kHz:
                        m_300k.KeyState = SoftKeyStates.Selected;
                        break;
                    case LPFilter.Bessel20_100KHz:
                        m_100k.KeyState = SoftKeyStates.Selected;
                        break;
                    case LPFilter.Fixed:
                        m_manual.KeyState = SoftKeyStates.Selected;
                        break;

                }

            }
        }

    }


    /*****************************************************************************
    * Function:    ADemodBandpassFiltersPanel ()
    *
    * Description: ADemodBandpassFiltersPanel softkey Panel 
    *              
    * Parameters:  IDataDictionary data
    * Notes:       None.
    ******************************************************************************/
    internal class ADemodBandpassFiltersPanel : SoftPanelInfo
    {
        /// <summary>
        /// Bandpass choice keys. Each is null until CreateKeys assigns it, and each carries its
        /// BPFilter value as ButtonData.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_off;
        protected IOneOfNSelectionSoftKeyInfo m_ccitt;
        protected IOneOfNSelectionSoftKeyInfo m_aweighted;
        protected IOneOfNSelectionSoftKeyInfo m_cweighted;
        protected IOneOfNSelectionSoftKeyInfo m_cmessage;
        protected IOneOfNSelectionSoftKeyInfo m_ccir1k;
        protected IOneOfNSelectionSoftKeyInfo m_ccir2k;
        protected IOneOfNSelectionSoftKeyInfo m_ccirunweighted;


        /// <summary>
        /// Filter-type parameter fetched under "BPFilter". UpdateKeyState reads it and does nothing
        /// while it is null.
        /// </summary>
        private IEnumParameter m_bpFilterType;

        public ADemodBandpassFiltersPanel(IDataDictionary data) : base(data)
        {
            m_bpFilterType = data.SafeGet<IEnumParameter>("BPFilter");

            // Must run before the Add calls below, which use the fields it assigns.
            CreateKeys();

            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();


            // The licensed layout has eight keys: six on the first page, then a page break before
            // CCIR-2k and CCIR Unweighted. The other layout offers only Off and CCITT.
            if ( LicenseUtils.IsOptionAFPLicensed )
            {
                Add(m_off);
                Add(m_ccitt );
                Add(m_aweighted);
                Add(m_cweighted);
                Add(m_cmessage);
                Add(m_ccir1k);

                AddPageBreak();
                Add(m_ccir2k);
                Add(m_ccirunweighted);

                // The one-of-N list holds exactly the keys added to the panel in this branch, so
                // the exclusive choice covers only the visible keys.
                oneOfNInfoList.Add(m_off);
                oneOfNInfoList.Add(m_ccitt);
                oneOfNInfoList.Add(m_aweighted);
                oneOfNInfoList.Add(m_cweighted);
                oneOfNInfoList.Add(m_cmessage);
                oneOfNInfoList.Add(m_ccir1k);
                oneOfNInfoList.Add(m_ccir2k);
                oneOfNInfoList.Add(m_ccirunweighted);

            }
            else
            {
                Add(m_off);
                Add(m_ccitt);

                // The list holds only the two keys shown in the unlicensed layout.
                oneOfNInfoList.Add(m_off);
                oneOfNInfoList.Add(m_ccitt);

            }

            // Binds the list through the _dataDictionary indexer under the same "BPFilter" key
            // used for m_bpFilterType.
            oneOfNInfoList.BindParameter = _dataDictionary["BPFilter"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfNInfoList);
            Title = SoftpanelResources.LowpassFilterTitle;
            Name = "Bandpass Filters";
            HelpContext = 27175;
            // This panel sets no ActiveFunction. The only per-activation work is the key-state
            // refresh.
            ActiveContext = OnActiveContext;
        }

        private void CreateKeys()
        {
            // Every key here follows one pattern: an Immediate style, a BPFilter value as
            // ButtonData, a label, a branch to ReturnToPrevious after the press, and its own help
            // context number.
            m_off = SoftKeyInfoFactory.CreateInstance(m_off);
            m_off.ButtonStyle = ImmediateActionStyle.Immediate;
            m_off.ButtonData = BPFilter.Off;
            m_off.SetMultilineLabels(SoftpanelResources.Off);
            m_off.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_off.HelpContext = 27193;

            m_ccitt = SoftKeyInfoFactory.CreateInstance(m_ccitt);
            m_ccitt.ButtonStyle = ImmediateActionStyle.Immediate;
            m_ccitt.ButtonData = BPFilter.CCITT;
            m_ccitt.SetMultilineLabels("CCITT");
            m_ccitt.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_ccitt.HelpContext = 27198;

            m_aweighted = SoftKeyInfoFactory.CreateInstance(m_aweighted);
            m_aweighted.ButtonStyle = ImmediateActionStyle.Immediate;
            m_aweighted.ButtonData = BPFilter.AWeighted;
            m_aweighted.SetMultilineLabels("A-Weighted");
            m_aweighted.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_aweighted.HelpContext = 56015;

            m_cweighted = SoftKeyInfoFactory.CreateInstance(m_cweighted);
            m_cweighted.ButtonStyle = ImmediateActionStyle.Immediate;
            m_cweighted.ButtonData = BPFilter.CWeighted;
            m_cweighted.SetMultilineLabels("C-Weighted");
            m_cweighted.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_cweighted.HelpContext = 56016;

            m_cmessage = SoftKeyInfoFactory.CreateInstance(m_cmessage);
            m_cmessage.ButtonStyle = ImmediateActionStyle.Immediate;
            m_cmessage.ButtonData = BPFilter.CMessage;
            m_cmessage.SetMultilineLabels("C-Message");
            m_cmessage.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_cmessage.HelpContext = 56017;

            m_ccir1k = SoftKeyInfoFactory.CreateInstance(m_ccir1k);
            m_ccir1k.ButtonStyle = ImmediateActionStyle.Immediate;
            m_ccir1k.ButtonData = BPFilter.CCIR1k;
            // The "\n" in the label string splits it over two lines on the key.
            m_ccir1k.SetMultilineLabels("CCIR-1k\nWeighted");
            m_ccir1k.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_ccir1k.HelpContext = 56018;

            m_ccir2k = SoftKeyInfoFactory.CreateInstance(m_ccir2k);
            // Like the 100 kHz lowpass key, this is the first key after the page break in the
            // licensed layout, and it combines the Latched flag with Immediate.
            m_ccir2k.ButtonStyle = ImmediateActionStyle.Immediate | ImmediateActionStyle.Latched;
            m_ccir2k.ButtonData = BPFilter.CCIR2k;
            m_ccir2k.SetMultilineLabels("CCIR-2k\nWeighted");
            m_ccir2k.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_ccir2k.HelpContext = 56019;

            m_ccirunweighted = SoftKeyInfoFactory.CreateInstance(m_ccirunweighted);
            m_ccirunweighted.ButtonStyle = ImmediateActionStyle.Immediate;
            m_ccirunweighted.ButtonData = BPFilter.CCIRUnweighted;
            m_ccirunweighted.SetMultilineLabels("CCIR\nUnweighted");
            m_ccirunweighted.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_ccirunweighted.HelpContext = 56020;


        }


        /// <summary>
        /// Handler attached to ActiveContext in the constructor. It ignores its arguments and only
        /// refreshes the key states.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            UpdateKeyState();
        }

        /// <summary>
        /// Method to update the key states as required by the context.
        /// </summary>
        private void UpdateKeyState()
        {
            // When the parameter is missing, every key keeps its previous state.
            if (m_bpFilterType != null)
            {
                // Clearing all eight keys first ensures that at most one key is left Selected
                // after the switch.
                m_off.KeyState = SoftKeyStates.Normal;
                m_ccitt.KeyState = SoftKeyStates.Normal;
                m_aweighted.KeyState = SoftKeyStates.Normal;
                m_cweighted.KeyState = SoftKeyStates.Normal;
                m_cmessage.KeyState = SoftKeyStates.Normal;
                m_ccir1k.KeyState = SoftKeyStates.Normal;
                m_ccir2k.KeyState = SoftKeyStates.Normal;
                m_ccirunweighted.KeyState = SoftKeyStates.Normal;

                // Off shares its branch with default, so any value not listed shows Off as
                // Selected. For example, a value of CMessage selects m_cmessage and leaves the
                // other seven keys Normal. The switch sets the key's state even when that key is
                // not in the unlicensed layout.
                switch ((BPFilter)m_bpFilterType.Value)
                {
                    case BPFilter.Off:
                    default:
                        m_off.KeyState = SoftKeyStates.Selected;
                        break;
                    case BPFilter.CCITT:
                        m_ccitt.KeyState = SoftKeyStates.Selected;
                        break;
                    case BPFilter.AWeighted:
                        m_aweighted.KeyState = SoftKeyStates.Selected;
                        break;
                    case BPFilter.CWeighted:
                        m_cweighted.KeyState = SoftKeyStates.Selected;
                        break;
                    case BPFilter.CMessage:
                        m_cmessage.KeyState = SoftKeyStates.Selected;
                        break;
                    case BPFilter.CCIR1k:
                        m_ccir1k.KeyState = SoftKeyStates.Selected;
                        break;
                    case BPFilter.CCIR2k:
                        m_ccir2k.KeyState = SoftKeyStates.Selected;
                        break;
                    case BPFilter.CCIRUnweighted:
                        m_ccirunweighted.KeyState = SoftKeyStates.Selected;
                        break;
                }

            }
        }
    }
}
