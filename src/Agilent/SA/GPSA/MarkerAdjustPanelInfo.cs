/*
 * Builds the soft panel whose three push-button keys choose which coordinate (X, Y or Z) of the
 * selected marker is adjusted, and keeps those keys in step with the marker group. A key click
 * writes the choice into the marker group's FixedMarkerPosition, ResetKeys makes the matching key
 * the only selected one, and UpdateFixedMarkerDisplayName labels the matching per-marker position
 * parameter and hands it to the container's active function. Whether each key is enabled is
 * recomputed by OnSelectedMarkerValueChanged whenever the selected marker, a marker mode, a marker
 * function or the normalize state changes, and when the panel becomes the active context. Marker
 * numbers are 1-based while every per-marker array is 0-based, so each method indexes with
 * SelectMarker minus one.
 */
extern alias MeasCoreCommon;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using Agilent.SA.DataLib;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.GpsaTypes;
using MeasCoreCommon::Agilent.SA.Common.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.FrameworkCommon;


namespace Agilent.SA.GPSA
{
    internal class MarkerAdjustPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_xPos = null;                          // soft key for view 'marker x position'
        private IOneOfNSelectionSoftKeyInfo m_yPos = null;                          // soft key for view 'marker y position'
        private IOneOfNSelectionSoftKeyInfo m_zPos = null;                          // soft key for view 'marker z position'
        private IImmediateActionSoftKeyInfo m_marktoTableBtn = null;              // soft key for view 'mark to table'
        private IImmediateActionSoftKeyInfo m_deletePtBtn = null;              // soft key for view 'delete point'

        private Hashtable _paramGroup = null;
        /// <summary>
        /// Looked up under the "MarkerGroup" key. It supplies SelectMarker, MarkerModes,
        /// FixedMarkerPosition and the X, Y and Z position arrays that the handlers read.
        /// </summary>
        private MarkerGroup m_markerParam = null;
        /// <summary>
        /// Holds one band-function value per marker and is indexed like MarkerModes. Any value
        /// other than Off disables the X and Y keys and picks the band-power message in
        /// DisabledMessage.
        /// </summary>
        private IEnumParameterArray m_func = null;
        /// <summary>
        /// When true, the Y key is disabled. The X key does not depend on it.
        /// </summary>
        private IBooleanParameter m_normState = null;
        /// <summary>
        /// The Z key's visibility and enabled state both follow this value.
        /// </summary>
        private IBooleanParameter m_spectrogramOn = null;

        public MarkerAdjustPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, data, theParamGroup)
        {
            _paramGroup = theParamGroup;
            // The "as" cast gives null if the entry is missing or of another type. ConnectEvents
            // and every handler dereference this field without a check, so the group must hold a
            // MarkerGroup.
            m_markerParam = theParamGroup["MarkerGroup"] as MarkerGroup;
            // The enable checks read this array from the panel's own dictionary. ConnectEvents
            // instead subscribes to the "MarkerFunction" array found in the marker group's
            // DataList.
            m_func = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerFunction");
            m_normState = _dataDictionary.SafeGet<IBooleanParameter>("NormalizeState");
            m_spectrogramOn = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");

            AddKeys();

            // The order matters. Enabled states are refreshed first because ResetKeys' Z case
            // tests m_zPos.Enabled and m_xPos.Enabled. ResetKeys runs before the display-name
            // update so that a fallback from Z to X is seen by the update.
            this.ActiveContext = delegate(Object sender, EventArgs e)
            {
                OnSelectedMarkerValueChanged(sender, e);
                ResetKeys();
                UpdateFixedMarkerDisplayName();
            };
        }

        #region event

        protected override void ConnectEvents()
        {
            // Every subscription funnels into OnSelectedMarkerValueChanged. That handler only
            // recomputes enabled states; key selection and display names are refreshed only on a
            // click or on ActiveContext.
            m_markerParam.SelectMarker.AfterValueChanged += OnSelectedMarkerValueChanged;     
            IDataDictionary gMarkerDict = m_markerParam.DataList;
            IEnumParameterArray gMarkerFunc = gMarkerDict.SafeGet<IEnumParameterArray>("MarkerFunction");
            // The loop indexes the function array with the same index as MarkerModes, so it needs
            // at least MarkerModes.Size elements.
            for (int i = 0; i < m_markerParam.MarkerModes.Size; i++)
            {
                m_markerParam.MarkerModes[i].AfterValueChanged += OnSelectedMarkerValueChanged;
                gMarkerFunc[i].AfterValueChanged += OnSelectedMarkerValueChanged;
            }
            IBooleanParameter gNormalizeState = gMarkerDict.SafeGet<IBooleanParameter>("NormalizeState");
            // The normalize parameter may be absent from the marker group's dictionary, in which
            // case no subscription is made for it.
            if (null != gNormalizeState)
            {
                gNormalizeState.AfterValueChanged += OnSelectedMarkerValueChanged;
            }
            base.ConnectEvents();
        }


        protected override void DisconnectEvents()
        {
            // These removals must mirror ConnectEvents handler for handler. A handler left
            // attached would keep updating this panel's keys after it is disconnected.
            m_markerParam.SelectMarker.AfterValueChanged -= OnSelectedMarkerValueChanged;

            IDataDictionary gMarkerDict = m_markerParam.DataList;
            IEnumParameterArray gMarkerFunc = gMarkerDict.SafeGet<IEnumParameterArray>("MarkerFunction");

            for (int i = 0; i < m_markerParam.MarkerModes.Size; i++)
            {
                m_markerParam.MarkerModes[i].AfterValueChanged -= OnSelectedMarkerValueChanged;
                gMarkerFunc[i].AfterValueChanged -= OnSelectedMarkerValueChanged;
            }
            IBooleanParameter gNormalizeState = gMarkerDict.SafeGet<IBooleanParameter>("NormalizeState");
            if (null != gNormalizeState)
            {
                gNormalizeState.AfterValueChanged -= OnSelectedMarkerValueChanged;
            }
            base.DisconnectEvents();
        }

        #endregion

        #region private function
        /// <summary>
        /// Add keys to soft panel
        /// </summary>
        private void AddKeys()
        {
            base.Title = SoftpanelResources.MarkerAdjustTitle;    //Title

            // X Position
            m_xPos = SoftKeyInfoFactory.CreateInstance(m_xPos);
            m_yPos = SoftKeyInfoFactory.CreateInstance(m_yPos);
            m_zPos = SoftKeyInfoFactory.CreateInstance(m_zPos);
            m_marktoTableBtn = SoftKeyInfoFactory.CreateInstance(m_marktoTableBtn);
            m_deletePtBtn = SoftKeyInfoFactory.CreateInstance(m_deletePtBtn);

            this.HelpContext = 3489;        // Help context for this softpanelinfo
            
            m_xPos.HelpContext = 3156;
            m_yPos.HelpContext = 3157;
            m_zPos.HelpContext = 3882;
            m_marktoTableBtn.Visible = false;
            m_deletePtBtn.Visible = false;
    
            m_xPos.Name = "m_xPos";
            m_yPos.Name = "m_yPos";
            m_zPos.Name = "m_zPos";
            m_marktoTableBtn.Name = "m_marktoTableBtn";
            m_deletePtBtn.Name = "m_deletePtBtn";
            m_xPos.ButtonStyle = ImmediateActionStyle.PushButton;
            m_yPos.ButtonStyle = ImmediateActionStyle.PushButton;
            m_zPos.ButtonStyle = ImmediateActionStyle.PushButton;

            //adding label to each key
            m_xPos.SetMultilineLabels(SoftpanelResources.MarkerX);
            m_yPos.SetMultilineLabels(SoftpanelResources.MarkerY);
            m_zPos.SetMultilineLabels(SoftpanelResources.MarkerZ);
            m_xPos.UserEnabled = true;
            m_yPos.UserEnabled = true;
            m_zPos.UserEnabled = true;
            // X starts as the selected key. The first ResetKeys call replaces this with whatever
            // FixedMarkerPosition holds.
            m_xPos.KeyState = SoftKeyStates.Selected;

            // event handler click for each key
            m_xPos.Click = delegate(Object sender, EventArgs e)
            {
                // The click writes the parameter first. ResetKeys then reads it back to select the
                // key, and the display-name update reads it again.
                m_markerParam.FixedMarkerPosition.Value = FixedPosType.X;
                ResetKeys();
                UpdateFixedMarkerDisplayName();
            };
            m_yPos.Click = delegate(Object sender, EventArgs e)
            {
                m_markerParam.FixedMarkerPosition.Value = FixedPosType.Y;
                ResetKeys();
                UpdateFixedMarkerDisplayName();
            };
            m_zPos.Click = delegate(Object sender, EventArgs e)
            {
                // If Z is disabled, the ResetKeys call that follows may rewrite the position to X.
                // In that case the display-name update works on X rather than Z.
                m_markerParam.FixedMarkerPosition.Value = FixedPosType.Z;
                ResetKeys();
                UpdateFixedMarkerDisplayName();
            };
            // Only X and Y get disabled-click handlers. The Z key is hidden whenever it is
            // disabled, so it cannot be clicked in that state.
            m_xPos.DisabledClick = delegate(Object sender, EventArgs e)
            {
                DisabledMessage();
            };
            m_yPos.DisabledClick = delegate(Object sender, EventArgs e)
            {
                DisabledMessage();
            };

            //adding keys to GPSA panel
            this.Add(m_xPos);
            this.Add(m_yPos);
            this.Add(m_zPos);
        }

        /// <summary>
        /// Example: SelectMarker 2 gives index 1. If MarkerModes[1] is Fixed and m_func[1] is Off,
        /// X is enabled; any other mode, or any band function, disables it.
        /// </summary>
        private void UpdateMarkerXEnabled()
        {
            int index = m_markerParam.SelectMarker.Value - 1;
            Agilent.SA.InstInterfaces.MarkerMode mode = (Agilent.SA.InstInterfaces.MarkerMode)(m_markerParam.MarkerModes[index].Value);
            BandFunctionMode func = (BandFunctionMode)(m_func[index].Value);

            if (mode != Agilent.SA.InstInterfaces.MarkerMode.Fixed || func != BandFunctionMode.Off)
            {
                m_xPos.Enabled = false;
            }
            else
            {
                m_xPos.Enabled = true;
            }
        }

        /// <summary>
        /// Same test as X plus the normalize check. A Fixed marker with band function Off still has
        /// Y disabled while NormalizeState is true.
        /// </summary>
        private void UpdateMarkerYEnabled()
        {
            int index = m_markerParam.SelectMarker.Value - 1;
            Agilent.SA.InstInterfaces.MarkerMode mode = (Agilent.SA.InstInterfaces.MarkerMode)(m_markerParam.MarkerModes[index].Value);
            BandFunctionMode func = (BandFunctionMode)(m_func[index].Value);

            if (mode != Agilent.SA.InstInterfaces.MarkerMode.Fixed ||
                m_normState.Value == true ||
                func != BandFunctionMode.Off)
            {
                m_yPos.Enabled = false;
            }
            else
            {
                m_yPos.Enabled = true;
            }
        }

        /// <summary>
        /// Depends only on the spectrogram result state, not on the selected marker.
        /// </summary>
        private void UpdateMarkerZEnabled()
        {
            int index = m_markerParam.SelectMarker.Value - 1;
            if (m_spectrogramOn.Value == false)
            {
                m_zPos.Visible = false;
                m_zPos.Enabled = false;
            }
            else
            {
                m_zPos.Visible = true;
                m_zPos.Enabled = true;
            }
        }

        /// <summary>
        /// Recomputes all three enabled states. It does not touch KeyState or FixedMarkerPosition.
        /// </summary>
        private void OnSelectedMarkerValueChanged(Object sender, EventArgs e)
        {
            this.UpdateMarkerXEnabled();
            this.UpdateMarkerYEnabled();
            this.UpdateMarkerZEnabled();
        }

        /// <summary>
        /// The band-function message takes precedence over the normalize message. If the key is
        /// disabled only because the mode is not Fixed, or if no message service is found, nothing
        /// is posted.
        /// </summary>
        private void DisabledMessage()
        {
            int index = m_markerParam.SelectMarker.Value - 1;
            
            BandFunctionMode func = (BandFunctionMode)(m_func[index].Value);

            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
            IDataDictionary gMarkerDict = m_markerParam.DataList;
            IBooleanParameter gNormalizeState = gMarkerDict.SafeGet<IBooleanParameter>("NormalizeState");
            if (null != msgService)
            {
                if (func != BandFunctionMode.Off)
                {
                    // Warning message : "Disabled for band power markers".
                    msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.MarkerDisabledForBandPower));
                }
                else if (gNormalizeState.Value)
                {
                    msgService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.MarkerYAxisDisabledforNormState));
                }
            }
        }

        /// <summary>
        /// Clears every key, then selects the one named by FixedMarkerPosition. X and Y are
        /// selected even when disabled. Z is selected only if enabled; otherwise the parameter is
        /// rewritten to X when X is enabled. If X is disabled too, no key is selected and the
        /// parameter stays Z.
        /// </summary>
        private void ResetKeys()
        {
            int index = m_markerParam.SelectMarker.Value - 1;
            FixedPosType fixedPos = m_markerParam.FixedMarkerPosition.Value;
 
            m_xPos.KeyState = SoftKeyStates.Unselected;
            m_yPos.KeyState = SoftKeyStates.Unselected;
            m_zPos.KeyState = SoftKeyStates.Unselected;

            switch (fixedPos)
            {
                case FixedPosType.X:
                    m_xPos.KeyState = SoftKeyStates.Selected;
                    break;
                case FixedPosType.Y:
                    m_yPos.KeyState = SoftKeyStates.Selected;
                    break;
                case FixedPosType.Z:
                    if (m_zPos.Enabled == true)
                    {
                        m_zPos.KeyState = SoftKeyStates.Selected;
                        break;
                    }
                    else
                    {
                        if (m_xPos.Enabled == true)
                        {
                            m_markerParam.FixedMarkerPosition.Value = FixedPosType.X;
                            m_xPos.KeyState = SoftKeyStates.Selected;
                        }
                    }
                    break;
                default: break;
            }
        }
        /// <summary>
        /// Any value other than X or Y, including Z after a failed fallback, goes to the Z branch.
        /// </summary>
        private void UpdateFixedMarkerDisplayName()
        {
            int index = m_markerParam.SelectMarker.Value - 1;
            FixedPosType fixedPos = m_markerParam.FixedMarkerPosition.Value;          
            if (fixedPos == FixedPosType.X)
            {
                UpdateMarkerXDisplayName();
            }
            else if(fixedPos == FixedPosType.Y)
            {
                UpdateMarkerYDisplayName();
            }
            else
            {            
                UpdateMarkerZDisplayName();
            }

        }
        private void UpdateMarkerXDisplayName()
        {
            int index = m_markerParam.SelectMarker.Value - 1;

            // Example: SelectMarker 3 gives index 2 and the name "Marker 3 X", set on
            // MarkerXPos[2].
            StringBuilder builder = new StringBuilder("Marker ").Append((index + 1).ToString()).Append(" X");
            m_markerParam.MarkerXPos[index].DisplayName = builder.ToString();
            // The active function is retargeted only while the panel is shown in a soft panel. It
            // is retargeted only when the X key is enabled, so a disabled coordinate never becomes
            // the selected object.
            if (this.SoftPanel != null)
            {
                SoftPanelContainer container = ((this.SoftPanel as SoftPanel).ParentControl) as SoftPanelContainer;
                if (container.ActiveFunction != null && m_xPos.Enabled)
                {
                    container.ActiveFunction.SelectedObject = m_markerParam.MarkerXPos[index];
                }
            }
        }
        private void UpdateMarkerYDisplayName()
        {
            int index = m_markerParam.SelectMarker.Value - 1;

            StringBuilder builder = new StringBuilder("Marker ").Append((index + 1).ToString()).Append(" Y");
            m_markerParam.MarkerYPos[index].DisplayName = builder.ToString();
            if (this.SoftPanel != null)
            {
                SoftPanelContainer container = ((this.SoftPanel as SoftPanel).ParentControl) as SoftPanelContainer;
                if (container.ActiveFunction != null && m_yPos.Enabled)
                {
                    container.ActiveFunction.SelectedObject = m_markerParam.MarkerYPos[index];
                }
            }
        }
        private void UpdateMarkerZDisplayName()
        {
            int index = m_markerParam.SelectMarker.Value - 1;

            StringBuilder builder = new StringBuilder("Marker ").Append((index + 1).ToString()).Append(" Z");
            // Z uses the MarkerZPosUI array rather than a plain Z position array.
            m_markerParam.MarkerZPosUI[index].DisplayName = builder.ToString();
            if (this.SoftPanel != null)
            {
                SoftPanelContainer container = ((this.SoftPanel as SoftPanel).ParentControl) as SoftPanelContainer;
                if (container.ActiveFunction != null && m_zPos.Enabled)
                {
                    container.ActiveFunction.SelectedObject = m_markerParam.MarkerZPosUI[index];
                }
                else if (container.ActiveFunction != null
                    && m_zPos.Enabled == false
                    && m_xPos.Enabled == true)
                {
                    container.ActiveFunction.SelectedObject = m_markerParam.MarkerXPos[index];
                }
            }
            
        }
        #endregion
    }
}
