/*
 * Adds two switched keys, result summary and carrier info, to the view display panel and groups
 * them as a one-of-N choice bound to the "ViewSelection" dictionary parameter. The constructor
 * sets the panel's help context from the measurement mode. It builds the keys only when the first
 * argument is an OrfsViewContainer; otherwise the panel has only the base keys.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Vsa;

namespace Agilent.SA.Measurements.Orfs
{
    public class OrfsViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        /// <summary>
        /// Both keys are created in InitializePanelForMcs and stay null when the constructor
        /// received no OrfsViewContainer.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _resultSummary;
        private IOneOfNSelectionSoftKeyInfo _carrierInfo;

        public OrfsViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            if ((args != null) && (args.Length > 0))
            {
                var viewContainer = (args[0] as OrfsViewContainer);
                if (viewContainer != null)
                {
                    // Every mode other than McsMeas gets the second help context, not only
                    // ConstEnvMeas.
                    if (viewContainer.MeasMode == MeasMode.McsMeas)
                    {
                        HelpContext = 14011;  
                    }
                    else
                    {
                        HelpContext = 11011;
                    }

                    // Runs for every measurement mode once a container is present.
                    InitializePanelForMcs();                          
                }
            }           
        }

        private void InitializePanelForMcs()
        {
            // Each field is passed while still null, so only its declared type can inform the
            // factory.
            _resultSummary = SoftKeyInfoFactory.CreateInstance(_resultSummary);
            _carrierInfo = SoftKeyInfoFactory.CreateInstance(_carrierInfo);

            _resultSummary.ButtonData = OrfsMeasurement.ViewSelection.Summary;
            _resultSummary.ButtonStyle = ImmediateActionStyle.Switched;
            _resultSummary.Enabled = true;         
            _resultSummary.KeyState = SoftKeyStates.Normal;
            _resultSummary.LabelText1 = ResourceCatalog.SoftpanelResources.ORFSResult;
            _resultSummary.LabelText2 = ResourceCatalog.SoftpanelResources.Summary;
            _resultSummary.Name = _resultSummary.ToString();
            // Positions 1 and 2 put the two keys in adjacent slots, summary first.
            _resultSummary.Position = 1;
            _resultSummary.UserEnabled = false;
            _resultSummary.Visible = true;

            _carrierInfo.ButtonData = OrfsMeasurement.ViewSelection.CarrierInfo;
            _carrierInfo.ButtonStyle = ImmediateActionStyle.Switched;
            _carrierInfo.Enabled = true;        
            _carrierInfo.KeyState = SoftKeyStates.Normal;
            _carrierInfo.LabelText1 = ResourceCatalog.SoftpanelResources.CarrierInfo;
            _carrierInfo.Name = _carrierInfo.ToString();
            _carrierInfo.Position = 2;
            _carrierInfo.UserEnabled = false;
            _carrierInfo.Visible = true;

            this.Add(_resultSummary);
            this.Add(_carrierInfo);

            // Grouping both keys in one list makes them a single choice tied to "ViewSelection";
            // the as-cast leaves BindParameter null if that entry is not an IParameter.
            var displaySelectionInfoList = new OneOfNInfoList(_resultSummary, _carrierInfo);
            displaySelectionInfoList.BindParameter = _dataDictionary["ViewSelection"] as IParameter;
            this.OneOfNInfoListCollection.Add(displaySelectionInfoList);
        }
    }
}
