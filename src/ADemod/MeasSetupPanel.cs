/*
 * Builds the Measurement Setup soft panel for the analog demodulation measurements and for the
 * "FMSTereo" measurement. The save/recall name of the data dictionary decides how args[0] is cast
 * to reach the measurement, and which key fills position 5: an Advanced branch for "FMSTereo", or
 * an Auto Scale action for the others. Fixed keys for average number, modulation type, the Filters
 * branch and Meas Preset are always added. The Demod to Speaker key is added only after the same
 * product-family and attenuator test used in the Advanced panel. Click handlers forward to the
 * measurement's Preset or to a delegate held in the data dictionary.
 */
using System;

using Agilent.Vsa.Steps.Interop;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;

using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utility;
using Agilent.SA.Measurements.AVTestApp;
using Agilent.SA.Serialize;
using Agilent.SA.Vsa.UnknownRefPower;

namespace Agilent.SA.Measurements.ADemod
{
    internal class MeasSetupPanel : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_averHoldNumber;
        protected IRotarySoftKeyInfo m_demodToSpeaker;
        protected IRotarySoftKeyInfo m_modulationType;
        protected IGreenSoftKeyInfo m_measPreset;
        protected IBranchSoftKeyInfo m_filters;
        protected IImmediateActionSoftKeyInfo m_autoScale;
        protected ImmediateAction m_autoScaleAction;
        protected IBranchSoftKeyInfo m_Advance;

        /// <summary>
        /// Taken from the view container in args[0]. Preset_Clicked depends on it.
        /// </summary>
        protected IMeasurement _meas;

        public MeasSetupPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "MeasSetupPanel";
            Title = SoftpanelResources.MeasSetupTitle;

            // args[0] must be the view container type that matches the dictionary name, otherwise
            // the cast throws. The constructor needs args with at least one element.
            if ((data as ISaveRecallable).Name != "FMSTereo")
            {
                _meas = ((ADemodViewContainer)args[0]).Measurement;
            }
            else
            {
                _meas = ((FMStereoViewContainer)args[0]).Measurement;
            }

            HelpContext = 27167; //Meas Setup Panel

            m_averHoldNumber = SoftKeyInfoFactory.CreateInstance(m_averHoldNumber);
            // The binary numeric style pairs the "Average Number" value with the "Average State"
            // on/off flag on one key.
            m_averHoldNumber.ButtonStyle = ActiveFunctionStyle.BinaryNumeric;

            m_averHoldNumber.SetMultilineLabels(SoftpanelResources.AverageHoldNumber);
            m_averHoldNumber.SelectedDataParameter = data["Average Number"] as INumericParameter;
            m_averHoldNumber.SelectedBooleanParameter = data["Average State"] as IBooleanParameter;
            m_averHoldNumber.BinaryLeftText = SoftpanelResources.On;
            m_averHoldNumber.BinaryRightText = SoftpanelResources.Off;

            m_averHoldNumber.HelpContext = 27168; //Avg / Hold Number
            m_averHoldNumber.Position = 0;
            Add(m_averHoldNumber);

            // Makes the average key the panel's active function.
            ActiveFunction = m_averHoldNumber;

            m_modulationType = SoftKeyInfoFactory.CreateInstance(m_modulationType);
            m_modulationType.SetMultilineLabels(SoftpanelResources.ModulationRatePeriodic);
            m_modulationType.SelectedBooleanParameter = data["ModulationType"] as IBooleanParameter;
            m_modulationType.ButtonStyle = RotaryStyle.ThreeWayStandard;
            m_modulationType.AddElement(SoftpanelResources.Yes, SoftpanelResources.No);
            m_modulationType.HelpContext = 27230; //AM via Phase
            m_modulationType.Position = 1;
            Add(m_modulationType);

            m_filters = SoftKeyInfoFactory.CreateInstance(m_filters);
            m_filters.ButtonStyle = BranchStyle.Menu;
            m_filters.SetMultilineLabels(SoftpanelResources.Filters);
            // Opening this branch activates FiltersPanel, which builds its keys from the same kind
            // of data dictionary.
            m_filters.BranchContext = new SoftPanelActivationInfo(typeof(FiltersPanel));
            m_filters.HelpContext = 27169; //Filters
            m_filters.Position = 2;
            Add(m_filters);

            ISystemApplication appRef = InstrumentServiceProvider.GetService<ISystemApplication>();

            // If this test fails, m_demodToSpeaker stays null and position 3 stays empty.
            if (appRef.ProductFamily != Keysight.SA.InstConfInterfaces.ProductFamilyEnum.PXASeries
                && !InputOutputUtility.IsSingleLimitedAttenuator(data))
            {
                m_demodToSpeaker = SoftKeyInfoFactory.CreateInstance(m_demodToSpeaker);
                m_demodToSpeaker.ButtonStyle = RotaryStyle.ThreeWayStandard;
                m_demodToSpeaker.SetMultilineLabels(SoftpanelResources.DemodToSpeaker);
                m_demodToSpeaker.SelectedBooleanParameter = data["SpeakerControl"] as IBooleanParameter;
                m_demodToSpeaker.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                m_demodToSpeaker.HelpContext = 27190; //Demod to Speaker
                m_demodToSpeaker.Position = 3;
                Add(m_demodToSpeaker);
            }

            // disable Speaker because the instruments don't have this feature
            if (appRef.Model.StartsWith("M9420A") || appRef.Model.StartsWith("M9421A"))
            {
                if (m_demodToSpeaker != null)
                    m_demodToSpeaker.Visible = false;
            }

            // Both branches use position 5. Only one key is added, depending on whether this is
            // the stereo measurement.
            if ((data as ISaveRecallable).Name == "FMSTereo")
            {
                //FMStereo feature panel
                m_Advance = SoftKeyInfoFactory.CreateInstance(m_Advance);
                m_Advance.ButtonStyle = BranchStyle.Menu;
                m_Advance.SetMultilineLabels(SoftpanelResources.Advanced);
                m_Advance.UserEnabled = true;
                m_Advance.Enabled = true;
                // Opening this branch activates MeasSetupAdvancePanelInfo.
                m_Advance.BranchContext = new SoftPanelActivationInfo(typeof(MeasSetupAdvancePanelInfo));
                m_Advance.Position = 5;
                Add(m_Advance);
                m_Advance.Visible = true;
            }
            else
            {
                //AM/FM/PM Demod feature panel
                m_autoScale = SoftKeyInfoFactory.CreateInstance(m_autoScale);
                m_autoScale.ButtonStyle = ImmediateActionStyle.Standard;
                m_autoScale.SetMultilineLabels(SoftpanelResources.AutoScale);
                m_autoScale.HelpContext = 27237;
                m_autoScale.Position = 5;
                Add(m_autoScale);

                // The action is fetched from the data dictionary under the key name "m_autoScale".
                // Its callback runs on each click.
                m_autoScaleAction = data.SafeGet<ImmediateAction>("m_autoScale");
                m_autoScale.Click += new EventHandler(AutoBandwidthClicked);
                m_autoScale.Visible = true;
            }

            m_measPreset = SoftKeyInfoFactory.CreateInstance(m_measPreset);
            m_measPreset.SetMultilineLabels(SoftpanelResources.MeasPreset);
            m_measPreset.Click += new EventHandler(Preset_Clicked);
            m_measPreset.HelpContext = 27192; //Meas_Preset
            m_measPreset.Position = 6;
            Add(m_measPreset);

        }

        private void Preset_Clicked(object sender, EventArgs e)
        {
            _meas.Preset();
        }

        protected void AutoBandwidthClicked(object sender, EventArgs e)
        {
            // Invokes the stored callback delegate with no arguments, late bound through
            // DynamicInvoke.
            m_autoScaleAction.CallbackDelegate.DynamicInvoke();
        }

    }
}
