/*
 * Builds an event trigger setup panel with two blank keys followed by one trigger delay key. The
 * delay key's time and on/off parameters come from names the caller passes in. The constructor
 * stores the settings first, then creates the keys, then binds the parameters. On a fresh
 * activation the delay key becomes the active function, but only while it is enabled.
 */
namespace Agilent.SA.Measurements
{
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;

    public class TriggerSetupEventPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Created in AddDelay and bound in BindParameters, so it is non-null once the constructor
        /// has finished.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo Delay { get; set; }

        private readonly bool _delayEnabled;
        private readonly int _delayHelpID;
        private readonly string _delayName;
        private readonly string _delayStateName;

        public TriggerSetupEventPanelInfo(IDataDictionary data, bool delayEnabled, int delayHelpID,
            string delayName, string delayStateName)
            : base(data, data, delayEnabled, delayHelpID, delayName, delayStateName)
        {
            _delayEnabled = delayEnabled;
            _delayHelpID = delayHelpID;
            _delayName = delayName;
            _delayStateName = delayStateName;

            // AddKeys must run before BindParameters, which dereferences Delay.
            AddKeys();

            this.ActiveContext += OnActiveContext;

            BindParameters();   
        }

        private void BindParameters()
        {
            var time = _dataDictionary.SafeGet<ITimeParameter>(_delayName);
            var state = _dataDictionary.SafeGet<IBooleanParameter>(_delayStateName);

            // Each parameter the lookup does not return is simply left unbound on the key.
            if (time != null)
                Delay.SelectedDataParameter = time;
            
            if(state != null)
            {
                Delay.SelectedBooleanParameter = state;
                // The toggle is copied from the state's value at bind time.
                Delay.BinaryToggle = state.Value;
            }
        }

        protected virtual void AddKeys()
        {
            this.Title = ResourceCatalog.SoftpanelResources.EventSetupTitle;
            this.HelpContext = -1;
            
            // Two blank keys are added before the delay, so the delay is the third key added.
            AddBlankKey();
            AddBlankKey();

            AddDelay();
        }

        protected virtual void AddDelay()
        {
            Delay = SoftKeyInfoFactory.CreateInstance(Delay);
            Delay.ButtonStyle = ActiveFunctionStyle.OnOffLeft;
            Delay.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TriggerDelay);
            Delay.HelpContext = _delayHelpID;
            Delay.UserEnabled = true;
            this.Add(Delay);

            // These need to stay after the setting of UserEnabled because of the logic in the base
            // class that lets you set Enabled back to false when the last user enable/disable changed it to true
            Delay.Enabled = _delayEnabled;
            Delay.Visible = true;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            ActiveContextEventArgs aec = e as ActiveContextEventArgs;
            // Only a fresh activation, not a return from a branched panel, moves focus to the
            // delay; when the delay is disabled the active function is left as it is.
            if (aec != null && !aec.IsPrevious)
            {
                if (Delay.Enabled)
                    this.ActiveFunction = Delay;
            }
        }
    }
}
