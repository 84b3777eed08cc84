// Stand-in for the host's carrier annotations of a spectrum graph, shown while Visible.
using System.Collections.Generic;

namespace Agilent.SA.Spectrum {
    public class CarrierInfoCollection : List<CarrierInfoAnnotation> {
        public bool Visible { get; set; }
    }
}
