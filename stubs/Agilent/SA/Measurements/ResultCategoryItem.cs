// Stand-in for the host's result of a results table: a named value, read when the table draws it.
using System;

namespace Agilent.SA.Measurements {
    public class ResultCategoryItem : ICategoryItem {
        private readonly Func<object> _value;

        public ResultCategoryItem(string categoryName, string name, Func<object> value) {
            CategoryName = categoryName;
            Name = name;
            _value = value;
        }

        public string Name { get; private set; }
        public string CategoryName { get; private set; }
        public bool Enabled { get { return true; } }
        public object Value { get { return _value(); } }
        public ICategory Parent { get; set; }
    }
}
