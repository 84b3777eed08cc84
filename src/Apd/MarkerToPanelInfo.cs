/*
 * Builds a one-key soft panel whose key copies the selected marker into the signal list. The click
 * handler first reads "Signal List Number Of Signal". When that count equals
 * ApdMeasurement.SIGNALLIST_SIZE, it shows an OK/Cancel warning and goes on only after OK.
 * Otherwise it goes straight to PerformMarkerToList, which hands the selected marker number to the
 * MarkerToStateFactory held in the data dictionary.
 */
namespace Agilent.SA.Measurements.Apd 
{
    using System;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
	using Agilent.SA.InstInterfaces;

    /// <summary>
    /// This class is the soft panel class of marker to of apd measurement.
    /// </summary>
    public class MarkerToPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo m_markerToList;
        /// <summary>
        /// Body of the warning box shown when the list is full. OK lets the transfer go ahead and
        /// Cancel drops it.
        /// </summary>
        private string message = "WARNING! There is not enough free space in Signal List.\n\nWould you like to clear the Signal list before adding signals?\n\nPress ENTER to continue or ESC to Cancel.\n";

        /// <summary>
        /// This class is the soft panel class of marker to of apd measurement.
        /// </summary>
        /// <param name="data">iDataDictionary</param>
        public MarkerToPanelInfo(IDataDictionary data) : base(data)
        {
            this.Title = SoftpanelResources.MarkerTo;
            this.HelpContext = 48033;

            // The only key on the panel, at position 0. Its click is routed to
            // OnMarkerToList_Click.
            this.m_markerToList = base.AddImmediateActionKey(ImmediateActionStyle.Normal, SoftpanelResources.MkrToList);
			((ISoftKeyInfo)this.m_markerToList).HelpContext = 48034;
            ((ISoftKeyInfo)this.m_markerToList).Position = 0;
            ((ISoftKeyInfo)this.m_markerToList).Click = new EventHandler(this.OnMarkerToList_Click);
        }

        private void OnMarkerToList_Click(object sender, EventArgs e)
        {
            IIntParameter numOfSignalParam = this._dataDictionary.SafeGet<IIntParameter>("Signal List Number Of Signal");
            // This is an equality test, so only a count exactly equal to SIGNALLIST_SIZE raises
            // the prompt. Any other count skips it and adds at once.
            if (numOfSignalParam.Value == ApdMeasurement.SIGNALLIST_SIZE)
            {
                // MessageBox.Show blocks until the user answers. Cancel or closing the box returns
                // DialogResult.Cancel, so nothing is added.
                if (System.Windows.Forms.DialogResult.OK == System.Windows.Forms.MessageBox.Show(this.message, "Not enough free space in Signal List", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation))
                {
                    this.PerformMarkerToList();
                }
            }
            else
            {
                this.PerformMarkerToList();
            }
        }

        private void PerformMarkerToList()
        {
            IIntParameter selectedMarkerNum = this._dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // The marker number is read at click time, so it follows whichever marker is selected
            // when the key is pressed.
            this._dataDictionary.SafeGet<MarkerToStateFactory>(NameStrings.MarkerToParamFactory).MarkerToList(selectedMarkerNum.Value);
        }
    }
}
