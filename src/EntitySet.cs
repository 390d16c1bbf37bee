/*
 * Presents an untyped IList as a typed list of T by forwarding every member to the wrapped list
 * and casting elements to T on the way out. Nothing is copied: reads and writes go to the list
 * passed to the constructor. Because this is a struct, every copy of it still refers to that same
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace ObjectQuery
{
	[Serializable]
	public struct EntitySet<T> : IList<T>, IList
	{
		#region IList<T> Members

		/// <summary>
		/// A default-constructed EntitySet has no list, so any member called on it throws
		/// NullReferenceException.
		/// </summary>
		public EntitySet(IList list)
		{
			m_List = list;
		}

		public int Count
		{
			get { return m_List.Count; }
		}

		public void Clear()
		{
			m_List.Clear();
		}

		public bool Contains(T value)
		{
			return m_List.Contains(value);
		}

		/// <summary>
		/// Each element is cast only when it is reached, so a non-T element throws
		/// InvalidCastException partway through the loop.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			foreach ( object o in m_List )
				yield return ( T ) o;
		}
	
		public int IndexOf(T item)
		{
			return m_List.IndexOf(item);
		}

		public void Insert(int index, T item)
		{
			m_List.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}

		public T this[int index]
		{
			get
			{
				return (T) m_List[index];
			}
			set
			{
				m_List[index] = value;
			}
		}

		#endregion

		#region ICollection<T> Members

		public void Add(T item)
		{
			m_List.Add(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			m_List.CopyTo(array, arrayIndex);
		}

		public bool IsReadOnly
		{
			get
			{
				return m_List.IsReadOnly;
			}
		}

		public bool Remove(T item)
		{
			// The Contains check is what supplies the bool result, since IList.Remove returns
			// nothing.
			if ( Contains(item) )
			{
				m_List.Remove(item);
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		#region ICollection Members

		void ICollection.CopyTo(Array array, int index)
		{
			m_List.CopyTo(array, index);
		}

		int ICollection.Count
		{
			get { return m_List.Count; }
		}

		bool ICollection.IsSynchronized
		{
			get { return m_List.IsSynchronized; }
		}

		object ICollection.SyncRoot
		{
			get { return m_List.SyncRoot; }
		}

		#endregion

		#region IList Members

		/// <summary>
		/// The non-generic IList members take plain objects, so values of any type can enter the
		/// list through them and later fail the cast to T.
		/// </summary>
		int IList.Add(object value)
		{
			return m_List.Add(value);
		}

		void IList.Clear()
		{
			m_List.Clear();
		}

		bool IList.Contains(object value)
		{
			return m_List.Contains(value);
		}

		int IList.IndexOf(object value)
		{
			return m_List.IndexOf(value);
		}

		void IList.Insert(int index, object value)
		{
			m_List.Insert(index, value);
		}

		bool IList.IsFixedSize
		{
			get { return m_List.IsFixedSize; }
		}

		bool IList.IsReadOnly
		{
			get { return m_List.IsReadOnly; }
		}

		void IList.Remove(object value)
		{
			m_List.Remove(value);
		}

		void IList.RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}

		object IList.this[int index]
		{
			get
			{
				return m_List[index];
			}
			set
			{
				m_List[index] = value;
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_List.GetEnumerator();
		}

		#endregion

		private IList m_List;
	}
}
