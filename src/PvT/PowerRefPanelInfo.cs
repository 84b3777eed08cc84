/*
 * Builds a "Power Ref" soft panel with twelve one-of-N keys, regions A to L, each carrying its
 * PvTRegion value as button data, and groups them into one selection list. While the panel is
 * connected, that list is bound to one element of the "PvT_PowerRefArray" enum array, chosen by
 * the current "Radio Device" value. When the radio device changes, the panel unbinds and rebinds
 * so the list follows the element for the new device. When the selected power ref changes, the
 * same parameter is assigned to the list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.PvT
{
    public class PowerRefPanelInfo : SoftPanelInfo
    {
		#region Softkeys
		IOneOfNSelectionSoftKeyInfo m_RegionA_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionB_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionC_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionD_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionE_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionF_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionG_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionH_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionI_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionJ_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionK_Btn;
        IOneOfNSelectionSoftKeyInfo m_RegionL_Btn;
		#endregion
		#region Parameters
		IEnumParameter m_SelectedPowerRef;
		#endregion
		#region private member variables

		/// <summary>
		/// Selection group built from _keyList in creation order; its BindParameter is replaced
		/// whenever BindData picks a new array element.
		/// </summary>
		OneOfNInfoList _oneOfnList;
		/// <summary>
		/// Gathers the keys in the order AddOneOfN creates them, so AddKeys can hand them to the
		/// one-of-N list as one array.
		/// </summary>
		List<IOneOfNSelectionSoftKeyInfo> _keyList;
		#endregion
		#region public methods

		public PowerRefPanelInfo(IDataDictionary data)
            : base(data)
		{
			_keyList = new List<IOneOfNSelectionSoftKeyInfo>();
            AddKeys();
		}
		#endregion // public methods

        #region Helper methods
        void AddKeys()
		{
			Title = "Power Ref";
			Name = "_powerRef";
			HelpContext = 20739;

		    m_RegionA_Btn = AddOneOfN("m_RegionA_Btn", "Region A", PvTRegion.A);
		    m_RegionB_Btn = AddOneOfN("m_RegionB_Btn", "Region B", PvTRegion.B);
		    m_RegionC_Btn = AddOneOfN("m_RegionC_Btn", "Region C", PvTRegion.C);
		    m_RegionD_Btn = AddOneOfN("m_RegionD_Btn", "Region D", PvTRegion.D);
		    m_RegionE_Btn = AddOneOfN("m_RegionE_Btn", "Region E", PvTRegion.E);
		    m_RegionF_Btn = AddOneOfN("m_RegionF_Btn", "Region F", PvTRegion.F);
		    m_RegionG_Btn = AddOneOfN("m_RegionG_Btn", "Region G", PvTRegion.G);
		    m_RegionH_Btn = AddOneOfN("m_RegionH_Btn", "Region H", PvTRegion.H);
		    m_RegionI_Btn = AddOneOfN("m_RegionI_Btn", "Region I", PvTRegion.I);
		    m_RegionJ_Btn = AddOneOfN("m_RegionJ_Btn", "Region J", PvTRegion.J);
		    m_RegionK_Btn = AddOneOfN("m_RegionK_Btn", "Region K", PvTRegion.K);
		    m_RegionL_Btn = AddOneOfN("m_RegionL_Btn", "Region L", PvTRegion.L);



            // All twelve keys must exist before this line, because the list takes a snapshot array
            // of _keyList. m_SelectedPowerRef is still unset here; ConnectEvents replaces the
            // binding through BindData(true).
            _oneOfnList = new OneOfNInfoList(_keyList.ToArray());
            _oneOfnList.BindParameter = m_SelectedPowerRef;
            OneOfNInfoListCollection.Add(_oneOfnList);
		}
		IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, object buttondata)
		{
		    IOneOfNSelectionSoftKeyInfo key = null;
			key = SoftKeyInfoFactory.CreateInstance(key);
			key.Name = name;
            key.ButtonStyle = ImmediateActionStyle.OnOff;
			key.ButtonData = buttondata;
			key.LabelText1 = label;
			// Every key's click calls Previous() once the selection is made.
			key.Click = (sender, e) => Previous();
			key.HelpContext = 20739;

			Add(key);
			_keyList.Add(key);

			return key;
		}
		#endregion //Helper methods

		#region Parameters Binding
        private void BindData(bool bind)
        {
            // Looked up on both bind and unbind, so the same radio parameter can be subscribed or
            // unsubscribed.
            IEnumParameter<RadioDevice> radio = _dataDictionary.SafeBind("Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;
            // Each call creates new delegates. C# delegate removal compares target and method, so
            // the -= in a later call still removes a handler added by an earlier call.
            EventHandler dataHandlerEnum = new EventHandler(DoUpdateBoundData);
            EventHandler dataHandlerSelectedValue = new EventHandler(DoUpdatePanel);

            if (bind)
            {
                // The radio device's enum value is cast to int and used as the array index. For
                // example, a radio value of 2 binds element 2 of "PvT_PowerRefArray".
                m_SelectedPowerRef = (_dataDictionary.SafeBind("PvT_PowerRefArray", typeof(IEnumParameterArray)) as IEnumParameterArray)[(int)radio.Value];
                _oneOfnList.BindParameter = m_SelectedPowerRef;

                radio.AfterValueChanged += dataHandlerEnum;
                m_SelectedPowerRef.AfterValueChanged += dataHandlerSelectedValue;

            }
            else
            {
                if (radio != null)
                {
                    radio.AfterValueChanged -= dataHandlerEnum;
                }

                if (m_SelectedPowerRef != null)
                {
                    m_SelectedPowerRef.AfterValueChanged -= dataHandlerSelectedValue;
                }
            }

        }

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

        /// <summary>
        /// Unbinding runs first because m_SelectedPowerRef still points at the element for the old
        /// radio value, so its handler is removed. Binding then picks the element for the new
        /// value. In the reverse order, the old element would keep its handler.
        /// </summary>
        void DoUpdateBoundData(object sender, EventArgs e)
        {
            BindData(false);
            BindData(true);
        }

        void DoUpdatePanel(object sender, EventArgs e)
        {
            _oneOfnList.BindParameter = m_SelectedPowerRef;
        }

        #endregion

    }
}
