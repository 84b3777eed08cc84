// Stand-in for the host's VSA data register: a trace's data copied and kept, with the time it was measured.
using System;

namespace Agilent.SA.Measurements.VSA {
    public class DataRegister {
        public bool IsEmpty { get { return Data == null; } }
        public DateTime MeasureTime { get; set; }
        public double[] Data { get; set; }
        public string DataName { get; set; }
        /// <summary>The state kept with the data (valid, X domain): valid time-domain data once stored.</summary>
        public TallalorVsaDataLib.IState State { get { return IsEmpty ? null : _state; } }
        private readonly TallalorVsaDataLib.DataState _state = new TallalorVsaDataLib.DataState();
    }
}
