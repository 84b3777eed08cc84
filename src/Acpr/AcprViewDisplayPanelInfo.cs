/*
 * Extends the view/display softkey panel for the ACP measurement with a bar graph on/off key bound
 * to the "AcpBarGraph" boolean. The constructor subscribes to ACP measurement method changes, and
 * InitializePanel creates and adds the key. The handler enables the key for Ncdma, Nedge and
 * FastAcp and disables it for ModCdma. For ModEdge it disables the key when the effective mode or
 * radio standard is a CDMA BC class N or NADC case, and it raises a debug assertion for any other
 * ModEdge combination or any unlisted method.
 */
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using SR = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Agilent.SA.Types;
using ST = Agilent.SA.MAC.AclrEnum;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.Acpr
{
    public class AcprViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        #region Predefined soft key variables

        /// <summary>
        /// Created in InitializePanel; OnMeasurementMethodChanged sets its Enabled state.
        /// </summary>
        protected IRotarySoftKeyInfo _barGraph;

        #endregion

        public AcprViewDisplayPanelInfo(IDataDictionary dictionary, object[] args)
            : base(dictionary, args)
        {
            AddEventInfo(_dataDictionary.SafeGet("AcpMeasurementMethod"), new EventHandler(OnMeasurementMethodChanged), "AfterValueChanged", true);
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            _barGraph = SoftKeyInfoFactory.CreateInstance(_barGraph);
            _barGraph.AddElement(SR.On, SR.Off);
            _barGraph.ButtonStyle = RotaryStyle.Plain;
            _barGraph.SetMultilineLabels(SR.BarGraph);
            _barGraph.HelpContext = 7007;
            _barGraph.Enabled = true;
            _barGraph.KeyState = SoftKeyStates.Unpressed;
            _barGraph.Name = "_barGraph";
            // The "as" cast yields null when the entry is missing or is not a boolean parameter,
            // which leaves the key unbound.
            _barGraph.SelectedBooleanParameter = _dataDictionary.SafeGet("AcpBarGraph") as IBooleanParameter;
            _barGraph.UserEnabled = true;
            _barGraph.Visible = true;

            Add(_barGraph);
            HelpContext = 7105;
        }

        private void OnMeasurementMethodChanged(object sender, EventArgs e)
        {
            IEnumParameter methodParam = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (methodParam != null)
            {
                switch ((ST.MeasurementMethod)methodParam.Value)
                {
                    case ST.MeasurementMethod.Ncdma:
                    case ST.MeasurementMethod.Nedge:
                    case ST.MeasurementMethod.FastAcp:
                        this._barGraph.Enabled = true;
                        break;

                    case ST.MeasurementMethod.ModCdma:
                        this._barGraph.Enabled = false;
                        break;

                    case ST.MeasurementMethod.ModEdge:
                        // The measurement comes from the view, and a non-ACP measurement skips the
                        // ModEdge check entirely.
                        AcprMeasurement measurement = this._measView.Measurement as AcprMeasurement;
                        if (measurement != null)
                        {
                            object measMode = measurement.MeasurementMode;
                            // In generic Acpr mode the radio standard value replaces the mode;
                            // example: Acpr with Cdma2kBCClassN disables the bar graph.
                            if (measurement.MeasurementMode == MeasMode.Acpr)
                            {
                                IEnumParameter param = _dataDictionary.SafeGet(Names.RadioStandard) as IEnumParameter;
                                if (param != null)
                                {
                                    measMode = param.Value;
                                }
                            }
                            if (measMode.Equals(MeasMode.CdmaBCClassN) || measMode.Equals(RadioStandard.Cdma2kBCClassN)
                                || measMode.Equals(MeasMode.NadcAcpr) || measMode.Equals(RadioStandard.Nadc))
                            {
                                this._barGraph.Enabled = false;
                            }
                            else
                            {
                                // Any other ModEdge mode or standard only raises a debug assertion
                                // and leaves the key's state unchanged.
                                AssertUtil.DebugAssert("AcprViewDisplayPanelInfo.OnMeasurementMethodChanged", false, "Unexpected MeasMethod",
                                                       "FAST mode is not supported with this standard: " + measMode.ToString());
                            }
                        }
                        break;

                    default:
                        // An unlisted method raises a debug assertion naming the method, and the
                        // key keeps its previous state.
                        AssertUtil.DebugAssert("AcprViewDisplayPanelInfo.OnMeasurementMethodChanged", false, "Unknown MeasMethod: " + ((ST.MeasurementMethod)methodParam.Value).ToString(), "");
                        break;
                }
            }
        }
    }
}
