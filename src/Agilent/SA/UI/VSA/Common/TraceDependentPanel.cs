namespace Agilent.SA.UI.VSA.Common
{

using Text = System.Text;
using Res=System.Resources;

using Data = Keysight.SA.Data;
using App = Agilent.SA.Application;
using AppCommon = Agilent.SA.AppCommon;
using VSA =  Agilent.SA.Measurements.VSA;

/// <summary>The base class for VSA soft panel that are trace dependent.</summary>
public abstract class TraceDependentPanel : VsaPanelBase
{
   /// <summary>Initializes a new instance of the <see cref="TraceDependentPanel"/> class.</summary>
   public TraceDependentPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
      : base(data)
   {
   }

   /// <summary>Initializes a new instance of the <see cref="TraceDependentPanel"/> class.</summary>
   public TraceDependentPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
      : base(data, args)
   {
   }

   /// <summary>Connects event handlers.</summary>
   protected override void ConnectEvents()
   {
      base.ConnectEvents();

      if (_dataDictionary != null)
      {
         var traceNum = _dataDictionary[VSA.NameStringTraces.ActiveTrace] as Data.IIntParameter;
         // This assumes ActiveTrace exists as an int parameter. If it is missing, this line
         // throws, while DisconnectEvents skips the missing case.
         traceNum.AfterValueChanged += OnActiveTraceChanged;

         // The handler is called immediately so the title shows the current trace number as soon
         // as the panel connects.
         OnActiveTraceChanged(traceNum, null);
      }
   }

   /// <summary>Disconnects the event handlers.</summary>
   protected override void DisconnectEvents()
   {
      base.DisconnectEvents();

      if (_dataDictionary != null)
      {
         var traceNum = _dataDictionary[VSA.NameStringTraces.ActiveTrace] as Data.IIntParameter;
         if (traceNum != null)
         {
            traceNum.AfterValueChanged -= OnActiveTraceChanged;
         }
      }
   }

   /// <summary>Gets the active trace</summary>
   protected VSA.ITraceView ActiveTrc
   {
      // ActiveTrace is 1-based and the trace list is 0-based: trace 1 maps to Traces[0]. Unlike
      // Traces, this does not check Measurement for null.
      get{return Measurement.Traces[ActiveTrcInx-1];}
   }

   /// <summary>Gets the index to the active trace.</summary>
   protected virtual int ActiveTrcInx
   {
      get { return _dataDictionary.SafeGet<Data.IIntParameter>(VSA.NameStringTraces.ActiveTrace).Value; }
   }

   /// <summary>Gets the active trace parameter for a key.</summary>
   protected Data.IParameter TrcKey(string key, int iTrc)
   {
      // The per-trace key is built by KeyTrc with an empty suffix for trace iTrc.
      return _dataDictionary.SafeGet<Data.IParameter>(VSA.TraceStateFactory.KeyTrc(key, iTrc, ""));
   }

   /// <summary>
   /// This overload uses the active trace number.
   /// </summary>
   protected Data.IParameter TrcKey(string key)
   {
      return TrcKey(key, ActiveTrcInx);
   }


   /// <summary>Gets the inx'th parameter that has an array.(key) name.</summary>
   protected Data.IParameter TrcKeyArray(string key, int iTrc)
   {
      return VSA.MeasUtil.StateIndex1(_dataDictionary, key, iTrc);
   }

   /// <summary>
   /// This is the array-style lookup for the active trace. It passes the 1-based number on to
   /// StateIndex1.
   /// </summary>
   protected Data.IParameter TrcKeyArray(string key)
   {
      return TrcKeyArray(key, ActiveTrcInx);
   }

   /// <summary>Handles the event when the active trace changes..</summary>
   /// <param name="sender">The sender.</param>
   /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
   protected virtual void OnActiveTraceChanged(object sender, System.EventArgs e)
   {
      Title = PanelTitle;
   }

   /// <summary>
   /// The key bound to the active function's parameter is marked Selected, and every other key on
   /// the current page is marked Visible. Nothing changes when there is no active function or it
   /// has no selected object.
   /// </summary>
   protected void ResetActiveFunction()
   {
      if (SoftPanel != null && SoftPanel.ActiveFunction != null)
      {
         var activeKeyParam = SoftPanel.ActiveFunction.SelectedObject;
         if (activeKeyParam != null)
         {
            foreach (object softKey in PageInfoList(CurrentPage).Keys)
            {
               var softKeyInfo = softKey as App.ISoftKeyInfo;
               if ((softKeyInfo != null) && (softKeyInfo.SoftKey != null))
               {
                  if (activeKeyParam.Equals(softKeyInfo.SoftKey.SelectedDataParameter))
                  {
                     softKeyInfo.KeyState = AppCommon.SoftKeyStates.Selected;
                  }
                  else
                  {
                     softKeyInfo.KeyState = AppCommon.SoftKeyStates.Visible;
                  }
               }
            }
         }
      }
   }

   /// <summary>Gets the panel title.</summary>
   override protected string PanelTitle
   {
      get
      {
         // The resource key is the panel Name plus "_Title". If that resource is missing or empty,
         // the key itself becomes the title.
         var titleKey = new Text.StringBuilder(Name).Append("_Title").ToString();
         string title = Resources(GetType()).GetString(titleKey);
         if (title == null || title.Length == 0)
         {
            title = titleKey;
         }
         // The title may contain {0}, which takes the 1-based active trace. For example, "Trace
         // {0} Setup" with trace 2 gives "Trace 2 Setup".
         return string.Format(title, ActiveTrcInx);
      }
   }
}
}
