namespace Agilent.SA.UI.VSA.Common
{

using Text = System.Text;
using Res=System.Resources;

using App = Agilent.SA.Application;
using Data = Keysight.SA.Data;
using VSA =  Agilent.SA.Measurements.VSA;

/// <summary>The base class for VSA soft panels.</summary>
public abstract class VsaPanelBase : App.VsaSoftPanelInfo
{
   /// <summary>Initializes a new instance of the <see cref="VsaPanelBase"/> class.</summary>
   public VsaPanelBase(Agilent.SA.InstInterfaces.IDataDictionary data)
         : base(data)
   {
   }

   /// <summary>Initializes a new instance of the <see cref="VsaPanelBase"/> class.</summary>
   public VsaPanelBase(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
      : base(data, args)
   {
   }

   /// <summary>Gets the measurement for the panel.</summary>
   protected VSA.IVsaMeasurementBase Measurement
   {
      get
      {
         // This returns null when there is no Application or the current measurement is not a VSA
         // measurement. Callers must check for null.
         if (Application != null)
         {
            return Application.CurrentMeasurement as VSA.IVsaMeasurementBase;
         }
         return null;
      }
   }

   /// <summary>Gets the trace list for the panel.</summary>
   protected VSA.ITraceViewList Traces
   {
      get
      {
         // A null here means there is no VSA measurement at present. Because Measurement is a
         // property, each read evaluates it again.
         if (Measurement != null)
         {
            return Measurement.Traces;
         }
         return null;
      }
   }
}

}
