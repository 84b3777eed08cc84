using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.RhoCdma1xev;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// The average and peak hold metrics of the 1xEV-DO reverse link rho channel view: rho, EVM, errors and offsets, and the power of each reverse link channel absolute and relative to the pilot (subtypes 0/1 or 2/3), with the limit verdicts.
    /// </summary>
    [DesignerCategory("")]
    public class RhoCdma1xevPeakAvgMetrics : RhoCdma1xevMetricsDisplay
    {
        public RhoCdma1xevPeakAvgMetrics(IDataDictionary data) : base(data)
        {
        }

        public string AvgSlot { get; set; }

        public bool IsSubType23 { get; set; }

        public string DataInfoStrST23 { get; set; }

        public string PeakMaxInactiveChLocation { get; set; }

        public string PeakPeakCDELocation { get; set; }

        public double AvgACKPower { get; set; }

        public double AvgACKPower2Pilot { get; set; }

        public double AvgACKPower2PilotST23 { get; set; }

        public double AvgACKPowerST23 { get; set; }

        public double AvgAuxPilotPower2PilotST23 { get; set; }

        public double AvgAuxPilotPowerST23 { get; set; }

        public double AvgDRCPower { get; set; }

        public double AvgDRCPower2Pilot { get; set; }

        public double AvgDRCPower2PilotST23 { get; set; }

        public double AvgDRCPowerST23 { get; set; }

        public double AvgDSCPower2PilotST23 { get; set; }

        public double AvgDSCPowerST23 { get; set; }

        public double AvgDataPower { get; set; }

        public double AvgDataPower2Pilot { get; set; }

        public double AvgDataPower2PilotST23 { get; set; }

        public double AvgDataPowerST23 { get; set; }

        public double AvgPeakCDE { get; set; }

        public double AvgPeakEVM { get; set; }

        public double AvgPilotOffset { get; set; }

        public double AvgPilotRRI { get; set; }

        public double AvgPilotRRIRatio { get; set; }

        public double AvgPilotST23 { get; set; }

        public double AvgRRIPower2PilotST23 { get; set; }

        public double AvgRRIPowerST23 { get; set; }

        public double AvgRho { get; set; }

        public double AvgRmsEVM { get; set; }

        public double AvgRmsFreqError { get; set; }

        public double AvgRmsIqOffset { get; set; }

        public double AvgRmsMagError { get; set; }

        public double AvgRmsPhaseError { get; set; }

        public double PeakACKPower { get; set; }

        public double PeakACKPower2Pilot { get; set; }

        public double PeakACKPower2PilotST23 { get; set; }

        public double PeakACKPowerST23 { get; set; }

        public double PeakAuxPilotPower2PilotST23 { get; set; }

        public double PeakAuxPilotPowerST23 { get; set; }

        public double PeakDRCPower { get; set; }

        public double PeakDRCPower2Pilot { get; set; }

        public double PeakDRCPower2PilotST23 { get; set; }

        public double PeakDRCPowerST23 { get; set; }

        public double PeakDSCPower2PilotST23 { get; set; }

        public double PeakDSCPowerST23 { get; set; }

        public double PeakDataPower { get; set; }

        public double PeakDataPower2Pilot { get; set; }

        public double PeakDataPower2PilotST23 { get; set; }

        public double PeakDataPowerST23 { get; set; }

        public double PeakMaxInactiveCh { get; set; }

        public double PeakPeakCDE { get; set; }

        public double PeakPeakEVM { get; set; }

        public double PeakPilotOffset { get; set; }

        public double PeakPilotRRI { get; set; }

        public double PeakPilotRRIRatio { get; set; }

        public double PeakPilotST23 { get; set; }

        public double PeakRRIPower2PilotST23 { get; set; }

        public double PeakRRIPowerST23 { get; set; }

        public double PeakRho { get; set; }

        public double PeakRmsEVM { get; set; }

        public double PeakRmsFreqError { get; set; }

        public double PeakRmsIqOffset { get; set; }

        public double PeakRmsMagError { get; set; }

        public double PeakRmsPhaseError { get; set; }

    }
}
