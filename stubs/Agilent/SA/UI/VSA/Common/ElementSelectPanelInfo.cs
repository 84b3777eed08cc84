// Stand-in for the host VSA library's element selection panel: a soft panel that lists elements to choose from.
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.UI.VSA.Common {
    public class ElementSelectPanelInfo : SoftPanelInfo {
        public ElementSelectPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
        }

        /// <summary>The elements the panel offers, by name.</summary>
        public class ElementListInfo : List<string> {
        }
    }
}
