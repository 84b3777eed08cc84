// Stand-in for the host's sub-block annotations of a spectrum graph, shown while Visible.
using System.Collections.Generic;

namespace Agilent.SA.Spectrum {
    public class SubBlockInfoCollection : List<SubBlockAnnotation> {
        public bool Visible { get; set; }
    }
}
