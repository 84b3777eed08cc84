/*
 * Chooses between mean and RMS for the active marker's band-density calculation. Two selection
 * keys form a one-of-N list. On each active-marker change, that list is bound to the marker's
 * density-calc parameter and the panel is re-activated on its current page. Clicking either key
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

    internal class MarkerDensityCalcPanel : MarkerDependentPanel  
    {
        public MarkerDensityCalcPanel(IDataDictionary data, object[] args) : base(data, args) { }
        protected override void InitializePanel()
        {
            base.InitializePanel();
            // A single handler is shared by both keys, since either choice just closes this panel
            // after the selection is written.
            EventHandler cls = new System.EventHandler(OnButtonClick);
            HelpContext = 25879;
            // Mean
            _mean.ButtonStyle = ImmediateActionStyle.Normal;
            // The enum values are what the bound density-calc parameter takes when each key is
            // chosen.
            _mean.ButtonData = MarkerBandCalc.Mean;
            _mean.HelpContext = 25749;
            _mean.Click = cls;
            Add(_mean);
        
            // RMS
            _rms.ButtonStyle = ImmediateActionStyle.Checkmark;
            _rms.ButtonData = MarkerBandCalc.RMS;
            _rms.HelpContext = 25749;
            _rms.Click = cls;
            Add(_rms);
            
            OneOfNInfoList markerBandDensityList = new OneOfNInfoList();
            markerBandDensityList.AddRange(new ISoftKeyInfo[] { _mean, _rms });
            // OnActiveMarkerChanged fetches this list as OneOfNInfoListCollection[0]. That lookup
            // depends on this being the first list added to the collection.
            OneOfNInfoListCollection.Add(markerBandDensityList);
        }


        /// <summary>
        /// The strings come from MarkerFunctionPanel's resources, and a new manager is created on
        /// every read.
        /// </summary>
        protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(MarkerFunctionPanel)); } }

        protected override void OnActiveMarkerChanged(object sender, System.EventArgs e)
        {
            base.OnActiveMarkerChanged(sender, e);
            OneOfNInfoList markerBandDensityList = OneOfNInfoListCollection[0];
            // Rebinding the list to the new marker's parameter changes which key is shown as
            // checked.
            markerBandDensityList.BindParameter = MkrKey(NameStringMarker.MarkerBandDensityCalc) as IEnumParameter;
            // Re-activating on CurrentPage refreshes the keys for the new binding without moving
            // back to the first page.
            SoftPanel.Activate(this, CurrentPage); 
        }

        private void OnButtonClick(object sender, System.EventArgs e){ Previous(); }

        private IOneOfNSelectionSoftKeyInfo _mean, _rms;
    }
}
