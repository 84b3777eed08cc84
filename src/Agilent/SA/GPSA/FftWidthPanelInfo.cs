/*
 * Builds a two-page soft panel for picking the FFT width of a sweep. An auto key sets the
 * FftWidthAuto flag, and each width key writes a fixed upper bound in hertz to the FftWidth
 * parameter, then returns to the previous panel. Which wide keys appear depends on the platform
 * database. The last FftWidths entry decides the 25 MHz, 40 MHz and maximum keys, while the
 * second-to-last entry, kept in shared static fields by InitStaticElements, decides the
 * intermediate key. Visible width keys form a single one-of-N list, and listeners on both
 * parameters keep the auto key lit and exactly one width key highlighted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.GPSA
{
    class FftWidthPanelInfo : SoftPanelInfo
    {
        private IAutoSoftKeyInfo _auto;
        private IOneOfNSelectionSoftKeyInfo _4p01k;
        private IOneOfNSelectionSoftKeyInfo _28p81k;
        private IOneOfNSelectionSoftKeyInfo _167p4k;
        private IOneOfNSelectionSoftKeyInfo _411p9k;
        private IOneOfNSelectionSoftKeyInfo _8M;
        private IOneOfNSelectionSoftKeyInfo _10M;
        private IOneOfNSelectionSoftKeyInfo _25M;
        private IOneOfNSelectionSoftKeyInfo _40M;
        private IOneOfNSelectionSoftKeyInfo _intermed;
        private IOneOfNSelectionSoftKeyInfo _max;
        private OneOfNInfoList _keyList;

        private SweepTypeGroup _swpTypeParam;
        private IBooleanParameter _fftAuto;
        private IFrequencyParameter _fftWidth;

        /// <summary>
        /// Shared by every instance and reset by each InitStaticElements call; -1 marks that the
        /// platform has no intermediate width above 40 MHz.
        /// </summary>
        private static double _intermedBw = -1;

        internal const string Fourp01kLabel = "<4.01 kHz";
        internal const string Twenty8p81kLabel = "<28.81 kHz";
        internal const string One67p4kLabel = "<167.4 kHz";
        internal const string Four11p9kLabel = "<411.9 kHz";
        internal const string EightMLabel = "≤7.99 MHz";
        internal const string TenMLabel = "≤10 MHz";
        internal const string Twenty5MLabel = "≤25 MHz";
        internal const string FortyMLabel = "≤40 MHz";
        /// <summary>
        /// These labels are static and built from the platform data, so the last InitStaticElements
        /// call sets them for all panels.
        /// </summary>
        internal static string s_intermedLabel;
        internal static string s_maxLabel;

        private Hashtable _platform;

        public FftWidthPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, new object[] { data, theParamGroup })
        {
            // This is a direct cast, so the constructor throws unless the table holds a
            // SweepTypeGroup under this key.
            _swpTypeParam = (SweepTypeGroup)theParamGroup["SweepTypeGroup"];
            _fftAuto = _swpTypeParam.FftWidthAuto;
            _fftWidth = _swpTypeParam.FftWidth;
            _platform = theParamGroup.SafeGet<Hashtable>("PlatformDatabase");
            // The statics must be set before AddKeys, because AddPage2 reads IntermedLabel,
            // MaxLabel and _intermedBw when it creates the wide keys.
            InitStaticElements(_platform);
            
            AddKeys();

            // The active-context callback refreshes both the auto key and the width highlight in
            // one call, using the same handlers as the parameter events.
            this.ActiveContext = delegate(object sender, EventArgs e)
            {
                AutoChanged(sender, e);
                WidthChanged(sender, e);
            };
        }

        public static  string MaxLabel
        {
            get { return s_maxLabel; }
            internal set { s_maxLabel = value; }
        }
        public static string IntermedLabel
        {
            get { return s_intermedLabel; }
            internal set { s_intermedLabel = value; }
        }
        /// <summary>
        /// Returns -1 when the platform has no intermediate width above 40 MHz.
        /// </summary>
        public static double IntermedBw
        { get { return _intermedBw; } }


        public static void InitStaticElements(Hashtable platform)
        {
            // MaxIFBW must be stored as a boxed double; the integer cast truncates, so 1.234e8 Hz
            // becomes the label ≤123 MHz.
            int maxBw = (int)((double)platform["MaxIFBW"] / 1e6);
            MaxLabel = "≤" + maxBw + " MHz";

            List<double> fftWidths = platform.SafeGet<List<double>>("FftWidths");
            // lastIndex holds the count, so lastIndex - 2 picks the second-to-last width; the list
            // needs at least two entries.
            int lastIndex = fftWidths.Count;
            double intermBw = fftWidths[lastIndex - 2];

            // The intermediate width and label are only set when that width is above 40 MHz;
            // otherwise they are cleared.
            if (intermBw > 4e7)
            {
                _intermedBw = intermBw;
                // This label is not truncated: 8.5e7 Hz gives ≤85 MHz, while a fractional
                // megahertz value keeps its decimals.
                IntermedLabel = "≤" + _intermedBw / 1e6 + " MHz";
            }
            else
            {
                _intermedBw = -1;
                IntermedLabel = null;
            }
        }

        protected override void ConnectEvents()
        {
            // Subscriptions are skipped when the group lacks either parameter.
            if (_fftWidth != null)
            {
                _fftWidth.AfterValueChanged += WidthChanged;
            }
            if (_fftAuto != null)
            {
                _fftAuto.AfterValueChanged += AutoChanged;
            }

            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            // Mirrors ConnectEvents, so handlers are removed exactly as they were added.
            if (_fftWidth != null)
            {
                _fftWidth.AfterValueChanged -= WidthChanged;
            }
            if (_fftAuto != null)
            {
                _fftAuto.AfterValueChanged -= AutoChanged;
            }

            base.DisconnectEvents();
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.FFTWidthTitle;
            // Page 1 always holds the auto key and the five widths up to 7.99 MHz; page 2 holds
            // the 10 MHz key plus whichever wide keys the platform allows.
            AddPage1();
            AddPageBreak();
            AddPage2();

            var oneOfN = new List<IOneOfNSelectionInfo>
            {
                _4p01k, _28p81k, _167p4k, _411p9k, _8M, _10M, _25M, _40M, _intermed, _max
            };

            // Visibility is decided in AddPage2, so both pages must be built before this
            // filtering; hidden keys stay out of the one-of-N list.
            if(!_25M.Visible)
            {
                oneOfN.Remove(_25M);
            }

            if (!_40M.Visible)
            {
                oneOfN.Remove(_40M);
            }

            if (!_intermed.Visible)
            {
                oneOfN.Remove(_intermed);
            }

            if (!_max.Visible)
            {
                oneOfN.Remove(_max);
            }
            
            // Unlike the sweep-type panel's list, no BindParameter is set here; width highlighting
            // is driven by UpdateHighlight.
            _keyList = new OneOfNInfoList(oneOfN.ToArray());
            OneOfNInfoListCollection.Add(_keyList);
        }

        private void AddPage1()
        {
            _auto = SoftKeyInfoFactory.CreateInstance(_auto);
            _8M = SoftKeyInfoFactory.CreateInstance(_8M);
            _411p9k = SoftKeyInfoFactory.CreateInstance(_411p9k);
            _167p4k = SoftKeyInfoFactory.CreateInstance(_167p4k);
            _28p81k = SoftKeyInfoFactory.CreateInstance(_28p81k);
            _4p01k = SoftKeyInfoFactory.CreateInstance(_4p01k);


            HelpContext = 3289;
            _8M.HelpContext = 3289;
            _411p9k.HelpContext = 3289;
            _167p4k.HelpContext = 3289;
            _28p81k.HelpContext = 3289;
            _4p01k.HelpContext = 3289;
            

            _4p01k.Name = "m_4p01k";
            _28p81k.Name = "m_28p81k";
            _167p4k.Name = "m_167p4k";
            _411p9k.Name = "m_411p9k";
            _8M.Name = "m_8M";
            _auto.Name = "m_auto";

            _auto.ButtonStyle = ImmediateActionStyle.Normal;
            _auto.SetMultilineLabels(SoftpanelResources.Auto);
            // Turning auto on leaves FftWidth untouched; each width key below writes only
            // FftWidth.
            _auto.Click = delegate(object a, System.EventArgs c)
            {
                _fftAuto.Value = true;
                Previous();
            };
            Add(_auto);
            _4p01k.ButtonStyle = ImmediateActionStyle.Normal;
            _4p01k.LabelText1 = Fourp01kLabel;
            _4p01k.Click = delegate(object a, System.EventArgs c)
            {
                // Values match the label bounds in hertz; for example, this key's <4.01 kHz label
                // writes 4010.
                _fftWidth.Value = 4010;
                Previous();
            };
            Add(_4p01k);
            _28p81k.ButtonStyle = ImmediateActionStyle.Normal;
            _28p81k.LabelText1 = Twenty8p81kLabel;
            _28p81k.Click = delegate(object a, System.EventArgs c)
            {
                _fftWidth.Value = 28810;
                Previous();
            };
            Add(_28p81k);
            _167p4k.ButtonStyle = ImmediateActionStyle.Normal;
            _167p4k.LabelText1 = One67p4kLabel;
            _167p4k.Click = delegate(object a, System.EventArgs c)
            {
                _fftWidth.Value = 167400;
                Previous();
            };
            Add(_167p4k);
            _411p9k.Name = "m_411p9k";
            _411p9k.ButtonStyle = ImmediateActionStyle.Normal;
            _411p9k.LabelText1 = Four11p9kLabel;
            _411p9k.Click = delegate(object a, System.EventArgs c)
            {
                _fftWidth.Value = 411900;
                Previous();
            };
            Add(_411p9k);

            _8M.ButtonStyle = ImmediateActionStyle.Normal;
            _8M.LabelText1 = EightMLabel;
            _8M.Click = delegate(object sender, EventArgs args)
            {
                // The label reads ≤7.99 MHz, and 7.99e6 is also the UpdateHighlight threshold for
                // this key.
                _fftWidth.Value = 7.99e6;
                Previous();
            };
            Add(_8M);
        }

        private void AddPage2()
        {
            _10M = SoftKeyInfoFactory.CreateInstance(_10M);
            _25M = SoftKeyInfoFactory.CreateInstance(_25M);
            _40M = SoftKeyInfoFactory.CreateInstance(_40M);
            _intermed = SoftKeyInfoFactory.CreateInstance(_intermed);
            _max = SoftKeyInfoFactory.CreateInstance(_max);

            
            _10M.HelpContext = 3289;
            _25M.HelpContext = 3289;
            _40M.HelpContext = 3289;
            _intermed.HelpContext = 3289;
            _max.HelpContext = 3289;
           

            _10M.Name = "m_10M";
            _25M.Name = "m_25M";
            _40M.Name = "m_40M";
            _intermed.Name = "m_intermed";
            _max.Name = "m_max";

            _10M.ButtonStyle = ImmediateActionStyle.Normal;
            _10M.LabelText1 = TenMLabel;
            _10M.Click = delegate(object sender, EventArgs args)
            {
                _fftWidth.Value = 10e6;
                Previous();
            };
            Add(_10M);

            // This list is indexed directly, unlike the SafeGet in InitStaticElements. Its last
            // entry is the largest width the platform offers and is what the max key writes, while
            // that key's label comes from MaxIFBW.
            List<double> fftWidths = (List<double>)_platform["FftWidths"];
            int lastIndex = fftWidths.Count;
            double maxIFBw = fftWidths[lastIndex - 1];

            _25M.ButtonStyle = ImmediateActionStyle.Normal;
            _25M.LabelText1 = Twenty5MLabel;
            // Each wide key starts hidden and is added to the page below only when the platform
            // width allows it.
            _25M.Visible = false;
            _25M.Click = delegate(object sender, EventArgs args)
            {
                _fftWidth.Value = 25e6;
                Previous();
            };

            _40M.ButtonStyle = ImmediateActionStyle.Normal;
            _40M.LabelText1 = FortyMLabel;
            _40M.Visible = false;
            _40M.Click = delegate(object sender, EventArgs args)
            {
                _fftWidth.Value = 40e6;
                Previous();
            };

            _intermed.ButtonStyle = ImmediateActionStyle.Normal;
            _intermed.LabelText1 = IntermedLabel;
            _intermed.Visible = false;
            _intermed.Click = delegate(object a, System.EventArgs c)
            {
                // Reads the static at click time, so it uses the value from the latest
                // InitStaticElements call.
                _fftWidth.Value = _intermedBw;
                Previous();
            };

            _max.ButtonStyle = ImmediateActionStyle.Normal;
            _max.LabelText1 = MaxLabel;
            _max.Visible = false;
            _max.Click = delegate(object a, System.EventArgs c)
            {
                // Captures the local maxIFBw, which is fixed when the panel is built.
                _fftWidth.Value = maxIFBw;
                Previous();
            };

            // For example, a last width of 40e6 shows the 25 MHz and 40 MHz keys but not the max
            // key, which needs strictly more than 40 MHz.
            if (maxIFBw >= 25e6)
            {
                _25M.Visible = true;
                Add(_25M);
            }
            if (maxIFBw >= 40e6)
            {
                _40M.Visible = true;
                Add(_40M);
            }
            // Also depends on the static, which is set from the current platform.
            if (_intermedBw > 40e6)
            {
                _intermed.Visible = true;
                Add(_intermed);
            }
            if (maxIFBw > 40e6)
            {
                _max.Visible = true;
                Add(_max);
            }
        }

        private void AutoChanged(object sender, System.EventArgs args)
        {
            // Only the auto key reflects the flag; the width highlight is left to WidthChanged.
            if (_fftAuto.Value)
            {
                _auto.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else
            {
                _auto.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            }
        }

        private void WidthChanged(object sender, EventArgs args)
        {
            // Highlights by range, not by exact match, so any width value lights the key whose
            // bound covers it.
            UpdateHighlight(_fftWidth.Value);
        }

        private void UpdateHighlight(double freq)
        {
            // All ten keys are reset first, so exactly one width key ends On after each call.
            _4p01k.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _28p81k.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _167p4k.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _411p9k.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _8M.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _10M.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _25M.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _40M.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _intermed.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            _max.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Normal;
            
            // Branches run from the smallest bound upward; for example, 20000 Hz fails <= 4010 and
            // passes <= 28810, so the 28.81 kHz key lights.
            if (freq <= 4010)
            {
                _4p01k.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else if (freq <= 28810)
            {
                _28p81k.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else if (freq <= 167400)
            {
                _167p4k.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else if (freq <= 411900)
            {
                _411p9k.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else if (freq <= 7.99e6)
            {
                _8M.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else if (freq <= 1e7)
            {
                _10M.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else if (freq <= 25e6)
            {
                _25M.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else if (freq <= 40e6)
            {
                _40M.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else if(freq <= _intermedBw)
            {
                // This branch is reached only for widths above 40 MHz and up to the intermediate
                // width. With _intermedBw at -1, no positive width gets here, so everything above
                // 40 MHz lights the max key.
                _intermed.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
            else
            {
                // Covers any width above both 40 MHz and the intermediate width, for example 1e8
                // with an intermediate width of 8.5e7.
                _max.KeyState = Agilent.SA.AppCommon.SoftKeyStates.On;
            }
        }
    }
}
