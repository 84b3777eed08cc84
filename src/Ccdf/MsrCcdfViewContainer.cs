using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Ccdf
{
   /// <summary>
   /// This class implements a CCDF View Container.
   /// </summary>
   public class MsrCcdfViewContainer : CcdfViewContainer
   {
      private SoftPanelActivationInfo FreqPanelActiveInfo { get; set; }
      #region Constructors
      /// <summary>
      /// Create a CCDF view container.
      /// </summary>
      /// <param name="theMeas">the measurement</param>
      /// <param name="parentView">the parent of this CCDF view container</param>
      public MsrCcdfViewContainer(IMeasurement theMeas, IApplicationView parentView)
         : base(theMeas, parentView)
      {
         // The frequency panel is the default panel, and it is also what the Frequency key opens,
         // using the same activation object.
         FreqPanelActiveInfo = new SoftPanelActivationInfo(typeof(MsrFreqPanelInfo), true);
         this.DefaultPanel = FreqPanelActiveInfo;
      }
      #endregion

      protected override void ProcessTriggerKey()
      {
         // The trigger panel opens with three extra true flags; their meaning is set by
         // SoftPanelActivationInfo.
         PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), true, true, true));
      }

      protected override void ProcessFrequencyKey()
      {
          PanelBase.SetContext(FreqPanelActiveInfo);
      }
   }

} // namespace
