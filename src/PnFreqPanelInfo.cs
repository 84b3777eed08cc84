/*
 * Builds a frequency panel with auto-tune, carrier frequency, three blank spacer keys, an On/Off
 * signal-tracking rotary key and a tracking branch key. The delegate given to ActiveContext makes
 * the carrier-frequency key the active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements
{
    public class PnFreqPanelInfo : SoftPanelInfo
    {
        #region Fields
        protected IImmediateActionSoftKeyInfo _autoTune;
        protected IActiveFunctionSoftKeyInfo _centerFreq;
        protected IRotarySoftKeyInfo _carrierTracking;
        protected IBranchSoftKeyInfo _tracking;
        protected IMeasurement _sfMeas;
        #endregion


        public PnFreqPanelInfo(IDataDictionary data, IMeasurement theMeas)
            : base(data, new object[] { data, theMeas })
        {
            // The measurement is stored before the virtual AddKeys call so that an override can
            // already use _sfMeas.
            _sfMeas = theMeas;

            AddKeys();
            // The delegate reads _centerFreq only when invoked, so AddKeys must have created that
            // key by then.
            ActiveContext = delegate
                             {
                                ActiveFunction = _centerFreq;
                             };

        }

        #region Protected Methods
        protected virtual void AddKeys()
        {
            Name = "_freqPanel";
            Title = SoftpanelResources.FreqChannelTitle;
            _autoTune = AddImmediateActionKey(ImmediateActionStyle.Standard, SoftpanelResources.AutoTune);
            _centerFreq = AddActiveFunctionKey(ActiveFunctionStyle.Standard, SoftpanelResources.CarrierFreq);
            // The three blank keys fill the slots between the carrier-frequency key and the
            // signal-tracking key.
            AddBlankKey();
            AddBlankKey();
            AddBlankKey();
            _carrierTracking = AddRotaryKey(RotaryStyle.Standard, SoftpanelResources.SignalTracking);
            _carrierTracking.AddElement(SoftpanelResources.On,SoftpanelResources.Off);
            _tracking = AddBranchKey(BranchStyle.Standard, SoftpanelResources.Tracking, null, null);
        }
        #endregion
    }
}
