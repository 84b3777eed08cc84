/*
 * Builds a panel that switches a window on or off and places it in one of four corners. A rotary
 * key is bound to the boolean parameter "MAMWindow". Four one-of-N keys at positions 1 to 4 each
 * carry a MAMWindowPosition value in ButtonData. They are grouped in a OneOfNInfoList bound to the
 * enum parameter "MAMPosition", so the highlighted key follows that parameter. Each key's click
 * handler also writes its own corner into the same parameter. The parameter is fetched before the
 * keys are built because both the group binding and the handlers read the field.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
	public class MAMWindowPanelInfo : SoftPanelInfo
	{
		protected IRotarySoftKeyInfo _window;
		protected IOneOfNSelectionSoftKeyInfo _upperLeft;
		protected IOneOfNSelectionSoftKeyInfo _lowerLeft;
		protected IOneOfNSelectionSoftKeyInfo _upperRight;
		protected IOneOfNSelectionSoftKeyInfo _lowerRight;
		protected IEnumParameter _mamWindowPosition;

		public MAMWindowPanelInfo(IDataDictionary data)
			: base(data)
		{
			// Set the name and title of the soft panel.
			Name = "MAMarkerWindowPanelInfo";
			Title = SoftpanelResources.MMWindowTitle;
			// Set the help context of the soft panel
			HelpContext = 32238;

            // This field is shared by the group binding below and by all four click handlers, so
            // it must be assigned before either is set up.
            _mamWindowPosition = _dataDictionary.SafeGet<IEnumParameter>("MAMPosition");

			_window = AddRotaryKey(AppCommon.RotaryStyle.None, SoftpanelResources.Window);
			_window.Position = 0;
			// "On" maps to true and "Off" to false for the boolean parameter bound a few lines
			// below.
			_window.AddElement("On", true);
			_window.AddElement("Off", false);
			_window.HelpContext = 32239;
			_window.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("MAMWindow");

			_upperLeft = AddOneOfnSelectionKey(AppCommon.ImmediateActionStyle.None, SoftpanelResources.UpperLeft);
			// ButtonData is the enum value the group compares with the bound parameter to decide
			// which key shows as selected.
			_upperLeft.ButtonData = MAMWindowPosition.UpperLeft;
			_upperLeft.Click += new EventHandler(OnUpperLeftClick);
			_upperLeft.Position = 1;
			_upperLeft.HelpContext = 32240;


			_lowerLeft = AddOneOfnSelectionKey(AppCommon.ImmediateActionStyle.None, SoftpanelResources.LowerLeft);
			_lowerLeft.ButtonData = MAMWindowPosition.LowerLeft;
			_lowerLeft.Click += new EventHandler(OnLowerLeftClick);
			_lowerLeft.Position = 2;
			_lowerLeft.HelpContext = 32240;


			_upperRight = AddOneOfnSelectionKey(AppCommon.ImmediateActionStyle.None, SoftpanelResources.UpperRight);
			_upperRight.ButtonData = MAMWindowPosition.UpperRight;
			_upperRight.Click += new EventHandler(OnUpperRightClick);
			_upperRight.Position = 3;
			_upperRight.HelpContext = 32240;

			_lowerRight = AddOneOfnSelectionKey(AppCommon.ImmediateActionStyle.None, SoftpanelResources.LowerRight);
			_lowerRight.ButtonData = MAMWindowPosition.LowerRight;
			_lowerRight.Click += new EventHandler(OnLowerRightClick);
			_lowerRight.Position = 4;
			_lowerRight.HelpContext = 32240;


            // The group makes the four corner keys mutually exclusive. Adding it to
            // OneOfNInfoListCollection registers it with the panel.
            OneOfNInfoList mamPositionPanelInfo = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _upperLeft, _lowerLeft, _upperRight, _lowerRight });
			mamPositionPanelInfo.BindParameter = _mamWindowPosition;
			this.OneOfNInfoListCollection.Add(mamPositionPanelInfo);
		}

		/// <summary>
		/// Each handler writes one fixed corner value. For example, pressing the upper-right key
		/// stores MAMWindowPosition.UpperRight even if it is already selected.
		/// </summary>
		private void OnUpperLeftClick(object sender, EventArgs e)
		{
			_mamWindowPosition.Value = MAMWindowPosition.UpperLeft;
		}
		private void OnLowerLeftClick(object sender, EventArgs e)
		{
			_mamWindowPosition.Value = MAMWindowPosition.LowerLeft;
		}
		private void OnUpperRightClick(object sender, EventArgs e)
		{
			_mamWindowPosition.Value = MAMWindowPosition.UpperRight;
		}
		private void OnLowerRightClick(object sender, EventArgs e)
		{
			_mamWindowPosition.Value = MAMWindowPosition.LowerRight;
		}

	}
}
