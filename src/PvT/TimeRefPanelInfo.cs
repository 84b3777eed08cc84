/*
 * Builds a "Time Ref" soft panel with three one-of-N keys (burst rising, burst center, trigger),
 * each carrying its TimeRefType as button data. While connected, the key group is bound to the
 * element of the "PvT_TimeRefArray" enum array chosen by the current "Radio Device" value. A radio
 * change rebinds to the new element, and a change of the selected time ref assigns the same
 * parameter to the group again.
 */
using System;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Agilent.SA.MAC.PvT;

namespace Agilent.SA.Measurements.PvT
{
    public class TimeRefPanelInfo : SoftPanelInfo
    {
		#region Softkeys
        IOneOfNSelectionSoftKeyInfo m_BurstRising_Btn;
        IOneOfNSelectionSoftKeyInfo m_BurstCenter_Btn;
        IOneOfNSelectionSoftKeyInfo m_Trigger_Btn;
		#endregion
		#region Parameters
		IEnumParameter m_SelectedTimeRef;
		#endregion

		#region private member variables

		/// <summary>
		/// Created in AddKeys with no bound parameter; BindData(true) supplies one when events
		/// connect.
		/// </summary>
		OneOfNInfoList _keys;
		
		#endregion
		#region public methods

		public TimeRefPanelInfo(IDataDictionary data)
            : base(data)
		{
            AddKeys();
		}

		#endregion 

		#region Parameters Binding
        
        protected override void ConnectEvents()
        {
            BindData(true);
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            BindData(false);
            base.DisconnectEvents();
        }

        private void BindData(bool bind)
        {
            IEnumParameter<RadioDevice> radio = _dataDictionary.SafeBind("Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;
            // Despite the variable names, DoUpdateBoundData is attached to the radio device and
            // DoUpdatePanel to the selected time ref. Because delegate removal compares target and
            // method, the fresh delegates still unsubscribe earlier ones.
            EventHandler dataHandlerEnum = new EventHandler(DoUpdatePanel);
            EventHandler dataHandlerSelectedValue = new EventHandler(DoUpdateBoundData);

            if (bind)
            {
                // The radio value, cast to int, indexes the array. For example, a radio value of 1
                // binds element 1.
                m_SelectedTimeRef = (_dataDictionary.SafeBind("PvT_TimeRefArray", typeof(IEnumParameterArray)) as IEnumParameterArray)[(int)radio.Value];
                _keys.BindParameter = m_SelectedTimeRef;

                radio.AfterValueChanged += dataHandlerSelectedValue;
                m_SelectedTimeRef.AfterValueChanged += dataHandlerEnum;

            }
            else
            {
                if (radio != null)
                {
                    radio.AfterValueChanged -= dataHandlerSelectedValue;
                }

                if (m_SelectedTimeRef != null)
                {
                    m_SelectedTimeRef.AfterValueChanged -= dataHandlerEnum;
                }
            }

        }

		#endregion

        #region Helper methods

        void AddKeys()
		{
			Title = "Time Ref";
			Name = "_timeRef";
			HelpContext = 20740;

		    m_BurstRising_Btn = AddOneOfN("m_BurstRising_Btn", "Burst Rising", TimeRefType.BurstRising);
		    m_BurstCenter_Btn = AddOneOfN("m_BurstCenter_Btn", "Burst Center", TimeRefType.BurstCenter);
		    m_Trigger_Btn = AddOneOfN("m_Trigger_Btn", "Trigger", TimeRefType.Trigger);

            _keys = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_BurstRising_Btn, m_BurstCenter_Btn, m_Trigger_Btn });
            OneOfNInfoListCollection.Add(_keys);
		}
        IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, object buttondata)
		{
		    IOneOfNSelectionSoftKeyInfo key = null;
			key = SoftKeyInfoFactory.CreateInstance(key);
			key.Name = name;
            key.ButtonStyle = ImmediateActionStyle.OnOff;
			key.ButtonData = buttondata;
			key.LabelText1 = label;
			key.Click = (sender, e) => Previous();
			key.HelpContext = 20740;

			Add(key);

			return key;
		}

		#endregion //Helper methods
        /// <summary>
        /// Unbinds while m_SelectedTimeRef still refers to the old element, so that element's
        /// handler is removed before the element for the new radio value is picked.
        /// </summary>
        void DoUpdateBoundData(object sender, EventArgs e)
        {
            BindData(false);
            BindData(true);
        }

        void DoUpdatePanel(object sender, EventArgs e)
        {
            _keys.BindParameter = m_SelectedTimeRef;
        }
    }
}
