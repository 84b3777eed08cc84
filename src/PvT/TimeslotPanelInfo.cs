/*
 * Builds the timeslot-length soft-key panel: two one-of-N keys whose button data are the
 * GsmTimeSlotLength values Tslot156_25 and Tslot157, grouped into a list bound to the
 * PvT_TimeSlotLength dictionary parameter. Key text comes from a resource table, and help contexts
 * depend on the measurement mode of the PvTMeasurement passed as the first argument.
 */
using System;
using System.Text;
using System.Reflection;
using System.Resources;
using Keysight.SA.Data;
using IO = Agilent.SA.IO;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using ApplicationFramework = Agilent.UXD.Framework.ApplicationFramework;
using Agilent.SA.IO;
using U = Agilent.SA.Utils;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.PvT
{
    public class TimeslotPanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo _all156_25;
        IOneOfNSelectionSoftKeyInfo _157or156;

		public TimeslotPanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // This must run first, because it creates the two keys that the one-of-N list below is
            // built from.
            InitializePanel();

            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] {_all156_25, _157or156 });
            list.BindParameter = dic["PvT_TimeSlotLength"] as IParameter;
            this.OneOfNInfoListCollection.Add(list);

            // args needs at least one element. If that element is not a PvTMeasurement, the cast
            // yields null and the panel keeps its default help contexts, which is also what
            // happens for any mode other than PvTWimax and PvTGprs.
            PvTMeasurement _pvt = args[0] as PvTMeasurement;
            if (_pvt != null)
            { 
                switch (_pvt.m_MeasMode)
                {
                    case MeasMode.PvTWimax:
                        this.HelpContext = 15031;
                        _all156_25.HelpContext = 15031;
                        _157or156.HelpContext = 15031;
                        break;
                    case MeasMode.PvTGprs:
                        this.HelpContext = 11531;
                        _all156_25.HelpContext = 11531;
                        _157or156.HelpContext = 11531;
                        break;
                }
            }
		}

        private void InitializePanel()
        {
            ResourceManager _ResourceManager = new ResourceManager("Agilent.SA.MeasPresentation.PvT.PvTWimax.SoftpanelInfos.Resources.TimeslotPanelInfo", System.Reflection.Assembly.GetExecutingAssembly());

            _all156_25 = SoftKeyInfoFactory.CreateInstance(_all156_25);
            _157or156 = SoftKeyInfoFactory.CreateInstance(_157or156);

            // Resource entries are looked up under a per-key prefix. The assignments that follow
            // run later, so they override any property the resource also set.
            _all156_25.SetPropertiesFromResource("Timeslot._all156_25.", _ResourceManager);
            _157or156.SetPropertiesFromResource("Timeslot._157or156.", _ResourceManager);

            _all156_25.ButtonStyle = ImmediateActionStyle.Plain;
            _all156_25.Enabled = true;
            _all156_25.KeyState = SoftKeyStates.Normal;
            _all156_25.Name = "_all156_25";
            _all156_25.UserEnabled = false;
            _all156_25.Visible = true;
            _all156_25.ButtonData = GsmTimeSlotLength.Tslot156_25;
            _all156_25.Click = new EventHandler(OnClick);

            _157or156.ButtonStyle = ImmediateActionStyle.Plain;
            _157or156.Enabled = true;
            _157or156.KeyState = SoftKeyStates.Normal;
            _157or156.Name = "_157or156";
            _157or156.UserEnabled = false;
            _157or156.Visible = true;
            _157or156.ButtonData = GsmTimeSlotLength.Tslot157;
            _157or156.Click = new EventHandler(OnClick);

            this.Add(_all156_25);
            this.Add(_157or156);
            // Five blank keys follow the two timeslot keys, filling seven key positions.
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();
            this.AddBlankKey();

            this.Title = _ResourceManager.GetString("Timeslot.Title");
            this.Name = "TimeslotPanel";
        }

        /// <summary>
        /// Both keys share this click handler.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            this.Previous();
        }
    }
}
