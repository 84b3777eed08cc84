/*
 * Copies the downlink control settings of a _DemodLTE object into one carrier's data dictionary,
 * writing each value to the parameter of the matching "DemodLTE..." name. Enumeration values are
 * stored as their integer values, and the per-subframe arrays are copied element by element for
 * ten entries. The TDD-only settings are written only when the duplex mode is TDD, and the rest
 * are written in every mode.
 */
using Agilent.SA.Measurements.Lte;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.Vsa.LTE;
using LteDuplexMode = Agilent.SA.Measurements.Lte.LteDuplexMode;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    public partial class LteAdvEvmViewContainer
    {
        /// <summary>
        /// Writes the downlink control settings of the edited description back to the carrier's
        /// parameters: the reverse of CopyCtlFromDictionary for the values the editor changes.
        /// </summary>
        private void CopyCtlToDictionary(_DemodLTE demod, IDataDictionary _dataDictionaryCC)
        {
            // The UlDl allocation, DwGPUp config and PHICH Mi definition are written only in TDD;
            // in any other mode those parameters keep the values they already held.
            if (DuplexMode == LteDuplexMode.Tdd)
            {
                // Each enum is cast to int because IEnumParameter.Value holds an integer, so an
                // enum member with value 3 is stored as 3.
                _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEUlDlAllocation").Value = (int)demod.UlDlAllocation;
                _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEDwGPUpLengthConfig").Value = (int)demod.DwGPUpConfig;
                _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPhichMiDefinition").Value = (int)demod.PHICHMiDefinition;
            }

            // Names differ between the two sides here: AutoDetectCtlChPowerBoost feeds the
            // "...CtlChPowerLevels" parameter. The pairs are fixed by this code, not derived from
            // the names.
            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEAutoDetectCtlChPowerLevels").Value = demod.AutoDetectCtlChPowerBoost;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPSCHScaleFactor").Value = demod.PSCHScaleFactor;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTESSCHScaleFactor").Value = demod.SSCHScaleFactor;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPBCHScaleFactor").Value = demod.PBCHScaleFactor;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPCFICHScaleFactor").Value = demod.PCFICHScaleFactor;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEDLRSScaleFactor").Value = demod.RSScaleFactor;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPDCCHScaleFactor").Value = demod.PDCCHScaleFactor;
            // Each base scale factor and its increment are written as a pair, as is done for PHICH
            // below.
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPDCCHScaleFactorIncr").Value = demod.PDCCHScaleFactorIncr;
            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPdcchAllocConst").Value = demod.PDCCHAllocConst;
            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPDCCHAllocAutoDetect").Value = demod.AutoDetectPDCCHAlloc;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPHICHScaleFactor").Value = demod.PHICHScaleFactor;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPHICHScaleFactorIncr").Value = demod.PHICHScaleFactorIncr;
            _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPhichAlloc").Value = (int)demod.PHICHAlloc;
            _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPhichDurationMode").Value = (int)demod.PHICHDuration;
            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPHICHDespread").Value = demod.PHICHDespread;

            // Each array parameter is fetched from the dictionary once, before the loop, instead
            // of once per element.
            IIntParameterArray PDCCHAllocV = _dataDictionaryCC.SafeGet<IIntParameterArray>("DemodLTEPDCCHAllocV");
            IBooleanParameterArray MBSFNSubframeConfigV = _dataDictionaryCC.SafeGet<IBooleanParameterArray>("DemodLTEMBSFNSubframeConfigV");
            IDoubleParameterArray PMCHScaleFactorV = _dataDictionaryCC.SafeGet<IDoubleParameterArray>("DemodLTEPMCHScaleFactorV");
            IBooleanParameterArray PMCHPresentV = _dataDictionaryCC.SafeGet<IBooleanParameterArray>("DemodLTEPMCHPresentV");
            IEnumParameterArray PMCHModTypeV = _dataDictionaryCC.SafeGet<IEnumParameterArray>("DemodLTEPMCHModTypeV");
            // The fixed count of 10 matches the ten subframes of an LTE frame. Both the demod
            // arrays and the parameter arrays must hold at least ten entries.
            for (int ii = 0; ii < 10; ii++)
            {
                PDCCHAllocV[ii].Value = demod.PDCCHAlloc[ii];
                MBSFNSubframeConfigV[ii].Value = demod.MBSFNSubframeConfig[ii];
                // On the demod side this array is named PMCHScaleFactorV, while its neighbours
                // have no V suffix.
                PMCHScaleFactorV[ii].Value = demod.PMCHScaleFactorV[ii];
                PMCHPresentV[ii].Value = demod.PMCHPresent[ii];
                // The modulation type of each subframe is stored as its integer enum value, like
                // the scalar enums above.
                PMCHModTypeV[ii].Value = (int)demod.PMCHModType[ii];
            }

            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = demod.RbAutoDetect;
            _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode").Value = (int)demod.RbAutoDetectMode;
            // The PDCCH bit-vector selection is stored as its integer enum value.
            _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPDCCHBitVectorSelect").Value = (int)demod.PdcchBitVectorSelect;

            // The PRS group: bandwidth and subframe count are enums, the config index is an int,
            // and the scale factor is a double.
            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPRSActive").Value = demod.PRSActive;
            _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPRSBandwidth").Value = (int)demod.PRSBandwidth;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPRSScaleFactor").Value = demod.PRSScaleFactor;
            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPRSConfigIndex").Value = demod.PRSConfigIndex;
            _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPRSNumSubframes").Value = (int)demod.PRSNumSF;

            // The MBSFN group: area id and non-MBSFN region length are plain ints written
            // unchanged.
            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEMBSFNActive").Value = demod.MBSFNActive;
            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMBSFNAreaId").Value = demod.MBSFNAreaId;
            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTENonMBSFNRegionLength").Value = demod.NonMBSFNRegionLength;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEMBSFNRSScaleFactor").Value = demod.MBSFNRSScaleFactor;

            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTECSIRSActive").Value = demod.CSIRSActive;
            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroConfigIndex").Value = demod.CSIRSNonZeroConfigIndex;
            // The demod property CSIRSNonZeroSubframeConfig feeds the "...SubframeConfigIndex"
            // parameter.
            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroSubframeConfigIndex").Value = demod.CSIRSNonZeroSubframeConfig;
            _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTECsiRscaleFactor").Value = demod.CSIRSScaleFactor;
            _dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTECSIRSNumPorts").Value = (int)demod.CSIRSNumPorts;

            // The cross-carrier scheduling flags, the scheduling cell id and the PDSCH start
            // symbol are written last, and they do not depend on the duplex mode.
            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTECrossCarrierSchedulingEnabled").Value = demod.IsCCSchedulingEnabled;
            _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTECarrierIndicatorFieldPresent").Value = demod.IsCIFPresent;
            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTESchedulingCellID").Value = demod.SchedulingCellId;
            _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPdschStartOfdmSym").Value = demod.PDSCHStartOFDMSymbol;
        }
    }
}
