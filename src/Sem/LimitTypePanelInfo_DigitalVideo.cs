/*
 * Offers the limit type choices Manual, Non-Critical and Critical on one panel. Each key carries
 * its enum value as ButtonData and returns to the previous panel, and the three keys are grouped
 * in a OneOfNInfoList bound to LimitTypeForDigitalVideo. The constructor also registers
 * OnRadioBwChanged on the "Radio BW" parameter. That handler greys out the non-critical and
 * critical keys for the 5 MHz and 6 MHz radio bandwidths, leaving only Manual enabled.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.DataSource;
using Agilent.SA.Instrument;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Components;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
	/// <summary>
    /// Summary description for LimitTypePanelInfo_DigitalVideo.
	/// </summary>
    internal class LimitTypePanelInfo_DigitalVideo : SoftPanelInfo
    {
        #region Data members
        private IOneOfNSelectionSoftKeyInfo _manual;
        private IOneOfNSelectionSoftKeyInfo _nonCritical;
        private IOneOfNSelectionSoftKeyInfo _critical;

        #endregion // Data member

        #region Constructor
        /// <summary>
        /// Chains to the main constructor with null activation arguments.
        /// </summary>
        public LimitTypePanelInfo_DigitalVideo(IDataDictionary dic): this(dic, null)
        {
        }

        public LimitTypePanelInfo_DigitalVideo(IDataDictionary dic, object[] args): base(dic, args)
        {
            // This must run before the list below is built: the array copies the field values at
            // that moment, and before InitializePanel runs they are still null.
            InitializePanel();

            OneOfNInfoList limitTypeInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _manual, _nonCritical, _critical });

            IEnumParameter limitTypeForDigitalVideoParameter = _dataDictionary.SafeGet<IEnumParameter>("LimitTypeForDigitalVideo");
            // When the dictionary has no such entry, the list is still added, just without a bound
            // parameter.
            if (limitTypeForDigitalVideoParameter != null)
                limitTypeInfoList.BindParameter = limitTypeForDigitalVideoParameter;

            OneOfNInfoListCollection.Add(limitTypeInfoList);

            // The handler is attached by event name to the "Radio BW" parameter, which is fetched
            // with the indexer rather than SafeGet.
            AddEventInfo(_dataDictionary["Radio BW"], new EventHandler(OnRadioBwChanged), "AfterValueChanged", true);
        }
        #endregion // Constructor

        #region Panel initialization helper
        private void InitializePanel()
        {

            _manual = SoftKeyInfoFactory.CreateInstance(_manual);
            _nonCritical = SoftKeyInfoFactory.CreateInstance(_nonCritical);
            _critical = SoftKeyInfoFactory.CreateInstance(_critical);

            /* ***** LimitTypeManual *****/
            _manual.ButtonData = enumLimitTypeForDVBTH.LimitTypeManual;
            _manual.ButtonStyle = ImmediateActionStyle.Button;
            _manual.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _manual.Enabled = true;
            _manual.HelpContext = 9037;
            _manual.KeyState = SoftKeyStates.NONE;
            _manual.LabelText1 = "Manual";
            // Manual is the only key created with UserEnabled false, yet it is also the one key
            // the radio bandwidth handler never disables.
            _manual.UserEnabled = false;
            _manual.Visible = true;

            /* ***** LimitTypeNonCritical *****/
            _nonCritical.ButtonData = enumLimitTypeForDVBTH.LimitTypeNonCritical;
            _nonCritical.ButtonStyle = ImmediateActionStyle.Button;
            _nonCritical.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _nonCritical.Enabled = true;
            _nonCritical.HelpContext = 9037;
            _nonCritical.KeyState = SoftKeyStates.NONE;
            _nonCritical.LabelText1 = "Non-Critical";
            _nonCritical.UserEnabled = true;
            _nonCritical.Visible = true;

            /* ***** LimitTypeCritical *****/
            _critical.ButtonData = enumLimitTypeForDVBTH.LimitTypeCritical;
            _critical.ButtonStyle = ImmediateActionStyle.Button;
            _critical.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _critical.Enabled = true;
            _critical.HelpContext = 9037;
            _critical.KeyState = SoftKeyStates.NONE;
            _critical.LabelText1 = "Critical";
            _critical.UserEnabled = true;
            _critical.Visible = true;

            // The keys are added in the same order as they appear in the one-of-N list.
            Add(_manual);
            Add(_nonCritical);
            Add(_critical);

            this.Title = "Limit Type";
            this.HelpContext = 9037;

        }
        #endregion

        #region - Radio BW limit
        private void OnRadioBwChanged(object sender, EventArgs ea)
        {
            IEnumParameter radioBW = sender as IEnumParameter;

            // Events whose sender is not an enum parameter are ignored.
            if (radioBW == null) return;

            StateFactoryDigitalVideoModeSetup.enumRadioBW r = (StateFactoryDigitalVideoModeSetup.enumRadioBW)radioBW.Value;

            // For example, 5 MHz disables Non-Critical and Critical, while any other bandwidth
            // turns both back on.
            if (r == StateFactoryDigitalVideoModeSetup.enumRadioBW.Bandwidth_5MHz || r == StateFactoryDigitalVideoModeSetup.enumRadioBW.Bandwidth_6MHz)
            {
                _nonCritical.Enabled = false;
                _critical.Enabled = false;
            }
            else
            {
                _nonCritical.Enabled = true;
                _critical.Enabled = true;
            }
        }
        #endregion
    }
}
