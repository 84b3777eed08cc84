/*
 * Builds the Filters softpanel for analog demodulation. It has a high-pass one-of-N menu, branch
 * keys that open the low-pass and band-pass subpanels, a de-emphasis menu that appears only when
 * the data dictionary holds that parameter, and a signaling notch toggle that appears only when
 * IsOptionAFPLicensed is true and the dictionary is named "FM". While events are connected,
 * changes to the low-pass filter, its cutoff frequency or the band-pass filter are queued through
 * ParentControl, and the low-pass or band-pass key's supplemental text is then rebuilt to show the
 * current setting. When the panel becomes active, the active function region shows the cutoff
 * frequency only if the low-pass filter is in Manual mode.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Serialize;
using Agilent.SA.Utils;

using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.ADemod
{
    /// <summary>
    /// The top level softpanel for the Filters selection.
    /// </summary>
    class ADemodFiltersPanel : SoftPanelInfo
    {
        /// <summary>
        /// Kept from the constructor argument; the constructor reads it to decide whether the
        /// de-emphasis key exists. The other methods read parameters through _dataDictionary
        /// instead.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// m_deemphasis stays null when the dictionary has no de-emphasis parameter, because the
        /// key is then never created or added.
        /// </summary>
        private IOneOfNMenuSoftKeyInfo m_hpFilter, m_deemphasis;
        /// <summary>
        /// These branch keys are kept as fields because UpdateLPFSoftkeySupplemental and
        /// UpdateBPFSoftkeySupplemental rewrite their supplemental text after construction.
        /// </summary>
        private IBranchSoftKeyInfo m_lpFilter, m_bpFilter;
        /// <summary>
        /// Stays null unless both the license check and the "FM" name check in the constructor
        /// pass.
        /// </summary>
        private IActiveFunctionSoftKeyInfo m_signalingNotchFilter;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">the data dictionary</param>
        public ADemodFiltersPanel(IDataDictionary data)
            : base(data)
        {
            m_data = data;
            Name = "FiltersPanel";
            Title = SoftpanelResources.FiltersTitle;
            HelpContext = 27169;

            // High Pass Filter
            m_hpFilter = SoftKeyInfoFactory.CreateInstance(m_hpFilter);
            m_hpFilter.ButtonStyle = OneOfNBranchStyle.SingleValueOrMenu;
            m_hpFilter.SetMultilineLabels(SoftpanelResources.HighpassFilter);
            m_hpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp);
            m_hpFilter.MenuTitle = SoftpanelResources.HighpassFilterTitle;
            // Binding Param means the highlighted entry follows the high-pass parameter's enum
            // value. The Add calls below pair each enum value with its label and help context.
            m_hpFilter.Param = data.SafeGet<IParameter>(DataDictionaryStrings.HPFilter);
            m_hpFilter.Add(HPFilter.Off, SoftpanelResources.Off, 27171);
            m_hpFilter.Add(HPFilter.F20Hz, "20 Hz", 27172);
            m_hpFilter.Add(HPFilter.F50Hz, "50 Hz", 27173);
            m_hpFilter.Add(HPFilter.F300Hz, "300 Hz", 27174);
            // The 400 Hz entry is appended last, only when the option is licensed, so the other
            // four entries keep the same order either way.
            if (LicenseUtils.IsOptionAFPLicensed)
            {
                m_hpFilter.Add(HPFilter.F400Hz, "400 Hz", 56011);
            }
            m_hpFilter.HelpContext = 27170;
            // The constructor uses positions 0, 1, 2, 3 and 5; nothing here is placed at position
            // 4.
            m_hpFilter.Position = 0;
            Add(m_hpFilter);

            //Low Pass Filter
            m_lpFilter = SoftKeyInfoFactory.CreateInstance(m_lpFilter);
            m_lpFilter.ButtonStyle = BranchStyle.Branch;
            m_lpFilter.SetMultilineLabels(SoftpanelResources.LowpassFilter);
            // This is only the starting text. Once events are connected,
            // UpdateLPFSoftkeySupplemental replaces it with this text plus a second line naming
            // the current filter.
            m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp);
            // Pressing the key opens ADemodLowpassFiltersPanel rather than a menu on this panel.
            m_lpFilter.BranchContext = new SoftPanelActivationInfo(typeof(ADemodLowpassFiltersPanel));
            m_lpFilter.HelpContext = 27176;
            m_lpFilter.Position = 1;
            Add(m_lpFilter);

            //Band Pass Filter
            m_bpFilter = SoftKeyInfoFactory.CreateInstance(m_bpFilter);
            m_bpFilter.ButtonStyle = BranchStyle.Branch;
            m_bpFilter.SetMultilineLabels(SoftpanelResources.BandpassFilter);
            m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp);
            m_bpFilter.BranchContext = new SoftPanelActivationInfo(typeof(ADemodBandpassFiltersPanel));
            m_bpFilter.HelpContext = 27175;
            m_bpFilter.Position = 2;
            Add(m_bpFilter);

            // De emphasis
            if (m_data[DataDictionaryStrings.Deemphasis] != null)
            {
                m_deemphasis = SoftKeyInfoFactory.CreateInstance(m_deemphasis);
                m_deemphasis.ButtonStyle = OneOfNBranchStyle.Menu;
                m_deemphasis.SetMultilineLabels(SoftpanelResources.DeEmphasis);
                m_deemphasis.MenuTitle = SoftpanelResources.DeEmphasisTitle;
                m_deemphasis.Param = data[DataDictionaryStrings.Deemphasis] as IParameter;
                m_deemphasis.Add(Deemphasis.Off, SoftpanelResources.Off, 27185);
                m_deemphasis.Add(Deemphasis.E25us, "25 µs", 27186);
                m_deemphasis.Add(Deemphasis.E50us, "50 µs", 27187);
                m_deemphasis.Add(Deemphasis.E75us, "75 µs", 27188);
                m_deemphasis.Add(Deemphasis.E750us, "750 µs", 27189);
                m_deemphasis.HelpContext = 27184;
                m_deemphasis.Position = 3;
                Add(m_deemphasis);
            }

            // Signaling Notch toggle
            if (LicenseUtils.IsOptionAFPLicensed && (data as ISaveRecallable).Name == "FM")
            {
                m_signalingNotchFilter = SoftKeyInfoFactory.CreateInstance(m_signalingNotchFilter);
                // In BinaryToggle style the boolean parameter supplies the On/Off state, and the
                // frequency parameter is the data value attached to the key.
                m_signalingNotchFilter.ButtonStyle = ActiveFunctionStyle.BinaryToggle;
                m_signalingNotchFilter.SetMultilineLabels("Signaling Notch");
                m_signalingNotchFilter.SelectedDataParameter = data[DataDictionaryStrings.SignalingToneFreq] as IFrequencyParameter;
                m_signalingNotchFilter.SelectedBooleanParameter = data[DataDictionaryStrings.SignalingState] as Keysight.SA.Data.IBooleanParameter;
                m_signalingNotchFilter.BinaryLeftText = SoftpanelResources.On;
                m_signalingNotchFilter.BinaryRightText = SoftpanelResources.Off;
                m_signalingNotchFilter.HelpContext = 56038;
                m_signalingNotchFilter.Position = 5;
                Add(m_signalingNotchFilter);
            }

            // OnActiveContext runs when the panel takes the active context, which lets it decide
            // what the active function region shows.
            ActiveContext = OnActiveContext;
        }

        /*******************************************************
        * Handle presenting the manual cutoff frequency block in the active function region. 
        * ******************************************************/
        void OnActiveContext(object sender, EventArgs e)
        {
            // Nothing changes when there is no SoftPanelContainer parent or it has no active
            // function. In Manual mode the cutoff frequency becomes the active function, ready for
            // entry. In every other mode the active function is cleared, so a cutoff value left
            // over from an earlier Manual selection is not shown.
            IEnumParameter lp = _dataDictionary.SafeGet<IEnumParameter>(DataDictionaryStrings.LPFilter);
            IFrequencyParameter cutoffFreq = _dataDictionary.SafeGet<IFrequencyParameter>(DataDictionaryStrings.LPFCutoffFrequency);
            SoftPanelContainer spc = ParentControl as SoftPanelContainer;
            if (spc != null && spc.ActiveFunction != null)
            {
                if ((LPFilter)lp.Value == LPFilter.Manual)
                {
                    spc.ActiveFunction.SelectedObject = cutoffFreq;                    
                }
                else
                {
                    spc.ActiveFunction.SelectedObject = null;
                }
            }
        }

        /// <summary>
        /// Connect Events
        /// </summary>
        protected override void ConnectEvents()
        {
            // The base class wiring runs first, and the three subscriptions below are added on top
            // of it.
            base.ConnectEvents();
            IEnumParameter lpFilter = _dataDictionary.SafeGet<IEnumParameter>(DataDictionaryStrings.LPFilter);
            if (lpFilter != null)
            {
                lpFilter.AfterValueChanged += lp_ValueChanged;
            }
            // Called directly after subscribing so that the supplemental text matches the current
            // value as soon as events connect, not only after the next change. The handler ignores
            // its arguments, so a null EventArgs is harmless.
            lp_ValueChanged(this, null);
            
            IFrequencyParameter cutoffFreq =
                _dataDictionary.SafeGet<IFrequencyParameter>(DataDictionaryStrings.LPFCutoffFrequency);
            if (cutoffFreq != null)
            {
                cutoffFreq.AfterValueChanged += cutoffFreq_ValueChanged;
            }
            // Both this call and the one above end in UpdateLPFSoftkeySupplemental, because the
            // Manual label embeds the cutoff frequency. Connecting therefore queues that update
            // twice.
            cutoffFreq_ValueChanged(this, null);

            IEnumParameter bpFilter =
                _dataDictionary.SafeGet<IEnumParameter>(DataDictionaryStrings.BPFilter);
            if (bpFilter != null)
            {
                // Wrapping the method in new EventHandler is equivalent to passing the method
                // group used for the other two subscriptions.
                bpFilter.AfterValueChanged += new EventHandler(bp_ValueChanged);
            }
            bp_ValueChanged(this, null);
        }

        /// <summary>
        /// Disconnect Events
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Unsubscribes exactly the handlers that ConnectEvents added, so that parameter
            // changes stop reaching this panel.
            base.DisconnectEvents();
            IEnumParameter lpFilter =
                _dataDictionary.SafeGet<IEnumParameter>(DataDictionaryStrings.LPFilter);
            if (lpFilter != null)
            {
                lpFilter.AfterValueChanged -= lp_ValueChanged;
            }

            IFrequencyParameter cutoffFreq =
                _dataDictionary.SafeGet<IFrequencyParameter>(DataDictionaryStrings.LPFCutoffFrequency);
            if (cutoffFreq != null)
            {
                cutoffFreq.AfterValueChanged -= cutoffFreq_ValueChanged;
            }

            IEnumParameter bpFilter =
                _dataDictionary.SafeGet<IEnumParameter>(DataDictionaryStrings.BPFilter);
            if (bpFilter != null)
            {
                // Removing a freshly created delegate still detaches the earlier one, because C#
                // delegate equality compares target and method, not instance.
                bpFilter.AfterValueChanged -= new EventHandler(bp_ValueChanged);
            }
        }

        private void cutoffFreq_ValueChanged(object sender, EventArgs e)
        {
            // The update is queued through ParentControl with SafeBeginInvoke instead of running
            // inside the parameter's change event.
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate()
            {
                UpdateLPFSoftkeySupplemental();
            });
        }

        /// <summary>
        /// Any low-pass mode change rebuilds the same supplemental text that a cutoff change does.
        /// </summary>
        private void lp_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate()
            {
                UpdateLPFSoftkeySupplemental();
            });
        }

        /// <summary>
        /// Uptate the supplemental string for the low pass filter softkey
        /// </summary>
        private void UpdateLPFSoftkeySupplemental()
        {
            // The supplemental text is the post-demod text, a newline and the current setting. For
            // example, F3kHz gives a second line of "3 kHz", and Manual gives "Man " followed by
            // the cutoff's FormattedValue. Any value not listed in the switch leaves the previous
            // text in place.
            IEnumParameter lpFilter = _dataDictionary.SafeGet<IEnumParameter>(DataDictionaryStrings.LPFilter);
            IFrequencyParameter inputFreq = _dataDictionary.SafeGet<IFrequencyParameter>(DataDictionaryStrings.LPFCutoffFrequency);
            switch ((LPFilter)lpFilter.Value)
            {
                case LPFilter.Off:
                    m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nOff");
                    break;
                case LPFilter.F300Hz:
                    m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\n300 Hz");
                    break;
                case LPFilter.F3kHz:
                    m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\n3 kHz");
                    break;
                case LPFilter.F15kHz:
                    m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\n15 kHz");
                    break;
                case LPFilter.F30kHz:
                    m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\n30 kHz");
                    break;
                case LPFilter.F80kHz:
                    m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\n80 kHz");
                    break;
                case LPFilter.F100kHz:
                    m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\n100 kHz");
                    break;
                case LPFilter.F300kHz:
                    m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\n300 kHz");
                    break;
                case LPFilter.Manual:
                    // inputFreq is read only in this case, so the cutoff's formatting matters only
                    // in Manual mode.
                    m_lpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nMan " +
                                                        inputFreq.FormattedValue);
                    break;
            }
        }

        private void bp_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate()
            {
                UpdateBPFSoftkeySupplemental();
            });
        }

        /// <summary>
        /// Uptate the supplemental string for the band pass filter softkey
        /// </summary>
        private void UpdateBPFSoftkeySupplemental()
        {
            // Works the same way as the low-pass version. Each band-pass enum value maps to a
            // short second line; for example, CCITTNoiseWeighted shows as "CCITT". Values not
            // listed leave the text unchanged.
            IEnumParameter bpFilter = _dataDictionary.SafeGet<IEnumParameter>(DataDictionaryStrings.BPFilter);
            // Band Pass Filter
            switch ((BPFilter)bpFilter.Value)
            {
                case BPFilter.Off:
                    m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nOff");
                    break;
                case BPFilter.CCITTNoiseWeighted:
                    m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nCCITT");
                    break;
                case BPFilter.AWeighted:
                    m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nA-Weighted");
                    break;
                case BPFilter.CWeighted:
                    m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nC-Weighted");
                    break;
                case BPFilter.CMessage:
                    m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nC-Message");
                    break;
                case BPFilter.CCIR1kHzWeighted:
                    m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nCCIR-1k Weighted");
                    break;
                case BPFilter.CCIR2kHzWeighted:
                    m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nCCIR-2k Weighted");
                    break;
                case BPFilter.CCIRUnweighted:
                    m_bpFilter.SetMultilineSupplemental(SoftpanelResources.PostDemodSupp + "\nCCIR Unweighted");
                    break;
            }
        }
    }
}
