/*
 * Plain holder for an IED name, an access point reference name and a list of logical device
 * instances.
 */
using System.Collections.Generic;

namespace ALLAVO.UI.ED2
{
    public class iedstruct
    {
        string _iedname;
        string _aprefname;
        List<string> _ldinst;
        /// <summary>
        /// Starts with empty strings and an empty list so callers can read or add without null
        /// checks; the setters do not reject null.
        /// </summary>
        public iedstruct() { _iedname = _aprefname = ""; _ldinst = new List<string>(); }
        public string iedname { get { return _iedname; } set { _iedname = value; } }
        public string aprefname { get { return _aprefname; } set { _aprefname = value; } }
        public List<string> ldinst { get { return _ldinst; } set { _ldinst = value; } }
    }
}
