/*
 * Lets the user rearrange a toolbar at run time by dragging menu items and buttons, saves that
 * layout, and sets each menu item's enabled and visible state from data held in its Tag. The
 * constructor adds a two-item context menu to the toolbar and then restores any saved layout with
 * Load. Start edit makes every item a drag source and turns on drop handling. Dropping a menu item
 * on the toolbar makes a button that reuses the item's click handlers, and dropping a button on
 * the menu removes it. End edit undoes this, and Save writes the button names under ID.
 * enableDisableMenuItems walks the menu tree, and two instance fields carry a parent menu's name
 * down the recursion to the leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Text;
using Setpoint;
using DeviceDataSet;
using Utility;
namespace Utility
{
    public class CMenuTools
    {
        /// <summary>
        /// Key for this instance's layout inside the TOOLCONFIG collection, so instances with
        /// different IDs keep separate layouts.
        /// </summary>
        protected string ID;
        /// <summary>
        /// Guards StartEdit and EndEdit so handlers are attached at most once and detached only
        /// after they were attached.
        /// </summary>
        protected bool m_EditMode;
        protected Form m_MainForm;
        public MenuStrip m_Menu;
        protected ToolStrip m_Tool;
        protected ContextMenuStrip m_ContextMenu;
        /// <summary>
        /// Name of the enclosing menu that has an entry in the logged user's AccessMenus, or "" if
        /// there is none. Leaf items use it for their permission lookup. It persists across calls
        /// and is restored as the recursion unwinds.
        /// </summary>
        private string mainMenuItemName = "";
        /// <summary>
        /// True while a child of a named enclosing menu is being checked, so that leaf looks up
        /// permissions under mainMenuItemName instead of its own name. It is reset after each leaf.
        /// </summary>
        private bool isSubMenuItem = false;
        /// <summary>
        /// Main form caption saved when editing starts and put back by EndEdit. It stays null until
        /// the first edit.
        /// </summary>
        private string m_ToolbareditMode;
        /// <summary>
        /// DoDragDrop is given the item itself, and a DataObject built from an object stores it
        /// under its type's full name. These three strings therefore tell menu items, buttons and
        /// separators apart during a drag.
        /// </summary>
        private string m_MenuDataFormat = "System.Windows.Forms.ToolStripMenuItem";
        private string m_ToolDataFormat = "System.Windows.Forms.ToolStripButton";
        private string m_ToolSeparatorDataFormat = "System.Windows.Forms.ToolStripSeparator";
        /// <summary>
        /// Menu items that may not become toolbar buttons. Dropping one shows a short notice
        /// instead, and repeated names in the list have no effect.
        /// </summary>
        private static string[] m_Skiptool = {
        "setupToolStripMenuItem5","commSettToolStripMenuItem","dNPToolStripMenuItem","iEC61850ToolStripMenuItem",
        "protocolToolStripMenuItem1","communicationSecurityToolStripMenuItem","setupToolStripMenuItem1","dataLoggingToolStripMenuItem",
        "oscillographToolStripMenuItem","sequenceOfEventsToolStripMenuItem2","viewToolStripMenuItem","manageAccountsToolStripMenuItem",
        "auditLogToolStripMenuItem","toolStripMenuItem9","sDCardDownloadConverterToolStripMenuItem","oSCFilesToolStripMenuItem",
        "securityModeToolStripMenuItem","iPSECConfigurationToolStripMenuItem","newToolStripMenuItem","compareToolStripMenuItem",
        "sDCardDownloadConverterToolStripMenuItem","oSCFilesToolStripMenuItem","recentFilesToolStripMenuItem"
         };
        /// <summary>
        /// Toolbar buttons that dropping onto the menu never removes.
        /// </summary>
        private string[] Customtool = new string[] {
        "toolStripMap","toolStripSetpoint","toolStripRelay","toolStripReclose", "toolStripEmail", "toolStripBECOvHMI"
        };       
 
        public CMenuTools(string id, Form mainForm, MenuStrip menu, ToolStrip toolbar)
        {
            ID = id;
            m_MainForm = mainForm;
            m_Menu = menu;
            m_Tool = toolbar;
            m_EditMode = false;
            // Context menu to allow edit of toolbar during running of the program
            m_ContextMenu = new ContextMenuStrip();
            m_ContextMenu.Items.Add("Start Edit Toolbar");
            m_ContextMenu.Items.Add("End Edit Toolbar");
            m_Tool.ContextMenuStrip = m_ContextMenu;
            // Start edit
            m_ContextMenu.Items[0].Click += new EventHandler(OnStartMenuItem_Click);
            // End edit
            m_ContextMenu.Items[1].Click += new EventHandler(OnEndMenuItem_Click);
            // Load runs during construction, so the caller must fill the menu and toolbar first,
            // or the saved names will find nothing to match.
            Load();
        }

        protected void OnStartMenuItem_Click(object sender, EventArgs e)
        {
            if (this.m_EditMode)
            {// Already started
                return;
            }
            // The caption is read from the device context's main form, not from m_MainForm. The
            // early return above keeps a second Start from overwriting the saved caption with the
            // edit-mode text.
            m_ToolbareditMode = CDeviceContext.DeviceContext.MainForm.Text;
            CDeviceContext.DeviceContext.MainForm.Text = "Toolbar Edit mode";
            StartEdit();
        }

        protected void OnEndMenuItem_Click(object sender, EventArgs e)
        {
            // Save runs even when EndEdit returned early because no edit was active, so the
            // current layout is written in either case.
            EndEdit();
            Save();
        }

        protected void OnSetDefaultMenuItem_Click(object sender, EventArgs e)
        {
            // Only the stored layout is removed. The toolbar on screen keeps its buttons until the
            // next Load.
            SetToDefault();
        }

        public void StartEdit()
        {
            if (m_EditMode)
            {// Already started
                return;
            }

            // Make menu and toolbar items draggable
            BindingEvents(m_Menu.Items);
            // Both collections are walked recursively, so items in nested submenus also become
            // drag sources.
            BindingEvents(m_Tool.Items);
            // Enable toolbar drags and drop
            m_Tool.DragEnter += new DragEventHandler(OnToolbar_DragEnter);
            m_Tool.DragDrop += new System.Windows.Forms.DragEventHandler(OnToolbar_DragDrop);
            // Menu is dropping target only
            m_Menu.DragEnter += new DragEventHandler(OnToolbar_DragEnter);
            // The menu gets its own drop handler, so a button dropped there is removed instead of
            // added.
            m_Menu.DragDrop += new System.Windows.Forms.DragEventHandler(OnMenu_DragDrop);
            // Without AllowDrop the DragEnter and DragDrop handlers attached above would never be
            // raised.
            m_Menu.AllowDrop = true;
            m_Tool.AllowDrop = true;

            m_EditMode = true;
        }

        public void EndEdit()
        {
            if (!this.m_EditMode)
            {// Not in progress
                return;
            }
            // Stop dragging of menu and toolbar items
            RemoveEvents(m_Menu.Items);
            // A new delegate for the same method and target equals the one added in StartEdit, so
            // these -= calls detach the earlier subscriptions.
            RemoveEvents(m_Tool.Items);
            // Disable toolbar drags and drop
            m_Tool.DragEnter -= new DragEventHandler(OnToolbar_DragEnter);
            m_Tool.DragDrop -= new System.Windows.Forms.DragEventHandler(OnToolbar_DragDrop);
            // Disable menu drops
            m_Menu.DragEnter -= new DragEventHandler(OnToolbar_DragEnter);
            m_Menu.DragDrop -= new System.Windows.Forms.DragEventHandler(OnMenu_DragDrop);
            m_Menu.AllowDrop = false;
            m_Tool.AllowDrop = false;

            m_EditMode = false;
            // Null means no caption was saved, so there is nothing to restore.
            if (m_ToolbareditMode != null)
            {
                CDeviceContext.DeviceContext.MainForm.Text = m_ToolbareditMode;
            }
        }

        protected void BindingEvents(ToolStripItemCollection list)
        {
            if (list.Count == 0)
                return;
            foreach (ToolStripItem item in list)
            {
                // Profile items are disabled during editing and are not made drag sources
                // themselves, but their dropdown children still are.
                if (item.Text == "Select Active Profile" || item.Text.StartsWith("Profile"))//from connectivity
                {
                    item.Enabled = false;
                    BindingEvents(((ToolStripMenuItem)item).DropDownItems);
                    continue;
                }
                item.MouseDown += new MouseEventHandler(OnTooItem_MouseDown);
                if (item is ToolStripMenuItem)
                    BindingEvents(((ToolStripMenuItem)item).DropDownItems);
            }
        }

        protected void RemoveEvents(ToolStripItemCollection list)
        {
            if (list.Count == 0)
                return;
            foreach (ToolStripItem item in list)
            {
                if (item.Text == "Select Active Profile" || item.Text.StartsWith("Profile"))//from connectivity
                {
                    // Profile items are set back to enabled here, whatever state they had before
                    // editing.
                    item.Enabled = true;
                    RemoveEvents(((ToolStripMenuItem)item).DropDownItems);
                    continue;
                }
                item.MouseDown -= new MouseEventHandler(OnTooItem_MouseDown);
                if (item is ToolStripMenuItem)
                    RemoveEvents(((ToolStripMenuItem)item).DropDownItems);
            }
        }

        protected void OnToolbar_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is accepted for any of the three item kinds. Otherwise the effect stays None
            // and no drop occurs. The same handler serves both the toolbar and the menu.
            if (e.Data.GetDataPresent(m_MenuDataFormat, true) ||
                e.Data.GetDataPresent(m_ToolDataFormat, true) ||
                e.Data.GetDataPresent(m_ToolSeparatorDataFormat,true))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        protected void OnToolbar_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(m_MenuDataFormat, false))
            {// Menu item was dropped into toolbar
                ToolStripMenuItem menuItem = e.Data.GetData(m_MenuDataFormat, true) as ToolStripMenuItem;
                // Check if this toolbar already contains this menu item
                bool exists = false;
                foreach (ToolStripItem item in m_Tool.Items)
                {
                    // An item counts as already present if either its name or its text matches, so
                    // two menu items with the same caption produce only one button.
                    if (item.Name == menuItem.Name || item.Text == menuItem.Text)
                    {
                        exists = true;
                        break;
                    }
                }
                // A skip-listed item is marked as existing, so after the notice closes nothing is
                // added.
                bool isSubMenuButton = m_Skiptool.Any(dis => menuItem.Name.Equals(dis)); //to skip menustrip that can be added to toolstrip. allow to stop adding setup if they already exist
                if (isSubMenuButton)
                {
                    exists = true;
                    FormUtilityDelay CD = new FormUtilityDelay();
                    CD.ShowProgBar = false;
                    CD.FormText = "Edit Toolbar";
                    CD.LabelText = "Items that link to other menus cannot be placed in the Toolbar!";
                    CD.DelayLimit = 3;
                    CD.ShowDialog();
                }
                if (!exists)
                    m_Tool.Items.Add(CreateToolButton(menuItem));
            }
            else if (e.Data.GetDataPresent(m_ToolDataFormat, true)||e.Data.GetDataPresent(m_ToolSeparatorDataFormat,true))
            {// One of the buttons was moved around
                ToolStripItem toolItem = e.Data.GetData(m_ToolDataFormat, false) as ToolStripItem;
                if (toolItem == null)
                    toolItem = e.Data.GetData(m_ToolSeparatorDataFormat, false) as ToolStripItem;
                if (toolItem != null)
                {
                    // e.X and e.Y are screen coordinates, so they are converted to toolbar client
                    // coordinates before looking up the item under the cursor.
                    Point p = m_Tool.PointToClient(new Point(e.X, e.Y));
                    ToolStripItem target = m_Tool.GetItemAt(p.X, p.Y);
                    int targetIndex = m_Tool.Items.IndexOf(target);
                    int toolIndex = m_Tool.Items.IndexOf(toolItem);
                    // A drop on empty toolbar space puts the item just before the last item.
                    // Otherwise it lands in front of the target. Dragging index 0 onto index 2
                    // inserts at 1, because the dragged item's old slot ahead of the target no
                    // longer counts. Dragging index 3 onto index 1 inserts at 1.
                    if (targetIndex < 0) 
                        m_Tool.Items.Insert(m_Tool.Items.Count - 1, toolItem);
                    else
                        m_Tool.Items.Insert(toolIndex < targetIndex ? targetIndex-1 : targetIndex, toolItem);
                }
            }
        }

        protected void OnMenu_DragDrop(object sender, DragEventArgs e)
        {
            // Only ToolStripButton data is handled, so separators dropped on the menu stay on the
            // toolbar.
            if (e.Data.GetDataPresent(m_ToolDataFormat, false))
            {// Button dropped over the menu - remove it from the toolbar
                ToolStripItem toolItem = e.Data.GetData(m_ToolDataFormat, true) as ToolStripItem;

                  string ItemName = toolItem.Name;
                bool isitcustom = false;

                for (int index = 0; index < Customtool.Length; index++)
                {
                    if (ItemName == Customtool[index])
                    {
                        isitcustom = true;
                        break;
                    }
                }
                // Buttons in Customtool, and buttons with double-click enabled, are kept. All
                // other dropped buttons are removed from the toolbar.
                if (!isitcustom)
                {
                    if (toolItem != null && toolItem.DoubleClickEnabled)
                        return;
                    m_Tool.Items.Remove(toolItem);
                }
            }
        }


        /// <summary>
        /// The button's Text keeps the item's text as is, while its tooltip has "&amp;&amp;"
        /// collapsed to "&amp;". An item two levels deep is labelled with its parent's text. For
        /// example, an entry "Csv" in submenu "Export" of a top-level "File" menu becomes
        /// "Export-&gt;Csv". An entry directly under "File" keeps just its own text.
        /// </summary>
        protected ToolStripButton CreateToolButton(ToolStripItem item)
        {
            string toolitem = item.Text;
            if (toolitem.Contains("&&"))
                toolitem = toolitem.Replace("&&", "&");

            ToolStripButton button = new ToolStripButton();

            button.Name = item.Name;
            if(item.OwnerItem!=null && item.OwnerItem.OwnerItem!=null)
            {
                button.Text = item.OwnerItem.Text+"->"+item.Text;
                button.ToolTipText = item.OwnerItem.Text + "->" + toolitem;
            }
            else
            {
                button.Text = item.Text;
                button.ToolTipText = toolitem;
            }

            // Copy event handlers: will call item event handler on Click. 
            // possibly the dirty hack because may not be portable, but fast;
            // We can simple handle it manually on click event, or provide own implementation even 
            // not using ToolstripMenuitem at all but old plain simple controls - images, buttons
            button.Tag = item.Tag;
            // Both lists come from the non-public Events property, so merging the item's handlers
            // into the button's list makes a button click run the same handlers as the menu item.
            EventHandlerList handlerList = GetEventHandlerList(button);
            handlerList.AddHandlers(GetEventHandlerList(item));
            // Attach events to manage Item state from menu item
            item.VisibleChanged += delegate(object sender, EventArgs e)
            {
                // Available is used rather than Visible, so the button follows whether the item
                // would actually be shown. These anonymous handlers stay attached to the menu item
                // for as long as it exists.
                button.Visible = ((ToolStripItem)sender).Available;
            };
            item.EnabledChanged += delegate(object sender, EventArgs e)
            {
                button.Enabled = ((ToolStripItem)sender).Enabled;
            };
            return button;
       }

        /// <summary>
        /// Helper to get to private property of components to copy item's event handlers
        /// </summary>
        protected static EventHandlerList GetEventHandlerList(IComponent component)
        {
            // Component.Events is protected, so it is read through reflection on the runtime type.
            // The list returned is the one the component itself raises events from.
            return (EventHandlerList)component.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(component, null);
        }

        /// <summary>
        /// Handles start of the drag action
        /// </summary>
        protected void OnTooItem_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button starts a drag, and the drag is always started from the toolbar,
            // even for menu items. DoDragDrop does not return until the drop ends.
            m_Tool.DoDragDrop(sender, DragDropEffects.Copy);
        }

        /// <summary>
        /// Save current toolbar layout as a semicolon-separated list of item names
        /// </summary>
        public void Save()
        {
            try
            {
                CStringCollection strcol = CDataSet.DataSet.SystemSettings["TOOLCONFIG"];
                if (strcol == null)
                {
                    strcol = CDataSet.DataSet.SystemSettings.Add("TOOLCONFIG", new CStringCollection());
                }
                System.Text.StringBuilder setting = new System.Text.StringBuilder(256);
                // The result has the form "A;B;C;" with a trailing separator, which Load relies on
                // when it skips the last split element.
                for (int ii = 0; ii < this.m_Tool.Items.Count; ii++)
                {
                   setting.Append(m_Tool.Items[ii].Name);
                   setting.Append(";");
                }
                strcol.Add(ID,setting.ToString());
                // Any exception is swallowed, so a failed save leaves the earlier settings in
                // place with no message.
                CDataSet.DataSet.SystemSettings.SaveToDefault();
            }
            catch
            {
            }

        }
        /// <summary>
        /// Remove the saved toolbar layout
        /// </summary>
        public void SetToDefault()
        {
            try
            {
                CStringCollection strcol = CDataSet.DataSet.SystemSettings["TOOLCONFIG"];
                if (strcol == null)
                    return;
                String strval = strcol[ID];
                // Nothing stored for this ID means nothing is removed and nothing is saved.
                if(string.IsNullOrEmpty(strval)) return;
                strcol.Remove(ID);
                CDataSet.DataSet.SystemSettings.SaveToDefault();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Load configuration from internal dataset
        /// </summary>
        public void Load()
        {
            try
            {
                CStringCollection strcol = CDataSet.DataSet.SystemSettings["TOOLCONFIG"];
                if (strcol == null)
                    return;

               String strval = strcol[ID];
                if (string.IsNullOrEmpty(strval))
                    return;
               string[] tools = strval.Split(new char[] { ';'});
               // "A;B;" splits into "A", "B" and "", which gives a length of 3, and the loop below
               // reads the first two. A string without any ';' gives length 1 and is ignored.
               if (tools.Length < 2) return;
               CCollectionBase menutool = new CCollectionBase();
               CCollectionBase menuitem;
               // Existing toolbar items are indexed by name before Clear, so they can be re-added
               // as the same objects.
               for (int ii = 0; ii < this.m_Tool.Items.Count; ii++)
               {
                   menutool.Add(this.m_Tool.Items[ii].Name, this.m_Tool.Items[ii]);
               }
               menuitem = new CCollectionBase();
               AddMenuItem(menuitem, m_Menu.Items);

               this.m_Tool.SuspendLayout();
               this.m_Tool.Items.Clear();
               // Each saved name is matched against the old toolbar items first, then against
               // every menu item, which gets wrapped in a new button. A name found in neither is
               // dropped, and old items not named in the saved list stay removed.
               for (int ii = 0; ii < tools.Length - 1; ii++)
               {
                   ToolStripItem li = (ToolStripItem)menutool[tools[ii]];
                   if (li != null)
                   {
                       this.m_Tool.Items.Add(li);
                   }
                   else
                   {
                       li = (ToolStripItem)menuitem[tools[ii]];
                       if (li != null)
                           this.m_Tool.Items.Add(CreateToolButton(li));
                   }
               }
               this.m_Tool.ResumeLayout();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Flattens the menu tree into name-keyed entries. Non-menu items such as separators are
        /// skipped along with anything beneath them.
        /// </summary>
        private void AddMenuItem(CCollectionBase c,ToolStripItemCollection list)
        {
            if (list.Count == 0)
                return;
            foreach (ToolStripItem item in list)
            {
                if (!(item is ToolStripMenuItem))
                    continue;
                c.Add(item.Name, item);
                AddMenuItem(c,((ToolStripMenuItem)item).DropDownItems);
            }            
        }

        public void enableDisableMenuItems(MenuStrip menuStrip, Form owner)
        {
            foreach (ToolStripItem item in menuStrip.Items)
            {
                enableDisableMenuItem(item, owner);
            }
        }

        /// <summary>
        /// Only leaf items are disabled, while parents with dropdowns stay enabled. Items that are
        /// not menu items are ignored.
        /// </summary>
        public void disableMenuItem(ToolStripItem menuItem)
        {
            ToolStripMenuItem cur = menuItem as ToolStripMenuItem;
            if (cur != null)
            {
                if (cur.DropDownItems.Count > 0)
                {
                    foreach(ToolStripItem sSubItem in cur.DropDownItems)
                    {
                        disableMenuItem(sSubItem);
                    }
                }
                else
                {
                    cur.Enabled = false;
                }
            }
        }


        /// <summary>
        /// Applies the Tag-driven rules to one item first, then handles either its children or its
        /// user access rules. Items with a null Tag, or with CheckOnClick set, skip the Tag rules.
        /// </summary>
        private void enableDisableMenuItem(ToolStripItem menuItem, Form owner)
        {
            ToolStripMenuItem cur = menuItem as ToolStripMenuItem;
            if (cur != null)
            {
                if (cur.Tag != null && !cur.CheckOnClick)
                {
                    try
                    {
                        CMenuItemData cmi = new CMenuItemData(cur.Tag);
                        if (!cmi.SkipOptionCheck)
                        {
                            if (!string.IsNullOrEmpty(cmi.FuncToExecute))
                            {
                                // In bootloader mode the named function is not called, and the
                                // item is disabled instead.
                                if (ContextStaticVaris.IsBootLoader == false)
                                    executeFunction(cmi.FuncToExecute, owner);
                                else
                                    cur.Enabled = false;
                            }
                            else
                            {
                                // Factory items are hidden when factory mode is off, unless they
                                // are also lab items and lab mode is on. Lab items are hidden when
                                // lab mode is off, unless they are also factory items with factory
                                // mode enabled. Synchro items are hidden unless hidden synchro is
                                // in use. Items outside the StartVersion to EndVersion release
                                // range are hidden, and an EndVersion of -1 means there is no
                                // upper bound.
                                if (cmi.isFactoryOption && !ContextStaticVaris.factoryEnabled && (!(cmi.isLabModeOption && ContextStaticVaris.LabMode == true)) ||
                                    (cmi.isLabModeOption && ContextStaticVaris.LabMode == false && (!cmi.isFactoryOption || (cmi.isFactoryOption && !ContextStaticVaris.factoryEnabled))) ||
                                    (ContextStaticVaris.UseHiddenSynchro == false && cmi.isSynchroOption) ||
                                    (cmi.StartVersion > ContextStaticVaris.Release_NumberAsInt) ||
                                    (cmi.EndVersion != -1 && ContextStaticVaris.Release_NumberAsInt > cmi.EndVersion))
                                {
                                    cur.Visible = cur.Enabled = false;
                                }
                                else
                                    if ((CDataSet.DataSet.DataFlow.IsLocalMode && !cmi.isFileOption) ||
                                        (!CDataSet.DataSet.DataFlow.IsLocalMode && !cmi.isConnectedOption) ||
                                        ContextStaticVaris.IsBootLoader && !cmi.isBootloaderOption)
                                    {
                                        cur.Enabled = false;

                                    }
                                else
                                {
                                        // Every bit of the item's Permission must be present in
                                        // the user's permissions. With Permission 0b0101, a user
                                        // holding 0b0111 gets the item enabled, and a user holding
                                        // 0b0011 does not.
                                        cur.Enabled = (cmi.Permission & CDataSet.DataSet.Device.userPermissions) == cmi.Permission;
                                    if(cur.Enabled && !string.IsNullOrEmpty(cmi.PostFuncToExecute))
                                    {
                                        // If the owner has no such method, executeFunction returns
                                        // null. The cast then throws, the catch below logs it, and
                                        // the item stays enabled.
                                        cur.Enabled = (bool)executeFunction(cmi.PostFuncToExecute,owner);
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // The item keeps whatever state was set before the exception.
                        CMessages.ShowDebugErrorMessage("Erorr " + ex.ToString());
                        // Unexistent enum value used as permission
                    }
                }
                if (cur.DropDownItems.Count > 0)
                {
                    string parentMenuItemName = mainMenuItemName;
                    // Only the outermost menu with an AccessMenus entry is recorded, and only for
                    // non-Administrator users. Deeper menus inherit that name instead of setting
                    // their own.
                    if (mainMenuItemName == "") {
                        if (ContextStaticVaris.LoggedUser.UserName != "Administrator")
                        {
                            if ((ContextStaticVaris.LoggedUser.UserName != "Administrator") && (ContextStaticVaris.LoggedUser.AccessMenus[cur.Name] != null))
                                mainMenuItemName = cur.Name;
                            else
                                mainMenuItemName = "";
                        }
                    }
                    // Enabled here is the result of the Tag rules above. A disabled parent gets
                    // only its direct children disabled, and they are not recursed into.
                    if (cur.Enabled == true)
                    {
                        foreach (ToolStripItem dItem in cur.DropDownItems)
                        {                            
                            if (mainMenuItemName != "")
                                isSubMenuItem = true;
                            enableDisableMenuItem(dItem, owner);
                        }
                        // Restore the enclosing parent's name, so siblings after this submenu
                        // are checked as before it and do not inherit this submenu's name.
                        isSubMenuItem = false;
                        // Restoring the enclosing name keeps later siblings from inheriting this
                        // submenu's name.
                        mainMenuItemName = parentMenuItemName;
                        return;
                    }
                    else
                    {
                        foreach ( ToolStripItem item in cur.DropDownItems)
                        {
                            item.Enabled = false;
                        }
                        mainMenuItemName = parentMenuItemName;
                    }
                }
                else
                {
                    if (cur.Tag != null)
                    {
                        string menuitem = "";

                        if (isSubMenuItem)
                        {
                            menuitem = mainMenuItemName;
                        }
                        else
                            menuitem = cur.Name;

                        // For a non-Administrator user with an AccessMenus entry whose role is
                        // Hide, the leaf is disabled rather than hidden.
                        if (ContextStaticVaris.LoggedUser.UserName != "Administrator" &&
                        ContextStaticVaris.LoggedUser.AccessMenus[menuitem] != null &&
                        ContextStaticVaris.GetMenuPermission(menuitem) == ContextStaticVaris.Roles.Hide)
                            if (cur.Enabled)
                                cur.Enabled = false;

                        isSubMenuItem = false;
                    }
                    else
                        if (cur.Tag == null)
                        {
                            isSubMenuItem = false;
                        }            
                    }
            }
        }

        public static object executeFunction(String funToExecute, Control owner)
        {
            object result = null;
            // The lookup covers public, non-public, static and instance methods on the owner's
            // runtime type. The method is invoked with no arguments, so a method that takes
            // parameters fails at Invoke. The result is null when no method is found or when it
            // returns void.
            MethodInfo dynMethod = owner.GetType().GetMethod(funToExecute,
                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
            if (dynMethod != null)
                result = dynMethod.Invoke(owner, null);
            return result;
        }

    }


}
