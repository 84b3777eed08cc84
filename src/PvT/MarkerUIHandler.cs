/*
 * Handles the marker and peak-search hard keys of a PvT measurement. It picks a soft panel context
 * that depends on the measurement mode fixed in the constructor and sets it on the view
 * container's panel. The marker key also turns on the selected marker when none is on, then points
 * the active function at that marker's X value. The peak-search key hands the search to the shared
 * MarkerDataHandler. Dispose only clears the three references, so calling either key handler
 * afterwards dereferences null fields.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT
{
    public class MarkerUIHandler : IDisposable
    {
        #region MemberVariables
        private IDataDictionary m_data;
        private MarkerDataHandler m_dataHandler;
        private PvTViewContainer m_pvtViewContainer;

        /// <summary>
        /// Set once in the constructor. It decides which identifier tables the marker panel gets
        /// and which help identifier the peak-search panel gets.
        /// </summary>
        private MeasMode _measMode;
        #endregion // #region MemberVariables

        #region Constructors
        public MarkerUIHandler(IDataDictionary dataContainer, PvTViewContainer parentMeasView,
            MarkerDataHandler markerDataHandler, MeasMode measMode)
        {
			m_data = dataContainer;
            m_dataHandler = markerDataHandler;
            m_pvtViewContainer = parentMeasView;
            _measMode = measMode;
        }

		#endregion // #region Constructors
		
		#region IDisposable implemenation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees no resources itself; it only clears the references to the shared dictionary,
        /// marker handler and view container. The disposing flag is not consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
			m_data = null;
            m_dataHandler = null;
            m_pvtViewContainer = null;
        }

		#endregion //IDisposable
		
		#region Public Event Handlers

        /// <summary>
        /// This function is called when marker H key is pressed.
        /// </summary>
        public void MarkerHKeyPressed()
        {
            // Stays null when the mode matches none of the three cases below, and that null is
            // then what SetContext receives.
            SoftPanelActivationInfo panelActivationInfo = null;

            switch (_measMode)
            {
                case MeasMode.RFEnvelope:
                    // Every case builds the same PvTMarkerPanelInfo context, and only the
                    // identifier tables differ. The trailing object array passes the mode and the
                    // marker data handler on to the panel.
                    panelActivationInfo = new SoftPanelActivationInfo(
                        typeof (PvTMarkerPanelInfo),
                        new object[]
                            {
                                new int[] { 15053, 15035, 15035, 15035, 15042, 15043 },
                                new int[] { 15039 },
                                new int[] { 15015, 15015, 15015, 15015, 15015, 15015, 15015, 15015, 15015, 15015, 15015, 15015, 15015 },
                                new int[] { 15040, 15040, 15040, 15040, 15040, 15040, 15040, 15040, 15040, 15040, 15040, 15040, 15040 },
                                null,
                                true,
                                -1,
                                new object[] {_measMode, m_dataHandler}
                            });
                    break;
                case MeasMode.PvTRise:
                    panelActivationInfo = new SoftPanelActivationInfo(
                        typeof (PvTMarkerPanelInfo),
                        new object[]
                            {
                                new int[] { 20773, 20749, 20749, 20749, 20755, 20756 },
                                new int[] { 20782 },
                                new int[] { 20781, 20781, 20781, 20781, 20781, 20781, 20781, 20781, 20781, 20781, 20781, 20781, 20781 },
                                new int[] { 20753, 20753, 20753, 20753, 20753, 20753, 20753, 20753, 20753, 20753, 20753, 20753, 20753 },
                                null,
                                true,
                                -1,
                                new object[] {_measMode, m_dataHandler}
                            });
                    break;
                case MeasMode.PvTFall:
                    panelActivationInfo = new SoftPanelActivationInfo(
                        typeof (PvTMarkerPanelInfo),
                        new object[]
                            {
                                new int[] { 11502, 11535, 11535, 11535, 11542, 11543 },
                                new int[] { 11539 },
                                new int[] { 11515, 11515, 11515, 11515, 11515, 11515, 11515, 11515, 11515, 11515, 11515, 11515, 11515 },
                                new int[] { 11540, 11540, 11540, 11540, 11540, 11540, 11540, 11540, 11540, 11540, 11540, 11540, 11540 },
                                null,
                                true,
                                -1,
                                new object[] {_measMode, m_dataHandler}
                            });
                    break;
            }

            // The panel is switched before any of the early returns below, so the marker panel
            // appears even when a parameter lookup fails.
            m_pvtViewContainer.PanelBase.SetContext(panelActivationInfo);

            // SelectedMarker is 1-based: every use subtracts one, so a value of 1 addresses
            // element 0 of the marker arrays.
            IIntParameter selectedMarker = m_data["SelectedMarker"] as IIntParameter;
            if (selectedMarker == null)
            {
                return;
            }

            // The key switches a marker on only when none is on, and then only the selected one. A
            // set of markers that is already showing is left as it is.
            if (!m_dataHandler.IsAnyMarkerOn)
            {
                IBooleanParameterArray markerState = m_data["MarkerState"] as IBooleanParameterArray;
                if (markerState == null)
                {
                    return;
                }

                ((IParameter<bool>)markerState[((IParameter<int>)selectedMarker).Value - 1]).Value = true;
            }

            IDoubleParameterArray markerXValue = m_data["MarkerXValue"] as IDoubleParameterArray;
            if (markerXValue == null)
            {
                return;
            }

            // Putting the selected marker's X parameter into the active function lets entry and
            // knob edit its position at once. With SelectedMarker at 3, this is MarkerXValue[2].
            m_pvtViewContainer.ActiveFunction.SelectedObject = markerXValue[((IParameter<int>)selectedMarker).Value - 1];
        }

        /// <summary>
        /// Execute Peak Search and show Peak Search panel
        /// This function is trigged by softkey Peak Search
        /// </summary>
        /// <param name="measMode"></param>
        public void PeakSearchHKeyPressed(MeasMode measMode)
        {
            // Stays -1 if the mode is none of the three below, and -1 is then passed to the blank
            // panel.
            int helpId = -1;

            switch(_measMode)
            {
                case MeasMode.PvTRise:
                    helpId = 20757;
                    break;
                case MeasMode.RFEnvelope:
                    helpId = 15044;
                    break;
                case MeasMode.PvTFall:
                    helpId = 11544;
                    break;
            }

            // A BlankPanelInfo titled Peak Search replaces the current panel. The search then runs
            // on whichever marker the data handler reports as selected.
            m_pvtViewContainer.PanelBase.SetContext(
                new SoftPanelActivationInfo(
                    typeof (BlankPanelInfo),
                    new object[] { "Peak Search", helpId }));

            m_dataHandler.MarkerMax(m_dataHandler.GetSelectedMarker());
        }
        #endregion // #region Public Event Handlers
    }
}
