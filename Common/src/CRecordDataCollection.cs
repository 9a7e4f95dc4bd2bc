/*
 * A CCollection of IntPtr entries that adds no members of its own.
 */
using System;

namespace Common {
    public class CRecordDataCollection : CCollection<IntPtr> {
        public CRecordDataCollection() : base() { }
    }
}
