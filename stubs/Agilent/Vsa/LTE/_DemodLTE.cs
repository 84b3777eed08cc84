// Stand-in for the VSA LTE library's demodulation description: direction, bandwidth, duplex mode,
// the downlink control channel settings the editors show, and its users. It counts the changes
// made through its editors.
using System;
using System.Collections.Generic;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Lte;

namespace Agilent.Vsa.LTE {
    public class _DemodLTE : LteObject, IDisposable {
        public LteLinkType Direction { get; set; }
        public LteBandwidthType Bandwidth { get; set; } = LteBandwidthType.Nrb_50;
        public LteDuplexMode DuplexMode { get; set; }
        public bool RbAutoDetect { get; set; }
        public LteRbAutoDetectMode RbAutoDetectMode { get; set; }
        public _LteDownlinkUsers DownlinkUsers { get; } = new _LteDownlinkUsers();
        public _LteUplinkUsers UplinkUsers { get; } = new _LteUplinkUsers();

        /// <summary>Changes made since the count was last set to 0.</summary>
        public int ChangeCount { get; set; }
        public int TxPorts { get; set; } = 1;
        public bool UsePerAntennaEPRE { get; set; }
        public bool AutoDetectPowerLevels { get; set; }
        public bool IsLTEAdvancedCarrier { get; set; }
        public bool IsHigherOrderModulationEnabled { get; set; }
        public LteCpLengthMode CpLengthMode { get; set; }
        public LteUlDlAllocationType UlDlAllocation { get; set; }
        public LteDwGPUpConfigType DwGPUpConfig { get; set; }
        public LtePhichMiDefinition PHICHMiDefinition { get; set; }
        public bool AutoDetectCtlChPowerBoost { get; set; }
        public double PSCHScaleFactor { get; set; }
        public double SSCHScaleFactor { get; set; }
        public double PBCHScaleFactor { get; set; }
        public double PCFICHScaleFactor { get; set; }
        public double RSScaleFactor { get; set; }
        public double PDCCHScaleFactor { get; set; }
        public double PDCCHScaleFactorIncr { get; set; }
        public bool PDCCHAllocConst { get; set; }
        public bool AutoDetectPDCCHAlloc { get; set; }
        public double PHICHScaleFactor { get; set; }
        public double PHICHScaleFactorIncr { get; set; }
        public LtePhichAllocType PHICHAlloc { get; set; }
        public LtePhichDurationType PHICHDuration { get; set; }
        public bool PHICHDespread { get; set; }
        /// <summary>PDCCH symbols of each of the ten subframes.</summary>
        public int[] PDCCHAlloc { get; } = new int[10];
        public List<bool> MBSFNSubframeConfig { get; } = new List<bool>();
        public List<double> PMCHScaleFactorV { get; } = new List<double>();
        public List<bool> PMCHPresent { get; } = new List<bool>();
        public List<LteModFormatType> PMCHModType { get; } = new List<LteModFormatType>();
        public LtePdcchBitVectorSelect PdcchBitVectorSelect { get; set; }
        public bool PRSActive { get; set; }
        public LteBandwidthType PRSBandwidth { get; set; }
        public double PRSScaleFactor { get; set; }
        public int PRSConfigIndex { get; set; }
        public LtePRSNumSF PRSNumSF { get; set; }
        public bool MBSFNActive { get; set; }
        public int MBSFNAreaId { get; set; }
        public int NonMBSFNRegionLength { get; set; }
        public double MBSFNRSScaleFactor { get; set; }
        public bool CSIRSActive { get; set; }
        public int CSIRSNonZeroConfigIndex { get; set; }
        public int CSIRSNonZeroSubframeConfig { get; set; }
        public double CSIRSScaleFactor { get; set; }
        public LteCSIRSNumPorts CSIRSNumPorts { get; set; }
        public bool IsCCSchedulingEnabled { get; set; }
        public bool IsCIFPresent { get; set; }
        public int SchedulingCellId { get; set; }
        public int PDSCHStartOFDMSymbol { get; set; }

        /// <summary>The burst colors of the allocations, and the color of a modulation.</summary>
        public int[] Colors { get; private set; } = new int[0];
        public int ModulationColor { get; private set; }

        public void InitializeColors(ref int[] colors, int modulationColor) {
            Colors = colors ?? new int[0];
            ModulationColor = modulationColor;
        }

        public void Dispose() {
            DownlinkUsers.Clear();
            UplinkUsers.Clear();
        }
    }
}
