// Stand-in for the host's parameter array base: holds its element parameters and passes on their change events.
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public abstract class ParameterArray<TElem> : IParameterArray where TElem : class, IParameter {
        private readonly List<TElem> _elements = new List<TElem>();
        private readonly Func<string, TElem> _create;

        protected ParameterArray(string name, int count, Func<string, TElem> create) {
            Name = name;
            Key = name;
            _create = create;
            Size = count;
        }

        public string Name { get; private set; }
        public string Key { get; set; }

        // Growing adds elements made like the first ones; shrinking drops the last ones.
        public int Size {
            get { return _elements.Count; }
            set {
                while (_elements.Count < value) {
                    TElem e = _create(Name + "[" + _elements.Count + "]");
                    // An element's key is its index, as the handlers of its change events read it.
                    e.Key = _elements.Count.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    e.BeforeValueChanged += OnElementBeforeValueChanged;
                    e.AfterValueChanged += OnElementAfterValueChanged;
                    _elements.Add(e);
                }
                while (_elements.Count > Math.Max(0, value)) {
                    TElem e = _elements[_elements.Count - 1];
                    e.BeforeValueChanged -= OnElementBeforeValueChanged;
                    e.AfterValueChanged -= OnElementAfterValueChanged;
                    _elements.RemoveAt(_elements.Count - 1);
                }
            }
        }

        public TElem this[int index] { get { return _elements[index]; } }

        /// <summary>The element parameters, read by index.</summary>
        public IList Value { get { return _elements.ToArray(); } }

        IParameter IParameterArray.this[int index] { get { return _elements[index]; } }

        public event EventHandler BeforeValueChanged;
        public event EventHandler AfterValueChanged;

        private void OnElementBeforeValueChanged(object sender, EventArgs e) { BeforeValueChanged?.Invoke(sender, e); }

        private void OnElementAfterValueChanged(object sender, EventArgs e) { AfterValueChanged?.Invoke(sender, e); }

        public int FindIndex(object element) { return _elements.IndexOf(element as TElem); }

        public IEnumerator GetEnumerator() { return _elements.GetEnumerator(); }
    }
}
