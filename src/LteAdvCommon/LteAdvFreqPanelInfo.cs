/*
 * Builds the frequency soft panel. It always adds a carrier reference frequency key, and adds
 * center frequency and center frequency offset keys only when the first activation argument is
 * true. CreateActivationInfo packs those arguments for a branch key, and the constructor reads
 * them back. The active function starts on the center frequency key when it exists and on the
 * carrier reference key otherwise. OnActiveContext reapplies that choice on activation.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    /// <summary>
    /// Setup the Frequency Panel.
    /// </summary>
    public class LteAdvFreqPanelInfo : SoftPanelInfo
    {
        #region Fields

        /// <summary>
        /// Set only from the first constructor argument when it is a boolean. When it is false,
        /// _centerFreqKey stays null.
        /// </summary>
        private bool _centerFreqKeyEnabled;
        private IActiveFunctionSoftKeyInfo _centerFreqKey;
        private IActiveFunctionSoftKeyInfo _carrierRefFreqKey;

        #endregion Fields

        /// <summary>
        /// The arguments are passed in order, so enableCenterFreq becomes args[0] for the
        /// constructor.
        /// </summary>
        public static SoftPanelActivationInfo CreateActivationInfo(bool enableCenterFreq, bool isTDD = false)
        {
            return new SoftPanelActivationInfo(typeof(LteAdvFreqPanelInfo), enableCenterFreq, isTDD);
        }

        public LteAdvFreqPanelInfo(IDataDictionary data)
            : this(data, null)
        {
        }

        public LteAdvFreqPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "LteAdvFreqPanelInfo";
            Title = SoftpanelResources.FrequencyTitle;
            HelpContext = ActiveHelpIDs.LteAdvHelpFreq;

            if (args != null)
            {
                if(args.Length >0 && args[0] is bool)
                     _centerFreqKeyEnabled =(bool)args[0];
            }

            if(_centerFreqKeyEnabled)
            {
                // The binary switch toggles the automatic-center-frequency boolean between Auto
                // and Man, while its value field edits the center frequency itself.
                _centerFreqKey =AddActiveFunctionKey(ActiveFunctionStyle.BinarySwitch,
                    SoftpanelResources.CenterFreq);
             _centerFreqKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(SteppedBaseParameterCatalog.CenterFrequencyAuto);
                _centerFreqKey.BinaryLeftText = SoftpanelResources.Auto;
                _centerFreqKey.BinaryRightText = SoftpanelResources.Man;

                IFrequencyParameter centerFreq = _dataDictionary.SafeGet(SteppedBaseParameterCatalog.CenterFrequency) as IFrequencyParameter;
                // The key is enabled only if the dictionary entry is a frequency parameter.
                // Otherwise it stays disabled with no value bound.
                if (centerFreq != null)
                {
                    _centerFreqKey.Enabled = true; 
                    _centerFreqKey.SelectedDataParameter = centerFreq;
                }
                else
                {
                    _centerFreqKey.Enabled = false;
                }
                _centerFreqKey.HelpContext = ActiveHelpIDs.LteAdvSetCenterFreqKey;

                IActiveFunctionSoftKeyInfo centerFreqOffsetKey = AddActiveFunctionKey(ActiveFunctionStyle.Value,
                    SoftpanelResources.CenterFreq+System.Environment.NewLine+ SoftpanelResources.Offset);
                centerFreqOffsetKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>(AppParameterCatalog.CenterFreqOffset);
                centerFreqOffsetKey.HelpContext = ActiveHelpIDs.LteAdvCenterFreqOffsetKey;
            }

            _carrierRefFreqKey = AddActiveFunctionKey(ActiveFunctionStyle.Value,
                    SoftpanelResources.Carrier + System.Environment.NewLine + SoftpanelResources.RefFreq);
            _carrierRefFreqKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>(AppParameterCatalog.CarrierRefFreq);
            // Pinned to position 5 whether or not the two center frequency keys were added.
            _carrierRefFreqKey.Position = 5;
            _carrierRefFreqKey.HelpContext = ActiveHelpIDs.LteAdvCarrierRefFreqOffsetKey;

            // _centerFreqKey is non-null exactly when the flag is true, so this ternary never
            // selects a null key.
            ActiveFunction = _centerFreqKeyEnabled ? _centerFreqKey : _carrierRefFreqKey;
            ActiveContext += OnActiveContext;
        }

        /// <summary>
        /// Acts only for ActiveContextEventArgs whose IsPrevious is false. Any other event args
        /// leave the current active function as it is.
        /// </summary>
        protected void OnActiveContext(object sender, EventArgs e)
        {
            ActiveContextEventArgs activeEvent = e as ActiveContextEventArgs;

            if (activeEvent != null && !activeEvent.IsPrevious)
            {
                ActiveFunction = _centerFreqKeyEnabled ? _centerFreqKey : _carrierRefFreqKey;
            }
        }
    }
}
