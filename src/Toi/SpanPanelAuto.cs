/*
 * Builds the Span soft panel with a single key bound to the Span numeric parameter. That key is
 * also the panel's active function. CreateKeys fills the key field, and AddKeys then adds the key
 * if it is non-null.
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
    class SpanPanelAuto : SoftPanelInfo
    {
        #region Initializers
        
        public SpanPanelAuto(IDataDictionary data) : this(data, new object[0])
        {
            
        }
        
        public SpanPanelAuto(IDataDictionary data, object[] args) : base(data,args)
        {
            Name = "Span";
            Title = SoftpanelResources.Span;

            CreateKeys(args);            
            AddKeys(args);

 
            HelpContext = ((int)Ids.SpanPanel);
        }
        
        #endregion

        #region KeyCreation

        //************** Declare Ours keys here
       protected IActiveFunctionSoftKeyInfo _Span;


        protected virtual void CreateKeys(object[] args)
        {


            _Span = SoftKeyInfoFactory.CreateInstance(_Span);
            _Span.SetMultilineLabels(SoftpanelResources.Span);
            _Span.HelpContext = ((int)Ids.SpanKey);
            // Position 0 puts the key in the panel's first slot.
            _Span.Position = 0;
            _Span.SelectedDataParameter = _dataDictionary["Span"] as INumericParameter;
			base.ActiveFunction = _Span;


            
           
        }
        
        /// <summary>
        /// No blank key is added when _Span is null, so the panel is then left with no keys.
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            if (null != _Span)
            {
                this.Add(_Span);
            }
        }

        #endregion
        #region EventHandlers
        
        #endregion
    }
}
