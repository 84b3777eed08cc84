/*
 * Builds a one-key panel whose On/Off rotary edits one of the selected carrier's two auto-detect
 * power-level flags, chosen by the detect mode passed as the panel argument. The same argument
 * also sets the help context. A change of carrier rebinds the key to the new carrier's flag, this
 * time chosen from that carrier's stored detect-mode parameter rather than the argument.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Common;
using Agilent.SA.Application;
using System.Windows.Forms;
using Agilent.SA.Utils.Library.Graphics;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Drawing;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements.Lte;
using EvmCommand = Agilent.Vsa.LTE.LteAnalysisLib.EvmTrace.EvmTraceCommand;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    class AutoDetectPowerLevels : SoftPanelInfo
    {
        /// <summary>
        /// The flag bound to the key. It stays null unless args holds exactly one element.
        /// </summary>
        private IBooleanParameter AutoDetectPowerLevel;
        protected IEnumParameter _SelectedCC;
        protected IDataDictionary _dataDictionaryCC;
        private IRotarySoftKeyInfo _powerLevelkey;

        public AutoDetectPowerLevels(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>(LteServiceParams.LteAdvEvmSelectedComponentCarrier);
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
            bool isAuto = false;
            // With exactly one argument, DecodedPdcch picks the PowerLevels flag and sets isAuto,
            // while every other mode takes the default branch and picks InPowerMode. For example,
            // args {AnalyzerPowerBased} gives the InPowerMode flag and help context 940971.
            if (args.Length == 1)
            {
                LteDLAutoDetectMode detectMode = (LteDLAutoDetectMode)args[0];
                switch (detectMode)
                {
                    case LteDLAutoDetectMode.DecodedPdcch:
                        AutoDetectPowerLevel = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevels);
                        isAuto = true;
                        break;
                    default:
                        AutoDetectPowerLevel = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevelsInPowerMode);
                        break;
                }
            }


            _powerLevelkey = SoftKeyInfoFactory.CreateInstance(_powerLevelkey);
            _powerLevelkey.ButtonStyle = RotaryStyle.OnOff;
            _powerLevelkey.AddElement(LteResources.On, LteResources.Off);
            _powerLevelkey.SelectedBooleanParameter = (AutoDetectPowerLevel as IBooleanParameter);
            _powerLevelkey.HelpContext = -1;
            _powerLevelkey.LabelText1 = LteResources.AutoDetectLabel;
            _powerLevelkey.LabelText2 = LteResources.PowerLevels;
            _powerLevelkey.UserEnabled = true;
            Add(_powerLevelkey);
            // The carrier-change handler is registered through the base panel's event list rather
            // than a direct += on the selector.
            AddEventInfo(_SelectedCC, new EventHandler(SelectedCC_ValueChanged), "AfterValueChanged", true);

            // Matches the help context of the branch key that opened the panel: 929090 for the
            // decoded-PDCCH key and 940971 for the power-based key.
            HelpContext = isAuto ? 929090 : 940971;
            Title = LteResources.AutoDetectPowerLevelTitle;

        }
        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            int value = (int)((IEnumParameter)sender).Value;
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[value]);
            UpdatePanelContextParams();
        }
        /// <summary>
        /// Casts the carrier's DemodLTERbAutoDetectMode value to LteDLAutoDetectMode. DecodedPdcch
        /// binds PowerLevels and anything else binds InPowerMode, the same split as the
        /// constructor's default branch.
        /// </summary>
        private void UpdatePanelContextParams()
        {
            IEnumParameter detectMode = _dataDictionaryCC.SafeGet<IEnumParameter>(LteParams.DemodLTERbAutoDetectMode);
            if ((LteDLAutoDetectMode)detectMode.Value == LteDLAutoDetectMode.DecodedPdcch)
            {
                _powerLevelkey.SelectedBooleanParameter= _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevels);
            }
            else
            {
                _powerLevelkey.SelectedBooleanParameter = _dataDictionaryCC.SafeGet<IBooleanParameter>(LteParams.DemodLTEAutoDetectPowerLevelsInPowerMode);
            }
        }
    }
}
