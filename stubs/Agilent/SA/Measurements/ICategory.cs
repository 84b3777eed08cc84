// Stand-in for the host's result category: a named group of results in a results table, with its sub-groups.
using System.Collections.Generic;

namespace Agilent.SA.Measurements {
    public interface ICategory {
        string Name { get; }
        bool Enabled { get; }
        ICategory Parent { get; set; }
        IEnumerable<ICategory> ChildCateogries { get; }
        IEnumerable<ICategoryItem> Items { get; }
    }
}
