/*
 * Adds an "Adjust Span to Offsets" press button to the ACPR span softpanel, in place of the
 * full-span key. The button sets the "Span" parameter to the value reported by the span
 * calculation object passed as the second constructor argument. Key creation, panel layout and
 * help-ID assignment each extend the base step, so the base keys exist before this key is added.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using SACC = Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Acpr
{
   /// <summary>
   /// The PanelInfo defines the soft keys on the "Span" softpanel
   /// </summary>
	public class MsrAcprSpanPanelInfo : AcprSpanPanelInfo
	{

      private IImmediateActionSoftKeyInfo _adjustSpanToOffset;
      private IAcprSpanCalculation _acprSpanCalculation;
   
 
      // Constructor to provide service for users who are not handed an meas object
      public MsrAcprSpanPanelInfo(IDataDictionary dictionary, object[] args)
         : base(dictionary,args) 
      {
         // The calculation is read only from args[1]; if args is null, too short, or holds a
         // different type there, the field stays null and the button does nothing when pressed.
         if(args != null && args.Length > 1)
         {
            _acprSpanCalculation =  args[1] as IAcprSpanCalculation;   
         }
         
      }
   
   
      
      protected override void CreateSoftKeys()
      {
         base.CreateSoftKeys();
         CreateAdjustSpanToOffset();
      
      }
   

    
      private void CreateAdjustSpanToOffset()
      {
         _adjustSpanToOffset = SoftKeyInfoFactory.CreateInstance(_adjustSpanToOffset);
         _adjustSpanToOffset.ButtonStyle = SACC.ImmediateActionStyle.PressButton;
         _adjustSpanToOffset.Click = OnAdjustSpanToOffsetClick;
         _adjustSpanToOffset.Enabled = true;
         _adjustSpanToOffset.KeyState = SoftKeyStates.Current;
         _adjustSpanToOffset.LabelText1 = "Adjust Span" ;
         _adjustSpanToOffset.LabelText2 = "to Offsets" ;
  
         _adjustSpanToOffset.Name = "_adjustSpanToOffset";
         _adjustSpanToOffset.Visible = true;
         // Sets the soft key's position index to 6.
         _adjustSpanToOffset.Position =6;
      }
  
      protected override void InitializePanel()
      {
         base.InitializePanel();
         // The full-span key is dropped, and the new key is appended in its place at the end of
         // the base layout.
         Remove(FullSpan);
         
     
         Add(AdjustSpanToOffset);
      }

      protected override void AssignHelpID()
      {
         base.AssignHelpID();
      
         AdjustSpanToOffset.HelpContext = 7113;
      }
		
	
      protected IImmediateActionSoftKeyInfo AdjustSpanToOffset
      {
         get { return _adjustSpanToOffset;}
      }
      
      protected virtual void OnAdjustSpanToOffsetClick(object sender, EventArgs e)
      {
         // The cast yields null when "Span" is absent or is not a frequency parameter, and the
         // guard below then skips the update.
         IFrequencyParameter span = _dataDictionary.SafeGet("Span") as IFrequencyParameter;
         if(span != null && _acprSpanCalculation != null)
			{
            span.Value = _acprSpanCalculation.RequiredSpan();
         }
			
		}
   }
}
