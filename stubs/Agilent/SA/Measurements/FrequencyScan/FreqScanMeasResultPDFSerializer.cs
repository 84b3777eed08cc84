// Stand-in for the host's frequency scan result report serializer: the host writes the measurement's
// results, with a screen image the view saves through SaveImage, into a PDF report; the stand-in keeps
// what it is built with and the image callback (no PDF writer is here).
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan {
    public class FreqScanMeasResultPDFSerializer {
        public FreqScanMeasResultPDFSerializer(object syncRoot, DataDictionary data, string scpiName, string measName) {
            SyncRoot = syncRoot;
            Data = data;
            ScpiName = scpiName;
            MeasName = measName;
        }

        public object SyncRoot { get; private set; }
        public DataDictionary Data { get; private set; }
        public string ScpiName { get; private set; }
        public string MeasName { get; private set; }

        /// <summary>Saves a screen image to the path given, for the report.</summary>
        public Action<string> SaveImage { get; set; }
    }
}
