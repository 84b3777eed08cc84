/*
 * Renders a 40-slot table of per-slot MER values and logical-channel labels inside a CMMBMERvsTS
 * metrics box, reading every input by name from the measurement's data dictionary. The constructor
 * builds the child box and binds the dictionary. ControlActivate and ControlInactivate are called
 * in pairs to attach and detach the DirtyMarker listener, which toggles the box's dirty marker
 * through a queued delegate. DrawResults is the refresh path: it derives slot labels from
 * LCH_Number, LCH_Length and LCH_Start, fills the MER cells from the MERvsSlot list, and sets
 * border visibility from two annotation flags. The state these paths share is the data dictionary
 * and the child metrics box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Commands;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
   /// <summary>
   /// Displays MER vs Slot in a metrics box
   /// </summary>
   [DesignerCategory("")]
   public class MERvsSlotResult : ResultControl
   {
      /// <summary>
      /// Measurement handed in by the owning view; in the shown code it is only used in the
      /// constructor to obtain its data dictionary.
      /// </summary>
      private IMeasurement m_ParentMeas;
      private CMMBEvmViewContainer m_ParentDisplay;
      /// <summary>
      /// Child metrics box whose PLCH0–PLCH39 channel labels, MER0–MER39 value labels, DirtyMarker
      /// and m_Border this control writes to; it is created in InitializeComponent, so it is null
      /// before that call.
      /// </summary>
      private Agilent.SA.Graph.DigitalVideo.CMMBEvm.CMMBMERvsTS m_MERvsTSResult;   
      /// <summary>
      /// Dictionary every parameter is fetched from by name: DirtyMarker, TriggerSource,
      /// InvalidLCH, EVM Meas Type, IsFrameSync, LCH_Number, LCH_Length, LCH_Start, MERvsSlot,
      /// ScreenAnnotState and SystemAnnotations.
      /// </summary>
      private Agilent.SA.InstInterfaces.IDataDictionary m_data;

      /// <summary>
      /// Built by MERvsSlotView.InitializeComponent, which passes along the measurement and view
      /// container it was given.
      /// </summary>
      public MERvsSlotResult(IMeasurement parent, CMMBEvmViewContainer display)
      {
         // Must come first, because it creates m_MERvsTSResult, which is assigned to
         // DefaultMetrics at the end of this constructor and would otherwise still be null.
         InitializeComponent();

         m_ParentMeas = parent;
         m_ParentDisplay = display;
         // The dictionary reference is cached once here; every later lookup in this class goes
         // through this field rather than back through the measurement.
         m_data = m_ParentMeas.DataDictionary;
            
         //  Default Metrics
         DefaultMetrics = m_MERvsTSResult;
      }

      #region Component Designer
      /// <summary>
      /// Creates the child metrics box at the same 840x640 size as this control and the inherited
      /// _border, with a black metrics background and white, aqua, red and yellow text colours,
      /// then adds it as a child control. The two SetChildIndex calls leave _border at index 0, the
      /// front of the z-order, so the border is drawn over the metrics box. Layout is suspended
      /// while properties are set and resumed without forcing an immediate layout pass.
      /// </summary>
      private void InitializeComponent()
      {
         this.m_MERvsTSResult = new Agilent.SA.Graph.DigitalVideo.CMMBEvm.CMMBMERvsTS();
         this.SuspendLayout();
         // 
         // _border
         // 
         this._border.Size = new System.Drawing.Size(840, 640);
         // 
         // m_MERvsTSResult
         // 
         this.m_MERvsTSResult.AnnotationOn = true;
         this.m_MERvsTSResult.BackColor = System.Drawing.SystemColors.ControlText;
         this.m_MERvsTSResult.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
         this.m_MERvsTSResult.Location = new System.Drawing.Point(3, 3);
         this.m_MERvsTSResult.MetricsAquaColor = System.Drawing.Color.Aqua;
         this.m_MERvsTSResult.MetricsBackColor = System.Drawing.Color.Black;
         this.m_MERvsTSResult.MetricsRedColor = System.Drawing.Color.Red;
         this.m_MERvsTSResult.MetricsTextColor = System.Drawing.Color.White;
         this.m_MERvsTSResult.MetricsWhiteColor = System.Drawing.Color.White;
         this.m_MERvsTSResult.MetricsYellowColor = System.Drawing.Color.Yellow;
         this.m_MERvsTSResult.Name = "m_MERvsTSResult";
         this.m_MERvsTSResult.Size = new System.Drawing.Size(840, 640);
         this.m_MERvsTSResult.TabIndex = 1;
         this.m_MERvsTSResult.Theme = Agilent.SA.Types.Themes.None;

         // 
         // MERvsSlotResult
         // 
         this.BackColor = System.Drawing.SystemColors.ControlText;
         this.Controls.Add(this.m_MERvsTSResult);
         this.Name = "MERvsSlotResult";
         this.Size = new System.Drawing.Size(840, 640);
         this.Controls.SetChildIndex(this.m_MERvsTSResult, 0);
         this.Controls.SetChildIndex(this._border, 0);
         this.ResumeLayout(false);
      }
      #endregion


      /// <summary>
      /// Subscribes the handler to DirtyMarker and then calls it once directly, so the marker
      /// matches the current value at once instead of only after the next change. Each call adds
      /// another subscription, so it is balanced by ControlInactivate; MERvsSlotView calls the two
      /// from its Activate and InActivate overrides.
      /// </summary>
      public void ControlActivate()
      {
         Keysight.SA.Data.IBooleanParameter dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
         dirtyMarker.AfterValueChanged += this.dirtyMarker_ValueChanged;
         dirtyMarker_ValueChanged(this, EventArgs.Empty);
      }

      /// <summary>
      /// Detaches the handler added by ControlActivate, so later DirtyMarker changes no longer
      /// update this control while its view is inactive.
      /// </summary>
      public void ControlInactivate()
      {
         Keysight.SA.Data.IBooleanParameter dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
         dirtyMarker.AfterValueChanged -= this.dirtyMarker_ValueChanged;
      }

      /// <summary>
      /// Draw Results
      /// </summary>
      public void DrawResults()
      {           
         // Each call rebuilds the whole table in a fixed order: background colour first, then the
         // 40 channel labels, then the 40 MER cells, then border visibility.
         UpdateColors();

         // One label per slot, indices 0–39 matching PLCH0–PLCH39; every slot starts as --- and
         // keeps it unless the channel layout below claims it.
         string[] CommonLCH = new string[40];
         for (int i = 0; i < 40; i++)
         {
            CommonLCH[i] = "---";
         }
         // Channel labels are derived only when the trigger source is not Free and the InvalidLCH
         // flag is clear; otherwise all 40 labels stay ---.
         if ((!m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("TriggerSource").Value.Equals(Agilent.SA.Types.TriggerSource.Free))
            && (!m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("InvalidLCH").Value))
         {
            // Inside that, a CCDF measurement type also needs IsFrameSync true, while any other
            // type goes ahead whatever the frame sync. The MER blanking further down uses the
            // opposite of these checks but not the trigger-source check, so with a Free trigger
            // MER values can be shown beside --- labels.
            if ((!m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.MeasType_CCDF))
               ||(m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsFrameSync").Value == true))
            {    
               // Fetched with the untyped SafeGet and cast with as; the two arrays are indexed by
               // channel number in the loop below.
               Keysight.SA.Data.IIntParameter lchnum = m_data.SafeGet("LCH_Number") as Keysight.SA.Data.IIntParameter;

               Keysight.SA.Data.IIntParameterArray lchlen = m_data.SafeGet("LCH_Length") as Keysight.SA.Data.IIntParameterArray;
               Keysight.SA.Data.IIntParameterArray lchstart = m_data.SafeGet("LCH_Start") as Keysight.SA.Data.IIntParameterArray;
               // Whenever this branch runs, slot 0 reads CLCH, whatever LCH_Start holds.
               CommonLCH[0] = "CLCH";
               // Running total of the lengths of channels 1 up to the current one.
               int tmppos = 0;
               // Entry 0 of LCH_Length and LCH_Start is never read here; channels 1 to
               // LCH_Number-1 are labelled SLCH0, SLCH1 and so on, the label number being the
               // channel index minus one. With LCH_Number at 1 or less the loop body never runs
               // and only slot 0 is labelled.
               for (int i = 1; i < lchnum.Value; i++)
               {
                  tmppos = tmppos + lchlen[i].Value;
                  // A channel is labelled only while the cumulative length of channels so far
                  // stays at or under 39; once the total passes 39, that channel and, for
                  // non-negative lengths, every later one is skipped. Example: lengths 4 and 5
                  // with starts 1 and 5 give totals 4 and 9, so slots 1–4 read SLCH0 and slots 5–9
                  // read SLCH1.
                  if (tmppos <= 39)
                  {
                     // Writes the label into slots LCH_Start[i] through
                     // LCH_Start[i]+LCH_Length[i]-1; if a later channel overlaps an earlier one,
                     // the later label overwrites the earlier one in the shared slots.
                     for (int j = lchstart[i].Value; j < (lchstart[i].Value + lchlen[i].Value); j++)
                     {
                        CommonLCH[j] = "SLCH" + (i - 1).ToString();
                     }
                  }
               }
            }
         }
         // All 40 labels are copied to the box on every call, so labels from an earlier layout are
         // replaced by --- whenever the branch above is skipped.
         this.m_MERvsTSResult.PLCH0.Text = CommonLCH[0];
         this.m_MERvsTSResult.PLCH1.Text = CommonLCH[1];
         this.m_MERvsTSResult.PLCH2.Text = CommonLCH[2];
         this.m_MERvsTSResult.PLCH3.Text = CommonLCH[3];
         this.m_MERvsTSResult.PLCH4.Text = CommonLCH[4];
         this.m_MERvsTSResult.PLCH5.Text = CommonLCH[5];
         this.m_MERvsTSResult.PLCH6.Text = CommonLCH[6];
         this.m_MERvsTSResult.PLCH7.Text = CommonLCH[7];
         this.m_MERvsTSResult.PLCH8.Text = CommonLCH[8];
         this.m_MERvsTSResult.PLCH9.Text = CommonLCH[9];
         this.m_MERvsTSResult.PLCH10.Text = CommonLCH[10];
         this.m_MERvsTSResult.PLCH11.Text = CommonLCH[11];
         this.m_MERvsTSResult.PLCH12.Text = CommonLCH[12];
         this.m_MERvsTSResult.PLCH13.Text = CommonLCH[13];
         this.m_MERvsTSResult.PLCH14.Text = CommonLCH[14];
         this.m_MERvsTSResult.PLCH15.Text = CommonLCH[15];
         this.m_MERvsTSResult.PLCH16.Text = CommonLCH[16];
         this.m_MERvsTSResult.PLCH17.Text = CommonLCH[17];
         this.m_MERvsTSResult.PLCH18.Text = CommonLCH[18];
         this.m_MERvsTSResult.PLCH19.Text = CommonLCH[19];
         this.m_MERvsTSResult.PLCH20.Text = CommonLCH[20];
         this.m_MERvsTSResult.PLCH21.Text = CommonLCH[21];
         this.m_MERvsTSResult.PLCH22.Text = CommonLCH[22];
         this.m_MERvsTSResult.PLCH23.Text = CommonLCH[23];
         this.m_MERvsTSResult.PLCH24.Text = CommonLCH[24];
         this.m_MERvsTSResult.PLCH25.Text = CommonLCH[25];
         this.m_MERvsTSResult.PLCH26.Text = CommonLCH[26];
         this.m_MERvsTSResult.PLCH27.Text = CommonLCH[27];
         this.m_MERvsTSResult.PLCH28.Text = CommonLCH[28];
         this.m_MERvsTSResult.PLCH29.Text = CommonLCH[29];
         this.m_MERvsTSResult.PLCH30.Text = CommonLCH[30];
         this.m_MERvsTSResult.PLCH31.Text = CommonLCH[31];
         this.m_MERvsTSResult.PLCH32.Text = CommonLCH[32];
         this.m_MERvsTSResult.PLCH33.Text = CommonLCH[33];
         this.m_MERvsTSResult.PLCH34.Text = CommonLCH[34];
         this.m_MERvsTSResult.PLCH35.Text = CommonLCH[35];
         this.m_MERvsTSResult.PLCH36.Text = CommonLCH[36];
         this.m_MERvsTSResult.PLCH37.Text = CommonLCH[37];
         this.m_MERvsTSResult.PLCH38.Text = CommonLCH[38];
         this.m_MERvsTSResult.PLCH39.Text = CommonLCH[39];

         // Per-slot MER values, one per slot in the same 0–39 order as the channel labels.
         Keysight.SA.Data.SAListParameter<float> MERvsSlotParameter = m_data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("MERvsSlot");

         // MER cells are touched only when the list exists and holds exactly 40 entries; otherwise
         // MER0–MER39 keep whatever text the previous call left, even though the channel labels
         // above have already been refreshed.
         if ((MERvsSlotParameter != null) && (MERvsSlotParameter.Value.Length == 40))
         {
            // Every MER cell is blanked when InvalidLCH is set, or when the type is CCDF without
            // frame sync; unlike the channel labels, the trigger source plays no part in this
            // choice.
            if ((m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("InvalidLCH").Value == true)
               || ((m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.MeasType_CCDF) == true)
               && (m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsFrameSync").Value == false)))
            {

               // The 40 cells are set one by one because the box exposes each as its own named
               // label, MER0 to MER39.
               this.m_MERvsTSResult.MER0.Text = "---";
               this.m_MERvsTSResult.MER1.Text = "---";
               this.m_MERvsTSResult.MER2.Text = "---";
               this.m_MERvsTSResult.MER3.Text = "---";
               this.m_MERvsTSResult.MER4.Text = "---";
               this.m_MERvsTSResult.MER5.Text = "---";
               this.m_MERvsTSResult.MER6.Text = "---";
               this.m_MERvsTSResult.MER7.Text = "---";
               this.m_MERvsTSResult.MER8.Text = "---";
               this.m_MERvsTSResult.MER9.Text = "---";
               this.m_MERvsTSResult.MER10.Text = "---";
               this.m_MERvsTSResult.MER11.Text = "---";
               this.m_MERvsTSResult.MER12.Text = "---";
               this.m_MERvsTSResult.MER13.Text = "---";
               this.m_MERvsTSResult.MER14.Text = "---";
               this.m_MERvsTSResult.MER15.Text = "---";
               this.m_MERvsTSResult.MER16.Text = "---";
               this.m_MERvsTSResult.MER17.Text = "---";
               this.m_MERvsTSResult.MER18.Text = "---";
               this.m_MERvsTSResult.MER19.Text = "---";
               this.m_MERvsTSResult.MER20.Text = "---";
               this.m_MERvsTSResult.MER21.Text = "---";
               this.m_MERvsTSResult.MER22.Text = "---";
               this.m_MERvsTSResult.MER23.Text = "---";
               this.m_MERvsTSResult.MER24.Text = "---";
               this.m_MERvsTSResult.MER25.Text = "---";
               this.m_MERvsTSResult.MER26.Text = "---";
               this.m_MERvsTSResult.MER27.Text = "---";
               this.m_MERvsTSResult.MER28.Text = "---";
               this.m_MERvsTSResult.MER29.Text = "---";
               this.m_MERvsTSResult.MER30.Text = "---";
               this.m_MERvsTSResult.MER31.Text = "---";
               this.m_MERvsTSResult.MER32.Text = "---";
               this.m_MERvsTSResult.MER33.Text = "---";
               this.m_MERvsTSResult.MER34.Text = "---";
               this.m_MERvsTSResult.MER35.Text = "---";
               this.m_MERvsTSResult.MER36.Text = "---";
               this.m_MERvsTSResult.MER37.Text = "---";
               this.m_MERvsTSResult.MER38.Text = "---";
               this.m_MERvsTSResult.MER39.Text = "---";
            }
            else
            {
               // Every slot from 0 to 39 follows the same pattern: a value equal to exactly -999
               // shows ---, and any other value is formatted with two decimals using the current
               // culture, so 18.5 becomes 18.50 and -3 becomes -3.00.
               if (MERvsSlotParameter.Value[0].Equals(-999))
               {
                  this.m_MERvsTSResult.MER0.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER0.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[0]);
               }
               if (MERvsSlotParameter.Value[1].Equals(-999))
               {
                  this.m_MERvsTSResult.MER1.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER1.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[1]);
               }
               if (MERvsSlotParameter.Value[2].Equals(-999))
               {
                  this.m_MERvsTSResult.MER2.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER2.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[2]);
               }
               if (MERvsSlotParameter.Value[3].Equals(-999))
               {
                  this.m_MERvsTSResult.MER3.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER3.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[3]);
               }
               if (MERvsSlotParameter.Value[4].Equals(-999))
               {
                  this.m_MERvsTSResult.MER4.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER4.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[4]);
               }
               if (MERvsSlotParameter.Value[5].Equals(-999))
               {
                  this.m_MERvsTSResult.MER5.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER5.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[5]);
               }
               if (MERvsSlotParameter.Value[6].Equals(-999))
               {
                  this.m_MERvsTSResult.MER6.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER6.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[6]);
               }
               if (MERvsSlotParameter.Value[7].Equals(-999))
               {
                  this.m_MERvsTSResult.MER7.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER7.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[7]);
               }
               if (MERvsSlotParameter.Value[8].Equals(-999))
               {
                  this.m_MERvsTSResult.MER8.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER8.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[8]);
               }
               if (MERvsSlotParameter.Value[9].Equals(-999))
               {
                  this.m_MERvsTSResult.MER9.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER9.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[9]);
               }
               if (MERvsSlotParameter.Value[10].Equals(-999))
               {
                  this.m_MERvsTSResult.MER10.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER10.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[10]);
               }
               if (MERvsSlotParameter.Value[11].Equals(-999))
               {
                  this.m_MERvsTSResult.MER11.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER11.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[11]);
               }
               if (MERvsSlotParameter.Value[12].Equals(-999))
               {
                  this.m_MERvsTSResult.MER12.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER12.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[12]);
               }
               if (MERvsSlotParameter.Value[13].Equals(-999))
               {
                  this.m_MERvsTSResult.MER13.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER13.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[13]);
               }
               if (MERvsSlotParameter.Value[14].Equals(-999))
               {
                  this.m_MERvsTSResult.MER14.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER14.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[14]);
               }
               if (MERvsSlotParameter.Value[15].Equals(-999))
               {
                  this.m_MERvsTSResult.MER15.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER15.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[15]);
               }
               if (MERvsSlotParameter.Value[16].Equals(-999))
               {
                  this.m_MERvsTSResult.MER16.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER16.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[16]);
               }
               if (MERvsSlotParameter.Value[17].Equals(-999))
               {
                  this.m_MERvsTSResult.MER17.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER17.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[17]);
               }
               if (MERvsSlotParameter.Value[18].Equals(-999))
               {
                  this.m_MERvsTSResult.MER18.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER18.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[18]);
               }
               if (MERvsSlotParameter.Value[19].Equals(-999))
               {
                  this.m_MERvsTSResult.MER19.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER19.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[19]);
               }
               if (MERvsSlotParameter.Value[20].Equals(-999))
               {
                  this.m_MERvsTSResult.MER20.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER20.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[20]);
               }
               if (MERvsSlotParameter.Value[21].Equals(-999))
               {
                  this.m_MERvsTSResult.MER21.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER21.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[21]);
               }
               if (MERvsSlotParameter.Value[22].Equals(-999))
               {
                  this.m_MERvsTSResult.MER22.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER22.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[22]);
               }
               if (MERvsSlotParameter.Value[23].Equals(-999))
               {
                  this.m_MERvsTSResult.MER23.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER23.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[23]);
               }
               if (MERvsSlotParameter.Value[24].Equals(-999))
               {
                  this.m_MERvsTSResult.MER24.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER24.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[24]);
               }
               if (MERvsSlotParameter.Value[25].Equals(-999))
               {
                  this.m_MERvsTSResult.MER25.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER25.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[25]);
               }
               if (MERvsSlotParameter.Value[26].Equals(-999))
               {
                  this.m_MERvsTSResult.MER26.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER26.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[26]);
               }
               if (MERvsSlotParameter.Value[27].Equals(-999))
               {
                  this.m_MERvsTSResult.MER27.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER27.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[27]);
               }
               if (MERvsSlotParameter.Value[28].Equals(-999))
               {
                  this.m_MERvsTSResult.MER28.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER28.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[28]);
               }
               if (MERvsSlotParameter.Value[29].Equals(-999))
               {
                  this.m_MERvsTSResult.MER29.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER29.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[29]);
               }
               if (MERvsSlotParameter.Value[30].Equals(-999))
               {
                  this.m_MERvsTSResult.MER30.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER30.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[30]);
               }
               if (MERvsSlotParameter.Value[31].Equals(-999))
               {
                  this.m_MERvsTSResult.MER31.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER31.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[31]);
               }
               if (MERvsSlotParameter.Value[32].Equals(-999))
               {
                  this.m_MERvsTSResult.MER32.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER32.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[32]);
               }
               if (MERvsSlotParameter.Value[33].Equals(-999))
               {
                  this.m_MERvsTSResult.MER33.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER33.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[33]);
               }
               if (MERvsSlotParameter.Value[34].Equals(-999))
               {
                  this.m_MERvsTSResult.MER34.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER34.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[34]);
               }
               if (MERvsSlotParameter.Value[35].Equals(-999))
               {
                  this.m_MERvsTSResult.MER35.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER35.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[35]);
               }
               if (MERvsSlotParameter.Value[36].Equals(-999))
               {
                  this.m_MERvsTSResult.MER36.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER36.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[36]);
               }
               if (MERvsSlotParameter.Value[37].Equals(-999))
               {
                  this.m_MERvsTSResult.MER37.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER37.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[37]);
               }
               if (MERvsSlotParameter.Value[38].Equals(-999))
               {
                  this.m_MERvsTSResult.MER38.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER38.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[38]);
               }
               if (MERvsSlotParameter.Value[39].Equals(-999))
               {
                  this.m_MERvsTSResult.MER39.Text = "---";
               }
               else
               {
                  this.m_MERvsTSResult.MER39.Text = string.Format("{0:F2}", MERvsSlotParameter.Value[39]);
               }
            }
         }
         // The metrics-box border is shown only when ScreenAnnotState and SystemAnnotations are
         // both true; if either is off, it is hidden.
         if (m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("ScreenAnnotState").Value
            && m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("SystemAnnotations").Value)
            this.m_MERvsTSResult.m_Border.Visible = true;
         else
            this.m_MERvsTSResult.m_Border.Visible = false;

      }

      /// <summary>
      /// Copies the metrics box's MetricsBackColor onto this control, so its own background matches
      /// the box; DrawResults calls it first on every refresh.
      /// </summary>
      private void UpdateColors()
      {
         this.BackColor = m_MERvsTSResult.MetricsBackColor;
      }

      /// <summary>
      /// Handles DirtyMarker changes and is also called directly from ControlActivate. The visible
      /// update is wrapped in a MethodInvoker and handed to Utils.ControlsHelper.SafeBeginInvoke
      /// with this control, rather than applied inline in the handler.
      /// </summary>
      private void dirtyMarker_ValueChanged(object sender, System.EventArgs e)
      {
         Utils.ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
         {
            // The parameter is read again inside the delegate, so the value applied is the one
            // current when the delegate runs, not the one current when the event was raised.
            Keysight.SA.Data.IBooleanParameter dirtyMarker = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("DirtyMarker");
            this.m_MERvsTSResult.DirtyMarker.Visible = dirtyMarker.Value;
            // Passing false invalidates the metrics box itself without also invalidating its child
            // controls, so the box repaints with the marker's new visibility.
            this.m_MERvsTSResult.Invalidate(false);
         }));
      }
   }
}
