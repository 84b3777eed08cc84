// Stand-in for the host's parameter array base: holds its element parameters and passes on their change events.
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;

namespace Keysight.SA.Data {
    public abstract class ParameterArray<TElem> : IParameterArray where TElem : class, IParameter {
        private readonly List<TElem> _elements = new List<TElem>();

        protected ParameterArray(string name, int count, Func<string, TElem> create) {
            Name = name;
            for (int i = 0; i < count; i++) {
                TElem e = create(name + "[" + i + "]");
                e.BeforeValueChanged += OnElementBeforeValueChanged;
                e.AfterValueChanged += OnElementAfterValueChanged;
                _elements.Add(e);
            }
        }

        public string Name { get; private set; }
        public int Size { get { return _elements.Count; } }
        public int Count { get { return _elements.Count; } }
        public Type ElementType { get { return typeof(TElem); } }

        public TElem this[int index] { get { return _elements[index]; } }

        IParameter IParameterArray.this[int index] { get { return _elements[index]; } }

        public event EventHandler BeforeValueChanged;
        public event EventHandler AfterValueChanged;

        private void OnElementBeforeValueChanged(object sender, EventArgs e) { BeforeValueChanged?.Invoke(sender, e); }

        private void OnElementAfterValueChanged(object sender, EventArgs e) { AfterValueChanged?.Invoke(sender, e); }

        public int IndexOf(TElem element) { return _elements.IndexOf(element); }

        public IEnumerator GetEnumerator() { return _elements.GetEnumerator(); }
    }
}
