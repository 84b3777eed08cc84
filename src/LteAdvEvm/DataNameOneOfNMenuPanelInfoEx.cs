using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

using System;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Data name panel (One of N) that supports filtering based on data parameter.
    /// </summary>
    internal class DataNameOneOfNMenuPanelInfoEx : Agilent.SA.UI.VSA.Common.DataNameOneOfNMenuPanelInfo
    {
        /// <summary>
        /// Link type this panel was built for is compared against this parameter on activation; a
        /// change to it closes the panel.
        /// </summary>
        private IEnumParameter      m_linkType;
        private IIntParameter       m_numberOfCCs;
        private IOneOfNMenuSoftKeyInfo[]       _dataCCArray;

        /// <summary>
        /// args[2] may hold the panel's link type, args[3] a per-trace allow mask and args[4] the
        /// carrier soft keys; each is used only when present with the expected type.
        /// </summary>
        public DataNameOneOfNMenuPanelInfoEx(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_linkType = data.SafeGet<IEnumParameter>("DemodLTELinkType");
            m_numberOfCCs = data.SafeGet<IIntParameter>("NumComponentCarriers");

            // on-off theses keys if allback from Channel Assignment menu
            // args arr = true for an allowed trace,false for a trace we want to turn off
            if (args.Length > 3 && args[3] is bool[])
            {
                bool[] traces = (bool[])args[3];         // allowed traces count must match InfoList count
                // Only min(InfoList.Count, mask length) entries are applied, so a short or long
                // mask never indexes past either list; items beyond it keep their state.
                for (int index = 0; index < Math.Min(InfoList.Count, traces.Length); index++)
                {
                    // set the mask for the trace                
                    if (InfoList[index] is ISoftKeyInfo && traces[index] == false)
                    {
                        ISoftKeyInfo skInfo = (ISoftKeyInfo)InfoList[index];
                        // UserEnabled is set first so the Enabled value below is kept as set
                        // rather than being recomputed by the rule manager.
                        skInfo.UserEnabled = true; // don't want the rule manager trying to set this 
                        skInfo.Enabled = false;      // turn this one off                                              
                    }
                }
            }
            // get the array of CCs ref soft key info objects
            if (args.Length > 4 && args[4] is IOneOfNMenuSoftKeyInfo[])
            {
                _dataCCArray = (IOneOfNMenuSoftKeyInfo[])(args[4]);
            }
            // Link type check runs at activation rather than here because the same constructor
            // args serve a shared menu and the parameter can change after construction.
            ActiveContext = OnActiveContext;
        }

        /// <summary>
        /// Steps back when the link type given in args[2] differs from the current one; with no
        /// link type in args the panel stays.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // check if this menu matches the data param
            // must do this check onActive, because paramers used in commmon menu
            if ( (ConstructorArgs.Length > 2) &&
                 (ConstructorArgs[2] is LteLinkType) && 
                 ((LteLinkType)ConstructorArgs[2] != (LteLinkType)(m_linkType.Value)))
                this.Previous();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_linkType.AfterValueChanged += OnLinkType_ValueChanged;
            m_numberOfCCs.AfterValueChanged += NumberOfCCs_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_linkType.AfterValueChanged -= OnLinkType_ValueChanged;
            m_numberOfCCs.AfterValueChanged -= NumberOfCCs_ValueChanged;
        }
    
        // need to on/off the SA's channel assignment menu keys
        // if the number of CCs changes
        private void NumberOfCCs_ValueChanged(object sender, EventArgs e)
        {
            // Parameter change can arrive off the UI thread, so key updates are queued onto the
            // parent control.
            ControlsHelper.SafeBeginInvoke(ParentControl, () =>
            {
                // Panels built without carrier keys in args[4] have nothing to update.
                if (_dataCCArray == null)
                    return;
                // At most five carrier keys are handled, whatever the array length.
                for (int n = 0; n < Math.Min(5, _dataCCArray.Length); n++)
                {
                    _dataCCArray[n].UserEnabled = true;
                    // Keys at positions below the carrier count are enabled: with 3 carriers, keys
                    // 0 to 2 are on and 3 and 4 are off.
                    _dataCCArray[n].Enabled = (n < m_numberOfCCs.Value);
                }
            });
        }
        // just close the menu and reopen it for the newly selected link type
        // use InvokeRequired because this notification is in response to changing the value of the paramater
        // as constructed now the menu's would be deactivating anyway but this defers the deactivate so that the SCPI command complete is not blocked.
        private void OnLinkType_ValueChanged(object sender, EventArgs e)
        {
            // Re-posts itself to the UI thread and returns at once, so the caller that set the
            // value is not held up.
            if (SoftPanel.InvokeRequired)
            {
                SoftPanel.BeginInvoke(new EventHandler(OnLinkType_ValueChanged), sender, e );
                return;
            }

            Previous();
        }

        protected override IParameter OneOfNParameter
        {
            // ActiveTrcInx is one-based; trace 1 maps to index 0 of SelectNameForTrace.
            get { return _dataDictionary.SafeGet<IParameter>(NameStringDisp.SelectNameForTrace[ActiveTrcInx - 1]); }
        }

    }  
}
