namespace Library
{
    /// <summary>
    /// The modules of the program; a right (sys_UserRights.ModuleID) names one by its value.
    /// </summary>
    public enum ModuleID
    {
        DataDictionary = 1,
        Inventory = 6,
        Report = 9
    }

    /// <summary>
    /// What a menu item is: the module's top menu (Root) or an entry that opens a form.
    /// </summary>
    public enum MenuType
    {
        Root,
        Function,
        Update,
        Report
    }

    public class PrivilegeSetting
    {
        /// <summary>
        /// Privilege numbers of the functions (sys_UserRights.PrivilegeNo).
        /// </summary>
        public enum PrivilegeNo
        {
            库存调拨单 = 1,
            库存统计表 = 2
        }
    }

    /// <summary>
    /// The Tag of a module menu item: its kind, its module and the privilege number that
    /// SetSecurity checks against the signed-in user's rights (0: no right needed).
    /// </summary>
    public class MenuItemTag
    {
        public MenuType MenuType;
        public int ModuleID;
        public int MenuPrivilege;

        public MenuItemTag(MenuType menuType, int moduleID, int menuPrivilege)
        {
            MenuType = menuType;
            ModuleID = moduleID;
            MenuPrivilege = menuPrivilege;
        }
    }
}
