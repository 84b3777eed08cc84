/*
 * Builds the softkey panel for editing one ACP offset of the active trace, with the offset chosen
 * by the integer passed as the first constructor argument. InitializePanel adds the keys once.
 * Each OnActiveTraceChanged then repoints them at that offset's entries in the active trace's
 * parameter arrays, first clearing any active function still aimed at the previous entries. The
 * title is a resource format string filled with the trace number and the offset letter.
 */
using System;
using System.Resources;
using System.Text;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
    using SoftPanel = Agilent.SA.AppCommon.SoftPanel;
   public class AcpOffsetPanel : TraceDependentPanel
   {
      /// <summary>
      /// Zero-based offset index used to index every parameter array and the "ABCDE" title letters,
      /// so it must lie in 0..4 for the title to resolve.
      /// </summary>
      private int _offset;

      private IActiveFunctionSoftKeyInfo _offsetFreq;
      private IActiveFunctionSoftKeyInfo _offsetBW;

      private IActiveFunctionSoftKeyInfo _offsetAlpha;

      private IActiveFunctionSoftKeyInfo _acpLimit;

      public AcpOffsetPanel(IDataDictionary data, object[] args)
      : base(data, args)
      {
         // args[0] must be a boxed int, such as the { 0 } to { 4 } arrays the offsets menu passes;
         // any other type makes this cast throw.
         _offset = (int)args[0];
      }

      protected override void InitializePanel()
      {
         base.InitializePanel();
         HelpContext = 25819;

         ResourceManager resMgr = ResourceMgr;
         Int32 trc = ActiveTrcInx;

         _offsetFreq.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
         _offsetFreq.HelpContext = 25820;
         Add(_offsetFreq);

         _offsetBW.ButtonStyle = ActiveFunctionStyle.NonActive;
         _offsetBW.HelpContext = 25821;
         Add(_offsetBW);

         // A derived panel can return false from ShowAlphaKey to leave the alpha key off the
         // panel.
         if (ShowAlphaKey)
         {
            _offsetAlpha.ButtonStyle = ActiveFunctionStyle.NonActive;
            _offsetAlpha.HelpContext = 25822;
            Add(_offsetAlpha);
         }

         _acpLimit.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
         _acpLimit.HelpContext = 25823;
         Add(_acpLimit);
      }

      protected ResourceManager ResourceMgr
      {
         get
         {
            return new ResourceManager(typeof(TraceDetectorPanel));
         }
      }

      protected virtual bool ShowAlphaKey { get { return true; } }

      protected override void OnActiveTraceChanged(object sender, EventArgs e)
      {
         base.OnActiveTraceChanged(sender, e);

         Int32 iTrc = ActiveTrcInx;
         // ActiveTrcInx is one-based while the name tables are zero-based, so trace 1 reads entry
         // 0.
         iTrc--;

         SoftPanel softPanel = (SoftPanel)SoftPanel;

         // Workaround if the function is off
         if (softPanel.ActiveFunction != null)
         {
            // The active function is cleared and reset only when it is editing one of this panel's
            // current parameters, because the keys are about to point at another trace's
            // parameters.
            if ((softPanel.ActiveFunction.SelectedObject == _offsetFreq.SelectedDataParameter)
             || (softPanel.ActiveFunction.SelectedObject == _offsetBW.SelectedDataParameter)
             || (softPanel.ActiveFunction.SelectedObject == _offsetAlpha.SelectedDataParameter)
             || (softPanel.ActiveFunction.SelectedObject == _acpLimit.SelectedDataParameter))
            {
               softPanel.ActiveFunction.SelectedObject = null;
               softPanel.ResetActiveFunction();
            }
         }

         String name = NameStringAcp.AcpOnArray[iTrc];
         IBooleanParameterArray acpOnArray = _dataDictionary[name] as IBooleanParameterArray;
         // The frequency key carries both the offset's on/off state and its frequency; the limit
         // key below likewise carries a limit value and a limit-on flag.
         _offsetFreq.SelectedBooleanParameter = acpOnArray[_offset];

         name = NameStringAcp.AcpOffsetArray[iTrc];
         IFrequencyParameterArray freqArray = _dataDictionary[name] as IFrequencyParameterArray;
         _offsetFreq.SelectedDataParameter = freqArray[_offset];

         name = NameStringAcp.AcpBwArray[iTrc];
         freqArray = _dataDictionary[name] as IFrequencyParameterArray;
         _offsetBW.SelectedDataParameter = freqArray[_offset];

         name = NameStringAcp.AcpAlphaArray[iTrc];
         IDoubleParameterArray alphaArray = _dataDictionary[name] as IDoubleParameterArray;
         _offsetAlpha.SelectedDataParameter = alphaArray[_offset];

         name = NameStringAcp.AcpLimitsArray[iTrc];
         alphaArray = _dataDictionary[name] as IDoubleParameterArray;
         _acpLimit.SelectedDataParameter = alphaArray[_offset];

         name = NameStringAcp.AcpLimitsOnArray[iTrc];
         acpOnArray = _dataDictionary[name] as IBooleanParameterArray;
         _acpLimit.SelectedBooleanParameter = acpOnArray[_offset];
      }

      protected override String PanelTitle
      {
         get
         {
            String key = new StringBuilder(Name).Append("_Title").ToString();
            String label = ResourceMgr.GetString(key);

            // A missing or empty resource falls back to the key itself as the format string.
            if ((label == null) || (label.Length == 0))
               label = key;

            String offsetsLabels = "ABCDE";
            // For example, trace 2 with _offset 2 passes 2 and "C" to the format placeholders {0}
            // and {1}.
            return String.Format(label, ActiveTrcInx, offsetsLabels.Substring(_offset, 1));
         }
      }
   }
}
