/*
 * Builds a soft-key panel with three mutually exclusive choices for the IQ polar display mode:
 * vector and constellation together, vector only, or constellation only. Both constructors look up
 * the display parameter in the data dictionary. InitializeSoftPanelInfo then creates the three
 * keys, gives each a label, an enum value, a position and a click handler, and groups them in a
 * one-of-N list bound to the same parameter key. A click writes the chosen enum value to the
 * parameter and then calls Previous().
 */
using System;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.UI.PropertyEditor;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.UI.Preselection;
using Agilent.SA.Metadata.NIST;

using Agilent.SA.Measurements.RhoCdma1xev;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
	public class RhoCdma1xev_Meas___ViewDisplay_ViewSetting_VecConstln_PanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Measurement taken from args[0]; it stays null when the panel is built from the data
        /// dictionary alone.
        /// </summary>
        private MeasurementBase _theMeas;
        private ResourceManager _res;
        private IOneOfNSelectionSoftKeyInfo _VecConstlnButton;
        private IOneOfNSelectionSoftKeyInfo _vectorButton;
        private IOneOfNSelectionSoftKeyInfo _constellationButton;
        /// <summary>
        /// This is the parameter the click handlers write to. Each constructor fetches it by key
        /// before InitializeSoftPanelInfo, so it is in place before any key exists.
        /// </summary>
        private IEnumParameter _IQPolarVecConstln;

        public RhoCdma1xev_Meas___ViewDisplay_ViewSetting_VecConstln_PanelInfo(IDataDictionary data)
            : base(data)
        {
            // Meas = <thisMeasurement>
            _theMeas = null;
            // Holds the localized label strings read by GetString in InitializeSoftPanelInfo, so
            // it must be created before that call.
            _res = new
                System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                                   Assembly.GetExecutingAssembly());

            _IQPolarVecConstln = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");

            InitializeSoftPanelInfo(data);

            this.HelpContext = 28293;
        }
        public RhoCdma1xev_Meas___ViewDisplay_ViewSetting_VecConstln_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Meas = <thisMeasurement>
            this._theMeas = (MeasurementBase)args[0];
            _res = new
                System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                                                   Assembly.GetExecutingAssembly());
            _IQPolarVecConstln = _dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");

            InitializeSoftPanelInfo(data);

            this.HelpContext = 28293;
        }

        /// <summary>
        /// Construct the Soft Panel Info. This method ONLY defines the UI elements and resources.
        /// </summary>
		private void InitializeSoftPanelInfo(IDataDictionary data)
		{
            // Each field is still null when passed in, because nothing assigns it before this
            // point. The instance the factory returns replaces it.
            _VecConstlnButton   = SoftKeyInfoFactory.CreateInstance(_VecConstlnButton);
            _vectorButton       = SoftKeyInfoFactory.CreateInstance(_vectorButton);
            _constellationButton = SoftKeyInfoFactory.CreateInstance(_constellationButton);
            _VecConstlnButton.SetMultilineLabels(_res.GetString("VecConstln"));
            // ButtonData pairs the key with the same enum value its click handler writes, so the
            // two must be changed together.
            _VecConstlnButton.ButtonData = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln;
            _VecConstlnButton.Click = new
                EventHandler(On_VecConstlnButton_Clicked);
            // Positions 0, 1 and 2 set the key order and match the order in which the keys are
            // added below.
            _VecConstlnButton.Position = 0;
            _VecConstlnButton.HelpContext = 28293;
            _vectorButton.SetMultilineLabels(_res.GetString("Vector"));
            _vectorButton.ButtonData = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Vector;
            _vectorButton.Click = new
                EventHandler(On_VectorButton_Clicked);
            _vectorButton.Position = 1;
            _vectorButton.HelpContext = 28293;
            _constellationButton.SetMultilineLabels(_res.GetString("Constellation"));
            _constellationButton.ButtonData = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Constellation;
            _constellationButton.Click = new
                EventHandler(On_ConstellationButton_Clicked);
            _constellationButton.Position = 2;
            _constellationButton.HelpContext = 28293;

            this.Add(_VecConstlnButton);
            this.Add(_vectorButton);
            this.Add(_constellationButton);
            // Name is referenced in Artisan Mode; Title is shown on SoftPanel
			this.Name = _res.GetString("VecConstln");
			this.Title = _res.GetString("VecConstln");

            // Grouping the three keys makes them one exclusive set. BindParameter looks up the
            // same key string as _IQPolarVecConstln, so the group and the click handlers refer to
            // one parameter name.
            OneOfNInfoList oneofNsList = new OneOfNInfoList();
            oneofNsList.Add(_VecConstlnButton);
            oneofNsList.Add(_vectorButton);
            oneofNsList.Add(_constellationButton);
            oneofNsList.BindParameter = data.SafeGet<IParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
            this.OneOfNInfoListCollection.Add(oneofNsList);
        }

        #region   On Click Method Implementation...
        private void On_VecConstlnButton_Clicked(Object sender, System.EventArgs e)
        {
            // The parameter is written first and Previous() is called after it. The other two
            // handlers follow the same order.
            _IQPolarVecConstln.Value = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.VecConstln;

            Previous();
        }
        private void On_VectorButton_Clicked(Object sender, System.EventArgs e)
        {
            _IQPolarVecConstln.Value = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Vector;

            Previous();
        }
        private void On_ConstellationButton_Clicked(Object sender, System.EventArgs e)
        {
            _IQPolarVecConstln.Value = Enum_RhoCdma1xev_Disp_IQPolarVecConstln.Constellation;

            Previous();
        }
        #endregion
    }
}
