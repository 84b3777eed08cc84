/*
 * Lets the user choose between two sync types, SyncType.ForwardChannel and SyncType.TxDivFCH, for
 * the "Sync Type" enum parameter. Each key carries its enum value in ButtonData, and a
 * OneOfNInfoList binds both keys to the parameter. Unlike the long code mask panel, no click
 * handler here writes a value. Every key's click only calls Previous().
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Shared.CommandInterface;
using System;

namespace Agilent.SA.Measurements.Cdma2kRho
{
    class SyncTypeBtsPanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo m_TxDivFPichButton;
        IOneOfNSelectionSoftKeyInfo m_FPichButton;
        /// <summary>
        /// This field is passed straight to BindParameter, without a null check.
        /// </summary>
        Keysight.SA.Data.IEnumParameter _syncType;

        public SyncTypeBtsPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            _syncType = data.SafeGet<Keysight.SA.Data.IEnumParameter>("Sync Type");

            AddKeys();
        }

        void AddKeys()
        {
            Title = "Sync Type";
            Name = "_syncType";
            
            m_FPichButton = AddOneOfN("m_FPichButton", "F-PICH");
            // The two-label form puts "TxDiv" on the first line and "F-PICH" on the second.
            m_TxDivFPichButton = AddOneOfN("m_TxDivFPichButton", "TxDiv", "F-PICH");

            m_FPichButton.ButtonData = SyncType.ForwardChannel;
            m_TxDivFPichButton.ButtonData = SyncType.TxDivFCH;

            // The array keeps the same order as the keys were added.
            var oneOfNSelectionInfoCollection = new OneOfNInfoList(new[] { m_FPichButton, m_TxDivFPichButton });
            oneOfNSelectionInfoCollection.BindParameter = _syncType; 
            OneOfNInfoListCollection.Add(oneOfNSelectionInfoCollection);

            this.HelpContext = 26376;
            m_FPichButton.HelpContext = 26376;
            m_TxDivFPichButton.HelpContext = 26376; 
        }

        IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);

            key.Name = name;
            if (label2 == null)
            {
                key.ButtonStyle = ImmediateActionStyle.Regular;
                key.LabelText1 = label;
            }
            else
            {
                key.ButtonStyle = ImmediateActionStyle.TwoLabel;
                key.LabelText1 = label;
                key.LabelText2 = label2;
            }

            // AddOneOfN attaches this handler itself, so every key created through it navigates
            // back when pressed.
            key.Click += delegate(object sender, EventArgs e)
                            {
                                Previous();
                            };

            this.Add(key); 

            return key;
        }
    }
}
