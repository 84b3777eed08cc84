// Stand-in for the host's OneOfNMenuPanelInfo: the menu of a one-of-N menu key (args[0]); one choice key for each item, which writes the key's parameter and returns, and the item keys (sub-menus, blanks) as they are.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class OneOfNMenuPanelInfo : SoftPanelInfo {
        /// <summary>The choice keys of the menu, one for each item.</summary>
        protected new OneOfNInfoList InfoList { get; } = new OneOfNInfoList();

        public OneOfNMenuPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "OneOfNMenu";
            OneOfNMenuSoftKeyInfo menuKey = args != null && args.Length > 0 ? args[0] as OneOfNMenuSoftKeyInfo : null;
            if (menuKey == null) return;
            Title = menuKey.MenuTitle ?? menuKey.Label;
            HelpContext = menuKey.HelpContext;
            OneOfNInfoList list = InfoList;
            list.BindParameter = menuKey.Param;
            foreach (OneOfNMenuSoftKeyInfo.MenuItem item in menuKey.Items) {
                if (item.Key != null) {
                    Add(item.Key);
                    continue;
                }
                OneOfNSelectionSoftKeyInfo key = new OneOfNSelectionSoftKeyInfo();
                key.SetMultilineLabels(item.Label, item.Label2);
                key.SupplementalText = item.Supplemental;
                key.HelpContext = item.HelpContext;
                key.ButtonData = item.Value;
                key.BranchContext = ReturnToPrevious;
                if (item.Choice != null) {
                    key.UserEnabled = item.Choice.UserEnabled;
                    key.Enabled = item.Choice.Enabled;
                }
                list.Add(key);
                Add(key);
            }
            OneOfNInfoListCollection.Add(list);
        }

        /// <summary>Relabels a choice key of a menu.</summary>
        public static void SetKeyLabels(IOneOfNSelectionSoftKeyInfo key, string label1, string label2) {
            key.SetMultilineLabels(label1, label2);
        }
    }
}
