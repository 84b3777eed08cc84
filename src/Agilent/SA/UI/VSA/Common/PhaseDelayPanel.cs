/*
 * Offers three keys for the active trace's phase offset, unwrap reference and aperture. On every
 * trace change each key is bound to that trace's element of a shared parameter array. Unlike the
 * ACP panels, which pick a differently named array per trace, these arrays have one fixed name and
 * are indexed by trace.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
   internal class PhaseDelayPanel : TraceDependentPanel
   {
      private IActiveFunctionSoftKeyInfo _phaseOffset;
      private IActiveFunctionSoftKeyInfo _unwrapRef;
      private IActiveFunctionSoftKeyInfo _aperture;

      public PhaseDelayPanel(IDataDictionary data)
      : base(data)
      {
      }

      protected override void InitializePanel()
      {
         base.InitializePanel();
         ResourceManager resMgr = ResourceMgr;

         HelpContext = 25895;

         _phaseOffset.ButtonStyle = ActiveFunctionStyle.NonActive;
         _phaseOffset.HelpContext = 25810;
         Add(_phaseOffset);

         _unwrapRef.ButtonStyle = ActiveFunctionStyle.NonActive;
         _unwrapRef.HelpContext = 25811;
         Add(_unwrapRef);

         _aperture.ButtonStyle = ActiveFunctionStyle.NonActive;
         _aperture.HelpContext = 25812;
         Add(_aperture);
      }

      protected ResourceManager ResourceMgr
      {
         get
         {
            // A new ResourceManager over TraceDetectorPanel's resources is created on each read.
            return new ResourceManager(typeof(TraceDetectorPanel));
         }
      }

      protected override void OnActiveTraceChanged(object sender, EventArgs e)
      {
         base.OnActiveTraceChanged(sender, e);

         int trc = ActiveTrcInx;
         // ActiveTrcInx is one-based, so trace 1 reads element 0 of each array.
         trc--;

         IDoubleParameterArray parmArray = _dataDictionary[NameStringTrace.PhsOffset] as IDoubleParameterArray;
         _phaseOffset.SelectedDataParameter = parmArray[trc];

         parmArray = _dataDictionary[NameStringTrace.UnwrapRef] as IDoubleParameterArray;
         _unwrapRef.SelectedDataParameter = parmArray[trc];

         parmArray = _dataDictionary[NameStringTrace.Aperture] as IDoubleParameterArray;
         _aperture.SelectedDataParameter = parmArray[trc];
      }
   }
}
