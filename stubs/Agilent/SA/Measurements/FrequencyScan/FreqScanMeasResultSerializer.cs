// Stand-in for the host's frequency scan result serializer (the HTML report): the stand-in keeps the
// image callback the view gives it (no report writer is here).
using System;

namespace Agilent.SA.Measurements.FrequencyScan {
    public class FreqScanMeasResultSerializer {
        /// <summary>Saves a screen image to the path given, for the report.</summary>
        public Action<string> SaveImage { get; set; }
    }
}
