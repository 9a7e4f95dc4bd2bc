/*
 * Keyed collection on NameObjectCollectionBase that CArchive reads and writes. Entries keep
 * insertion order and are reached by index or key. CCollection<T> gives typed access to the same
 * storage and casts on every read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;


namespace AuthorizationUtility
{
    public class CCollectionBase : NameObjectCollectionBase
    {

        public CCollectionBase() { }

        public CCollectionBase(int N): base(N) { }


        /// <summary>
        /// Replaces the value of the first entry with this key, or appends one if the key is
        /// absent. Returns obj so a caller can add and use it in one step.
        /// </summary>
        public object Add(string key, object obj)
        {
            base.BaseSet(key, obj);

            return obj;

        }

        /// <summary>
        /// Appends even when the key exists, so duplicate keys can occur. Key lookups then return
        /// the first match.
        /// </summary>
        public object Put(string key, object obj)
        {
            base.BaseAdd(key, obj);

            return obj;
        }

        public string GetKey(int index)
        {
            return base.BaseGetKey(index);
        }

        public object this[int index]
        {
            get { return base.BaseGet(index); }
            set { base.BaseSet(index, value); }
        }

        /// <summary>
        /// Returns null for a missing key.
        /// </summary>
        public object this[string key]
        {
            get { return base.BaseGet(key); }
            set { base.BaseSet(key, value); }
        }

        /// <summary>
        /// The cast throws if the value is not a collection. A missing key gives null.
        /// </summary>
        public CCollectionBase GetCollection(string key)
        {
            return (CCollectionBase)base.BaseGet(key);
        }

        public string[] AllKeys
        {
            get { return base.BaseGetAllKeys(); }
        }

        public object[] AllValues
        {
            get { return base.BaseGetAllValues(); }
        }

        public void Remove(string key)
        {
            base.BaseRemove(key);
        }

        public void Remove(int index)
        {
            base.BaseRemoveAt(index);
        }

        public new void Clear()
        {
            base.BaseClear();
        }

        /// <summary>
        /// Yields values in order, whereas the base enumerator yields keys.
        /// </summary>
        public new IEnumerator GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
            {
                yield return this.BaseGet(i);
            }
        }

        /// <summary>
        /// Matches the tag OutputObjects writes for nested collections.
        /// </summary>
        public virtual string XMLTag { get { return "SETs"; } }

        /// <summary>
        /// Sets key by key, so existing keys are overwritten and values are shared, not cloned.
        /// </summary>
        public void CopyFrom(CCollectionBase collection)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                BaseSet(collection.GetKey(i), collection[i]);
            }
        }
    }

    /// <summary>
    /// Reads cast to T, so a value of another type stored through the base members throws on
    /// access.
    /// </summary>
    public class CCollection<T> : CCollectionBase, IEnumerable<T>
    {
        public CCollection(){}
        public CCollection(int N) : base(N) { }

        public T Add(string key, T obj)
        {
            base.BaseSet(key, obj);

            return obj;

        }

        public T Put(string key, T obj)
        {
            base.BaseAdd(key, obj);

            return obj;
        }

        public new T this[int index]
        {
            get { return (T)base.BaseGet(index); }
            set { base.BaseSet(index, value); }
        }

        public new T this[string key]
        {
            get { return (T)base.BaseGet(key); }
            set { base.BaseSet(key, value); }
        }

        public new IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
            {
                yield return (T)this.BaseGet(i);
            }
        }

        /// <summary>
        /// Calls CCollectionBase's enumerator, which yields values rather than keys.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return base.GetEnumerator();
        }
       
    }


}
