/*
 * Chooses between mean and RMS for the active marker's band-power calculation. Two selection keys
 * form a one-of-N list. On every active-marker change, that list is bound to the marker's
 * power-calc parameter and the panel is re-activated on its current page. Clicking either key
 * returns to the previous panel.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Display;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Utils;
using System;
using System.Collections.Generic;
using System.Resources;



namespace Agilent.SA.UI.VSA.Common
{

    internal class MarkerPowerCalcPanel : MarkerDependentPanel  
    {
        public MarkerPowerCalcPanel(IDataDictionary data, object[] args) : base(data, args) { }
        protected override void InitializePanel()
        {
            base.InitializePanel();
            // A single handler is shared by both keys, since either choice only closes the panel
            // after the selection is written.
            EventHandler cls = new System.EventHandler(OnButtonClick);
            HelpContext = 25878;

        // Mean
            _mean.ButtonStyle = ImmediateActionStyle.Normal;
            // The enum values are what the bound power-calc parameter takes when each key is
            // chosen.
            _mean.ButtonData = MarkerBandCalc.Mean;
            _mean.HelpContext = 25748;
            _mean.Click = cls;
            Add(_mean);
        
        // RMS
            _rms.ButtonStyle = ImmediateActionStyle.Checkmark;
            _rms.ButtonData = MarkerBandCalc.RMS;
            _rms.HelpContext = 25748;
            _rms.Click = cls;
            Add(_rms);
            
            OneOfNInfoList mkrPwrCalcList = new OneOfNInfoList();
            mkrPwrCalcList.AddRange(new ISoftKeyInfo[] { _mean, _rms });
            // OnActiveMarkerChanged fetches this list by index 0, which depends on this being the
            // first list added.
            OneOfNInfoListCollection.Add(mkrPwrCalcList);
        }

        /// <summary>
        /// The strings come from MarkerFunctionPanel's resources, and a new manager is built on
        /// every read.
        /// </summary>
        protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MarkerFunctionPanel)); } }

        protected override void OnActiveMarkerChanged(object sender, System.EventArgs e)
        {
            base.OnActiveMarkerChanged(sender, e);
            OneOfNInfoList mkrPwrCalcList = OneOfNInfoListCollection[0];
          // Rebinding to the new marker's power-calc parameter changes which key is shown as
          // checked.
          mkrPwrCalcList.BindParameter = MkrKey(NameStringMarker.MarkerBandPowerCalc) as IEnumParameter;
            // Re-activating on CurrentPage refreshes the keys for the new binding while keeping
            // the page the user is on.
            SoftPanel.Activate(this, CurrentPage); 
        }
     

        private void OnButtonClick(object sender, System.EventArgs e){    Previous();   }

        private IOneOfNSelectionSoftKeyInfo _mean, _rms;
    }
}
