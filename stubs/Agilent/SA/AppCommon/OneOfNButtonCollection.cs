// Stand-in for the host's OneOfNButtonCollection: the choice key controls of one one-of-N group of a panel.
using System.Collections;

namespace Agilent.SA.AppCommon {
    public class OneOfNButtonCollection : ArrayList {
    }
}
