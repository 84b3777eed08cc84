// Stand-in for the host's OneOfNSelectPanelInfo: a panel of numbered choices; args are (dictionary, count, title, label, help, int parameter); choice i writes i to the parameter and returns.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class OneOfNSelectPanelInfo : SoftPanelInfo {
        public OneOfNSelectPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "OneOfNSelect";
            if (args == null || args.Length < 6) return;
            int count = Convert.ToInt32(args[1]);
            Title = args[2] as string;
            string label = args[3] as string;
            HelpContext = Convert.ToInt32(args[4]);
            OneOfNInfoList list = new OneOfNInfoList();
            list.BindParameter = args[5] as IDataObject;
            for (int i = 1; i <= count; i++) {
                OneOfNSelectionSoftKeyInfo key = new OneOfNSelectionSoftKeyInfo();
                key.SetMultilineLabels(label + " " + i);
                key.HelpContext = HelpContext;
                key.ButtonData = i;
                key.BranchContext = ReturnToPrevious;
                list.Add(key);
                Add(key);
            }
            OneOfNInfoListCollection.Add(list);
        }
    }
}
