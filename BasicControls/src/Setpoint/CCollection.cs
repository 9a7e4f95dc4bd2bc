/*
 * Keeps values in insertion order, reachable both by string key and by position, on top of
 * NameObjectCollectionBase. The generic subclass casts the stored objects to T. Both access paths
 * read the same entries. Enumeration walks positions 0 to Count-1 and yields values, not keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;


namespace Setpoint
{
    public class CCollectionBase : NameObjectCollectionBase
    {
        public CCollectionBase()
            : base()
        {
        }

        public CCollectionBase(int N)
            : base(N)
        {
        }

        public object Add(string key, object obj)
        {
            // BaseSet replaces the value of an existing key in place, keeping its position. A new
            // key is appended at the end.
            BaseSet(key, obj);
            return obj;
        }

        public object AddWithoutOverwrite(string key, object obj)
        {
            // BaseAdd appends even when the key already exists, so a duplicate key gives a second
            // entry, and lookups by that key return the first one.
            BaseAdd(key, obj);
            return obj;
        }

        public String GetKey(int index)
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
                BaseSet(index, (object)value);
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
                BaseSet(key, (object)value);
            }
        }

        public CCollectionBase GetCollection(string key)
        {
            // A missing key gives null from BaseGet, which casts to null. A stored value of
            // another type throws InvalidCastException here, while GetCollectionBase catches that
            // and returns null.
            return (CCollectionBase)BaseGet(key);
        }

        public string[] AllKeys { get { return BaseGetAllKeys(); } }

        public object[] AllValues { get { return BaseGetAllValues(); } }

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

        public CCollectionBase GetCollectionBase(string key)
        {
            CCollectionBase temp = null;
            try { temp = (CCollectionBase)BaseGet(key); }
            catch { }

            return temp;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
                yield return BaseGet(i);
        }
        
        public virtual string XMLTag
        {
            get{ return "SETs"; }
        }

        public void addAll(CCollectionBase collection) {
            for (int i = 0; i < collection.Count; i++) {
                // Copies by key, so keys already present here are overwritten in place and the
                // others are appended. If the source holds a duplicate key, the later value wins.
                BaseSet(collection.GetKey(i), collection[i]);
            }
        }
    }


    public class CCollection<T> : CCollectionBase, IEnumerable<T>
    {
        public CCollection()
            : base()
        {
        }

        public CCollection(int N)
            : base(N)
        {
        }

        public T Add(string key, T obj)
        {
            BaseSet(key, obj);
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
                BaseSet(index, (object)value);
            }
        }

        public new T this[string key]
        {
            get
            {
                // For a value-type T, a missing key's null fails to unbox and throws rather than
                // returning a default.
                return (T)BaseGet(key);
            }
            set
            {
                BaseSet(key, (object)value);
            }
        }

        public new IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
                yield return (T)BaseGet(i);
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator yields the same sequence as the generic one, without the
            // cast.
            return base.GetEnumerator();
        }
    }
}
