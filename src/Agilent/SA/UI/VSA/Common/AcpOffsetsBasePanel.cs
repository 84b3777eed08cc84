/*
 * Lists the five ACP offsets A to E of the active trace as branch keys, each opening the panel
 * type given by AcpOffsetPanelType with the offset index as its argument. On every trace change it
 * detaches its value-changed handlers from the previous trace's on, offset and bandwidth arrays,
 * attaches them to the new trace's arrays and rebuilds all five key labels. The handlers then
 * refresh only the label of the offset whose parameter fired. DisconnectEvents detaches the
 * handlers of the last bound trace, and subclasses can override AcpOffsetPanelType to open a
 * different offset panel.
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
   /// <summary>
   /// AcpOffsetsBasePanel is the softkey panel for selecting any of the ACP offsets to modify.
   /// </summary>
   public abstract class AcpOffsetsBasePanel : TraceDependentPanel
   {
      private IBranchSoftKeyInfo _offsetA;
      private IBranchSoftKeyInfo _offsetB;

      private IBranchSoftKeyInfo _offsetC;
      private IBranchSoftKeyInfo _offsetD;
      private IBranchSoftKeyInfo _offsetE;

      /// <summary>
      /// One-based number of the trace whose arrays currently hold this panel's handlers; -1 means
      /// none are bound yet.
      /// </summary>
      private int _lastTrace = -1;

      public AcpOffsetsBasePanel(IDataDictionary data)
      : base(data)
      {
      }

      /// <summary>
      /// The type must accept (IDataDictionary, object[]) with an int at args[0], as AcpOffsetPanel
      /// does, since each branch passes one boxed index.
      /// </summary>
      public virtual Type AcpOffsetPanelType { get { return typeof(AcpOffsetPanel); } }

      protected override void InitializePanel()
      {
         base.InitializePanel();
         Type panelType = AcpOffsetPanelType;

         // _offsetA through E are composite softkeys
         // They are used to popup their associated AcpOffsetPanels
         // depending upon what the user presses on any of the offset buttons.
         // It is a composite softkey, satisfying the interface of a Softkey
         // Branch, SoftPanelActivation type.
         _offsetA.ButtonStyle = BranchStyle.Branch;
         // The index in the args array selects which offset the opened panel edits: 0 for A up to
         // 4 for E.
         _offsetA.BranchContext = new SoftPanelActivationInfo(panelType, new object[] { 0 });
         Add(_offsetA);

         _offsetB.ButtonStyle = BranchStyle.Branch;
         _offsetB.BranchContext = new SoftPanelActivationInfo(panelType, new object[] { 1 });
         Add(_offsetB);

         _offsetC.ButtonStyle = BranchStyle.Branch;
         _offsetC.BranchContext = new SoftPanelActivationInfo(panelType, new object[] { 2 });
         Add(_offsetC);

         _offsetD.ButtonStyle = BranchStyle.Branch;
         _offsetD.BranchContext = new SoftPanelActivationInfo(panelType, new object[] { 3 });
         Add(_offsetD);

         // Offset E
         _offsetE.ButtonStyle = BranchStyle.Branch;
         _offsetE.BranchContext = new SoftPanelActivationInfo(panelType, new object[] { 4 });
         Add(_offsetE);

         // All five branches share one help context.
         int helpContext = 25819;
         _offsetA.HelpContext = helpContext;
         _offsetB.HelpContext = helpContext;
         _offsetC.HelpContext = helpContext;
         _offsetD.HelpContext = helpContext;
         _offsetE.HelpContext = helpContext;
      }

      protected ResourceManager ResourceMgr
      {
         get
         {
            return new ResourceManager(typeof(TraceDetectorPanel));
         }
      }

      protected override void DisconnectEvents()
      {
         // Detaches the handlers so the last trace's parameters stop calling into this panel once
         // it disconnects.
         UnbindParameters(_lastTrace);
         base.DisconnectEvents();
      }

      protected override void OnActiveTraceChanged(object sender, EventArgs e)
      {
         base.OnActiveTraceChanged(sender, e);

         int iTrc = ActiveTrcInx;

         // Unbinding must happen before _lastTrace is overwritten, since it is the only record of
         // which arrays hold the handlers; on the first change _lastTrace is -1 and nothing is
         // unbound.
         UnbindParameters(_lastTrace);
         _lastTrace = iTrc;
         BindParameters(_lastTrace);

         // Five matches the five branch keys, and UpdateLabel indexes keyArray and the parameter
         // arrays with i.
         for (int i = 0; i < 5; i++)
         {
            UpdateLabel(iTrc, i);
         }
      }

      private void BindParameters(int iTrc)
      {
         // Converts the one-based trace number to the zero-based index of the name tables.
         iTrc--;
         String name = NameStringAcp.AcpOnArray[iTrc];
         IBooleanParameterArray acpOnArray = _dataDictionary[name] as IBooleanParameterArray;
         // Every element of each array gets the handler, so a change to any entry raises a label
         // update.
         for (int i = 0; i < acpOnArray.Size; i++)
         {
            acpOnArray[i].AfterValueChanged += AcpOn_ValueChanged;
         }

         name = NameStringAcp.AcpOffsetArray[iTrc];
         IFrequencyParameterArray freqArray = _dataDictionary[name] as IFrequencyParameterArray;
         for (int i = 0; i < freqArray.Size; i++)
         {
            freqArray[i].AfterValueChanged += AcpOffset_ValueChanged;
         }

         name = NameStringAcp.AcpBwArray[iTrc];
         freqArray = _dataDictionary[name] as IFrequencyParameterArray;
         for (int i = 0; i < freqArray.Size; i++)
         {
            freqArray[i].AfterValueChanged += AcpBw_ValueChanged;
         }
      }

      private void UnbindParameters(int iTrc)
      {
         iTrc--;
         // The initial _lastTrace of -1 becomes -2 here and is skipped, as is trace 0; arrays
         // absent from the dictionary are skipped as well.
         if (iTrc >= 0)
         {
            String name = NameStringAcp.AcpOnArray[iTrc];
            IBooleanParameterArray acpOnArray = _dataDictionary[name] as IBooleanParameterArray;
            if (acpOnArray != null)
            {
               for (int i = 0; i < acpOnArray.Size; i++)
               {
                  acpOnArray[i].AfterValueChanged -= AcpOn_ValueChanged;
               }
            }

            name = NameStringAcp.AcpOffsetArray[iTrc];
            IFrequencyParameterArray freqArray = _dataDictionary[name] as IFrequencyParameterArray;
            if (freqArray != null)
            {
               for (int i = 0; i < freqArray.Size; i++)
               {
                  freqArray[i].AfterValueChanged -= AcpOffset_ValueChanged;
               }
            }

            name = NameStringAcp.AcpBwArray[iTrc];
            freqArray = _dataDictionary[name] as IFrequencyParameterArray;
            if (freqArray != null)
            {
               for (int i = 0; i < freqArray.Size; i++)
               {
                  freqArray[i].AfterValueChanged -= AcpBw_ValueChanged;
               }
            }
         }
      }

      private void AcpOn_ValueChanged(Object sender, EventArgs e)
      {
         int iTrc = ActiveTrcInx;
         iTrc--;

         IBooleanParameter acpOn = sender as IBooleanParameter;
         IBooleanParameterArray acpOnArray = _dataDictionary[NameStringAcp.AcpOnArray[iTrc]] as IBooleanParameterArray;

         for (int i = 0; i < acpOnArray.Size; i++)
         {
            // Matches the sender by reference against the active trace's array to find which
            // offset changed; a sender not found there updates nothing.
            if (acpOn == acpOnArray[i])
            {
               // UpdateLabel expects a one-based trace number, hence the +1 after the earlier
               // decrement.
               UpdateLabel(iTrc + 1, i);
               return;
            }
         }
      }

      private void AcpOffset_ValueChanged(Object sender, EventArgs e)
      {
         int iTrc = ActiveTrcInx;
         iTrc--;

         IFrequencyParameter acpOffset = sender as IFrequencyParameter;
         IFrequencyParameterArray offsetArray = _dataDictionary[NameStringAcp.AcpOffsetArray[iTrc]] as IFrequencyParameterArray;

         for (int i = 0; i < offsetArray.Size; i++)
         {
            if (acpOffset == offsetArray[i])
            {
               UpdateLabel(iTrc + 1, i);
               return;
            }
         }
      }

      private void AcpBw_ValueChanged(Object sender, EventArgs e)
      {
         int iTrc = ActiveTrcInx;
         iTrc--;

         IFrequencyParameter acpOffset = sender as IFrequencyParameter;
         IFrequencyParameterArray offsetArray = _dataDictionary[NameStringAcp.AcpBwArray[iTrc]] as IFrequencyParameterArray;

         for (int i = 0; i < offsetArray.Size; i++)
         {
            if (acpOffset == offsetArray[i])
            {
               UpdateLabel(iTrc + 1, i);
               return;
            }
         }
      }

      /// <summary>
      /// Writes one offset's label across two text lines: SupplementalText gets "[", the on or off
      /// resource string, ", ", the formatted offset frequency and a comma, and SupplementalText2
      /// gets the formatted bandwidth and "]". The _acpOn_LeftLabel string is used when the offset
      /// is on and _acpOn_RightLabel when it is off. The offset must be 0..4 to index keyArray.
      /// </summary>
      private void UpdateLabel(int iTrc, int offset)
      {
         ResourceManager resMgr = ResourceMgr;
         IBranchSoftKeyInfo[] keyArray = new IBranchSoftKeyInfo[]
         {
            _offsetA,
            _offsetB,
            _offsetC,
            _offsetD,
            _offsetE
         };
         StringBuilder label = new StringBuilder("[", 20);
         // Both callers pass a one-based trace number, which is made zero-based here for the name
         // tables.
         iTrc--;
         IBooleanParameterArray acpOnArray = _dataDictionary[NameStringAcp.AcpOnArray[iTrc]] as IBooleanParameterArray;
         if (acpOnArray[offset].Value == true)
         {
            label.Append(ResString(resMgr, "_acpOn_LeftLabel"));
         }
         else
         {
            label.Append(ResString(resMgr, "_acpOn_RightLabel"));
         }
         label.Append(", ");

         IFrequencyParameterArray freqArray = _dataDictionary[NameStringAcp.AcpOffsetArray[iTrc]] as IFrequencyParameterArray;
         label.Append(UiUtils.FormatFreq((double)freqArray[offset].Value));
         label.Append(",");

         keyArray[offset].SupplementalText = label.ToString();

         label = new StringBuilder(20);
         freqArray = _dataDictionary[NameStringAcp.AcpBwArray[iTrc]] as IFrequencyParameterArray;
         label.Append(UiUtils.FormatFreq((double)freqArray[offset].Value));
         label.Append("]");

         keyArray[offset].SupplementalText2 = label.ToString();
      }
   }
}
