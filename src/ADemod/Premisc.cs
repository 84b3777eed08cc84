/*
 * Builds the soft-key panel descriptions for an analog demodulation measurement: sweep and demod
 * time control, a trace detector panel, two view-selection panels and a metrics settings panel.
 * Each constructor creates key objects through SoftKeyInfoFactory, sets their labels, help context
 * and slot position, binds them to named entries of the data dictionary, and then adds them to the
 * panel. Groups of one-of-N keys are wrapped in a OneOfNInfoList that is bound to one parameter,
 * and each key in the group carries its own ButtonData value for that parameter. The view panels
 * open the metrics settings panels through branch keys. The key set in ADemodViewDisplayPanel
 * depends on the measurement name and a license check.
 */
using System.Diagnostics;
using Agilent.TMFramework;
using manager = Agilent.SA.Measurement.Manager;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ChannelMgmt;
using Agilent.SA.Application.Manager;
using Agilent.SA.ComponentModel;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasFramework;
using Agilent.SA.Measurements.PreMisc;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Data;
using AppCommon = Agilent.SA.AppCommon;
using Agilent.SA.AppCommon;
using Syncfusion;
using SourceGrid;
using Syncfusion.Tools.Windows;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;

#pragma warning disable 1591
namespace Agilent.SA.Measurements.ADemod
{
    /// <summary>
    /// Controller Panel for ADemodWAndM Softpanel
    /// </summary>
    internal class SweepControlPanel : SoftPanelInfo
    {
        /// <summary>
        /// Numeric key bound to the "Sweep Time" entry. The constructor makes it the panel's active
        /// function.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_sweepTime;
        /// <summary>
        /// Numeric key with an Auto/Man toggle, so it is bound to two entries, DemodTime and
        /// DemodTimeAuto.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_demodTime;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
        public SweepControlPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "SweepControlPanel";
            Title = SoftpanelResources.SweepControlTitle;
            HelpContext = 27206;

            // The field is still null when it is passed here, so only its declared type can carry
            // anything into the factory call. The same pattern is used for every key in this
            // document.
            m_sweepTime = SoftKeyInfoFactory.CreateInstance(m_sweepTime);
            m_sweepTime.ButtonStyle = ActiveFunctionStyle.NumericWithUnits;
            m_sweepTime.SetMultilineLabels(SoftpanelResources.DemodWfmSweepTime);
            // Reads the parameter through the base class's _dataDictionary, while the keys below
            // read through the data argument. The "as" cast yields null if the entry is not an
            // INumericParameter.
            m_sweepTime.SelectedDataParameter = _dataDictionary["Sweep Time"] as INumericParameter;
            m_sweepTime.HelpContext = 27207;
            m_sweepTime.Position = 0;

            m_demodTime = SoftKeyInfoFactory.CreateInstance(m_demodTime);
            m_demodTime.ButtonStyle = ActiveFunctionStyle.NumericWithUnitsAuto;
            m_demodTime.SetMultilineLabels(SoftpanelResources.DemodTime);
            m_demodTime.SelectedDataParameter = data["DemodTime"] as INumericParameter;
            // The boolean parameter drives the toggle, which shows "Auto" on the left and "Man" on
            // the right.
            m_demodTime.SelectedBooleanParameter = data["DemodTimeAuto"] as IBooleanParameter;
            m_demodTime.BinaryLeftText = SoftpanelResources.Auto;
            m_demodTime.BinaryRightText = SoftpanelResources.Man;
            m_demodTime.HelpContext = 27199;
            m_demodTime.Position = 1;

            // Position sets the slot, so the order of the Add calls does not place the keys. Sweep
            // time takes slot 0 and demod time takes slot 1.
            Add(m_sweepTime);
            Add(m_demodTime);

            // Set after both keys are added.
            ActiveFunction = m_sweepTime;
        }
    }

    /// <summary>
    /// Trace Detector SoftPanel for PreMisc Measurement
    /// </summary>
    internal class TraceDetPanel : SoftPanelInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
        public TraceDetPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Sets only the name, title and help context. No keys are added to this panel.
            Name = "TraceDetPanel";
            Title = SoftpanelResources.TraceDetectorTitle;
            HelpContext = 27208;
        }
    }

    /// <summary>
    /// View Display Panel for ADemodWAndM Softpanel
    /// </summary>
    internal class ViewDisplayPanel_Stereo : ViewDisplayPanelInfo
    {
        /// <summary>
        /// Seven view keys that form one selection group, which is bound to the "View" parameter
        /// further down.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_MPXView;
        protected IOneOfNSelectionSoftKeyInfo m_monoView;
        protected IOneOfNSelectionSoftKeyInfo m_stereoView;
        protected IOneOfNSelectionSoftKeyInfo m_leftView;
        protected IOneOfNSelectionSoftKeyInfo m_rightView;
        protected IOneOfNSelectionSoftKeyInfo m_RDS_RBDS;
        protected IOneOfNSelectionSoftKeyInfo m_resultMetrics;
        protected IRotarySoftKeyInfo m_distortionUnit;
        protected IBranchSoftKeyInfo m_metricsSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
        public ViewDisplayPanel_Stereo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Uses the same Name string as ADemodViewDisplayPanel.
            Name = "ViewDisplayPanel";
            HelpContext = 27280;
            // Define selections
            m_MPXView = SoftKeyInfoFactory.CreateInstance(m_MPXView);
            ((ISoftKeyInfo)m_MPXView).SetMultilineLabels(SoftpanelResources.Mpx);
            // The ADemodViews_Stereo value that this key stands for in the View group. The casts
            // to ISoftKeyInfo reach the label, help and position members through that interface.
            m_MPXView.ButtonData = ADemodViews_Stereo.MPX;
            ((ISoftKeyInfo)m_MPXView).HelpContext = 27281;
            ((ISoftKeyInfo)m_MPXView).Position = 1;
            Add(m_MPXView);

            // The first page fills slots 1 to 5. Slot 0 is not used on this page.
            m_monoView = SoftKeyInfoFactory.CreateInstance(m_monoView);
            ((ISoftKeyInfo)m_monoView).SetMultilineLabels(SoftpanelResources.MonoLR);
            m_monoView.ButtonData = ADemodViews_Stereo.MonoLR;
            ((ISoftKeyInfo)m_monoView).HelpContext = 27282;
            ((ISoftKeyInfo)m_monoView).Position = 2;
            Add(m_monoView);

            m_stereoView = SoftKeyInfoFactory.CreateInstance(m_stereoView);
            ((ISoftKeyInfo)m_stereoView).SetMultilineLabels(SoftpanelResources.StereoLR);
            m_stereoView.ButtonData = ADemodViews_Stereo.StereoLR;
            ((ISoftKeyInfo)m_stereoView).HelpContext = 27283;
            ((ISoftKeyInfo)m_stereoView).Position = 3;
            Add(m_stereoView);

            m_leftView = SoftKeyInfoFactory.CreateInstance(m_leftView);
            ((ISoftKeyInfo)m_leftView).SetMultilineLabels(SoftpanelResources.Left);
            m_leftView.ButtonData = ADemodViews_Stereo.Left;
            ((ISoftKeyInfo)m_leftView).HelpContext = 27284;
            ((ISoftKeyInfo)m_leftView).Position = 4;
            Add(m_leftView);

            m_rightView = SoftKeyInfoFactory.CreateInstance(m_rightView);
            ((ISoftKeyInfo)m_rightView).SetMultilineLabels(SoftpanelResources.Right);
            m_rightView.ButtonData = ADemodViews_Stereo.Right;
            ((ISoftKeyInfo)m_rightView).HelpContext = 27285;
            ((ISoftKeyInfo)m_rightView).Position = 5;
            Add(m_rightView);

            // Starts a second page, and positions restart there: RDS/RBDS takes slot 0, result
            // metrics slot 1, distortion unit slot 2 and metrics settings slot 3.
            AddPageBreak();

            m_RDS_RBDS = SoftKeyInfoFactory.CreateInstance(m_RDS_RBDS);
            ((ISoftKeyInfo)m_RDS_RBDS).SetMultilineLabels(SoftpanelResources.RdsRbds);
            m_RDS_RBDS.ButtonData = ADemodViews_Stereo.RdsRbds;
            ((ISoftKeyInfo)m_RDS_RBDS).HelpContext = 27286;
            ((ISoftKeyInfo)m_RDS_RBDS).Position = 0;
            Add(m_RDS_RBDS);

            m_resultMetrics = SoftKeyInfoFactory.CreateInstance(m_resultMetrics);
            ((ISoftKeyInfo)m_resultMetrics).SetMultilineLabels(SoftpanelResources.ResultMetrics);
            m_resultMetrics.ButtonData = ADemodViews_Stereo.ResultMetrics;
            ((ISoftKeyInfo)m_resultMetrics).HelpContext = 27287;
            ((ISoftKeyInfo)m_resultMetrics).Position = 1;
            Add(m_resultMetrics);

            // One group spans both pages, so the keys on either page select among all seven views.
            // Leaving a key out of this array would leave it unbound to View.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_MPXView, m_monoView, m_stereoView, m_leftView, m_rightView
                                                                                           , m_RDS_RBDS, m_resultMetrics });
            oneOfNInfoList.BindParameter = data["View"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfNInfoList);

            // Five-element rotary key bound to the Distortion enum, with two elements: "%" maps to
            // DistortionDisplayPer and "dB" maps to DistortionDisplayDB.
            m_distortionUnit = SoftKeyInfoFactory.CreateInstance(m_distortionUnit);
            m_distortionUnit.ButtonStyle = RotaryStyle.FiveElements;
            m_distortionUnit.SetMultilineLabels(SoftpanelResources.DistortionThdUnit);
            m_distortionUnit.SelectedEnumParameter = data["Distortion"] as IEnumParameter;
            m_distortionUnit.AddElement("%", DistortionDisplay.DistortionDisplayPer);
            m_distortionUnit.AddElement("dB", DistortionDisplay.DistortionDisplayDB);
            m_distortionUnit.HelpContext = 27288;
            m_distortionUnit.Position = 2;
            Add(m_distortionUnit);

            // Branch key with no value label that opens MetricsSettingsPanel.
            m_metricsSettings = SoftKeyInfoFactory.CreateInstance(m_metricsSettings);
            m_metricsSettings.ButtonStyle = BranchStyle.NoLabel;
            m_metricsSettings.SetMultilineLabels(SoftpanelResources.MetricsSettings);
            // The activation info holds only the panel type. MetricsSettingsPanel's constructor
            // takes the data dictionary alone, without args.
            m_metricsSettings.BranchContext = new SoftPanelActivationInfo(typeof(MetricsSettingsPanel));
            m_metricsSettings.HelpContext = 27289;
            m_metricsSettings.Position = 3;
            Add(m_metricsSettings);
        }
    }

    /// <summary>
    /// Metrics Settings Panel for ADemodWAndM Softpanel
    /// </summary>
    internal class MetricsSettingsPanel : SoftPanelInfo
    {
        private IDataDictionary m_data;
        protected IOneOfNSelectionSoftKeyInfo m_modMagNormal;
        protected IOneOfNSelectionSoftKeyInfo m_modMagPeakOnly;
        protected IOneOfNSelectionSoftKeyInfo m_modMagPeakPeak;
        protected IOneOfNSelectionSoftKeyInfo m_modMagRMSOnly;
        protected IOneOfNSelectionSoftKeyInfo m_modMagRMSRatio;
        protected IRotarySoftKeyInfo m_modRate;
        protected IRotarySoftKeyInfo m_sinadDistThd;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public MetricsSettingsPanel(IDataDictionary data)
            : base(data)
        {
            m_data = data;

            Name = "MetricsSettingsPanel";
            Title = SoftpanelResources.MetricsSettingsTitle;
            HelpContext = 27200;

            // The "Normal" key sets no ButtonStyle, unlike the four keys that follow, so it keeps
            // whatever style the factory gives it.
            m_modMagNormal = SoftKeyInfoFactory.CreateInstance(m_modMagNormal);
            m_modMagNormal.SetMultilineLabels(SoftpanelResources.Normal);
            // Normal maps to MetricStatePoint in the DetectorMetricState group.
            m_modMagNormal.ButtonData = DetectorMetricState.MetricStatePoint;

            m_modMagNormal.HelpContext = 27290;
            m_modMagNormal.Position = 0;
            Add(m_modMagNormal);

            m_modMagPeakOnly = SoftKeyInfoFactory.CreateInstance(m_modMagPeakOnly);
            // Each of these keys shows the FastSupp supplemental text under its label.
            m_modMagPeakOnly.ButtonStyle = ImmediateActionStyle.TextSupplementalMulti;
            m_modMagPeakOnly.SetMultilineLabels(SoftpanelResources.PeakPlusOnly);
            m_modMagPeakOnly.SetMultilineSupplemental(SoftpanelResources.FastSupp);
            m_modMagPeakOnly.ButtonData = DetectorMetricState.MetricStatePeakPlus;
            m_modMagPeakOnly.HelpContext = 27291;
            m_modMagPeakOnly.Position = 1;
            Add(m_modMagPeakOnly);

            m_modMagPeakPeak = SoftKeyInfoFactory.CreateInstance(m_modMagPeakPeak);
            m_modMagPeakPeak.ButtonStyle = ImmediateActionStyle.TextSupplementalMulti;
            m_modMagPeakPeak.SetMultilineLabels(SoftpanelResources.PkToPkOnly);
            m_modMagPeakPeak.SetMultilineSupplemental(SoftpanelResources.FastSupp);
            // The peak-to-peak key maps to MetricStateQuick, not to a value named after its label.
            m_modMagPeakPeak.ButtonData = DetectorMetricState.MetricStateQuick;
            m_modMagPeakPeak.HelpContext = 27292;
            m_modMagPeakPeak.Position = 2;
            Add(m_modMagPeakPeak);

            m_modMagRMSOnly = SoftKeyInfoFactory.CreateInstance(m_modMagRMSOnly);
            m_modMagRMSOnly.ButtonStyle = ImmediateActionStyle.TextSupplementalMulti;
            m_modMagRMSOnly.SetMultilineLabels(SoftpanelResources.RMSOnly);
            m_modMagRMSOnly.SetMultilineSupplemental(SoftpanelResources.FastSupp);
            // The RMS-only key maps to MetricStatePara.
            m_modMagRMSOnly.ButtonData = DetectorMetricState.MetricStatePara;
            m_modMagRMSOnly.HelpContext = 27293;
            m_modMagRMSOnly.Position = 3;
            Add(m_modMagRMSOnly);

            m_modMagRMSRatio = SoftKeyInfoFactory.CreateInstance(m_modMagRMSRatio);
            // Only this key uses the latching option, and its supplemental text is the
            // press-to-set-reference prompt.
            m_modMagRMSRatio.ButtonStyle = ImmediateActionStyle.TextSupplementalMultiWithLatchingOption;
            m_modMagRMSRatio.SetMultilineLabels(SoftpanelResources.RMSRatio);
            m_modMagRMSRatio.SetMultilineSupplemental(SoftpanelResources.PressToSetReferenceSupp);
            m_modMagRMSRatio.ButtonData = DetectorMetricState.MetricStateRMSRatio;
            m_modMagRMSRatio.HelpContext = 27294;
            m_modMagRMSRatio.Position = 4;
            Add(m_modMagRMSRatio);

            // The five metric keys form one group bound to DetectorMetricState. Selecting a key
            // puts its ButtonData value into that parameter.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_modMagNormal, m_modMagPeakOnly, m_modMagPeakPeak
                                                                                            , m_modMagRMSOnly, m_modMagRMSRatio });
            oneOfNInfoList.BindParameter = data["DetectorMetricState"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfNInfoList);

            // Boolean rotary bound to ModRateMetricState.
            m_modRate = SoftKeyInfoFactory.CreateInstance(m_modRate);
            // Both this key and the one below use BinaryFalseLast and add their elements as On,
            // Off, so the two toggles follow the same order.
            m_modRate.ButtonStyle = RotaryStyle.BinaryFalseLast;
            m_modRate.SetMultilineLabels(SoftpanelResources.ModRate);
            // Adds the On and Off labels as one element pair for the boolean toggle.
            m_modRate.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_modRate.SelectedBooleanParameter = data["ModRateMetricState"] as IBooleanParameter;
            m_modRate.HelpContext = 27295;
            m_modRate.Position = 5;
            Add(m_modRate);

            m_sinadDistThd = SoftKeyInfoFactory.CreateInstance(m_sinadDistThd);
            // Same toggle layout as the mod rate key, bound to DistortionMetricState, in slot 6.
            m_sinadDistThd.ButtonStyle = RotaryStyle.BinaryFalseLast;
            m_sinadDistThd.SetMultilineLabels(SoftpanelResources.SinadDistThd);
            m_sinadDistThd.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_sinadDistThd.SelectedBooleanParameter = data["DistortionMetricState"] as IBooleanParameter;
            m_sinadDistThd.HelpContext = 27296;
            m_sinadDistThd.Position = 6;
            Add(m_sinadDistThd);
        }
    }

    /// <summary>
    /// View Display Panel for ADemodWAndM Softpanel
    /// </summary>
    internal class ADemodViewDisplayPanel : ViewDisplayPanelInfo
    {
        /// <summary>
        /// View keys for the single-carrier panel. m_attackTime stays null unless the FM and
        /// license condition in the constructor holds.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_quadView;
        protected IOneOfNSelectionSoftKeyInfo m_rfSpectrum;
        protected IOneOfNSelectionSoftKeyInfo m_demodWaveform;
        protected IOneOfNSelectionSoftKeyInfo m_afSpectrum;
        protected IOneOfNSelectionSoftKeyInfo m_attackTime;
        protected IBranchSoftKeyInfo m_metricsSettings;
        protected IRotarySoftKeyInfo m_distortionUnit;
        protected IRotarySoftKeyInfo m_carrierPowerUnit;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="args"></param>
        public ADemodViewDisplayPanel(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Same Name as ViewDisplayPanel_Stereo, but with a different help context and a
            // different key set.
            Name = "ViewDisplayPanel";
            HelpContext = 27209;
            // Define selections
            m_quadView = SoftKeyInfoFactory.CreateInstance(m_quadView);
            m_quadView.SetMultilineLabels(SoftpanelResources.QuadView);
            // Quad view takes slot 1. As in the stereo panel, slot 0 of the first page is left
            // empty.
            m_quadView.ButtonData = ADemodViews.QuadView;
            m_quadView.HelpContext = 27210;
            m_quadView.Position = 1;
            Add(m_quadView);

            m_rfSpectrum = SoftKeyInfoFactory.CreateInstance(m_rfSpectrum);
            m_rfSpectrum.SetMultilineLabels(SoftpanelResources.RfSpectrumMetrics);
            m_rfSpectrum.ButtonData = ADemodViews.SpectrumView;
            m_rfSpectrum.HelpContext = 27211;
            m_rfSpectrum.Position = 2;
            Add(m_rfSpectrum);

            m_demodWaveform = SoftKeyInfoFactory.CreateInstance(m_demodWaveform);
            m_demodWaveform.SetMultilineLabels(SoftpanelResources.DemodWaveformMetrics);
            m_demodWaveform.ButtonData = ADemodViews.DemodWaveformView;
            m_demodWaveform.HelpContext = 27212;
            m_demodWaveform.Position = 3;
            Add(m_demodWaveform);

            m_afSpectrum = SoftKeyInfoFactory.CreateInstance(m_afSpectrum);
            m_afSpectrum.SetMultilineLabels(SoftpanelResources.AFSpectrumMetrics);
            m_afSpectrum.ButtonData = ADemodViews.AfSpectrumView;
            m_afSpectrum.HelpContext = 27213;
            m_afSpectrum.Position = 4;
            Add(m_afSpectrum);
            // If FM Measurement is licensed then add FM Attack/Release Time
            if ((data as ISaveRecallable).Name == "FM" && LicenseUtils.IsOptionAFPLicensed)
            {
                // Runs only when the data dictionary's save-recall Name is "FM" and the AFP option
                // is licensed. The cast assumes data implements ISaveRecallable; if it does not,
                // reading Name throws a NullReferenceException. The uninitialised m_afSpectrum is
                // passed only for its declared type, and both fields share that type.
                m_attackTime = SoftKeyInfoFactory.CreateInstance(m_afSpectrum);
                // A literal label, where most other keys use resource strings.
                m_attackTime.SetMultilineLabels("Attack/Release\nTime");
                m_attackTime.ButtonData = ADemodViews.AttackReleaseTimeView;
                m_attackTime.HelpContext = 56035;
                m_attackTime.Position = 5;
                Add(m_attackTime);

                // Five-key group bound to View, including the attack/release view. Exactly one
                // group is added in either branch, so View is always bound.
                OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_quadView, m_rfSpectrum, m_demodWaveform, m_afSpectrum, m_attackTime });
                oneOfNInfoList.BindParameter = data["View"] as IParameter;
                OneOfNInfoListCollection.Add(oneOfNInfoList);
            }
            else
            {
                // Without FM and the license, the group has only the four base views.
                OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_quadView, m_rfSpectrum, m_demodWaveform, m_afSpectrum });
                oneOfNInfoList.BindParameter = data["View"] as IParameter;
                OneOfNInfoListCollection.Add(oneOfNInfoList);
            }

            // Second page. Positions restart here: metrics settings takes slot 0, distortion unit
            // slot 1 and carrier power unit slot 2.
            AddPageBreak();

            m_metricsSettings = SoftKeyInfoFactory.CreateInstance(m_metricsSettings);
            m_metricsSettings.ButtonStyle = BranchStyle.NoLabel;
            m_metricsSettings.SetMultilineLabels(SoftpanelResources.MetricsSettings);
            // Opens ADemodMetricsSettingsPanel, not the MetricsSettingsPanel used by the stereo
            // view panel.
            m_metricsSettings.BranchContext = new SoftPanelActivationInfo(typeof(ADemodMetricsSettingsPanel));
            // Uses the same help context number that MetricsSettingsPanel gives to its own panel.
            m_metricsSettings.HelpContext = 27200;
            m_metricsSettings.Position = 0;
            Add(m_metricsSettings);

            m_distortionUnit = SoftKeyInfoFactory.CreateInstance(m_distortionUnit);
            m_distortionUnit.ButtonStyle = RotaryStyle.FiveElements;
            m_distortionUnit.SetMultilineLabels(SoftpanelResources.DistortionThdUnit);
            m_distortionUnit.SelectedEnumParameter = data["Distortion"] as IEnumParameter;
            m_distortionUnit.AddElement("%", DistortionDisplay.DistortionDisplayPer);
            m_distortionUnit.AddElement("dB", DistortionDisplay.DistortionDisplayDB);
            // Same % and dB elements as the stereo panel's distortion key, but with a different
            // help context and slot.
            m_distortionUnit.HelpContext = 27191;
            m_distortionUnit.Position = 1;
            Add(m_distortionUnit);

            // Carrier power unit rotary with two elements: "W" maps to CarrierPowerDisplay.Watts
            // and "dBm" maps to CarrierPowerDisplay.dBm.
            m_carrierPowerUnit = SoftKeyInfoFactory.CreateInstance(m_carrierPowerUnit);
            m_carrierPowerUnit.ButtonStyle = RotaryStyle.FiveElements;
            m_carrierPowerUnit.SetMultilineLabels("Carrier Power\nUnit");
            m_carrierPowerUnit.SelectedEnumParameter = data["CarrierPowerUnit"] as IEnumParameter;
            m_carrierPowerUnit.AddElement("W", CarrierPowerDisplay.Watts);
            m_carrierPowerUnit.AddElement("dBm", CarrierPowerDisplay.dBm);
            m_carrierPowerUnit.HelpContext = 56037;
            m_carrierPowerUnit.Position = 2;
            // The key is always created and configured, but it is added to the panel only when the
            // AFP option is licensed. Otherwise slot 2 on the second page stays empty.
            if (LicenseUtils.IsOptionAFPLicensed)
            {
                Add(m_carrierPowerUnit);
            }
        }
    }


}
#pragma warning restore 1591
