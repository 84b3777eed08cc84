// Stand-in for the host's OneOfNButtonCollection: the choice key controls of one one-of-N group of a panel.
using System;
using System.Collections;
using Keysight.SA.Data;

namespace Agilent.SA.AppCommon {
    public class OneOfNButtonCollection : ArrayList {
        /// <summary>The enum setting the group chooses.</summary>
        public IEnumParameter SelectedEnumParameter { get; set; }

        /// <summary>The integer setting the group chooses (a key's ButtonData is its value).</summary>
        public IIntParameter SelectedIntParam { get; set; }

        /// <summary>The on/off setting the group chooses (a key's ButtonData is its value).</summary>
        public IBooleanParameter SelectedBooleanParameter { get; set; }

        /// <summary>Puts the keys in the order of their ButtonData in <paramref name="order"/>; keys whose data is not listed go last.</summary>
        public void SetOrder(params ValueType[] order) {
            object[] keys = ToArray();
            Func<object, int> rank = k => {
                int i = Array.IndexOf(order, (k as SoftKeyBase)?.ButtonData);
                return i < 0 ? order.Length : i;
            };
            Array.Sort(keys, (a, b) => rank(a).CompareTo(rank(b)));
            Clear();
            AddRange(keys);
        }

        /// <summary>Lets go of the group's setting.</summary>
        public void Disconnect() {
            SelectedEnumParameter = null;
        }
    }
}
