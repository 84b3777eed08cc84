// Stand-in for the host's OneOfNButtonCollection: the choice key controls of a panel, one of which is selected.
using System.Collections.Generic;

namespace Agilent.SA.AppCommon {
    public class OneOfNButtonCollection : List<OneOfNSelectionButton> {
    }
}
