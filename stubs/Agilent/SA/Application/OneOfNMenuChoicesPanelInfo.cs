// Stand-in for the host's menu of a one-of-N menu key: one choice key for each item; a choice writes the menu key's parameter and returns.
using System;
using System.Collections.Generic;

namespace Agilent.SA.Application {
    public class OneOfNMenuChoicesPanelInfo : SoftPanelInfo {
        public OneOfNMenuChoicesPanelInfo(OneOfNMenuSoftKeyInfo menuKey) {
            Title = menuKey.MenuTitle ?? menuKey.Label;
            Name = "OneOfNMenu";
            OneOfNInfoList list = new OneOfNInfoList();
            list.BindParameter = menuKey.Param;
            foreach (KeyValuePair<string, object> item in menuKey.Items) {
                OneOfNSelectionSoftKeyInfo key = new OneOfNSelectionSoftKeyInfo();
                key.SetMultilineLabels(item.Key);
                key.ButtonData = item.Value;
                key.BranchContext = ReturnToPrevious;
                list.Add(key);
                Add(key);
            }
            OneOfNInfoListCollection.Add(list);
        }
    }
}
