// Stand-in for the host's cdma2000 code domain measurement event: new results of a capture have come in.
using System;

namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public class CodeDomainMeasEventArgs : EventArgs {
    }
}
