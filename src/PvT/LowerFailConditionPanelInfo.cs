/*
 * Binds the lower fail-condition soft-key panel to one element of an enum parameter array, where
 * the array is chosen by the radio device and the element by the region selection. Connecting
 * binds before the base connection, and disconnecting unbinds before the base disconnection. While
 * the panel is bound, device or region changes go to DoUpdateBounddData, and edits to the chosen
 * parameter go to DoUpdatePanel.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Graph.Drawing;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.PvT
{
    public class LowerFailConditionPanelInfo : FailConditionPanelInfo
    {
        public LowerFailConditionPanelInfo(IDataDictionary data)
            : base(data)
        {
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

        protected override void BindData(bool bind)
        {
            // Both lookups run on bind and on unbind, so unbinding detaches from the same
            // dictionary parameters that binding attached to.
            IEnumParameter<RadioDevice> radioDevice = DicUtil.SafeBind(_dataDictionary, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;
            IEnumParameter regionSelection = DicUtil.SafeBind(_dataDictionary, "PvT_RegionSelection", typeof(IEnumParameter)) as IEnumParameter;
            if (bind)
            {
                IEnumParameterArray regionFailArray = null;

                // Only BS and MS choose an array: BS reads the base-station lower array and MS the
                // mobile-station one.
                switch (radioDevice.Value)
                {
                    case RadioDevice.BS:
                        regionFailArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerFailConditionArray_BS", typeof(IEnumParameterArray)) as IEnumParameterArray;
                        break;
                    case RadioDevice.MS:
                        regionFailArray = DicUtil.SafeBind(_dataDictionary, "PvT_LowerFailConditionArray_MS", typeof(IEnumParameterArray)) as IEnumParameterArray;
                        break;
                }
                
                // The region value cast to int is the array index. For example, with the device at
                // MS and a region whose integer value is 3, element 3 of
                // PvT_LowerFailConditionArray_MS becomes the parameter that the key list edits.
                int _sel = (int)regionSelection.Value;
                this.m_SelectedFailConditionParam = regionFailArray[_sel];
                _keyList.BindParameter = this.m_SelectedFailConditionParam;

                EventHandler handler = new EventHandler(DoUpdateBounddData);
                radioDevice.AfterValueChanged += handler;
                regionSelection.AfterValueChanged += handler;
                this.m_SelectedFailConditionParam.AfterValueChanged += DoUpdatePanel;
            }
            else
            {
                // A new delegate over the same instance method equals the one added on bind, so
                // removing it drops that subscription. The null checks let unbinding continue when
                // a lookup returned nothing.
                EventHandler handler = new EventHandler(DoUpdateBounddData);
                if (radioDevice != null)
                    radioDevice.AfterValueChanged -= handler;
                if (regionSelection != null)
                    regionSelection.AfterValueChanged -= handler;
                if (this.m_SelectedFailConditionParam != null)
                    this.m_SelectedFailConditionParam.AfterValueChanged -= DoUpdatePanel;
            }
            
        }
    }
}
