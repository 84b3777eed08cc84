/*
 * Exposes an uncertainty-calculation configuration object to a WPF view as bindable properties and
 * raises change notices when the configuration's settings change. Reads and writes go straight to
 * the settings on the wrapped IUncertCalcConfig; the view model itself holds no copies of their
 * values, only cached option lists. ConnectEvents subscribes to the settings' change events, and
 * each handler passes to OnPropertyChanged the names of every property whose value depends on that
 * setting. DisconnectEvents removes the same subscriptions, so the two calls are expected in pairs
 * on the same configuration.
 */
using System;
using Agilent.SA.FrameworkCore;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    public class NFUncertCalcConfigViewModel : NFUncertCalcViewModelBase
    {
        /// <summary>
        /// Option arrays are built on first read and then reused, so every later read returns the
        /// same array instance.
        /// </summary>
        private NoiseFigureEnums.UncertaintyCalcDut[] m_DutOptions;
        private string[] m_NSOptionsWithAuto;
        private string[] m_NSOptionsWithoutAuto;
        private IUncertCalcConfig m_NFUncertCalcConfig;
        private NoiseFigureEnums.UncertaintyCalcInstrument[] m_InstOptions;
        private NoiseFigureEnums.UncertaintyCalcExtPreamp[] m_ExtPreampOptionsWithAuto;
        private NoiseFigureEnums.UncertaintyCalcExtPreamp[] m_ExtPreampOptionsWithoutAuto;

        /// <summary>
        /// Raised only through FireSelectedDisabledSnsOptionEvent.
        /// </summary>
        public event EventHandler SelectedDisabledSnsOptionEvent;

        /// <summary>
        /// The configuration is stored without a null check, so a null argument fails only when a
        /// property or ConnectEvents first reads it.
        /// </summary>
        public NFUncertCalcConfigViewModel(IUncertCalcConfig uncertCalcConfig)
        {
            m_NFUncertCalcConfig = uncertCalcConfig;
        }

        #region DUT

        public IUncertCalcConfig NFUncertCalcConfig
        {
            get { return m_NFUncertCalcConfig; }
        }

        public NoiseFigureEnums.UncertaintyCalcDut[] DutOptions
        {
            get
            {
                if (null == m_DutOptions)
                {
                    m_DutOptions = new[]
                    {
                        NoiseFigureEnums.UncertaintyCalcDut.Amplifier,
                        NoiseFigureEnums.UncertaintyCalcDut.Mixer,
                    };
                }
                return m_DutOptions;
            }
        }

        public NoiseFigureEnums.UncertaintyCalcDut DUT
        {
            get { return (NoiseFigureEnums.UncertaintyCalcDut) NFUncertCalcConfig.DUT.Value; }
            set
            {
                // The value is written only when it differs from the current one, so assigning the
                // same DUT again leaves the setting untouched.
                if ((NoiseFigureEnums.UncertaintyCalcDut) NFUncertCalcConfig.DUT.Value != value)
                {
                    NFUncertCalcConfig.DUT.Value = value;
                }
            }
        }

        public bool DUTEnabled
        {
            get { return NFUncertCalcConfig.DUT.Enabled; }
        }

        #endregion

        #region Noise Source

        /// <summary>
        /// The list is chosen again on each read, so whether "Auto(SNS)" appears follows the
        /// current enabled state of the Auto member. These strings are the same ones
        /// NFUncertCalcNoiseSourceToStringConverter produces and accepts, which lets a selected
        /// string convert back to the enum.
        /// </summary>
        public string[] NSOptions
        {
            get
            {
                if (IsNoiseSourceAutoOptionEnabled)
                {
                    return m_NSOptionsWithAuto ?? (m_NSOptionsWithAuto = new[]
                    {
                        "Auto(SNS)",
                        NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual.ToString(),
                        NoiseFigureEnums.UncertaintyCalcNoiseSource.A346A.ToString(),
                        NoiseFigureEnums.UncertaintyCalcNoiseSource.A346B.ToString(),
                        NoiseFigureEnums.UncertaintyCalcNoiseSource.A346C.ToString()
                    });
                }

                return m_NSOptionsWithoutAuto ?? (m_NSOptionsWithoutAuto = new[]
                {
                    NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual.ToString(),
                    NoiseFigureEnums.UncertaintyCalcNoiseSource.A346A.ToString(),
                    NoiseFigureEnums.UncertaintyCalcNoiseSource.A346B.ToString(),
                    NoiseFigureEnums.UncertaintyCalcNoiseSource.A346C.ToString()
                });
            }
        }

        public NoiseFigureEnums.UncertaintyCalcNoiseSource NoiseSource
        {
            get { return (NoiseFigureEnums.UncertaintyCalcNoiseSource) NFUncertCalcConfig.NoiseSource.Value; }
            set
            {
                // Unlike DUT, Instrument and ExtPreamp, this setter writes without first comparing
                // against the current value.
                NFUncertCalcConfig.NoiseSource.Value = value;
            }
        }

        /// <summary>
        /// Reflects whether the Auto member of the NoiseSource setting is enabled, not whether Auto
        /// is the selected value.
        /// </summary>
        public bool IsNoiseSourceAutoOptionEnabled
        {
            get
            {
                return NFUncertCalcConfig.NoiseSource.Members[NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto].Enabled;
            }
        }

        public bool IsExtPreampAutoOptionEnabled
        {
            get
            {
                return NFUncertCalcConfig.ExtPreamp.Members[NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto].Enabled;
            }
        }

        #endregion

        #region Intstrument

        public NoiseFigureEnums.UncertaintyCalcInstrument[] InstOptions
        {
            get
            {
                if (null == m_InstOptions)
                {
                    m_InstOptions = new[]
                    {
                        NoiseFigureEnums.UncertaintyCalcInstrument.N8973A,
                        NoiseFigureEnums.UncertaintyCalcInstrument.Manual
                    };
                }
                return m_InstOptions;
            }
        }

        public NoiseFigureEnums.UncertaintyCalcInstrument Instrument
        {
            get { return (NoiseFigureEnums.UncertaintyCalcInstrument) NFUncertCalcConfig.Instrument.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertaintyCalcInstrument) NFUncertCalcConfig.Instrument.Value != value)
                {
                    NFUncertCalcConfig.Instrument.Value = value;
                }
            }
        }
        #endregion

        #region Preamp

        public NoiseFigureEnums.UncertaintyCalcExtPreamp[] ExtPreampOptions
        {
            get
            {
                if (IsExtPreampAutoOptionEnabled)
                {
                    // The third entry is the enum's default value, included in both lists.
                    return m_ExtPreampOptionsWithAuto ?? (m_ExtPreampOptionsWithAuto = new[]
                    {
                        NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto,
                        NoiseFigureEnums.UncertaintyCalcExtPreamp.InstNotDut,
                        default(NoiseFigureEnums.UncertaintyCalcExtPreamp)
                    });
                }

                return m_ExtPreampOptionsWithoutAuto ?? (m_ExtPreampOptionsWithoutAuto = new[]
                {
                    NoiseFigureEnums.UncertaintyCalcExtPreamp.InstNotDut,
                    default(NoiseFigureEnums.UncertaintyCalcExtPreamp)
                });
            }
        }

        public NoiseFigureEnums.UncertaintyCalcExtPreamp ExtPreamp
        {
            get { return (NoiseFigureEnums.UncertaintyCalcExtPreamp) NFUncertCalcConfig.ExtPreamp.Value; }
            set
            {
                if ((NoiseFigureEnums.UncertaintyCalcExtPreamp) NFUncertCalcConfig.ExtPreamp.Value != value)
                {
                    NFUncertCalcConfig.ExtPreamp.Value = value;
                }
            }
        }
        #endregion

        #region Frequency

        public string NoiseSourceFreq
        { 
            get
            {
                // A Manual noise source shows "---"; any other source shows the formatted
                // frequency only while AutomationValid is true, and an empty string otherwise. For
                // example, A346B with AutomationValid false gives "".
                if ((NoiseFigureEnums.UncertaintyCalcNoiseSource)NFUncertCalcConfig.NoiseSource.Value ==
                NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual)
                {
                    return "---";
                }

                return NFUncertCalcConfig.AutomationValid
                    ? NFUncertCalcConfig.NoiseSourceFreq.FormattedValue
                    : string.Empty;
            }
        }

        public string InstrumentFreq
        {
            get 
            {
                if ((NoiseFigureEnums.UncertaintyCalcInstrument)NFUncertCalcConfig.Instrument.Value ==
                    NoiseFigureEnums.UncertaintyCalcInstrument.Manual)
                {
                    return "---";
                }

                return NFUncertCalcConfig.AutomationValid
                    ? NFUncertCalcConfig.InstrumentFreq.FormattedValue
                    : string.Empty;
            }
        }

        /// <summary>
        /// True only when automated settings are off and the instrument is not Manual; with
        /// AutomateSettings true the result is false whatever the instrument is.
        /// </summary>
        public bool EnableInstFreq
        {
            get  
            {
                return
                    !m_NFUncertCalcConfig.AutomateSettings.Value &&
                    !((NoiseFigureEnums.UncertaintyCalcInstrument) NFUncertCalcConfig.Instrument.Value ==
                      NoiseFigureEnums.UncertaintyCalcInstrument.Manual);
            }
        }

        public bool EnableNSFreq
        {
            get
            {
                return
                    !m_NFUncertCalcConfig.AutomateSettings.Value &&
                    !((NoiseFigureEnums.UncertaintyCalcNoiseSource)NFUncertCalcConfig.NoiseSource.Value ==
                        NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual);
            }
        }
        #endregion  

        /// <summary>
        /// Returns the same object as NFUncertCalcConfig.
        /// </summary>
        public IUncertCalcConfig Config
        {
            get { return m_NFUncertCalcConfig; }
        }

        /// <summary>
        /// DUTOnValueChanged handles both the value and the enabled-state events, because both DUT
        /// and DUTEnabled are raised by it.
        /// </summary>
        public override void ConnectEvents()
        {
            NFUncertCalcConfig.DUT.AfterValueChanged += DUTOnValueChanged;
            NFUncertCalcConfig.DUT.EnabledChanged += DUTOnValueChanged;

            NFUncertCalcConfig.ExtPreamp.AfterValueChanged += ExtPreampOnValueChanged;
            NFUncertCalcConfig.ExtPreamp.Members[NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto].EnabledChanged += ExtPreampAutoOptionEnabledChanged;

            NFUncertCalcConfig.NoiseSource.AfterValueChanged += NoiseSourceOnValueChanged;
            NFUncertCalcConfig.NoiseSource.Members[NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto].EnabledChanged += NSAutoOptionEnabledChanged;

            NFUncertCalcConfig.Instrument.AfterValueChanged += InstrumentOnValueChanged;
            NFUncertCalcConfig.NoiseSourceFreq.AfterValueChanged += NoiseSourceFreqOnValueChanged;
            NFUncertCalcConfig.InstrumentFreq.AfterValueChanged += InstrumentFreqOnValueChanged;
            NFUncertCalcConfig.AutomateSettings.AfterValueChanged += AutomateSettingsValueChanged;
            NFUncertCalcConfig.AutomationValidChangedEvent += AutomationValidValueChanged;

            // After subscribing, each handler runs once with null arguments so the view reads the
            // configuration's current state straight away; the handlers ignore their arguments, so
            // the nulls are harmless.
            DUTOnValueChanged(null, null);
            ExtPreampOnValueChanged(null, null);
            ExtPreampAutoOptionEnabledChanged(null, null);
            NoiseSourceOnValueChanged(null, null);
            NSAutoOptionEnabledChanged(null, null);
            InstrumentOnValueChanged(null, null);
            NoiseSourceFreqOnValueChanged(null, null);
            InstrumentFreqOnValueChanged(null, null);
            AutomateSettingsValueChanged(null, null);
            AutomationValidValueChanged(null, null);
        }

        /// <summary>
        /// The displayed frequency strings depend on AutomationValid, so both must be re-read when
        /// it changes.
        /// </summary>
        private void AutomationValidValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("NoiseSourceFreq");
            OnPropertyChanged("InstrumentFreq");
        }

        /// <summary>
        /// Every subscription made in ConnectEvents is removed here, including both DUT
        /// subscriptions; the initial handler calls have nothing to undo.
        /// </summary>
        public override void DisconnectEvents()
        {
            NFUncertCalcConfig.DUT.AfterValueChanged -= DUTOnValueChanged;
            NFUncertCalcConfig.DUT.EnabledChanged -= DUTOnValueChanged;

            NFUncertCalcConfig.ExtPreamp.AfterValueChanged -= ExtPreampOnValueChanged;
            NFUncertCalcConfig.ExtPreamp.Members[NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto].EnabledChanged -= ExtPreampAutoOptionEnabledChanged;

            NFUncertCalcConfig.NoiseSource.AfterValueChanged -= NoiseSourceOnValueChanged;
            NFUncertCalcConfig.NoiseSource.Members[NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto].EnabledChanged -= NSAutoOptionEnabledChanged;

            NFUncertCalcConfig.Instrument.AfterValueChanged -= InstrumentOnValueChanged;
            NFUncertCalcConfig.NoiseSourceFreq.AfterValueChanged -= NoiseSourceFreqOnValueChanged;
            NFUncertCalcConfig.InstrumentFreq.AfterValueChanged -= InstrumentFreqOnValueChanged;
            NFUncertCalcConfig.AutomateSettings.AfterValueChanged -= AutomateSettingsValueChanged;
            NFUncertCalcConfig.AutomationValidChangedEvent -= AutomationValidValueChanged;
        }

        /// <summary>
        /// The Auto member's enabled state decides which NSOptions array is returned, so the list
        /// must be re-read.
        /// </summary>
        private void NSAutoOptionEnabledChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("NSOptions");
        }

        /// <summary>
        /// Both Enable flags test AutomateSettings, so each is raised when it changes.
        /// </summary>
        private void AutomateSettingsValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("EnableInstFreq");
            OnPropertyChanged("EnableNSFreq");
        }

        private void InstrumentFreqOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged("InstrumentFreq");
        }

        private void NoiseSourceFreqOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged("NoiseSourceFreq");
        }

        /// <summary>
        /// EnableInstFreq and InstrumentFreq both test whether the instrument is Manual, so they
        /// are raised along with Instrument.
        /// </summary>
        private void InstrumentOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged("Instrument");
            OnPropertyChanged("EnableInstFreq");
            OnPropertyChanged("InstrumentFreq");
        }

        /// <summary>
        /// EnableNSFreq and NoiseSourceFreq both test whether the source is Manual, so they are
        /// raised along with NoiseSource.
        /// </summary>
        private void NoiseSourceOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged("NoiseSource");
            OnPropertyChanged("EnableNSFreq");
            OnPropertyChanged("NoiseSourceFreq");
        }

        private void ExtPreampOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged("ExtPreamp");
        }

        /// <summary>
        /// The Auto member's enabled state decides which ExtPreampOptions array is returned.
        /// </summary>
        private void ExtPreampAutoOptionEnabledChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ExtPreampOptions");
        }

        private void DUTOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged("DUT");
            OnPropertyChanged("DUTEnabled");
        }

        protected virtual void FireSelectedDisabledSnsOptionEvent(object sender, EventArgs args)
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot leave a null to invoke.
            var handler = SelectedDisabledSnsOptionEvent;
            if (handler != null) handler(sender, args);
        }
    }
}
