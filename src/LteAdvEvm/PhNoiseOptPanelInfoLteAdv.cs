/*
 * Adapts the phase noise optimization panel to the LTE-Advanced EVM measurement by reading its
 * parameters from the selected carrier's dictionary. DetermineButtonState resolves that dictionary
 * and disables keys based on the PhNoiseOpt range. BindParameters then binds the auto key and a
 * one-of-N group of the three option keys to that carrier's parameters. BindParameters relies on
 * _dataDictionaryCC, which in this class only DetermineButtonState assigns.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.MeasCore;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	#region PhaseNoiseOptSoftPanel8x

	public class PhNoiseOptPanelInfoLteAdv : PhNoiseOptPanelInfo
	{
        private IEnumParameter _SelectedCC;
        private IDataDictionary _dataDictionaryCC;

        #region Constructor

        public PhNoiseOptPanelInfoLteAdv(IDataDictionary dict, object[] args)
			: base(dict, args)
		{
		}

		#endregion

		#region Binding and Button Status

		protected override void BindParameters()
		{
			if (_enableAutoButton)
			{
				_auto.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
			}
			IIntParameter phaseNoiseOptValue = _dataDictionaryCC.SafeGet("PhNoiseOpt") as IIntParameter;
            if (phaseNoiseOptValue != null) {
                OneOfNInfoList oneOfN = new OneOfNInfoList(new[] { _closeIn, _wideOffset, _fastTuning });
                oneOfN.BindParameter = phaseNoiseOptValue;
                OneOfNInfoListCollection.Add(oneOfN);
            }
		}

		protected override void DetermineButtonState()
		{
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            // Presence is checked in the measurement-wide dictionary, while BindParameters reads
            // the auto parameter from the carrier dictionary.
            _enableAutoButton = _dataDictionary.Contains("Phase Noise Opt Auto");
            IIntParameter phaseNoiseOptValue = _dataDictionaryCC.SafeGet("PhNoiseOpt") as IIntParameter;
            if (phaseNoiseOptValue != null)
			{
                // The parameter's range only turns keys off here, never back on. For example, a
                // range of 2 to 2 disables close-in (min 2) and fast tuning (max 2), leaving wide
                // offset.
                if (phaseNoiseOptValue.MinValue == 2) {
                    _enableCloseInButton = false;
                }
                if (phaseNoiseOptValue.MaxValue == 2) {
                    _enableFastTuningButton = false;
                }
                if (phaseNoiseOptValue.MinValue == 3) {
                    _enableCloseInButton = false;
                    _enableWideOffsetButton = false;
                }
				if (phaseNoiseOptValue.MaxValue == 1)
				{
					_enableWideOffsetButton = false;
					_enableFastTuningButton = false;
				}
			}
		}

		#endregion
	}
	#endregion // PhaseNoiseOptSoftPanel8x
}
