/*
 * Adds a code domain marker "Properties" key to the marker menu and fills in that key's trace
 * readback. CdpMarkerPanelInfo builds a branch key that opens CdpMarkerPropertiesPanelInfo,
 * handing it the help ids and marker name strings. The properties panel never binds its trace key
 * to an enum. Each time the panel becomes active, or the selected marker changes, it reads the
 * selected marker's trace from the data dictionary and writes matching text into Readback1 and
 * Readback2.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Logging;
using Agilent.SA.Scpi.Command;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Scpi.Command;
using Agilent.SA.Types;
using Keysight.SA.Application;
using Keysight.SA.Application.ResourceCatalog;
using Agilent.SA.Vsa.Cdp;
using Keysight.SA.Display.SoftKey;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
    // --------------------------------------------------------------------------------------
    // CdpMarkerPanelInfo
    // --------------------------------------------------------------------------------------
    class CdpMarkerPanelInfo : MarkerPanelInfo
    {
        public CdpMarkerPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
        }

        /// <summary>
        /// Replaces the base Properties key with one that branches to the code domain properties
        /// panel instead of the generic one.
        /// </summary>
        protected override void CreateProperties()
        {
            // These objects go with the panel type into SoftPanelActivationInfo, so the opened
            // panel gets the same help ids, trace panel info and marker name strings as this menu.
            object[] helpIds = new object[] { this._propertiesPanelHelpIDs, this._selectMarkerPanelHelpIDs, this._relativeToPanelHelpIDs, 
                this._selectTracePanelInfo, this._markerTraceKeyHelpID, this.m_MarkerStrings };
            // The factory result replaces the field before any property is set on it, so every
            // setting below applies to the new key.
            this._properties = SoftKeyInfoFactory.CreateInstance(this._properties);
            this._properties.BranchContext = new SoftPanelActivationInfo(typeof(CdpMarkerPropertiesPanelInfo), helpIds);
            this._properties.ButtonStyle = BranchStyle.Single;
            this._properties.LabelText1 = "Properties";
            this._properties.Name = "_properties";
            // The key's help uses the first entry of the properties panel help id list.
            this._properties.HelpContext = this._propertiesPanelHelpIDs[0];
        }
    }

    /// <summary>
    /// Code Domain Power Meas 
    /// </summary>
    class CdpMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
    {
        public CdpMarkerPropertiesPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The trace key is left without an enum binding; its displayed text comes only from
            // the Readback1 and Readback2 values set in the ActiveContext handler.
            this._markerTrace.SelectedEnumParameter = null;
            this.ActiveContext +=new EventHandler(CdpMarkerPropertiesPanelInfo_ActiveContext);
        }

        /// <summary>
        /// Looks up the selected marker number and the per-marker trace array, then maps that
        /// marker's trace to readback text.
        /// </summary>
        private void CdpMarkerPropertiesPanelInfo_ActiveContext(object sender, EventArgs e)
        {
            IIntParameter markerselected = this._dataDictionary.SafeGet(this.m_MarkerStrings["SelectedMarker"])
                as IIntParameter;
            IEnumParameterArray traceEnum = this._dataDictionary.SafeGet(this.m_MarkerStrings["MarkerTraceEnum"])
                as IEnumParameterArray;

            string codeworks = "Code Domain";

            // Readback2 is cleared first, so if the trace matches none of the branches below,
            // Readback2 stays empty and Readback1 keeps its earlier text.
            this._markerTrace.Readback2 = "";
            // Marker numbers are 1-based, so marker 2 reads traceEnum[1]; a Power trace there
            // shows "Code Domain" over "Power".
            if ((MarkerTrace)traceEnum[markerselected.Value - 1].Value == MarkerTrace.Power)
            {
                this._markerTrace.Readback1 = codeworks;
                this._markerTrace.Readback2 = "Power";
            }
            else if ((MarkerTrace)traceEnum[markerselected.Value - 1].Value == MarkerTrace.Error)
            {
                this._markerTrace.Readback1 = codeworks;
                this._markerTrace.Readback2 = "Error";
            }
            else if ((MarkerTrace)traceEnum[markerselected.Value - 1].Value == MarkerTrace.Symbol_Power)
            {
                // The single-line traces put the whole name in Readback1 and blank Readback2,
                // replacing any "Code Domain" pair left from an earlier marker.
                this._markerTrace.Readback1 = "Symbol Power";
                this._markerTrace.Readback2 = "";
            }
            else if ((MarkerTrace)traceEnum[markerselected.Value - 1].Value == MarkerTrace.Chip_Power)
            {
                this._markerTrace.Readback1 = "Chip Power";
                this._markerTrace.Readback2 = "";
            }
            else if ((MarkerTrace)traceEnum[markerselected.Value - 1].Value == MarkerTrace.EVM)
            {
                this._markerTrace.Readback1 = "EVM";
                this._markerTrace.Readback2 = "";
            }
            else if ((MarkerTrace)traceEnum[markerselected.Value - 1].Value == MarkerTrace.Polar)
            {
                this._markerTrace.Readback1 = "Polar";
                this._markerTrace.Readback2 = "";
            }
            else if ((MarkerTrace)traceEnum[markerselected.Value - 1].Value == MarkerTrace.Phase_Error)
            {
                this._markerTrace.Readback1 = "Phase Error";
                this._markerTrace.Readback2 = "";
            }
            else if ((MarkerTrace)traceEnum[markerselected.Value - 1].Value == MarkerTrace.Mag_Error)
            {
                this._markerTrace.Readback1 = "Mag Error";
                this._markerTrace.Readback2 = "";
            }
        }

        /// <summary>
        /// Updates the relative-to and trace keys for the newly selected marker.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        protected override void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            IIntParameter markerselected = this._dataDictionary.SafeGet(this.m_MarkerStrings["SelectedMarker"])
                as IIntParameter;
            if (markerselected != null)
            {
                // Converts the 1-based marker number to an array index, for example marker 1 to
                // index 0.
                int index = markerselected.Value - 1;
                IIntParameterArray intifReferences = this._dataDictionary.SafeGet(this.m_MarkerStrings["ReferenceTo"])
                    as IIntParameterArray;
                if (intifReferences != null)
                {
                    // Points the relative-to key at this marker's own reference entry, so edits go
                    // to the newly selected marker.
                    this._relativeTo.SelectedDataParameter= intifReferences[index];
                }
                if (this._markerTrace != null)
                {
                    // Clears the trace binding again after the switch, so the readbacks set next
                    // stay the only source of the key's text.
                    this._markerTrace.SelectedEnumParameter = null;
                }


                // Runs the same readback mapping for the new marker right away instead of waiting
                // for the panel to be activated again.
                this.CdpMarkerPropertiesPanelInfo_ActiveContext(sender, e);  
            }
        }
    }
}
