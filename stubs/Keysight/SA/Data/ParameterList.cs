// Stand-in for the host's list value: the rows of a list parameter; ToArray gives an array of the item type.
using System;
using System.Collections;

namespace Keysight.SA.Data {
    public class ParameterList : ArrayList {
        public ParameterList(Type itemType) { ItemType = itemType ?? typeof(object); }

        public Type ItemType { get; private set; }

        public new Array ToArray() { return ToArray(ItemType); }

        /// <summary>The number of rows (as an array gives it).</summary>
        public int Length { get { return Count; } }
    }
}
