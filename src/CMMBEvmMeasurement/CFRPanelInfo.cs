/*
 * Builds a view-settings panel with one active-function key that edits the "Aperture" double
 * parameter. The frequency-response key in EVMViewDisplayPanelInfo opens this panel.
 */
using System;
using System.Data;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;



namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	public class CFRPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Created by the factory in InitializeComponent, then bound to "Aperture" and added as the
        /// panel's only key.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _apertureSoftKeyInfo;

       

		/// <summary>
		/// The constructor of the PanelInfo
		/// </summary>
		public CFRPanelInfo(IDataDictionary data)
            : base(data)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initialize the panel, including all the event handlers to each of the controls.
		/// </summary>
		private void InitializeComponent()
		{
            #region ===== 1. Initial setting =====
            ResourceManager resourceManager = new ResourceManager(typeof(CIRPanelInfo));
            HelpContext = 40212;

            _apertureSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(_apertureSoftKeyInfo);

            #endregion
            #region ===== 2. Attribute setting =====

            _apertureSoftKeyInfo.ButtonStyle = ActiveFunctionStyle.Breakline;
            _apertureSoftKeyInfo.LabelText1 = resourceManager.GetString("_apertureSoftKeyInfoLabelText1");
            _apertureSoftKeyInfo.LabelText2 = resourceManager.GetString("_apertureSoftKeyInfoLabelText2");
            _apertureSoftKeyInfo.Enabled = true;
            _apertureSoftKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>("Aperture");
            _apertureSoftKeyInfo.Position = 1;
            _apertureSoftKeyInfo.HelpContext = 40237;

            #endregion

            #region ===== 4. Add controls to the collection =====


            Add(_apertureSoftKeyInfo);
            #endregion

            #region ===== 5. Panel default setting =====
            this.Title = resourceManager.GetString("Title");
            this.Name = "ViewSettings";

            #endregion


        }

	}
}
