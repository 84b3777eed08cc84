/*
 * Builds a CPICH soft panel with one two-page toggle key, "Pilot-aided Timing Est", bound to the
 * "fineTimingFlag" boolean parameter. The constructor sets up the key and panel first and then, if
 * the first constructor argument is an EventHandler, calls it with the finished panel. The key is
 * exposed through a read-only property so callers can reach it after construction.
 */
using System;


using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.FrameworkUtil;
using Agilent.SA.ServiceInterface;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Attributes;
using Agilent.SA.Graph;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.CommonHardware;
using Agilent.SA.AppCommon;

using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Wcdma;



namespace Agilent.SA.Measurements.WcdmaSoftPanel
{
    public class CpichTimingEstPanelInfo : SoftPanelInfo
    {
        #region Variables
        private IRotarySoftKeyInfo _pilotAidedTimingEst = null;	

        #endregion Variables
        #region Constructors

        /// <summary>
        /// Constructor using an existing data dictionary
        /// </summary>
        /// <param name="dic">Data dictionary</param>
        public CpichTimingEstPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// Constructor taking a data dictionary and arguments list
        /// </summary>
        /// <param name="dic">Data dictionary</param>
        /// <param name="constructorArgs">The parameter list contains an EventHandler to be called back from our constructor.</param>
        public CpichTimingEstPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
		{
            InitializePanel();
            // The nested checks allow a null array, an empty array, a null first element or a
            // non-EventHandler first element; in each of these cases no callback is made. The
            // single-argument constructor always passes null.
            if (constructorArgs != null)
                if (constructorArgs.Length > 0)
                    if (constructorArgs[0] != null)
                    {
                        EventHandler myCallback = constructorArgs[0] as EventHandler;
                        if (myCallback != null)
                        {
                            // The callback runs after InitializePanel, so it receives a panel
                            // whose key, title and name are already set.
                            myCallback(this, EventArgs.Empty);
                        }
                    }
		}
        #endregion Constructors

        #region Initialization
        private void CreateAndInitPilotAidedTimingEst()
        {
            // The factory is given the field's current value, which is still null at this point on
            // the first call.
            _pilotAidedTimingEst = SoftKeyInfoFactory.CreateInstance(_pilotAidedTimingEst);
            IBooleanParameter isPilotAided = _dataDictionary.SafeGet<IBooleanParameter>("fineTimingFlag");

            _pilotAidedTimingEst.ButtonStyle = RotaryStyle.TwoPageToggle;
            _pilotAidedTimingEst.LabelText1 = "Pilot-aided";
            _pilotAidedTimingEst.LabelText2 = "Timing Est";
            _pilotAidedTimingEst.Name = "Pilot-aided Timing Est";
            // "On" and "Off" are the two toggle labels for the bound boolean parameter.
            _pilotAidedTimingEst.AddElement("On", "Off");
            _pilotAidedTimingEst.SelectedBooleanParameter = isPilotAided;
            _pilotAidedTimingEst.UserEnabled = true;

        }


        #endregion Initialization

        #region Protected Methods

        private void InitializePanel()
        {
            CreateAndInitPilotAidedTimingEst();

            // The key has to be created before it is added, which is why creation runs first.
            Add(_pilotAidedTimingEst);
     
            Title = "CPICH";
            // The panel name is whatever ToString returns for this instance.
            Name= this.ToString();

		}

        #endregion

        #region Properties
        public IRotarySoftKeyInfo PilotAidedTimingEst { get { return _pilotAidedTimingEst; } }
        #endregion Properties
    }
}
