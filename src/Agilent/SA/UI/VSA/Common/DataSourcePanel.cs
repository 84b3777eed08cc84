/*
 * Offers a choice between live RF input and recorded playback as the data source. Two one-of-N
 * selection keys sit on the panel with a blank key between them. A single list binds both keys to
 * the PlaybackOn parameter: choosing _rf writes false and choosing _rec writes true.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Measurements.VSA;
using System.Collections.Generic;
using System.Resources;
using Agilent.SA.UI.VSA;

namespace Agilent.SA.UI.VSA.Common
{
    internal class DataSourcePanel : VsaPanelBase
    {
        public DataSourcePanel(IDataDictionary dic) : base(dic) {}
        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = this.ResourceMgr;

         // RF
            _rf.ButtonStyle = ImmediateActionStyle.Normal;
            // The button data is the value the bound PlaybackOn parameter takes when this key is
            // chosen. RF means playback off.
            _rf.ButtonData = false;
            Add(_rf);

            AddBlankKey();
            
         // REC
            _rec.ButtonStyle = ImmediateActionStyle.Normal;
            _rec.ButtonData = true;
            Add(_rec);

         // OneOf List
            OneOfNInfoList _rfRecList = new OneOfNInfoList();
            // The order of the list follows the key order on the panel. Binding the list to
            // PlaybackOn lets the parameter value choose which of the two keys is shown as
            // selected.
            _rfRecList.AddRange(new ISoftKeyInfo[] { _rf, _rec });
            _rfRecList.BindParameter = _dataDictionary[NameStringRecord.PlaybackOn] as IParameter;
            OneOfNInfoListCollection.Add(_rfRecList);
        }

        /// <summary>
        /// A new ResourceManager is built on every read, and it reads strings from
        /// InputOutputPanel's resources, not from this panel's own.
        /// </summary>
        protected ResourceManager ResourceMgr { get { return new ResourceManager(typeof(InputOutputPanel)); } }
        
        IOneOfNSelectionSoftKeyInfo _rf, _rec;
    } // DataSourcePanel
} // namespace
