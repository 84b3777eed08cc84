// Stand-in for the host's result of a results table: a named value of a category, read (with whether it is shown)
// when the table draws it.
using System;

namespace Agilent.SA.Measurements {
    public class ResultCategoryItem : ICategoryItem {
        private readonly Func<string> _categoryName;
        private readonly Func<bool> _enabled;
        private readonly Func<object> _value;

        public ResultCategoryItem(Func<string> categoryName, string name, Func<bool> enabled, Func<object> value) {
            _categoryName = categoryName;
            Name = name;
            _enabled = enabled;
            _value = value;
        }

        /// <summary>A result always shown, of a category of a fixed name.</summary>
        public ResultCategoryItem(string categoryName, string name, Func<object> value)
            : this(() => categoryName, name, () => true, value) {
        }

        public string Name { get; private set; }
        public string CategoryName { get { return _categoryName(); } }
        public bool Enabled { get { return _enabled(); } }
        public object Value { get { return _value(); } }
        public ICategory Parent { get; set; }
    }
}
