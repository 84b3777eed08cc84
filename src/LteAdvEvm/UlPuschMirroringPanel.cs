/*
 * Builds a one-page panel that edits the PUSCH mirroring setting and its couple flag. The enum
 * parameter is offered as a two-choice radio rotary key, and a separate key toggles the couple
 * flag linked to it through SetCoupling. When the user returns to this panel, focus goes back to
 * the Mirroring property of the current context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Keysight.SA.Data;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Dsp;
using Agilent.Vsa.LTE;
using Agilent.SA.Vsa.LTE.ObjectModel;

namespace Agilent.SA.Measurements.LteAdvEvm
{
	internal class UlPuschMirroringPanel : EditMappingBase
    {
        public UlPuschMirroringPanel(IDataDictionary data, object[] args) :
			base(data, args)
		{
            IEnumParameter mirroring = CreateEnumParameter("Mirroring",
                LteResources.CurrTxNb, typeof(LtePuschMirroring));
		
			IBooleanParameter mirroringCouple = CreateCoupleParameter("MirroringCouple");
            // The couple boolean is linked to the mirroring enum, so the two are handled as a
            // pair.
            SetCoupling(mirroringCouple, new Keysight.SA.Data.IParameter[] { mirroring });

            
            IRotarySoftKeyInfo mirroringSoftkey = null;
            mirroringSoftkey = SoftKeyInfoFactory.CreateInstance(mirroringSoftkey);

			mirroringSoftkey.LabelText1 = LteResources.CurrTxNb;
			mirroringSoftkey.ButtonStyle = RotaryStyle.Radio;
			mirroringSoftkey.HelpContext = 940804;

			// The Even label selects EvenOdd and the Odd label selects OddEven.
			mirroringSoftkey.AddElement(LteResources.Even, LtePuschMirroring.EvenOdd);
			mirroringSoftkey.AddElement(LteResources.Odd, LtePuschMirroring.OddEven);
			mirroringSoftkey.SelectedEnumParameter = mirroring;

			Add(mirroringSoftkey);
			AddCoupleSoftKey(mirroringCouple, 940805);

			HelpContext = 940884;
            Title = LteResources.CurrTxNb;
		}
		
		/// <summary>
		/// Both names match the parameters created in the constructor.
		/// </summary>
		protected override string[] ShadowProperties
		{
			get
			{
				string[] properties =
				{
                    "Mirroring", "MirroringCouple"
				};

				return properties;
			}
		}

        protected override void OnActiveContext(object sender, EventArgs e)
        {
            base.OnActiveContext(sender, e);

            // Focus is restored only when coming back to the panel, not on first activation.
            if (IsReturning)
            {
                MeasViewContainer.SetFocus(Context, "Mirroring");
            }
        }
	}
}
