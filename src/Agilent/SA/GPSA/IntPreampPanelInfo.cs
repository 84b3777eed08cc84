/*
 * Builds a three-key one-of-N selector for the internal preamp mode: Off, Low Band and Full Range.
 * Each key carries its PreampMode as ButtonData. Its bracketed supplemental text comes from
 * frequencies in the platform database. The key list is bound to the "Internal Preamp Mode"
 * parameter only when PreampMaxFreq is nonzero. Full Range is hidden when the hardware is not
 * single-attenuator and the maximum frequency does not exceed the low-band limit. Every key click
 * steps back one panel.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Collections;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Summary description for Internal Preamp panel.
    /// </summary>
    public class IntPreampPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Hashtable read from the data dictionary's "PlatformDatabase" entry. It supplies
        /// PreampMaxFreq, PreampLowBandMaxFreq and SingleAttenuator, and the casts assume each of
        /// these is present with that type.
        /// </summary>
        Hashtable platformDatabase;
        IOneOfNSelectionSoftKeyInfo m_offBtn;
        IOneOfNSelectionSoftKeyInfo m_fullRangeBtn;
        IOneOfNSelectionSoftKeyInfo m_lowbandBtn;
        OneOfNInfoList _oneOfNList;

        /// <summary>
        /// InitializeComponent must run first, because it creates the keys that the one-of-N list
        /// is built from.
        /// </summary>
        public IntPreampPanelInfo(Keysight.SA.Data.DataDictionary data)
            : base(data)
        {
            InitializeComponent();

            _oneOfNList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_offBtn, m_lowbandBtn, m_fullRangeBtn });
            OneOfNInfoListCollection.Add(_oneOfNList);
            SetPreampVisibility();    
        }

        /// <summary>
        /// Creates and adds the three keys, then fills in their supplemental text. Full Range shows
        /// the database PreampMaxFreq to four significant places, and Low Band shows
        /// PreampLowBandMaxFreq to three.
        /// </summary>
        private void InitializeComponent()
        {
            platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            this.HelpContext = 3036;
            this.Name = "_intpreamp";
            this.Title = SoftpanelResources.InternalPreampTitle;

            m_offBtn = SoftKeyInfoFactory.CreateInstance(m_offBtn);
            m_offBtn.Name = "_offKey";
            m_offBtn.ButtonStyle = ImmediateActionStyle.Normal;
            m_offBtn.SetMultilineLabels(SoftpanelResources.Off);
            m_offBtn.HelpContext = 3038;
            m_offBtn.ButtonData = PreampMode.Off;
            m_offBtn.Click += AutoReturn;
            this.Add(m_offBtn);

            m_lowbandBtn = SoftKeyInfoFactory.CreateInstance(m_lowbandBtn);
            m_lowbandBtn.Name = "_lowbandKey";
            m_lowbandBtn.ButtonStyle = ImmediateActionStyle.SupplementNormal;
            m_lowbandBtn.SetMultilineLabels(SoftpanelResources.LowBand);
            m_lowbandBtn.HelpContext = 3039;
            m_lowbandBtn.ButtonData = PreampMode.LowBand;
            m_lowbandBtn.Click += AutoReturn;      
            this.Add(m_lowbandBtn);

            m_fullRangeBtn = SoftKeyInfoFactory.CreateInstance(m_fullRangeBtn);
            m_fullRangeBtn.Name = "_fullrangeKey";
            m_fullRangeBtn.ButtonStyle = ImmediateActionStyle.SupplementNormal;
            m_fullRangeBtn.SetMultilineLabels(SoftpanelResources.FullRange);
            m_fullRangeBtn.HelpContext = 3040;
            m_fullRangeBtn.ButtonData = PreampMode.FullRange;
            m_fullRangeBtn.Click += AutoReturn;            
            this.Add(m_fullRangeBtn);

            IFrequencyParameter maxFreqParam = new FrequencyParameter();
            maxFreqParam.FormatString = "{0:A4}Hz";
            maxFreqParam.Value = (double)platformDatabase["PreampMaxFreq"];
            ISystemApplication _instApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            if (_instApp.Model == "N9010A" && maxFreqParam.Value == 7.5e9)
            {
                m_fullRangeBtn.SupplementalText = "[7.0 GHz]";
            }
            else
            {
                m_fullRangeBtn.SupplementalText = "[" + maxFreqParam.ToString() + "]";
            }

            IFrequencyParameter maxLBFreqParam = new FrequencyParameter();
            maxLBFreqParam.FormatString = "{0:A3}Hz";
            maxLBFreqParam.Value = (double)platformDatabase["PreampLowBandMaxFreq"];
            m_lowbandBtn.SupplementalText = "[" + maxLBFreqParam.ToString() + "]";
        }

        /// <summary>
        /// Uses the "PreampMaxFreq" data-dictionary parameter, not the database value. When that
        /// parameter is absent or zero, the list is left unbound.
        /// </summary>
        void SetPreampVisibility()
        {
            PreampModeEnumParam preampParam = _dataDictionary["Internal Preamp Mode"] as PreampModeEnumParam;            
            IFrequencyParameter maxFreqParam = _dataDictionary["PreampMaxFreq"] as IFrequencyParameter;
            if (maxFreqParam != null && maxFreqParam.Value != 0)         // set zero freq to hide softkeys
            {
                bool _singleAttenuator = (bool)platformDatabase["SingleAttenuator"];
                double _preampLowBandMaxFreq = (double)platformDatabase["PreampLowBandMaxFreq"];
                // Example: on hardware without a single attenuator, when PreampMaxFreq equals
                // PreampLowBandMaxFreq, Full Range would add no range beyond Low Band. It is
                // therefore hidden and dropped from the selection list.
                if (_singleAttenuator == false && (maxFreqParam.Value <= _preampLowBandMaxFreq))
                {
                    //remove this from display if not supported
                    m_fullRangeBtn.Visible = false;
                    this._oneOfNList.Remove(this.m_fullRangeBtn);
                }
                else  // only one key so maybe didn't hide last time
                {
                    // The Full Range text is rebuilt from the live parameter in three-place
                    // format, replacing the text set from the database in InitializeComponent.
                    IFrequencyParameter max = new FrequencyParameter();
                    max.Value = maxFreqParam.Value;
                    max.FormatString = "{0:A3}Hz";
                    m_fullRangeBtn.SupplementalText = "[" + max.FormattedValue + "]";
                }
                _oneOfNList.BindParameter = preampParam;
            }     
        }
        /// <summary>
        /// Attached to all three keys, so any selection returns to the previous panel. If the
        /// parent is not a SoftPanelContainer, nothing happens.
        /// </summary>
        private void AutoReturn(object sender, EventArgs e)
        {
           SoftPanelContainer container = this.ParentControl as SoftPanelContainer;
            if (container != null)
            {
                container.Previous();
            }
        }
    }
}
