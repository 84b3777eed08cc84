// Stand-in for the host's result category: a named group of results of a results table, shown while its switch is on.
using System.Collections.Generic;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class ResultCategory : ICategory {
        private readonly IBooleanParameter _enabled;

        public ResultCategory(string name, IBooleanParameter enabled, IEnumerable<ICategoryItem> items) {
            Name = name;
            _enabled = enabled;
            Items = items;
        }

        public string Name { get; private set; }
        public bool Enabled { get { return _enabled == null || _enabled.Value; } }
        public ICategory Parent { get; set; }
        public IEnumerable<ICategory> ChildCateogries { get { return null; } }
        public IEnumerable<ICategoryItem> Items { get; private set; }
    }
}
