/*
 * Defines a "View Settings" soft panel with a single On/Off softkey for trace smoothing. The
 * constructor looks up the smoothing state and window-length parameters before it builds the
 * softkey, because the key is bound to both of them.
 */
using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Physics;

namespace Agilent.SA.Measurements.WlanEvm
{
	public class ViewSettingOFDMEVMPanelInfo : SoftPanelInfo
	{
		#region Members
        protected IActiveFunctionSoftKeyInfo m_SmoothBtn;

        private IBooleanParameter m_smoothState;
        private IIntParameter m_smoothWindowLength;
		#endregion

		#region Constructors
		public ViewSettingOFDMEVMPanelInfo(IDataDictionary dd) : base(dd)
		{
			Name = "ViewSettingOFDMEVMPanelInfo";
			Title = "View Settings";
            // The help context is written in hex, with its decimal value in the trailing comment.
            HelpContext = 0xB541; //46417

            // The parameters must be fetched first; if InitializeSoftkeys ran earlier, it would
            // bind null references to the key.
            InitDataObjects();
			InitializeSoftkeys();
		}
		#endregion

		#region Private Methods

		private void InitializeSoftkeys()
		{
            m_SmoothBtn = SoftKeyInfoFactory.CreateInstance(m_SmoothBtn);
            m_SmoothBtn.ButtonStyle = ActiveFunctionStyle.BinaryButtons;
            m_SmoothBtn.Position = 0;
            m_SmoothBtn.LabelText1 = "Smoothing";
            m_SmoothBtn.BinaryLeftText = "On";
            m_SmoothBtn.BinaryRightText = "Off";
            // The key is tied to both the window-length value and the on/off state, with On shown
            // on the left and Off on the right.
            m_SmoothBtn.SelectedDataParameter = m_smoothWindowLength;
            m_SmoothBtn.SelectedBooleanParameter = m_smoothState;
            m_SmoothBtn.HelpContext = 0xB545; //46421            
            Add(m_SmoothBtn);
		}

		private void InitDataObjects()
		{
            m_smoothState = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.ViewSmoothTrace);
            m_smoothWindowLength = _dataDictionary.SafeGet<IIntParameter>(NameStrings.ViewSmoothWindowLength);
		}
		#endregion
	}
}
