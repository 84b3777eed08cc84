/*
 * Presents the noise-figure uncertainty calculator's inputs to a bound view, split into DUT, noise
 * source, instrument and external preamp groups. Getters read live from the IUncertCalcParameters
 * object stored at construction and turn numbers into three-decimal text or "---". Enum setters
 * write back to that object only when the choice actually changes. ConnectEvents hooks each
 * parameter's change events to small handlers and then calls each handler once with null
 * arguments. The handlers only raise OnPropertyChanged by property name, so the view re-reads the
 * getters. DisconnectEvents removes the same handlers again.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using System;
    using Agilent.SA.Application;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI.Scpi;
    using Agilent.SA.Presentation;
    using Agilent.SA.Measurements.Common;
    using Agilent.SA.Logging;

    public class NFUncertCalcParametersViewModel : NFUncertCalcViewModelBase
    {
        /// <summary>
        /// Set once in the constructor and never replaced; every getter, setter and the
        /// connect/disconnect pair read the parameter groups through it on each call, so the view
        /// model holds no copies of parameter values.
        /// </summary>
        private IUncertCalcParameters m_Parameters;

        // Fixed point number of decimal places ("fixed three places")
        private readonly string Fixed3 = "f3";
        /// <summary>
        /// Text shown in place of a number the view should not display, such as a NaN value or a
        /// value hidden by the preamp or NFE settings.
        /// </summary>
        private readonly string InvalidString = "---";
		
        /// <summary>
        /// The reference is stored without a null check. ConnectEvents and DisconnectEvents return
        /// early when it is null, but the property getters dereference it directly.
        /// </summary>
        public NFUncertCalcParametersViewModel(IUncertCalcParameters parameters)
        {
            m_Parameters = parameters;
        }

        private string[] m_SpecStyleOptions = null;
        /// <summary>
        /// Built on first read and cached, so every later read returns the same six-entry array
        /// instance. Four entries are enum names from ToString and the two percentile entries are
        /// fixed text that matches no enum name.
        /// </summary>
        public string[] SpecStyleOptions
        {
            get
            {
                if (m_SpecStyleOptions == null)
                {
                    m_SpecStyleOptions = new string[]
                    {
                        NoiseFigureEnums.UncertCalcSpecStyle.Typical.ToString(),
                        "95th %ile",
                        "80th %ile",
                        NoiseFigureEnums.UncertCalcSpecStyle.Warranted.ToString(),
                        NoiseFigureEnums.UncertCalcSpecStyle.Uniform.ToString(),
                        NoiseFigureEnums.UncertCalcSpecStyle.Triangle.ToString()
                    };
                }
                return m_SpecStyleOptions;
            }
        }

        private NoiseFigureEnums.UncertCalcDistribution[] m_DistributionOptions = null;
        /// <summary>
        /// Built lazily like SpecStyleOptions and cached after the first read. It lists the three
        /// distributions as enum values rather than strings, so a view gets the enum itself.
        /// </summary>
        public NoiseFigureEnums.UncertCalcDistribution[] DistributionOptions
        {
            get
            {
                if (m_DistributionOptions == null)
                {
                    m_DistributionOptions = new NoiseFigureEnums.UncertCalcDistribution[]
                    {
                        NoiseFigureEnums.UncertCalcDistribution.Gaussian,
                        NoiseFigureEnums.UncertCalcDistribution.Uniform,
                        NoiseFigureEnums.UncertCalcDistribution.Triangle
                    };
                }
                return m_DistributionOptions;
            }
        }


        /// <summary>
        /// A NaN value gives "---" and any other value gives three decimals, e.g. 3.14159 becomes
        /// "3.142".
        /// </summary>
        public string DutNF
        {
            get
            {
                if (!double.IsNaN(m_Parameters.DUT.NF.Value))
                {
                    return m_Parameters.DUT.NF.Value.ToString(Fixed3);
                }
                else
                {
                    return InvalidString;
                }
            }
        }

        /// <summary>
        /// Tracks the parameter's own Enabled flag. It is refreshed through the EnabledChanged
        /// event, not through AfterValueChanged.
        /// </summary>
        public bool DutNFEnabled
        {
            get { return m_Parameters.DUT.NF.Enabled; }
        }

        /// <summary>
        /// Same NaN handling as DutNF, e.g. a gain of 20 becomes "20.000" and NaN becomes "---".
        /// </summary>
        public string DutGain
        {
            get
            {
                if (!double.IsNaN(m_Parameters.DUT.Gain.Value))
                {
                    return m_Parameters.DUT.Gain.Value.ToString(Fixed3);
                }
                else
                {
                    return InvalidString;
                }
            }
        }

        public bool DutGainEnabled
        {
            get { return m_Parameters.DUT.Gain.Enabled; }
        }

        /// <summary>
        /// Unlike DutNF and DutGain, there is no NaN check here. A NaN value formats as the
        /// culture's NaN text instead of "---".
        /// </summary>
        public string DutInputMatch
        {
            get { return m_Parameters.DUT.InputMatch.Value.ToString(Fixed3); }
        }

        /// <summary>
        /// Formatted without a NaN check, like DutInputMatch.
        /// </summary>
        public string DutOutputMatch
        {
            get { return m_Parameters.DUT.OutputMatch.Value.ToString(Fixed3); }
        }

        /// <summary>
        /// The getter casts the stored Value to the spec-style enum. The setter compares in that
        /// same enum form, so choosing the entry already selected writes nothing.
        /// </summary>
        public NoiseFigureEnums.UncertCalcSpecStyle DutInputMatchSpecStyle
        {
            get { return (NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.DUT.InputMatchSpecStyle.Value; }
            set
            {
                // The setter raises no PropertyChanged itself. The view learns of the new value
                // only when the parameter's AfterValueChanged event runs
                // DutInputMatchSpecStyleValueChanged.
                if ((NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.DUT.InputMatchSpecStyle.Value != value)
                {
                    m_Parameters.DUT.InputMatchSpecStyle.Value = value;
                }
            }
        }

        /// <summary>
        /// Same write-on-change pattern as DutInputMatchSpecStyle. The refresh comes back through
        /// DutOutputMatchSpecStyleValueChanged.
        /// </summary>
        public NoiseFigureEnums.UncertCalcSpecStyle DutOutputMatchSpecStyle
        {
            get { return (NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.DUT.OutputMatchSpecStyle.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.DUT.OutputMatchSpecStyle.Value != value)
                {
                    m_Parameters.DUT.OutputMatchSpecStyle.Value = value;
                }
            }
        }

        /// <summary>
        /// Distribution choice, cast to UncertCalcDistribution on read. It is written only when it
        /// differs from the stored value.
        /// </summary>
        public NoiseFigureEnums.UncertCalcDistribution DutOutputMatchDist
        {
            get { return (NoiseFigureEnums.UncertCalcDistribution)m_Parameters.DUT.OutputMatchDist.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertCalcDistribution)m_Parameters.DUT.OutputMatchDist.Value != value)
                {
                    m_Parameters.DUT.OutputMatchDist.Value = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as DutOutputMatchDist, refreshed through DutInputMatchDistValueChanged.
        /// </summary>
        public NoiseFigureEnums.UncertCalcDistribution DutInputMatchDist
        {
            get { return (NoiseFigureEnums.UncertCalcDistribution)m_Parameters.DUT.InputMatchDist.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertCalcDistribution)m_Parameters.DUT.InputMatchDist.Value != value)
                {
                    m_Parameters.DUT.InputMatchDist.Value = value;
                }
            }
        }

        /// <summary>
        /// Formatted with no NaN substitution.
        /// </summary>
        public string NSEnrUncertainty
        {
            get { return m_Parameters.NoiseSource.EnrUncertainty.Value.ToString(Fixed3); }
        }

        /// <summary>
        /// Formatted with no NaN substitution.
        /// </summary>
        public string NSMatch
        {
            get { return m_Parameters.NoiseSource.Match.Value.ToString(Fixed3); }
        }

        /// <summary>
        /// Write-on-change setter. The view refresh arrives through NSMatchSpecStyleValueChanged.
        /// </summary>
        public NoiseFigureEnums.UncertCalcSpecStyle NSMatchSpecStyle
        {
            get { return (NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.NoiseSource.MatchSpecStyle.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.NoiseSource.MatchSpecStyle.Value != value)
                {
                    m_Parameters.NoiseSource.MatchSpecStyle.Value = value;
                }
            }
        }

        /// <summary>
        /// Write-on-change setter. The view refresh arrives through NSMatchDistValueChanged.
        /// </summary>
        public NoiseFigureEnums.UncertCalcDistribution NSMatchDist
        {
            get { return (NoiseFigureEnums.UncertCalcDistribution)m_Parameters.NoiseSource.MatchDist.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertCalcDistribution)m_Parameters.NoiseSource.MatchDist.Value != value)
                {
                    m_Parameters.NoiseSource.MatchDist.Value = value;
                }
            }
        }

        /// <summary>
        /// True only when the noise source type is Hp. Any other type disables the noise-source
        /// fields. It is re-announced by NoiseSourceTypeValueChanged.
        /// </summary>
        public bool NSParametersEnabled
        {
            get
            {
                if ((NoiseFigureEnums.UncertaintyCalcNoiseSource)m_Parameters.NoiseSource.NoiseSourceType.Value
                    == NoiseFigureEnums.UncertaintyCalcNoiseSource.Hp)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Checks for NaN first and then formats, the reverse order of DutNF with the same result.
        /// </summary>
        public string InstNF
        {
            get
            {
                if (double.IsNaN(m_Parameters.Instrument.InstNF.Value))
                {
                    return InvalidString;
                }
                return m_Parameters.Instrument.InstNF.Value.ToString(Fixed3);
            }
        }

        /// <summary>
        /// NaN gives "---", otherwise three decimals.
        /// </summary>
        public string InstNFUncertainty
        {
            get
            {
                if (double.IsNaN(m_Parameters.Instrument.InstNFUncertainty.Value))
                {
                    return InvalidString;
                }
                return m_Parameters.Instrument.InstNFUncertainty.Value.ToString(Fixed3);
            }
        }

        /// <summary>
        /// NaN gives "---", otherwise three decimals.
        /// </summary>
        public string InstGainUncertainty
        {
            get
            {
                if (double.IsNaN(m_Parameters.Instrument.InstGainUncertainty.Value))
                {
                    return InvalidString;
                }
                return m_Parameters.Instrument.InstGainUncertainty.Value.ToString(Fixed3);
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this shows "---" when either condition holds:
        /// InstNfeImprv is disabled and the preamp type is not None, or InstMatch is NaN. For
        /// example, with NFE improvement disabled and a Manual preamp the value is hidden whatever
        /// it is, but with the preamp None it is shown unless NaN. The gate reads InstNfeImprv's
        /// Enabled flag, not InstMatch's.
        /// </summary>
        public string InstMatch
        {
            get
            {
                if (!m_Parameters.Instrument.InstNfeImprv.Enabled
                    && (NoiseFigureEnums.UncertaintyCalcExtPreamp)m_Parameters.ExtPreamp.ExtPreampType.Value != NoiseFigureEnums.UncertaintyCalcExtPreamp.None ||
                    double.IsNaN(m_Parameters.Instrument.InstMatch.Value))
                {
                    return InvalidString;
                }
                return m_Parameters.Instrument.InstMatch.Value.ToString(Fixed3);
            }
        }

        /// <summary>
        /// The Enabled flag of InstMatch itself. It is re-announced on instrument type and preamp
        /// type changes, but no EnabledChanged handler is hooked for it.
        /// </summary>
        public bool InstMatchEnabled
        {
            get { return m_Parameters.Instrument.InstMatch.Enabled; }
        }

        /// <summary>
        /// Write-on-change setter. The view refresh arrives through InstMatchSpecStyleValueChanged.
        /// </summary>
        public NoiseFigureEnums.UncertCalcSpecStyle InstMatchSpecStyle
        {
            get { return (NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.Instrument.InstMatchSpecStyle.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.Instrument.InstMatchSpecStyle.Value != value)
                {
                    m_Parameters.Instrument.InstMatchSpecStyle.Value = value;
                }
            }
        }

        /// <summary>
        /// Write-on-change setter. The view refresh arrives through InstMatchDistValueChanged.
        /// </summary>
        public NoiseFigureEnums.UncertCalcDistribution InstMatchDist
        {
            get { return (NoiseFigureEnums.UncertCalcDistribution)m_Parameters.Instrument.InstMatchDist.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertCalcDistribution)m_Parameters.Instrument.InstMatchDist.Value != value)
                {
                    m_Parameters.Instrument.InstMatchDist.Value = value;
                }
            }
        }

        /// <summary>
        /// Uses the same condition as InstMatch: hidden when NFE improvement is disabled while a
        /// preamp type other than None is set, or when the value is NaN. It therefore depends on
        /// ExtPreampType too, which is why ExtPreampTypeValueChanged re-announces it.
        /// </summary>
        public string InstNfeImprv
        {
            get
            {
                if (!m_Parameters.Instrument.InstNfeImprv.Enabled
                    && (NoiseFigureEnums.UncertaintyCalcExtPreamp)m_Parameters.ExtPreamp.ExtPreampType.Value != NoiseFigureEnums.UncertaintyCalcExtPreamp.None ||
                    double.IsNaN(m_Parameters.Instrument.InstNfeImprv.Value))
                {
                    return  InvalidString;
                }
                return m_Parameters.Instrument.InstNfeImprv.Value.ToString(Fixed3);
            }
        }

        /// <summary>
        /// Re-announced by both InstrumentTypeValueChanged and ExtPreampTypeValueChanged. No
        /// EnabledChanged subscription exists for it.
        /// </summary>
        public bool InstNfeImprvEnabled
        {
            get { return m_Parameters.Instrument.InstNfeImprv.Enabled; }
        }

        /// <summary>
        /// True only when the instrument type is Nfa.
        /// </summary>
        public bool InstParametersEnabled
        {
            get
            {
                if ((NoiseFigureEnums.UncertaintyCalcInstrument)m_Parameters.Instrument.InstrumentType.Value
                    == NoiseFigureEnums.UncertaintyCalcInstrument.Nfa)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Hidden as "---" whenever the preamp type is None, whatever the stored value. There is no
        /// NaN check, so a NaN value formats as the culture's NaN text.
        /// </summary>
        public string ExtPreampNF
        {
            get
            {
                if (!IsExtPreampParamsValid())
                {
                    return "---";
                }
                return m_Parameters.ExtPreamp.NF.Value.ToString(Fixed3);
            }
        }

        /// <summary>
        /// Same None-type gating as ExtPreampNF.
        /// </summary>
        public string ExtPreampGain
        {
            get
            {
                if (!IsExtPreampParamsValid())
                {
                    return "---";
                }
                return m_Parameters.ExtPreamp.Gain.Value.ToString(Fixed3);
            }
        }

        /// <summary>
        /// Reads the preamp's InputMatch parameter, although the property name drops "Input".
        /// </summary>
        public string ExtPreampMatch
        {
            get
            {
                if (!IsExtPreampParamsValid())
                {
                    return "---";
                }
                return m_Parameters.ExtPreamp.InputMatch.Value.ToString(Fixed3);
            }
        }

        /// <summary>
        /// Same None-type gating as the other preamp values.
        /// </summary>
        public string ExtPreampNfeImprv
        {
            get
            {
                if (!IsExtPreampParamsValid())
                {
                    return "---";
                }
                return m_Parameters.ExtPreamp.NfeImprv.Value.ToString(Fixed3);
            }
        }

        /// <summary>
        /// Backed by the preamp's InputMatchSpecStyle. The change handler raises this property's
        /// name, not the parameter's name.
        /// </summary>
        public NoiseFigureEnums.UncertCalcSpecStyle ExtPreampMatchSpecStyle
        {
            get { return (NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.ExtPreamp.InputMatchSpecStyle.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertCalcSpecStyle)m_Parameters.ExtPreamp.InputMatchSpecStyle.Value != value)
                {
                    m_Parameters.ExtPreamp.InputMatchSpecStyle.Value = value;
                }
            }
        }

        /// <summary>
        /// Backed by the preamp's InputMatchDist and refreshed through
        /// ExtPreampInputMatchDistValueChanged.
        /// </summary>
        public NoiseFigureEnums.UncertCalcDistribution ExtPreampMatchDist
        {
            get { return (NoiseFigureEnums.UncertCalcDistribution)m_Parameters.ExtPreamp.InputMatchDist.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertCalcDistribution)m_Parameters.ExtPreamp.InputMatchDist.Value != value)
                {
                    m_Parameters.ExtPreamp.InputMatchDist.Value = value;
                }
            }
        }

        /// <summary>
        /// True only for the Manual preamp type. The preamp value strings are shown for any type
        /// other than None, so another non-None type shows values while this flag stays false.
        /// </summary>
        public bool ExtPreampParamsEnabled
        {
            get
            {
                if ((NoiseFigureEnums.UncertaintyCalcExtPreamp)m_Parameters.ExtPreamp.ExtPreampType.Value
                    == NoiseFigureEnums.UncertaintyCalcExtPreamp.Manual)
                {
                    return true;
                }

                return false;
            }
        }

		#region Connect/disconnect events

        /// <summary>
        /// Each group is wired only if it is present, and a missing group is skipped without error.
        /// Events use +=, so calling this twice without DisconnectEvents in between subscribes
        /// every handler twice and raises each notification twice.
        /// </summary>
        public override void ConnectEvents()
        {
            if (m_Parameters == null)
            {
                return;
            }

            if (m_Parameters.DUT != null)
            {
                // The group is read once into a local, so subscriptions and priming calls all
                // target the same group instance.
                IUncertCalcDutParameterGroup dut = m_Parameters.DUT;
                dut.NF.EnabledChanged += DutNFEnabledChanged;
                dut.Gain.EnabledChanged += DutGainEnabledChanged;
                dut.NF.AfterValueChanged += DutNFValueChanged;
                dut.Gain.AfterValueChanged += DutGainValueChanged;
                dut.InputMatch.AfterValueChanged += DutInputMatchValueChanged;
                dut.OutputMatch.AfterValueChanged += DutOutputMatchValueChanged;
                dut.InputMatchSpecStyle.AfterValueChanged += DutInputMatchSpecStyleValueChanged;
                dut.OutputMatchSpecStyle.AfterValueChanged += DutOutputMatchSpecStyleValueChanged;
                dut.InputMatchDist.AfterValueChanged += DutInputMatchDistValueChanged;
                dut.OutputMatchDist.AfterValueChanged += DutOutputMatchDistValueChanged;
                // Each handler is called once right after subscribing, with null arguments,
                // because the handlers ignore sender and e. This pushes the current values to an
                // already-bound view without waiting for a first change.
                DutNFEnabledChanged(null, null);
                DutGainEnabledChanged(null, null);
                DutNFValueChanged(null, null);
                DutGainValueChanged(null, null);
                DutInputMatchValueChanged(null, null);
                DutOutputMatchValueChanged(null, null);
                DutInputMatchSpecStyleValueChanged(null, null);
                DutOutputMatchSpecStyleValueChanged(null, null);
                DutInputMatchDistValueChanged(null, null);
                DutOutputMatchDistValueChanged(null, null);
            }

            if (m_Parameters.NoiseSource != null)
            {
                IUncertCalcNSParameterGroup noiseSource = m_Parameters.NoiseSource;
                noiseSource.EnrUncertainty.AfterValueChanged += NSEnrUncertaintyValueChanged;
                noiseSource.Match.AfterValueChanged += NSMatchValueChanged;
                noiseSource.MatchSpecStyle.AfterValueChanged += NSMatchSpecStyleValueChanged;
                noiseSource.MatchDist.AfterValueChanged += NSMatchDistValueChanged;
                // NoiseSourceType has no display property of its own. Its handler only refreshes
                // NSParametersEnabled.
                noiseSource.NoiseSourceType.AfterValueChanged += NoiseSourceTypeValueChanged;
                NSEnrUncertaintyValueChanged(null, null);
                NSMatchValueChanged(null, null);
                NSMatchSpecStyleValueChanged(null, null);
                NSMatchDistValueChanged(null, null);
                NoiseSourceTypeValueChanged(null, null);
            }

            if (m_Parameters.Instrument != null)
            {
                IUncertCalcInstParameterGroup instrument = m_Parameters.Instrument;
                instrument.InstNF.AfterValueChanged += InstNFValueChanged;
                instrument.InstNFUncertainty.AfterValueChanged += InstNFUncertaintyValueChanged;
                instrument.InstGainUncertainty.AfterValueChanged += InstGainUncertaintyValueChanged;
                instrument.InstMatch.AfterValueChanged += InstMatchValueChanged;
                instrument.InstNfeImprv.AfterValueChanged += InstNfeImprvValueChanged;
                instrument.InstMatchSpecStyle.AfterValueChanged += InstMatchSpecStyleValueChanged;
                instrument.InstMatchDist.AfterValueChanged += InstMatchDistValueChanged;
                // InstrumentType drives InstParametersEnabled and several other instrument
                // properties through InstrumentTypeValueChanged.
                instrument.InstrumentType.AfterValueChanged += InstrumentTypeValueChanged;
                InstNFValueChanged(null, null);
                InstNFUncertaintyValueChanged(null, null);
                InstGainUncertaintyValueChanged(null, null);
                InstMatchValueChanged(null, null);
                InstNfeImprvValueChanged(null, null);
                InstMatchSpecStyleValueChanged(null, null);
                InstMatchDistValueChanged(null, null);
                InstrumentTypeValueChanged(null, null);
            }

            if (m_Parameters.ExtPreamp != null)
            {
                IUncertCalcExtPreampParameterGroup extPreamp = m_Parameters.ExtPreamp;
                extPreamp.NF.AfterValueChanged += ExtPreampNFValueChanged;
                extPreamp.Gain.AfterValueChanged += ExtPreampGainValueChanged;
                extPreamp.InputMatch.AfterValueChanged += ExtPreampInputMatchValueChanged;
                extPreamp.InputMatchDist.AfterValueChanged += ExtPreampInputMatchDistValueChanged;
                extPreamp.InputMatchSpecStyle.AfterValueChanged += ExtPreampInputMatchSpecStyleValueChanged;
                extPreamp.NfeImprv.AfterValueChanged += ExtPreampNfeImprvValueChanged;
                // ExtPreampType affects the instrument tab's InstMatch and InstNfeImprv as well as
                // the preamp fields, so its handler spans both tabs.
                extPreamp.ExtPreampType.AfterValueChanged += ExtPreampTypeValueChanged;
                ExtPreampNFValueChanged(null, null);
                ExtPreampGainValueChanged(null, null);
                ExtPreampInputMatchValueChanged(null, null);
                ExtPreampInputMatchSpecStyleValueChanged(null, null);
                ExtPreampInputMatchDistValueChanged(null, null);
                ExtPreampNfeImprvValueChanged(null, null);
                // This priming call comes last in the preamp block and re-raises every
                // preamp-type-dependent name once the other values have been announced.
                ExtPreampTypeValueChanged(null, null);
            }
        }

        /// <summary>
        /// Reads the groups again from m_Parameters and removes exactly the handlers ConnectEvents
        /// added. Removing a handler that was never added is a no-op for C# events. The handlers
        /// are not called here.
        /// </summary>
        public override void DisconnectEvents()
        {
            if (m_Parameters == null)
            {
                return;
            }

            if (m_Parameters.DUT != null)
            {
                IUncertCalcDutParameterGroup dut = m_Parameters.DUT;
                dut.NF.EnabledChanged -= DutNFEnabledChanged;
                dut.Gain.EnabledChanged -= DutGainEnabledChanged;
                dut.NF.AfterValueChanged -= DutNFValueChanged;
                dut.Gain.AfterValueChanged -= DutGainValueChanged;
                dut.InputMatch.AfterValueChanged -= DutInputMatchValueChanged;
                dut.OutputMatch.AfterValueChanged -= DutOutputMatchValueChanged;
                dut.InputMatchSpecStyle.AfterValueChanged -= DutInputMatchSpecStyleValueChanged;
                dut.OutputMatchSpecStyle.AfterValueChanged -= DutOutputMatchSpecStyleValueChanged;
                dut.InputMatchDist.AfterValueChanged -= DutInputMatchDistValueChanged;
                dut.OutputMatchDist.AfterValueChanged -= DutOutputMatchDistValueChanged;
            }

            if (m_Parameters.NoiseSource != null)
            {
                IUncertCalcNSParameterGroup noiseSource = m_Parameters.NoiseSource;
                noiseSource.EnrUncertainty.AfterValueChanged -= NSEnrUncertaintyValueChanged;
                noiseSource.Match.AfterValueChanged -= NSMatchValueChanged;
                noiseSource.MatchSpecStyle.AfterValueChanged -= NSMatchSpecStyleValueChanged;
                noiseSource.MatchDist.AfterValueChanged -= NSMatchDistValueChanged;
                noiseSource.NoiseSourceType.AfterValueChanged -= NoiseSourceTypeValueChanged;
            }

            if (m_Parameters.Instrument != null)
            {
                IUncertCalcInstParameterGroup instrument = m_Parameters.Instrument;
                instrument.InstNF.AfterValueChanged -= InstNFValueChanged;
                instrument.InstNFUncertainty.AfterValueChanged -= InstNFUncertaintyValueChanged;
                instrument.InstGainUncertainty.AfterValueChanged -= InstGainUncertaintyValueChanged;
                instrument.InstMatch.AfterValueChanged -= InstMatchValueChanged;
                instrument.InstNfeImprv.AfterValueChanged -= InstNfeImprvValueChanged;
                instrument.InstMatchSpecStyle.AfterValueChanged -= InstMatchSpecStyleValueChanged;
                instrument.InstMatchDist.AfterValueChanged -= InstMatchDistValueChanged;
                instrument.InstrumentType.AfterValueChanged -= InstrumentTypeValueChanged;
            }

            if (m_Parameters.ExtPreamp != null)
            {
                IUncertCalcExtPreampParameterGroup extPreamp = m_Parameters.ExtPreamp;
                extPreamp.NF.AfterValueChanged -= ExtPreampNFValueChanged;
                extPreamp.Gain.AfterValueChanged -= ExtPreampGainValueChanged;
                extPreamp.InputMatch.AfterValueChanged -= ExtPreampInputMatchValueChanged;
                extPreamp.InputMatchDist.AfterValueChanged -= ExtPreampInputMatchDistValueChanged;
                extPreamp.InputMatchSpecStyle.AfterValueChanged -= ExtPreampInputMatchSpecStyleValueChanged;
                extPreamp.NfeImprv.AfterValueChanged -= ExtPreampNfeImprvValueChanged;
                extPreamp.ExtPreampType.AfterValueChanged -= ExtPreampTypeValueChanged;
            }
        }

        #endregion

        #region Instrument Tab

        /// <summary>
        /// Raises InstParametersEnabled plus the NFE improvement and match values and flags, so the
        /// bindings re-read all of them after an instrument type change. The names are plain
        /// strings and must match the property names exactly.
        /// </summary>
        private void InstrumentTypeValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("InstParametersEnabled");
            OnPropertyChanged("InstNfeImprvEnabled");
            OnPropertyChanged("InstNfeImprv");
            OnPropertyChanged("InstMatchEnabled");
            OnPropertyChanged("InstMatch");
        }

        /// <summary>
        /// Each instrument handler below re-announces the single property backed by the parameter
        /// that changed.
        /// </summary>
        private void InstMatchDistValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("InstMatchDist");
        }

        private void InstMatchSpecStyleValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("InstMatchSpecStyle");
        }

        private void InstNfeImprvValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("InstNfeImprv");
        }

        private void InstMatchValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("InstMatch");
        }

        private void InstGainUncertaintyValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("InstGainUncertainty");
        }

        private void InstNFUncertaintyValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("InstNFUncertainty");
        }

        private void InstNFValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("InstNF");
        }

        #endregion

        #region Noise Source Tab

        /// <summary>
        /// Only the enable flag depends on the noise source type. The NS values are refreshed by
        /// their own handlers.
        /// </summary>
        private void NoiseSourceTypeValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("NSParametersEnabled");
        }

        private void NSMatchDistValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("NSMatchDist");
        }

        private void NSMatchSpecStyleValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("NSMatchSpecStyle");
        }

        private void NSMatchValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("NSMatch");
        }

        private void NSEnrUncertaintyValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("NSEnrUncertainty");
        }



        #endregion

        #region DUT Tab

        /// <summary>
        /// The DUT handlers each raise the one property bound to their parameter, with names kept
        /// identical to the property names.
        /// </summary>
        private void DutOutputMatchDistValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutOutputMatchDist");
        }

        private void DutInputMatchDistValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutInputMatchDist");
        }

        private void DutOutputMatchSpecStyleValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutOutputMatchSpecStyle");
        }

        private void DutInputMatchSpecStyleValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutInputMatchSpecStyle");
        }

        private void DutOutputMatchValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutOutputMatch");
        }

        private void DutInputMatchValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutInputMatch");
        }

        private void DutGainValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutGain");
        }

        private void DutNFValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutNF");
        }

        /// <summary>
        /// Hooked to NF's EnabledChanged event, not AfterValueChanged, so it fires when the enable
        /// state changes rather than the value.
        /// </summary>
        private void DutNFEnabledChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutNFEnabled");
        }

        /// <summary>
        /// Hooked to Gain's EnabledChanged event in the same way as DutNFEnabledChanged.
        /// </summary>
        private void DutGainEnabledChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DutGainEnabled");
        }

        #endregion

        #region Ext Preamp Tab

        /// <summary>
        /// Refreshes only this value. Its visibility under a None preamp is refreshed by
        /// ExtPreampTypeValueChanged.
        /// </summary>
        private void ExtPreampNfeImprvValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ExtPreampNfeImprv");
        }

        /// <summary>
        /// The parameter is InputMatchSpecStyle, but the raised name is the property name
        /// ExtPreampMatchSpecStyle. Renaming either side requires keeping this string in step.
        /// </summary>
        private void ExtPreampInputMatchSpecStyleValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ExtPreampMatchSpecStyle");
        }

        /// <summary>
        /// Raises ExtPreampMatchDist, the property's name, for the InputMatchDist parameter.
        /// </summary>
        private void ExtPreampInputMatchDistValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ExtPreampMatchDist");
        }

        /// <summary>
        /// Raises ExtPreampMatch for the preamp's InputMatch parameter.
        /// </summary>
        private void ExtPreampInputMatchValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ExtPreampMatch");
        }

        private void ExtPreampGainValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ExtPreampGain");
        }

        private void ExtPreampNFValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ExtPreampNF");
        }

        /// <summary>
        /// The preamp type feeds IsExtPreampParamsValid, which drives the four preamp value
        /// strings. It also feeds the InstMatch and InstNfeImprv gating condition, so all of these
        /// names are raised along with the Manual-only enable flag.
        /// </summary>
        private void ExtPreampTypeValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ExtPreampParamsEnabled");
            OnPropertyChanged("InstNfeImprvEnabled");
            OnPropertyChanged("InstNfeImprv");
            OnPropertyChanged("InstMatchEnabled");
            OnPropertyChanged("InstMatch");
            OnPropertyChanged("ExtPreampNF");
            OnPropertyChanged("ExtPreampGain");
            OnPropertyChanged("ExtPreampNfeImprv");
            OnPropertyChanged("ExtPreampMatch");
        }

        /// <summary>
        /// True for any preamp type except None. This is the gate for the four preamp value
        /// strings, which the view sees as "---" when it is false.
        /// </summary>
        private bool IsExtPreampParamsValid()
        {
            return (NoiseFigureEnums.UncertaintyCalcExtPreamp)m_Parameters.ExtPreamp.ExtPreampType.Value !=
                NoiseFigureEnums.UncertaintyCalcExtPreamp.None ? true : false;
        }

        #endregion 
    }
}
