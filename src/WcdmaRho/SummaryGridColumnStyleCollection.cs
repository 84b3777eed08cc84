/*
 * Stores column styles in one private Hashtable and passes every IDictionary member straight
 * through to it. The only added member is a string indexer that casts the stored value to
 * SummaryGridColumnStyle. Keys and values are stored as objects, so any key type can be added.
 */
#region Using directives

using System;
using System.Collections;

#endregion

namespace Agilent.SA.Measurements.WcdmaRho
{
	/// <summary>
	/// Dictionary of SummaryGridColumnStyle's.   
	/// </summary>
	public class SummaryGridColumnStyleCollection : IDictionary
	{
		/// <summary>
		/// Private table of items
		/// </summary>
		private System.Collections.Hashtable m_Table = new System.Collections.Hashtable();

		public bool IsReadOnly
		{
			get
			{
				return m_Table.IsReadOnly;
			}
		}

		public System.Collections.IDictionaryEnumerator GetEnumerator()
		{
			return m_Table.GetEnumerator();
		}

		public object this[object key]
		{
			get
			{
				return m_Table[key];
			}
			set
			{
				m_Table[key] = value;
			}
		}

		/// <summary>
		/// SummaryGridColumnStyle item
		/// </summary>
		public SummaryGridColumnStyle this[string key]
		{
			get
			{
				// A missing key returns null, and the cast lets that through. A value stored
				// through the object indexer or Add that is not a SummaryGridColumnStyle throws
				// InvalidCastException here.
				return (SummaryGridColumnStyle) m_Table[key];
			}
		}

		public void Remove(object key)
		{
			m_Table.Remove(key);
		}

		public bool Contains(object key)
		{
			return m_Table.Contains(key);
		}

		public void Clear()
		{
			m_Table.Clear();
		}

		public System.Collections.ICollection Values
		{
			get
			{
				return m_Table.Values;
			}
		}

		public void Add(object key, object value)
		{
			// Hashtable.Add throws on a duplicate key, while the object indexer's setter
			// overwrites the existing value.
			m_Table.Add(key, value);
		}

		public System.Collections.ICollection Keys
		{
			get
			{
				return m_Table.Keys;
			}
		}

		public bool IsFixedSize
		{
			get
			{
				return m_Table.IsFixedSize;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return m_Table.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return m_Table.Count;
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			m_Table.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return m_Table.SyncRoot;
			}
		}
		
		#region IEnumerable Members

		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return m_Table.GetEnumerator();
		}

		#endregion
		
	}
}
