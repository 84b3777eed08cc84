/*
 * Upper counterpart of the lower fail-condition panel: it binds the key list to the element of the
 * upper fail-condition array chosen by radio device and region, and hooks the same change
 * handlers.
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
    public class UpperFailConditionPanelInfo : FailConditionPanelInfo
    {
        public UpperFailConditionPanelInfo(IDataDictionary data)
            : base(data)
        {
        }

        protected override void ConnectEvents()
        {
            // Binding happens before the base connection, and unbinding happens before the base
            // disconnection.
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
            IEnumParameter<RadioDevice> radioDevice = DicUtil.SafeBind(_dataDictionary, "Radio Device", typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>;
            IEnumParameter regionSelection = DicUtil.SafeBind(_dataDictionary, "PvT_RegionSelection", typeof(IEnumParameter)) as IEnumParameter;
            if (bind)
            {
                IEnumParameterArray regionFailArray = null;

                // BS selects PvT_UpperFailConditionArray_BS and MS selects
                // PvT_UpperFailConditionArray_MS; no other device value assigns an array.
                switch (radioDevice.Value)
                {
                    case RadioDevice.BS:
                        regionFailArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperFailConditionArray_BS", typeof(IEnumParameterArray)) as IEnumParameterArray;
                        break;
                    case RadioDevice.MS:
                        regionFailArray = DicUtil.SafeBind(_dataDictionary, "PvT_UpperFailConditionArray_MS", typeof(IEnumParameterArray)) as IEnumParameterArray;
                        break;
                }

                // For example, with the device at BS and a region whose integer value is 0,
                // element 0 of the BS upper array becomes m_SelectedFailConditionParam and the
                // binding of _keyList.
                int _sel = (int)regionSelection.Value;
                this.m_SelectedFailConditionParam = regionFailArray[_sel];
                _keyList.BindParameter = this.m_SelectedFailConditionParam;

                // Device and region changes share one handler, while edits to the selected fail
                // condition go to DoUpdatePanel.
                EventHandler handler = new EventHandler(DoUpdateBounddData);
                radioDevice.AfterValueChanged += handler;
                regionSelection.AfterValueChanged += handler;
                this.m_SelectedFailConditionParam.AfterValueChanged += DoUpdatePanel;
            }
            else
            {
                // A fresh delegate over DoUpdateBounddData equals the one attached on bind, so
                // removing it detaches the earlier subscription.
                EventHandler handler = new EventHandler(DoUpdateBounddData);
                if (radioDevice != null)
                    radioDevice.AfterValueChanged -= handler;
                if (regionSelection != null)
                    regionSelection.AfterValueChanged -= handler;
                if (m_SelectedFailConditionParam != null)
                    this.m_SelectedFailConditionParam.AfterValueChanged -= DoUpdatePanel;
            }
        }
    }
}
