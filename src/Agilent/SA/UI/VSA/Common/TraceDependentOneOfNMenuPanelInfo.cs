using System;
using System.Text;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements.VSA;
using Keysight.SA.Data;

namespace Agilent.SA.UI.VSA.Common
{
    /// <summary>
    /// Base for one-of-N menus whose choices follow the active trace; subclasses supply the
    /// parameter the list binds to.
    /// </summary>
    public abstract class TraceDependentOneOfNMenuPanelInfo : OneOfNMenuPanelInfo
    {
        protected System.Resources.ResourceManager _res;

        public TraceDependentOneOfNMenuPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The second constructor argument must be the resource manager used for the title,
            // otherwise the title lookup in OnActiveTraceChanged fails.
            _res = args[1] as System.Resources.ResourceManager;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (_dataDictionary != null)
            {
                // This cast is not null-checked, so the ActiveTrace entry must exist as an int
                // parameter whenever a dictionary is present.
                IIntParameter traceParam = _dataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
                traceParam.AfterValueChanged += new EventHandler(OnActiveTraceChanged);
                // Called once by hand so the binding and title are correct before the first change
                // event arrives; the sender must be the trace parameter because its value is read.
                OnActiveTraceChanged(traceParam, null);
            }
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (_dataDictionary != null)
            {
                // The same handler delegate unsubscribes because delegates compare equal by target
                // and method.
                IIntParameter traceParam = _dataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
                if (traceParam != null)
                    traceParam.AfterValueChanged -= new EventHandler(OnActiveTraceChanged);
            }
        }
        protected int ActiveTrcInx
        {
            get { return (_dataDictionary.SafeGet<IIntParameter>(NameStringTraces.ActiveTrace)).Value; }
        }
        // default implementation will set the active item in the oneOfN menu.  If this should happen under
        // certain other conditions (like a marker being on, etc), simply override this on the subclass.
        // this gets called when initially created and re-called when the trace is changed.
        protected virtual void OnActiveTraceChanged(object sender, EventArgs e)
        {
            IIntParameter t = sender as IIntParameter;
            int trcInx = t.Value;

            IParameter oneOfNParam = OneOfNParameter;
            if (oneOfNParam != null)
            {
                // adjust parameter bound to member infos of the oneOfN list
                OneOfNInfoList oneOfnInfoList = this.OneOfNInfoListCollection[0];
                oneOfnInfoList.BindParameter = oneOfNParam;

                // First softkey (All of the oneOfN list) uses oneOfNParameter
                foreach (object o in InfoList)
                {
                    var IofNMenuSoftKeyInfo = o as IOneOfNMenuSoftKeyInfo;
                    if (IofNMenuSoftKeyInfo != null)
                        IofNMenuSoftKeyInfo.Param = oneOfNParam;
                }

                // Delay activation until the OneOfN infos have been added properly
                SoftPanel.Activate(this, this.CurrentPage);
            }

            // The resource key is the concrete type name plus "_Title", so every subclass needs
            // its own entry; the text takes the trace index as argument {0}.
            var keyRes = new StringBuilder(GetType().Name).Append("_Title").ToString();
            var txt = _res.GetString(keyRes);
            if (txt == null)
                Title = "missing";
            else
                Title = string.Format(txt, trcInx);
        }
        protected abstract IParameter OneOfNParameter { get; }
    }
}
