// Stand-in for the host's ITraceView: one VSA trace as the panels see it (its data and the indicators of the data shown).
namespace Agilent.SA.Measurements.VSA {
    public interface ITraceView {
        /// <summary>The data name that shows no data.</summary>
        string DataNameNoData { get; }
        /// <summary>The name of the data the trace shows.</summary>
        string Name { get; }
        /// <summary>Whether the trace's x axis is frequency (a marker there reads in Hz).</summary>
        bool IsMkrFreq { get; }
        /// <summary>A value of the trace's data header (such as "ObwCentroid").</summary>
        object HeaderValue(string name);
        /// <summary>Tells the user why the trace shows nothing, if it does not.</summary>
        void DisplayIndicatorReason();
        /// <summary>Scales the trace's Y axis to its data.</summary>
        void YScaleAuto();
        /// <summary>The colors (ARGB) the trace draws its bursts and channels in.</summary>
        int[] AllBurstColorsArgb { get; }
        /// <summary>The color (ARGB) of a modulation type's points.</summary>
        int ModTypeColorArgb(int modType);
    }
}
