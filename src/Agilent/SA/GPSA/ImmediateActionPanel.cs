using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Generic panel of up to six action keys. args[0] is the title, args[1] the key labels and
    /// args[2] the callback, which gets the index of the pressed key.
    /// </summary>
    public class ImmediateActionPanel : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo[] _keys;
        protected IDataDictionary _data;

        public ImmediateActionPanel(IDataDictionary data, object[] args)
            :base(data, args)
        {
            _data = data;
            this.Name = "ImmediateActionPanel";

            // Find out which limit we're using
            int cur_limit = ((IIntParameter)(_data["SelectedLimit"] as IIntParameter)).Value - 1;
            // The title is in the first position of the arg list
            this.Title = args[0] as string;
            // some strings are in the second position of the arg list
            string[] my_strings = args[1] as string[];
            // the callback is in the third position of the arg list
            callback = args[2] as delegate_int;

            // Holds at most six keys; more than six labels in args[1] throws
            // IndexOutOfRangeException in the loop.
            _keys = new IImmediateActionSoftKeyInfo[6];
            for (int i = 0; i < my_strings.Length; i++)
            {
                _keys[i] = SoftKeyInfoFactory.CreateInstance(_keys[i]);
                _keys[i].ButtonStyle = ImmediateActionStyle.Normal;
                _keys[i].SetMultilineLabels(my_strings[i]);
                _keys[i].Click += KeyClick;
                this.Add(_keys[i]);
            }
        }

        private void KeyClick(object sender, System.EventArgs e)
        {
            for (int i = 0; i < _keys.Length; i++)
            {
                // Keys are matched by the first label line, so if two keys share a label the
                // callback runs once for each of them.
                if (_keys[i] != null && _keys[i].LabelText1 == (sender as ImmediateActionButton).LabelText1)
                {
                    callback(i);
                }
            }

            // Go back to where we were
            this.Previous();

        }

        public delegate void delegate_int(int key);
        private delegate_int callback;
    }
}
