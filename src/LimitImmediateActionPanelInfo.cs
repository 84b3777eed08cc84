/*
 * Shows a panel of single-press keys, one per label passed in. A press calls back with the pressed
 * key's index and then calls Previous. While the panel is connected it keeps a limit table edit
 * panel's table connected, and it disconnects the table on exit unless a TermPanelInfo is the
 * current context.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    public class LimitImmediateActionPanelInfo : SoftPanelInfo
    {
        protected IDataDictionary _data;
        private string[] _names;
        private IImmediateActionSoftKeyInfo[] _keys;
        private LimitTableEditPanelInfo _limitTableEditPanelInfo;

        public delegate void delegate_int(int key);
        delegate_int _callback;

        public LimitImmediateActionPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _data = data;
            Name = "ImmediateActionPanelInfo";

            // Expected argument layout: title, help context as int, label array, a callback taking
            // a key index, and the LimitTableEditPanelInfo whose table is connected while this
            // panel is up.
            if (args != null && args.Length >= 3)
            {
                Title = args[0] as string;
                HelpContext = (int)args[1];
                _names = args[2] as string[];
                _callback = args[3] as delegate_int;
                _limitTableEditPanelInfo = args[4] as LimitTableEditPanelInfo;
            }

            // One key is made per label, in label order, so a key's array index is the value later
            // handed to the callback.
            _keys = new IImmediateActionSoftKeyInfo[_names.Length];
            for (int index = 0; index < _names.Length; index++)
            {
                _keys[index] = SoftKeyInfoFactory.CreateInstance(_keys[index]); 
                _keys[index].ButtonStyle = ImmediateActionStyle.SinglePress;
                _keys[index].SetMultilineLabels(_names[index]);
                _keys[index].Click = new EventHandler(KeyClick);
                Add(_keys[index]);
            }
        }

        private void KeyClick(object sender, EventArgs e)
        {
            for (int i = 0; i < _keys.Length; i++)
            {
                // Keys are matched by their first label line, not by reference, so if two labels
                // share that line the callback runs once for each match.
                if (_keys[i].LabelText1 == (sender as ImmediateActionButton).LabelText1)
                {
                    _callback(i);
                }
            }

                Previous();
            }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _limitTableEditPanelInfo.ConnectTable();
        }

        protected override void DisconnectEvents()
        {
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            // The table is disconnected only when the parent is a SoftPanelContainer whose current
            // context is not a TermPanelInfo; with no such container the table stays connected.
            if (container != null && container.CurrentContextInfo.GetType() != typeof(TermPanelInfo))
            {
                _limitTableEditPanelInfo.DisconnectTable();
            }

            base.DisconnectEvents();
        }
    }
}
