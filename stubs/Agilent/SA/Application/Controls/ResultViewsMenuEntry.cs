// Stand-in for the host's result views menu entry: a container's list of views (label, value) bound
// to its view parameter; choosing an entry writes the view parameter.
using System.Collections.Generic;
using Keysight.SA.Data;

namespace Agilent.SA.Application.Controls {
    public class ResultViewsMenuEntry {
        public IEnumParameter ViewParameter { get; set; }

        public Dictionary<string, object> Items { get; } = new Dictionary<string, object>();

        public void Select(string label) {
            if (ViewParameter != null) ViewParameter.Value = Items[label];
        }
    }
}
