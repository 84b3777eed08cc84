// Stand-in for the host's power versus time result data: the swept result data of the PvT view.
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.Types;

namespace Agilent.SA.InstInterfaces {
    public class PvtResultData : SweptMeasResultData {
        public PvtResultData(IMeasurement meas, PvtDisplay display) : base(meas, GpsaViewType.Pvt, display) {
        }
    }
}
