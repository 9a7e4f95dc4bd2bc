/*
 * Holds one license: validity, issue and launch dates, identifiers and user data.
 */
using System;

namespace AuthorizationUtility
{
    public struct CLicenseInformation
    {

        public static string DeviceName = "M-76XX";

        public bool IsValid;
        public DateTime IssueDate;
        public int ValidDays;
        public string SystemID;
        public string Username;
        public string SN;
        public DateTime ImportDate;
        public DateTime LastLaunchDate;
        public byte[] UserData;
        public bool StoreSystemLicense;


        /// <summary>
        /// Computed on each read as IssueDate plus ValidDays; ValidDays 30 gives thirty days after
        /// issue.
        /// </summary>
        public DateTime ExpireDate
        {
            get
            {
                return IssueDate.AddDays(ValidDays);
            }
        }
    }
}
