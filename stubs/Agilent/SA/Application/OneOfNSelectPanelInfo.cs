// Stand-in for the host's OneOfNSelectPanelInfo: a panel of numbered choices; args are (dictionary, count, title, label, help, int parameter); choice i writes i to the parameter and returns.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class OneOfNSelectPanelInfo : SoftPanelInfo {
        /// <summary>The choice keys, first to last.</summary>
        protected List<OneOfNSelectionSoftKeyInfo> _keyList = new List<OneOfNSelectionSoftKeyInfo>();

        public OneOfNSelectPanelInfo(IDataDictionary data, params object[] args) : base(data, args) {
            Name = "OneOfNSelect";
            if (args == null || args.Length < 6) return;
            Build(Convert.ToInt32(args[1]), args[2] as string, args[3] as string, Convert.ToInt32(args[4]), args[5] as IDataObject);
        }

        /// <summary>A panel of count choices labelled "label 1" to "label count"; a subclass binds the parameter.</summary>
        public OneOfNSelectPanelInfo(IDataDictionary data, int count, string title, string label, int help, object[] args) : base(data, args) {
            Name = "OneOfNSelect";
            Build(count, title, label, help, null);
        }

        /// <summary>A panel of one choice a label; a subclass sets each key's value and binds the parameter.</summary>
        public OneOfNSelectPanelInfo(IDataDictionary data, string title, string[] labels, int help) : base(data, new object[0]) {
            Name = "OneOfNSelect";
            Build(labels.Length, title, null, help, null);
            for (int i = 0; i < labels.Length; i++) _keyList[i].SetMultilineLabels(labels[i]);
        }

        private void Build(int count, string title, string label, int help, IDataObject param) {
            Title = title;
            HelpContext = help;
            OneOfNInfoList list = new OneOfNInfoList();
            list.BindParameter = param as IParameter;
            for (int i = 1; i <= count; i++) {
                OneOfNSelectionSoftKeyInfo key = new OneOfNSelectionSoftKeyInfo();
                key.SetMultilineLabels(label + " " + i);
                key.HelpContext = HelpContext;
                key.ButtonData = i;
                key.BranchContext = ReturnToPrevious;
                list.Add(key);
                Add(key);
                _keyList.Add(key);
            }
            OneOfNInfoListCollection.Add(list);
        }

        /// <summary>Binds the choices to the parameter they write.</summary>
        protected void BindParameter(IDataObject param) {
            if (OneOfNInfoListCollection.Count > 0) OneOfNInfoListCollection[0].BindParameter = param as IParameter;
        }
    }
}
