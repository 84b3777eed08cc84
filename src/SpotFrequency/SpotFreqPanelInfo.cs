/*
 * Defines the soft-key panels for the spot frequency measurement. Each panel binds its keys to
 * named parameters in the shared data dictionary and gives every key a help context number. Most
 * panels override AddKeys and call the base version first, then adjust the keys it built. The
 * advanced and bandwidth panels instead build their keys from their own constructors. Branch keys
 * link panels by type through SoftPanelActivationInfo: the frequency panel leads to the tracking
 * panel, and the setup panel leads to the advanced panel.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpotFrequency
{
    internal class FreqPanelInfo : PnFreqPanelInfo
    {
        public FreqPanelInfo(IDataDictionary data, IMeasurement theMeas) :base(data,theMeas)
        {
        }
        protected override void AddKeys()
        {
            // Called first so the base panel's keys are in place before this override rebinds
            // them.
            base.AddKeys();

            HelpContext = 18508;
            _autoTune.HelpContext = 18502;
            // Does nothing when _sfMeas is null. Otherwise the explicit cast throws
            // InvalidCastException unless the measurement is a SpotFrequencyMeasurement.
            _autoTune.Click = delegate(object sender, EventArgs e)
            {
                if (_sfMeas != null) 
                    ((SpotFrequencyMeasurement)_sfMeas).AutoTune();
            };
            // Availability is read once, when the keys are built, so later changes do not show or
            // hide the key.
            _autoTune.Visible = IoUtils.IsFrequencyCountAvailable;

            _centerFreq.HelpContext = 18503;
            // Uses the indexer with a direct cast instead of SafeGet, unlike the other bindings
            // here.
            _centerFreq.SelectedDataParameter = (IParameter)_dataDictionary["Center Frequency"];

            _carrierTracking.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SignalTracking");
            _carrierTracking.HelpContext = 18504;

            // Pressing the tracking key opens a TrackingPanelInfo, which is named by its type.
            _tracking.BranchContext = new SoftPanelActivationInfo(typeof(TrackingPanelInfo));
            _tracking.HelpContext = 18500;   
        }
    }

    /// <summary>
    /// Tracking submenu reached from the frequency panel. It binds the tracking span with its auto
    /// flag and adds a three-choice accuracy menu.
    /// </summary>
    internal class TrackingPanelInfo : PnTrackingPanelInfo
    {
        public TrackingPanelInfo(IDataDictionary data) : base(data)
        {
        }
        protected override void AddKeys()
        {
            base.AddKeys();

            HelpContext = 18500;

            _span.HelpContext = 18505;
            _span.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("TrackingSpan");
            _span.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TrackingSpanAuto");


            _accuracy.HelpContext = 18506;
            // Choices run from high to low. High and low carry an extra resource text that medium
            // lacks, and all three share help context 18506.
            _accuracy.Add(PhaseNoiseCommonStateFactory.TrackingAccuracy.High, SoftpanelResources.High, SoftpanelResources.SlowestSupp, 18506);
            _accuracy.Add(PhaseNoiseCommonStateFactory.TrackingAccuracy.Medium, SoftpanelResources.Medium, 18506);
            _accuracy.Add(PhaseNoiseCommonStateFactory.TrackingAccuracy.Low, SoftpanelResources.Low, SoftpanelResources.FastestSupp, 18506);
            // The order is choices, then ApplyProperties, then Param, then Add. The measurement
            // type menu below follows the same order.
            _accuracy.ApplyProperties();
            _accuracy.Param = _dataDictionary.SafeGet<IEnumParameter>("TrackingAccuracy");
            Add(_accuracy);
        }
    }

    internal class MeasSetupPanelInfo : PnMeasSetupPanelInfo
    {
        public MeasSetupPanelInfo(IDataDictionary data, IMeasurement theMeas) : base(data,theMeas)
        {
            // The delegate reads _spotOffset when it runs, not when it is created. So it sees the
            // key made later by AddSpotOffset.
            ActiveContext = delegate(Object sender, EventArgs e)
            {
                ActiveFunction = _spotOffset;
            };
        }
        protected override void AddKeys()
        {
            base.AddKeys();

            HelpContext = 19501;

            AddAvgNumber();
            _avgNumber.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            _avgNumber.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            _avgNumber.HelpContext = 19502;

            AddAvgMode();
            _avgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            _avgMode.HelpContext = 19503;

            AddMeasType();

            AddSpotOffset();
            _spotOffset.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.SpotOffset);
            _spotOffset.HelpContext = 19505;

            AddBlankKey();

            AddTableIndex();
            _tableIndex.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.TableIndex);
            _tableIndex.HelpContext = 19506;

            // These four blank keys leave empty slots between the table index key and the preset
            // key.
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();

            AddMeasPreset();
            _measPreset.HelpContext = 19509;
            // Same pattern as the auto tune handler: it is skipped when no measurement is held and
            // otherwise casts before calling Preset.
            _measPreset.Click = delegate(Object sender, EventArgs args)
            {
                if (_theMeas != null)
                    ((SpotFrequencyMeasurement)_theMeas).Preset();
            };

            AddAdvanced();
            _advanced.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo));
            _advanced.HelpContext = 19507;

            IEnumParameter measType = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
            // Each EnabledChanged event copies the measurement type parameter's Enabled state onto
            // the menu. measType is captured by the delegate.
            AddEventInfo(measType,
                delegate(Object sender, EventArgs args)
                {
                    _measTypeMenu.Enabled = ((IScpiFactoryObject)measType).Enabled;
                },
                "EnabledChanged",
                true);
        }
        protected override void AddMeasType()
        {
            // Creates _measTypeMenu, which the lines below fill with two choices: phase noise and
            // DANL floor.
            base.AddMeasType();
            _measTypeMenu.HelpContext = 19504;
            _measTypeMenu.Add(MeasType.PhaseNoise, SoftpanelResources.PhaseNoise, 19504);
            _measTypeMenu.Add(MeasType.DanlFloor, SoftpanelResources.DanlFloor, 19504);
            _measTypeMenu.UserEnabled = true;
            _measTypeMenu.ApplyProperties();
            // Binds the same NameStrings.MeasType parameter that drives the menu's Enabled state
            // in AddKeys.
            _measTypeMenu.Param = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
            Add(_measTypeMenu);
        }
    }

    /// <summary>
    /// Advanced submenu opened from the measurement setup panel. Its only key is bound to the RBW
    /// spot offset ratio parameter.
    /// </summary>
    internal class AdvancedPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo _rbwSpotOffset;

        public AdvancedPanelInfo(IDataDictionary data) : base(data)
        {
            AddKeys();
        }
        void AddKeys()
        {
            Name = "_advanced";
            Title = SoftpanelResources.AdvancedTitle;
            HelpContext = 19507;

            _rbwSpotOffset = AddActiveFunctionKey(ActiveFunctionStyle.Text1, SoftpanelResources.RbwSpotOffset);
            _rbwSpotOffset.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.RbwSpotOffsetRatio);
            _rbwSpotOffset.HelpContext = 19508;
        }
    }

    /// <summary>
    /// Bandwidth panel with three keys (RBW, VBW and the VBW:RBW ratio), each bound to a value
    /// parameter and its auto flag.
    /// </summary>
    internal class PnBwPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo _resBw, _videoBw, _vbwRbw;

        public PnBwPanelInfo(IDataDictionary data) : base(data)
        {
            AddKeys();
        }
        void AddKeys()
        {
            Name = "_bwPanel";
            Title = SoftpanelResources.BWTitle;
            HelpContext = 19518;

            _resBw = AddActiveFunctionKey(ActiveFunctionStyle.Bwnat, SoftpanelResources.ResBw);
            _resBw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Resolution Band Width");
            _resBw.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            _resBw.HelpContext = 19519;
            // RBW and VBW both start with Enabled false and UserEnabled true. The ratio key leaves
            // both settings at their defaults.
            _resBw.Enabled = false;
            _resBw.UserEnabled = true;

            _videoBw = AddActiveFunctionKey(ActiveFunctionStyle.Bwnat, SoftpanelResources.VideoBw);
            _videoBw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Video Bandwidth");
            _videoBw.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto");
            _videoBw.Enabled = false;
            _videoBw.HelpContext = 19520;
            _videoBw.UserEnabled = true;


            _vbwRbw = AddActiveFunctionKey(ActiveFunctionStyle.Bwnat, SoftpanelResources.VbwRbwRatio1);
            _vbwRbw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.VbwRbwRatio);
            _vbwRbw.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.VbwRbwRatioAuto);
            _vbwRbw.HelpContext = 19521;
        }
    }

    internal class SfSweepControlPanelInfo : SweepControlPanelInfo 
	{
        private IActiveFunctionSoftKeyInfo m_sweepTimeBtn;

        public SfSweepControlPanelInfo(IDataDictionary data, string paramKey, int helpid, int pausehelpid)
            : base(data, paramKey, helpid, pausehelpid) 
        {
            // Makes the sweep time key the active function once construction finishes.
            ActiveFunction = m_sweepTimeBtn;
        }


        /// <summary>
        /// Add panel key definitions.
        /// This is all part of the CLASS so that the AGlue commands
        /// can be bound to the SoftPanelInfo object.
        /// </summary>
        protected override void AddKeys() 
        {
            // CreateInstance is given the field's current value, and the key it returns replaces
            // that value.
            m_sweepTimeBtn = SoftKeyInfoFactory.CreateInstance(m_sweepTimeBtn);
            m_sweepTimeBtn.ButtonStyle = ActiveFunctionStyle.Bwnat;
            m_sweepTimeBtn.Name = "m_sweepTimeBtn";
            m_sweepTimeBtn.LabelText1 = SoftpanelResources.SweepTime;
            m_sweepTimeBtn.BinaryLeftText = SoftpanelResources.Auto;
            m_sweepTimeBtn.BinaryRightText = SoftpanelResources.Man;
            m_sweepTimeBtn.HelpContext = 19523;
            m_sweepTimeBtn.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Sweep Time");
            m_sweepTimeBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto");
            Add(m_sweepTimeBtn);

            // The sweep time key is added before base.AddKeys, so it comes ahead of the keys the
            // base panel adds.
            base.AddKeys();
        }
    }
}
