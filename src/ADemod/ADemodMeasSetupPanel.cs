/*
 * Builds the Meas Setup soft-key menu for an analog demodulation measurement and binds each key to
 * a named parameter in the supplied data dictionary. The constructor always builds the first page.
 * When the AFP option is licensed, it adds a page break and a second page whose keys depend on the
 * dictionary's name. Otherwise it places the Meas Preset key on the first page. Model and
 * product-family checks decide whether the speaker and analog-out keys are created or hidden. Two
 * click handlers forward key presses: Meas Preset calls the measurement's Preset, and the
 * auto-scale key invokes a callback held by an ImmediateAction taken from the dictionary.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;

namespace Agilent.SA.Measurements.ADemod
{
    using ProductFamilyEnum = Agilent.SA.LicenseHandlerInterfaces.ProductFamilyEnum;
    /// <summary>
    /// Keys are kept in fields so the click handlers and the model checks can reach them later; a
    /// key whose creation condition fails stays null.
    /// </summary>
    internal class ADemodMeasSetupPanel : SoftPanelInfo
    {

        #region Data Members

        protected IActiveFunctionSoftKeyInfo m_averHoldNumber;
        protected IRotarySoftKeyInfo m_demodToSpeaker;
        protected IRotarySoftKeyInfo m_modulationType;
        protected IGreenSoftKeyInfo m_measPreset;
        protected IBranchSoftKeyInfo m_filters;
        protected IImmediateActionSoftKeyInfo m_autoScale;
        /// <summary>
        /// Fetched from the dictionary entry "m_autoScale" in InitializePanel1;
        /// AutoBandwidthClicked invokes its CallbackDelegate, so the handler relies on this being
        /// set.
        /// </summary>
        protected ImmediateAction m_autoScaleAction;
        protected IRotarySoftKeyInfo m_autoCarrierFreq;
        protected IRotarySoftKeyInfo m_autoCarrierPhase;
        protected IActiveFunctionSoftKeyInfo m_analogOutScaleAdj;
        protected IBranchSoftKeyInfo m_limits;
        protected IActiveFunctionSoftKeyInfo m_sinadBW;
        /// <summary>
        /// Taken from the view container passed as args[0]; Preset_Clicked calls Preset on it.
        /// </summary>
        protected IMeasurement _meas;

        #endregion


        /// <summary>
        /// creates an instance of ADemodMeasSetupPanel
        /// </summary>
        public ADemodMeasSetupPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "MeasSetupPanel";
            Title = SoftpanelResources.MeasSetupTitle;
            // args[0] must be an ADemodViewContainer: another type throws InvalidCastException,
            // and an empty args array throws IndexOutOfRangeException.
            _meas = ((ADemodViewContainer)args[0]).Measurement;
            base.HelpContext = 27167;

            InitializePanel1(data);
            // Licensing sets the layout. Licensed gives two pages with Meas Preset at position 5
            // of page two. Unlicensed gives one page with Meas Preset at position 6, the slot
            // after auto-scale at 5.
            if (LicenseUtils.IsOptionAFPLicensed)
            {
                // The break comes before InitializePanel2 so its keys, which reuse positions 0
                // through 5, go on the next page.
                AddPageBreak();
                InitializePanel2(data);
            }
            else
            {
                m_measPreset = (IGreenSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_measPreset);
                m_measPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
                m_measPreset.Click += new EventHandler(Preset_Clicked);
                m_measPreset.HelpContext = 27192;
                m_measPreset.Position = 6;
                this.Add(m_measPreset);
            }
        }

        private void InitializePanel1(IDataDictionary data)
        {
            // Each key follows one pattern: create it through SoftKeyInfoFactory from the field,
            // cast it to the field's interface, set its labels, parameter, help context and
            // position, then Add it.
            m_averHoldNumber = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_averHoldNumber);
            // Binary style pairs the numeric Average Number with the Average State on/off toggle;
            // On is the left text and Off the right.
            m_averHoldNumber.ButtonStyle = ActiveFunctionStyle.Binary;
            m_averHoldNumber.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            m_averHoldNumber.SelectedDataParameter = data["Average Number"] as INumericParameter;
            m_averHoldNumber.SelectedBooleanParameter = data["Average State"] as IBooleanParameter;
            m_averHoldNumber.BinaryLeftText = SoftpanelResources.On;
            m_averHoldNumber.BinaryRightText = SoftpanelResources.Off;
            m_averHoldNumber.HelpContext = 27168;
            m_averHoldNumber.Position = 0;
            Add(m_averHoldNumber);
            // The average key becomes the panel's ActiveFunction.
            ActiveFunction = m_averHoldNumber;

            m_modulationType = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_modulationType);
            m_modulationType.SetMultilineLabels(SoftpanelResources.ModulationRatePeriodic);
            m_modulationType.SelectedBooleanParameter = data["ModulationType"] as IBooleanParameter;
            m_modulationType.ButtonStyle = RotaryStyle.System;
            m_modulationType.AddElement(SoftpanelResources.Yes, SoftpanelResources.No);
            m_modulationType.HelpContext = 27230;
            m_modulationType.Position = 1;
            Add(m_modulationType);

            m_filters = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_filters);
            m_filters.ButtonStyle = BranchStyle.One;
            m_filters.SetMultilineLabels(SoftpanelResources.Filters);
            m_filters.BranchContext = new SoftPanelActivationInfo(typeof(ADemodFiltersPanel));
            m_filters.HelpContext = 27169;
            m_filters.Position = 2;
            Add(m_filters);

            ISystemApplication systemApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            // The speaker key is created on any M9290A model whatever its family. On other models
            // it is created only when the family is not UXA and the input is not a single limited
            // attenuator.
            if (IsCXA_M() || ((systemApp.ProductFamily != ProductFamilyEnum.UXA) && !InputOutputUtility.IsSingleLimitedAttenuator(data)))
            {
                m_demodToSpeaker = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_demodToSpeaker);
                m_demodToSpeaker.ButtonStyle = RotaryStyle.System;
                m_demodToSpeaker.SetMultilineLabels(SoftpanelResources.DemodToSpeaker);
                m_demodToSpeaker.SelectedBooleanParameter = data["SpeakerControl"] as IBooleanParameter;
                m_demodToSpeaker.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                m_demodToSpeaker.HelpContext = 27190;
                m_demodToSpeaker.Position = 4;
                Add(m_demodToSpeaker);
            }

            // On M9420A and M9421A models the key is hidden rather than left out. The null check
            // is needed because the test above may have skipped creating it.
            if (systemApp.Model.StartsWith("M9420A") || systemApp.Model.StartsWith("M9421A"))
            {
                if (m_demodToSpeaker != null)
                {
                    m_demodToSpeaker.Visible = false;
                }
            }

            m_autoScale = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_autoScale);
            m_autoScale.ButtonStyle = ImmediateActionStyle.System;
            m_autoScale.SetMultilineLabels("Auto BW\n && Scale");
            m_autoScale.HelpContext = 27237;                  
            m_autoScale.Position = 5;
            Add(m_autoScale);

            // The handler is subscribed only after the action is read, and it calls the action's
            // callback rather than doing any work here.
            m_autoScaleAction = data.SafeGet<ImmediateAction>("m_autoScale");
            m_autoScale.Click += new EventHandler(AutoBandwidthClicked);
            m_autoScale.Visible = true;
             
        }

        /// <summary>
        /// True only when the model string begins with "M9290A"; the system service is looked up
        /// again on every call.
        /// </summary>
        bool IsCXA_M()
        {
            ISystemApplication systemApp = InstrumentServiceProvider.GetService<ISystemApplication>();
            return systemApp.Model.StartsWith("M9290A");
        }

        private void InitializePanel2(IDataDictionary data)
        {
            // The dictionary name picks the page-two keys. FM gets auto carrier frequency (0),
            // analog out scale (2) and limits (3). PM gets auto carrier frequency (0) and auto
            // carrier phase (1). Any other name gets only SINAD BW (4) and Meas Preset (5).
            if (data.Name == "FM" || data.Name == "PM")
            {
                m_autoCarrierFreq = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_autoCarrierFreq);
                m_autoCarrierFreq.ButtonStyle = RotaryStyle.System;
                m_autoCarrierFreq.SetMultilineLabels("Auto Carrier\nFrequency");
                m_autoCarrierFreq.SelectedBooleanParameter = data["AutoCarrierFrequency"] as IBooleanParameter;
                m_autoCarrierFreq.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                m_autoCarrierFreq.HelpContext = 56021;
                m_autoCarrierFreq.Position = 0;
                Add(m_autoCarrierFreq);
            }

            if (data.Name == "PM")
            {
                m_autoCarrierPhase = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_autoCarrierPhase);
                m_autoCarrierPhase.ButtonStyle = RotaryStyle.System;
                m_autoCarrierPhase.SetMultilineLabels("Auto Carrier\nPhase");
                m_autoCarrierPhase.SelectedBooleanParameter = data["AutoCarrierPhase"] as IBooleanParameter;
                m_autoCarrierPhase.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                m_autoCarrierPhase.HelpContext = 56022;
                m_autoCarrierPhase.Position = 1;
                Add(m_autoCarrierPhase);
            }

            if (data.Name == "FM")
            {
                ISystemApplication systemApp = InstrumentServiceProvider.GetService<ISystemApplication>();
                // This is the same family and attenuator test as for the speaker key, but without
                // the M9290A exception.
                if ((systemApp.ProductFamily != ProductFamilyEnum.UXA) && (!InputOutputUtility.IsSingleLimitedAttenuator(data)))
                {
                    m_analogOutScaleAdj = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_analogOutScaleAdj);
                    m_analogOutScaleAdj.ButtonStyle = ActiveFunctionStyle.Numeric;
                    m_analogOutScaleAdj.SetMultilineLabels("Analog Out\nScale Adj");
                    m_analogOutScaleAdj.SelectedDataParameter = data["AnalogOutScaleAdjustFactor"] as IDoubleParameter;
                    m_analogOutScaleAdj.HelpContext = 56023;
                    m_analogOutScaleAdj.Position = 2;
                    Add(m_analogOutScaleAdj);
                }

                if (systemApp.Model.StartsWith("M9420A") || systemApp.Model.StartsWith("M9421A"))
                {
                    // The null check is needed because the family or attenuator test may have
                    // skipped creating the key.
                    if (m_analogOutScaleAdj != null)
                    {
                        m_analogOutScaleAdj.Visible = false;
                    }
                }

                m_limits = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_limits);
                m_limits.ButtonStyle = BranchStyle.One;
                m_limits.SetMultilineLabels(SoftpanelResources.Limits);
                // Pressing Limits opens LimitsPanelInfo as a sub-panel.
                m_limits.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo));
                m_limits.Position = 3;
                m_limits.HelpContext = 56024;
                Add(m_limits);
            }

            // SINAD BW is added whatever the dictionary name, and its parameter is read with
            // SafeGet instead of the indexer.
            m_sinadBW = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_sinadBW);
            m_sinadBW.ButtonStyle = ActiveFunctionStyle.Numeric;
            m_sinadBW.SetMultilineLabels("SINAD BW");
            m_sinadBW.UserEnabled = true;
            m_sinadBW.Visible = true;
            m_sinadBW.SelectedDataParameter = data.SafeGet<IFrequencyParameter>("SINADBandwidth");
            m_sinadBW.Position = 4;
            m_sinadBW.HelpContext = 56039;
            Add(m_sinadBW);

            // Meas Preset sits at position 5 here, after SINAD BW at 4.
            m_measPreset = (IGreenSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_measPreset);
            m_measPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            m_measPreset.Click += new EventHandler(Preset_Clicked);
            m_measPreset.HelpContext = 27192;
            m_measPreset.Position = 5;
            this.Add(m_measPreset);
        }

        /// <summary>
        /// The Meas Preset click is passed straight to the measurement taken from the view
        /// container.
        /// </summary>
        void Preset_Clicked(object sender, EventArgs e)
        {
            _meas.Preset();
        }

        protected void AutoBandwidthClicked(object sender, EventArgs e)
        {
            // DynamicInvoke is called with no arguments, so the delegate must take no parameters.
            // It runs through reflection, so an exception thrown by the callback arrives wrapped
            // in a TargetInvocationException.
            m_autoScaleAction.CallbackDelegate.DynamicInvoke();
        }
       
    }
}
