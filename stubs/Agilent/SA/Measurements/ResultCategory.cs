// Stand-in for the host's result category: a named group of results of a results table, shown while it is enabled;
// its name and state are read when the table draws it.
using System;
using System.Collections.Generic;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class ResultCategory : ICategory {
        private readonly Func<string> _name;
        private readonly Func<bool> _enabled;

        public ResultCategory(Func<string> name, Func<bool> enabled, IEnumerable<ICategoryItem> items) {
            _name = name;
            _enabled = enabled;
            Items = items;
        }

        /// <summary>A category of a fixed name, shown while its switch is on (always, without one).</summary>
        public ResultCategory(string name, IBooleanParameter enabled, IEnumerable<ICategoryItem> items)
            : this(() => name, () => enabled == null || enabled.Value, items) {
        }

        public string Name { get { return _name(); } }
        public bool Enabled { get { return _enabled(); } }
        public ICategory Parent { get; set; }
        public IEnumerable<ICategory> ChildCateogries { get { return null; } }
        public IEnumerable<ICategoryItem> Items { get; private set; }
    }
}
