// Stand-in for the host's IOneOfNInfoList: a group of choice keys bound to one parameter (OneOfNInfoList is one); a panel
// adds it to its groups as it adds a OneOfNInfoList.
using System.Collections.Generic;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public interface IOneOfNInfoList : IEnumerable<IOneOfNSelectionInfo> {
        IParameter BindParameter { get; set; }
    }

    public static class OneOfNInfoListExtensions {
        public static void Add(this List<OneOfNInfoList> lists, IOneOfNInfoList list) {
            lists.Add((OneOfNInfoList)list);
        }
    }
}
