// Stand-in for the host's list value: the rows of a list parameter; ToArray gives an array of the item type.
using System;
using System.Collections;

namespace Keysight.SA.Data {
    public class ParameterList : ArrayList {
        public ParameterList(Type itemType) { ItemType = itemType ?? typeof(object); }

        public Type ItemType { get; private set; }

        /// <summary>A row, typed as the value it holds (a number row is read as a number).</summary>
        public new dynamic this[int index] { get { return base[index]; } set { base[index] = value; } }

        /// <summary>The rows as an array of the item type (a number list gives a double[]), typed as it is read.</summary>
        public new dynamic ToArray() { return ToArray(ItemType); }

        /// <summary>The rows converted to T.</summary>
        public T[] ToArray<T>() {
            T[] values = new T[Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = (T)Convert.ChangeType(this[i], typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            return values;
        }

        /// <summary>The number of rows (as an array gives it).</summary>
        public int Length { get { return Count; } }

        /// <summary>The rows as a result list of numbers.</summary>
        public static implicit operator Keysight.Ccl.Api.UI.ListValue(ParameterList list) {
            if (list == null) return null;
            double[] values = new double[list.Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = Convert.ToDouble(list[i], System.Globalization.CultureInfo.InvariantCulture);
            return new SAListValue<double>(values);
        }

        /// <summary>A list value as rows: its own values where it holds an array, else its numbers.</summary>
        public static implicit operator ParameterList(Keysight.Ccl.Api.UI.ListValue list) {
            if (list == null) return null;
            ParameterList rows = new ParameterList(list.Values != null ? list.Values.GetType().GetElementType() : typeof(double));
            foreach (object row in (IEnumerable)list.Values ?? list) rows.Add(row);
            return rows;
        }

        /// <summary>Copies the rows into a spanned array of T, sized to the rows.</summary>
        public void Copy<T>(ref Agilent.Common.MemoryManager.SpannedArray<T> array) {
            if (array == null) array = new Agilent.Common.MemoryManager.SpannedArray<T>(Count);
            else if (array.Length != Count) array.Resize(Count);
            for (int i = 0; i < Count; i++)
                array[i] = (T)Convert.ChangeType(this[i], typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
