/*
 * Contract for a QPSK EVM result display. It holds paired maximum and average values for RMS EVM,
 * peak EVM, magnitude error, phase error and frequency error, plus a single IQ offset, an
 * annotation flag and a Refresh method.
 */
namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    public interface IQpskEvmResultDisplay
    {
        double RmsEvmMax { get; set; }

        double RmsEvmAvg { get; set; }

        double PeakEvmMax { get; set; }
        
        double PeakEvmAvg { get; set; }
        
        double MagErrorMax { get; set; }
        
        double MagErrorAvg { get; set; }
        
        double PhaseErrorMax { get; set; }
        
        double PhaseErrorAvg { get; set; }
        
        double FreqErrorMax { get; set; }
        
        double FreqErrorAvg { get; set; }
        
        double IqOffset { get; set; }
        
        bool AnnotationOn { get; set; }

        void Refresh();
    }
}
