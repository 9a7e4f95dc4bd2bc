/*
 * A typed wrapper over NameObjectCollectionBase that can be reached by string key or by position,
 * and that enumerates in positional order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace IPSLogicCmn
{
    public class CCollection<T> : NameObjectCollectionBase, IEnumerable<T>
    {
        public CCollection()
        {
        }

        public CCollection(int N): base(N)
        {
        }

        /// <summary>
        /// An absent key appends a new entry, but an existing key has its value overwritten in
        /// place, so a duplicate key keeps only one slot.
        /// </summary>
        public T Add(string key, T obj)
        {
            BaseSet(key, obj);
            return obj;
        }

        public T this[int index]
        {
            get
            {
                return (T)BaseGet(index);
            }
            set { BaseSet(index, value); }
        }

        public T this[string key]
        {
            get
            {
                // Yields null for an absent key, which CStatusBits.contains relies on.
                return (T)BaseGet(key);
            }
            set { BaseSet(key, value); }
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return (T)BaseGet(i);
            }
        }
    }
}; 
