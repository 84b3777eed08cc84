/*
 * Builds the Trace/Det soft panel with two selection keys, Clear Write and Max Hold, grouped in a
 * OneOfNInfoList bound to the Trace Type parameter. Each key stores its TraceType value as
 * ButtonData. AddKeys registers the group with the panel first and then adds the keys themselves.
 * No active function is set.
 */
using System;

using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Toi
{
    class TraceDetPanelAuto : SoftPanelInfo
    {
        #region Initializers

        public TraceDetPanelAuto(IDataDictionary data) : this(data, new object[0])
        {
        }
        
        public TraceDetPanelAuto(IDataDictionary data, object[] args) : base(data,args)
        {
            Name = "TraceDet";
            Title = "Trace/Det";

            CreateKeys(args);            
            AddKeys(args);

            HelpContext = ((int)Ids.TraceDetPanel);
        }
        
        #endregion
        #region KeyCreation

        //************** Declare Ours keys here
        protected OneOfNInfoList _TraceType;
        protected IOneOfNSelectionSoftKeyInfo _ClearWrite;
        protected IOneOfNSelectionSoftKeyInfo _MaxHold;

       
        protected virtual void CreateKeys(object[] args)
        {
            _TraceType = new OneOfNInfoList();  
            // The group binds to Trace Type. Each member's ButtonData holds the TraceType value
            // that the group links to that key.
            _TraceType.BindParameter = _dataDictionary["Trace Type"] as IParameter;
   
            _ClearWrite = SoftKeyInfoFactory.CreateInstance(_ClearWrite);
            _ClearWrite.LabelText1 = "Clear Write";
            _ClearWrite.HelpContext = ((int)Ids.ClearWriteKey);
            // Position is the enum value plus one, so the key slots follow the TraceType ordering.
            // For example, an enum value of 0 gives Position 1.
            _ClearWrite.Position = ((int)TraceType.ClearWrite) + 1;
            _ClearWrite.ButtonStyle = ImmediateActionStyle.Automatic;
            _ClearWrite.ButtonData = TraceType.ClearWrite;
            _TraceType.Add(_ClearWrite);

            _MaxHold = SoftKeyInfoFactory.CreateInstance(_MaxHold);
            _MaxHold.LabelText1 = "Max Hold";
            _MaxHold.HelpContext = ((int)Ids.MaxHoldKey);
            // Max Hold uses the same value-plus-one rule, so its slot moves if the TraceType
            // ordering changes.
            _MaxHold.Position = ((int)TraceType.MaxHold)+1;
            _MaxHold.ButtonStyle = ImmediateActionStyle.Automatic;
            _MaxHold.ButtonData = TraceType.MaxHold;
            _TraceType.Add(_MaxHold);   

        }
        
        protected virtual void AddKeys(object[] args)
        {
            // The selection group is registered before the keys are added. The keys are then both
            // members of the group and ordinary entries on the panel.
            this.OneOfNInfoListCollection.Add(_TraceType);

            if (_ClearWrite != null)
            {
                this.Add(_ClearWrite);
            }

            if (_MaxHold != null)
            {
                this.Add(_MaxHold);
            }  
           
            
            
        }

        #endregion
        #region EventHandlers
        
        #endregion
    }
}
