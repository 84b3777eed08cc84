/*
 * Provides an extension that builds a one-of-N menu key from an enum parameter and lists every
 * member of that parameter as a choice. An optional callback can add a member's item itself
 * instead of the default one.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    /// <summary>
    /// Extends method for LTE soft panel info.
    /// </summary>
    public static class LteSoftPanelInfoExtend
    {
        /// <summary>
        /// Returns true when the callback has added the menu item itself. Returning false makes
        /// AddEnumMenuKey add the default item for that member.
        /// </summary>
        public delegate bool AddEnumMenuItem(IOneOfNMenuSoftKeyInfo parentKey, EnumMemberInfo member);

        public static IOneOfNMenuSoftKeyInfo AddEnumMenuKey(
            this SoftPanelInfo panel,
            OneOfNBranchStyle style,
            string label,
            IEnumParameter param,
            string menuTitle = null,
            int helpID = -1, Agilent.SA.Measurements.LteAdvCommon.LteSoftPanelInfoExtend.AddEnumMenuItem addMenuItem = null)
        {
            IOneOfNMenuSoftKeyInfo idInfoMenu = null;
            idInfoMenu = SoftKeyInfoFactory.CreateInstance(idInfoMenu);
            // The name is built from the current clock tick count.
            idInfoMenu.Name = "_key" + System.DateTime.Now.Ticks;
            idInfoMenu.ButtonStyle = style;
            // When no menu title is given, the key's label doubles as the title.
            idInfoMenu.MenuTitle = menuTitle ?? label;
            idInfoMenu.HelpContext = helpID;
            idInfoMenu.Param = param;
            idInfoMenu.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), idInfoMenu);
            idInfoMenu.SetMultilineLabels(label);

            panel.Add(idInfoMenu);
            var items = param.Members.GetEnumMemberInfo();
            foreach (EnumMemberInfo member in items)
            {
                // The default item, using the display name and help ID, is added when no callback
                // is given or when the callback returns false.
                if (addMenuItem == null || !addMenuItem(idInfoMenu, member))
                    idInfoMenu.Add(member.EnumValue, member.DisplayName, helpID);
            }

            return idInfoMenu;
        }


    }
}
