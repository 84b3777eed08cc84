/*
 * Shows one regular immediate-action key per label in args[1], under the title in args[0]. A press
 * is turned back into the key's index and handed to the int callback in args[2]; the panel then
 * returns to the previous one. The args array must follow this order, and the constructor reads
 * elements 0 to 2.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public class ImmediateActionPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Holds the keys in the same order as the label array, so a key's array index is the
        /// number passed to the callback.
        /// </summary>
        private IImmediateActionSoftKeyInfo[] _keys;
        protected IDataDictionary _data;
        private delegate_int _callback;

        public ImmediateActionPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            _data = data;

            Name = "ImmediateActionPanelInfo";
            int limitNumber = (_data["SelectedLimit"] as IIntParameter).Value - 1;

            Title = args[0] as string;
            string[] keys = args[1] as string[];
            _callback = args[2] as delegate_int;

            _keys = new IImmediateActionSoftKeyInfo[keys.Length];

            // An empty label array gives a panel with no keys.
            for (int i = 0; i < keys.Length; i++)
            {
                _keys[i] = AddImmediateActionKey(ImmediateActionStyle.Regular, keys[i]);
                _keys[i].Click = KeyClick;
            }
        }

        private void KeyClick(object sender, EventArgs e)
        {
            for (int i = 0; i < _keys.Length; i++)
            {
                // Keys are matched by LabelText1, not by reference, so equal labels make the
                // callback run once for each matching index.
                if (_keys[i].LabelText1 == ((ImmediateActionButton)sender).LabelText1)
                {
                    _callback(i);
                }
            }
            // Runs after the loop, so the panel closes even when no label matched.
            Previous();
        }

        public delegate void delegate_int(int key);
    }
}
