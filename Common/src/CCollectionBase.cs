/*
 * Keyed object collection built on NameObjectCollectionBase, with public add, lookup, removal and
 * value enumeration; CCollection<T> adds typed accessors that cast the stored objects to T.
 * Entries can be reached by position or by key, and enumeration yields the stored values rather
 * than the keys the base class yields.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Common
{
	public class CCollectionBase : NameObjectCollectionBase
	{
		public CCollectionBase()
		{
		}

		public CCollectionBase(int N) : base(N)
		{
		}

		/// <summary>
		/// Replaces the value of the first entry with this key, or appends a new entry if the key
		/// is absent, so keys stay unique as long as only Add is used.
		/// </summary>
		public object Add(string key, object obj)
		{			
			BaseSet(key,obj);
			return obj;
		}
		/// <summary>
		/// Always appends, even when the key already exists; lookups by key then return the first
		/// matching entry.
		/// </summary>
		public object Put(string key, object obj)
		{
			BaseAdd(key,obj);
			return obj;
		}
		public string GetKey(int index)
		{
			return BaseGetKey(index);
		}
		public object this[int index]
		{
			get
			{
				return BaseGet(index);
			}
			set
			{   
				BaseSet(index, value);
			}
		}
		public object this[string key]
		{
			get
			{
				return BaseGet(key);
			}
			set
			{          
				BaseSet(key, value);
			}
		}
		/// <summary>
		/// Returns null when the key is missing and throws InvalidCastException when the stored
		/// value is not a CCollectionBase.
		/// </summary>
		public CCollectionBase GetCollection(string key)
		{
			return (CCollectionBase)BaseGet(key);
		}
		public string[] AllKeys 
		{
			get
			{
				return BaseGetAllKeys();
			} 
		}
		public object[] AllValues 
		{
			get
			{
				return BaseGetAllValues();
			} 
		}

		public void Remove(string key)
		{
			BaseRemove(key);
		}
		public void Remove(int index)
		{
			BaseRemoveAt(index);
		}
		public void Clear()
		{
			BaseClear();
		}		
		/// <summary>
		/// Yields values by index, hiding the base enumerator that yields keys.
		/// </summary>
		public  new System.Collections.IEnumerator GetEnumerator()
		{
			for( int i = 0; i < Count; i++ )
			{
				yield return BaseGet(i);
			}
		}
		/// <summary>
		/// Copies through BaseSet, so keys already present are overwritten rather than duplicated.
		/// </summary>
		public void CopyFrom(CCollectionBase collection)
		{
			for (int i = 0; i < collection.Count; i++)
			{
				BaseSet(collection.GetKey(i), collection[i]);
			}
		}
	}
	//Generic type Collection base class
	public class CCollection<T> : CCollectionBase, System.Collections.Generic.IEnumerable<T>
	{
		public CCollection() : base()
		{
		}
		public CCollection(int N) : base(N)
		{
		}

		public new T Add(string key, T obj)
		{
			BaseSet(key,obj);
			return obj;
		}
		public new T Put(string key, T obj)
		{
			BaseAdd(key,obj);
			return obj;
		}

		public new T this[int index]
		{
			get
			{
				return (T)BaseGet(index);
			}
			set
			{   
				BaseSet(index, value);
			}
		}
		public new T this[string key]
		{
			get
			{
				return (T)BaseGet(key);
			}
			set
			{          
				BaseSet(key, value);
			}
		}

		public new IEnumerator<T> GetEnumerator()
		{
			for( int i = 0; i < Count; i++ )
			{
				yield return (T)BaseGet(i);
			}
		}

        /// <summary>
        /// Non-generic enumeration goes to CCollectionBase's value enumerator, so it sees the same
        /// values as the typed one.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return base.GetEnumerator();
        }

	}

}
