/*
 * Holds role-based access data: CRBSMS is a string-keyed collection of roles, and each
 * CAccessRoles bundles keyed collections of function, menu and setting permissions plus past
 * passwords. Each permission entry carries a Permission and a TempPerm, and IsChanged compares the
 * two. A static roles instance is available once CreateInstance has run.
 */
using System;
using Setpoint;

namespace DeviceDataSet
{
    public class CRBSMS : CCollection<CAccessRoles>
    {
        public CRBSMS()
        {

        }

        /// <summary>
        /// Stores the role under key through the base collection and returns the same object so a
        /// call can be chained.
        /// </summary>
        public CAccessRoles AddRoles(string key, CAccessRoles accessRole)
        {
            this.BaseSet(key, accessRole);
            return accessRole;
        }
    }

    public class CAccessRoles
    {
        /// <summary>
        /// Backs the static roles property, which returns null until CreateInstance runs.
        /// </summary>
        private static CAccessRoles m_Instance;

        protected CAccessFunctions m_AccessFunctions;
        protected CAccessMenus m_AccessMenus;
        protected CAccessSettings m_AccessSettings;
        protected CAccessLastPasswords m_AccessLastPasswords;

        /// <summary>
        /// Public fields behind the properties below, so writes through either path reach the same
        /// value.
        /// </summary>
        public bool m_isRoleEnabled;
        public string m_userName;
        public string m_password;

        public static CAccessRoles roles
        {
            get { return m_Instance; }
        }

        public static void CreateInstance()
        {
            m_Instance = new CAccessRoles();
        }

        /// <summary>
        /// Every collection starts empty and non-null, so callers can add entries without creating
        /// them first.
        /// </summary>
        public CAccessRoles()
        {
            m_AccessFunctions = new CAccessFunctions();
            m_AccessMenus = new CAccessMenus();
            m_AccessSettings = new CAccessSettings();
            m_AccessLastPasswords = new CAccessLastPasswords();
        }

        public bool IsRoleEnabled
        {
            get { return m_isRoleEnabled; }
            set { m_isRoleEnabled = value; }
        }

        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public CAccessFunctions AccessFunctions
        {
            set { this.m_AccessFunctions = value; }
            get { return this.m_AccessFunctions; }
        }

        public CAccessMenus AccessMenus
        {
            set { this.m_AccessMenus = value; }
            get { return this.m_AccessMenus; }
        }

        public CAccessSettings AccessSettings
        {
            set { this.m_AccessSettings = value; }
            get { return this.m_AccessSettings; }
        }
        public CAccessLastPasswords AccessLastPasswords
        {
            set { this.m_AccessLastPasswords = value; }
            get { return this.m_AccessLastPasswords; }
        }
    }
    
    public class CAccessFunctions : CCollection<CAccessFunction>
    {
        public CAccessFunction AddFunction(string key, CAccessFunction functions)
        {
            this.BaseSet(key, functions);
            return functions;
        }
    }

    public class CAccessFunction
    {
        public CAccessFunction()
        {

        }

        public string Name { set; get; }

        public string Element { set; get; }

        public string Permission { set; get; }

        public string TempPerm { set; get; }

        /// <summary>
        /// Ordinal comparison that throws when Permission is null and is true when only TempPerm is
        /// null.
        /// </summary>
        public bool IsChanged { get { return !Permission.Equals(TempPerm); } }
    }

    public class CAccessMenus : CCollection<CAccessMenu>
    {
        public CAccessMenu AddMenuItems(string key, CAccessMenu menuItems)
        {
            this.BaseSet(key, menuItems);
            return menuItems;
        }

    }

    public class CAccessMenu
    {
        public CAccessMenu()
        {

        }

        public string Name { set; get; }

        public string Text { set; get; }

        public string Tag { set; get; }

        public string Permission { set; get; }

        public string TempPerm { set; get; }

        /// <summary>
        /// Same rule as CAccessFunction.IsChanged: a null Permission throws.
        /// </summary>
        public bool IsChanged { get { return !Permission.Equals(TempPerm); } }
    }

    public class CAccessSettings : CCollection<CAccessSetting>
    {

        public CAccessSetting AddSettings(string key, CAccessSetting settings)
        {
            this.BaseSet(key, settings);
            return settings;
        }
    }

    public class CAccessSetting
    {
        public CAccessSetting()
        {

        }

        public string Name { set; get; }

        public string Permission { set; get; }

        public string TempPerm { set; get; }

        /// <summary>
        /// Same rule as the other IsChanged properties: a null Permission throws.
        /// </summary>
        public bool IsChanged { get { return !Permission.Equals(TempPerm); } }
    }

    public class CAccessLastPasswords : CCollection<CLastPassword>
    {
        public CLastPassword AddPassword(string key, CLastPassword password)
        {
            this.BaseSet(key, password);
            return password;
        }
    }

    public class CLastPassword
    {
        /// <summary>
        /// Index is held as a string, so any ordering of past passwords follows whatever the caller
        /// stores here.
        /// </summary>
        public string Index { set; get; }
        public string Password { set; get; }
    }

}
