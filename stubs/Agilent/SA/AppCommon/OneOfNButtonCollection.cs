// Stand-in for the host's OneOfNButtonCollection: the choice key controls of one one-of-N group of a panel. Once bound to a
// setting, a click on a key writes the key's ButtonData there, and the key whose ButtonData the setting holds is lit.
using System;
using System.Collections;
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.AppCommon {
    public class OneOfNButtonCollection : ArrayList {
        private IEnumParameter _enumParameter;
        private IIntParameter _intParameter;
        private IBooleanParameter _booleanParameter;

        /// <summary>The enum setting the group chooses.</summary>
        public IEnumParameter SelectedEnumParameter {
            get { return _enumParameter; }
            set { Bind(_enumParameter, value); _enumParameter = value; Light(); }
        }

        /// <summary>The integer setting the group chooses (a key's ButtonData is its value).</summary>
        public IIntParameter SelectedIntParam {
            get { return _intParameter; }
            set { Bind(_intParameter, value); _intParameter = value; Light(); }
        }

        /// <summary>The on/off setting the group chooses (a key's ButtonData is its value).</summary>
        public IBooleanParameter SelectedBooleanParameter {
            get { return _booleanParameter; }
            set { Bind(_booleanParameter, value); _booleanParameter = value; Light(); }
        }

        // The setting the group is bound to, or null.
        private IDataObject Bound {
            get { return (IDataObject)_enumParameter ?? (IDataObject)_intParameter ?? _booleanParameter; }
        }

        public override int Add(object value) {
            SoftKeyBase key = value as SoftKeyBase;
            if (key != null) {
                key.Click -= OnKeyClick;
                key.Click += OnKeyClick;
            }
            return base.Add(value);
        }

        /// <summary>Gives the keys, in the order they were added, the values in <paramref name="order"/> as their ButtonData.</summary>
        public void SetOrder(params ValueType[] order) {
            for (int i = 0; i < Count && i < order.Length; i++) {
                SoftKeyBase key = this[i] as SoftKeyBase;
                if (key != null) key.ButtonData = order[i];
            }
            Light();
        }

        /// <summary>Lets go of the group's setting.</summary>
        public void Disconnect() {
            SelectedEnumParameter = null;
        }

        private void Bind(IDataObject old, IDataObject parameter) {
            if (old != null) old.AfterValueChanged -= OnValueChanged;
            if (parameter != null) parameter.AfterValueChanged += OnValueChanged;
        }

        private void OnValueChanged(object sender, EventArgs e) {
            Light();
        }

        private void OnKeyClick(object sender, EventArgs e) {
            SoftKeyBase key = sender as SoftKeyBase;
            IDataObject bound = Bound;
            if (bound == null || key == null || key.ButtonData == null || !Contains(key)) return;
            bound.Value = key.ButtonData;
            Light();
        }

        // Lights the key whose ButtonData the bound setting holds, and no other.
        private void Light() {
            IDataObject bound = Bound;
            if (bound == null) return;
            foreach (object item in this) {
                SoftKeyBase key = item as SoftKeyBase;
                if (key != null) key.SelectedKeyState = ParameterText.Same(key.ButtonData, bound.Value);
            }
        }
    }
}
