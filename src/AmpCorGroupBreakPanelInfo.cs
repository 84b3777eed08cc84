/*
 * Builds a soft panel with three immediate-action keys and a title: a details key at position 0
 * and two keys at positions 2 and 3 whose labels come from the caller. In this class only the
 * details key gets a click handler, and that handler flips the key's own label between the show
 * and hide texts.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using System;

namespace Agilent.SA.Measurements
{
    public class AmpCorGroupBreakPanelInfo : SoftPanelInfo
    {
        #region Fields
        private IImmediateActionSoftKeyInfo _details;
		private IImmediateActionSoftKeyInfo _resumeSweep;
		private IImmediateActionSoftKeyInfo _turnOffBreak;
		#endregion
		
		#region Construction
        public AmpCorGroupBreakPanelInfo(IDataDictionary data, Object[] args)
            : base(data, args)
        {
            // args must hold at least two strings. Element 0 labels the resume key and element 1
            // the turn-off key; a shorter array or a non-string element throws here.
            string resumeSweep = (string)args[0];
            string turnOffBreak = (string)args[1];

            _details = AddImmediateActionKey(ImmediateActionStyle.None, SoftpanelResources.ShowDetails);
            _details.Position = 0;
            _details.HelpContext = -1;
            _details.Click += new EventHandler(OnDetaisClick);

			_resumeSweep = AddImmediateActionKey(ImmediateActionStyle.None, resumeSweep);
			_resumeSweep.Position = 2;
			_resumeSweep.HelpContext = -1;

			_turnOffBreak = AddImmediateActionKey(ImmediateActionStyle.None, turnOffBreak);
			_turnOffBreak.Position = 3;
			_turnOffBreak.HelpContext = -1;

            this.Title = SoftpanelResources.CorrGroupBreakTitle;
        }
		#endregion

		#region Supporting Functions
		/// <summary>
		/// The label itself is the toggle state. Any label other than ShowDetails, including
		/// HideDetails, switches back to ShowDetails.
		/// </summary>
		private void OnDetaisClick(object sender, EventArgs e)
        {
            if (_details.LabelText1 == SoftpanelResources.ShowDetails)
            {
                _details.LabelText1 = SoftpanelResources.HideDetails;
            }
            else
            {
                _details.LabelText1 = SoftpanelResources.ShowDetails;
            }
        }
		#endregion
    }
}
