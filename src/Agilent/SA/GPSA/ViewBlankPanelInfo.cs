/*
 * Builds the view/blank panel for the selected trace: four one-of-N action keys, each writing one
 * pair of values to the trace's TraceUpdates and TraceDisplays entries. Trace On writes (true,
 * true), View writes (false, true), Blank writes (false, false) and Background writes (true,
 * false). A click writes the pair, re-highlights the keys and calls Previous. The highlight is
 * also recomputed from the stored parameters whenever the panel becomes the active context, so it
 * reflects values changed elsewhere.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using System.Collections;

namespace Agilent.SA.GPSA
{
    internal class ViewBlankPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _traceOn;
        private IOneOfNSelectionSoftKeyInfo _view;
        private IOneOfNSelectionSoftKeyInfo _blank;
        private IOneOfNSelectionSoftKeyInfo _background;

        private Hashtable _paramGroup;
        private UserTraceGroup _traceParam;

        public ViewBlankPanelInfo(IDataDictionary data, Hashtable theParamGroup)
            : base(data, new object[] { data, theParamGroup })
        {
            this._paramGroup = theParamGroup;
            this._traceParam = (UserTraceGroup)this._paramGroup["UserTraceGroup"];
            this.AddKeys();
            // The highlight is derived from the stored parameters, not from the last click.
            this.ActiveContext = (sender, e) => this.UpdateViewBlankHighlight();
        }

        private void AddKeys()
        {
            this.Title = ResourceCatalog.SoftpanelResources.ViewBlankTitle;

            _traceOn = SoftKeyInfoFactory.CreateInstance(_traceOn);
            _view = SoftKeyInfoFactory.CreateInstance(_view);
            _blank = SoftKeyInfoFactory.CreateInstance(_blank);
            _background = SoftKeyInfoFactory.CreateInstance(_background);

            this.HelpContext = 3319;
            _traceOn.HelpContext = 0;
            _view.HelpContext = 0;
            _blank.HelpContext = 0;
            _background.HelpContext = 0;

            _traceOn.Name = "_traceOn";
            _traceOn.ButtonStyle = ImmediateActionStyle.LabeledVerticalActionButton;
            _traceOn.SetMultilineLabels(ResourceCatalog.SoftpanelResources.TraceOn);
            _traceOn.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UpdateOnDisplayOn);
            // The first argument goes to TraceUpdates and the second to TraceDisplays.
            _traceOn.Click = (sender, e) => this.ProcessClick(true, true);
            this.Add(_traceOn);

            _view.Name = "_view";
            _view.ButtonStyle = ImmediateActionStyle.LabeledVerticalActionButton;
            _view.SetMultilineLabels(ResourceCatalog.SoftpanelResources.View);
            _view.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UpdateOffDisplayOn);
            _view.Click = (sender, e) => this.ProcessClick(false, true);
            this.Add(_view);

            _blank.Name = "_blank";
            _blank.ButtonStyle = ImmediateActionStyle.LabeledVerticalActionButton;
            _blank.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Blank);
            _blank.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UpdateOffDisplayOff);
            _blank.Click = (sender, e) => this.ProcessClick(false, false);
            this.Add(_blank);

            _background.Name = "_background";
            _background.ButtonStyle = ImmediateActionStyle.LabeledVerticalActionButton;
            _background.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Background);
            _background.SetMultilineSupplemental(ResourceCatalog.SoftpanelResources.UpdateOnDisplayOff);
            _background.Click = (sender, e) => this.ProcessClick(true, false);
            this.Add(_background);

            // No BindParameter is set on this list, so UpdateViewBlankHighlight sets the key
            // states itself.
            OneOfNInfoList list = new OneOfNInfoList(_traceOn, _view, _blank, _background);
            this.OneOfNInfoListCollection.Add(list);
        }

        private void ProcessClick(bool traceUpdates, bool displayUpdates)
        {
            // Converts the one-based selected trace to an index. For example, trace 1 writes
            // element 0 of both lists.
            int index = this._traceParam.SelectedTrace.Value - 1;
            this._traceParam.TraceUpdates[index].Value = traceUpdates;
            this._traceParam.TraceDisplays[index].Value = displayUpdates;
            // The highlight is refreshed before Previous is called, so the key states already
            // match the new values.
            this.UpdateViewBlankHighlight();
            this.Previous();
        }

        private void UpdateViewBlankHighlight()
        {
            int index = this._traceParam.SelectedTrace.Value - 1;
            // All four keys are reset first so that exactly one ends up Selected after the checks
            // below.
            _traceOn.KeyState = SoftKeyStates.Normal;
            _view.KeyState = SoftKeyStates.Normal;
            _blank.KeyState = SoftKeyStates.Normal;
            _background.KeyState = SoftKeyStates.Normal;
            // The outer test is on TraceUpdates and the inner one on TraceDisplays, covering all
            // four combinations. For example, false and true select View.
            if (this._traceParam.TraceUpdates[index].Value)
            {
                if (this._traceParam.TraceDisplays[index].Value)
                {
                    _traceOn.KeyState = SoftKeyStates.Selected;
                }
                else
                {
                    _background.KeyState = SoftKeyStates.Selected;
                }
            }
            else
            {
                if (this._traceParam.TraceDisplays[index].Value)
                {
                    _view.KeyState = SoftKeyStates.Selected;
                }
                else
                {
                    _blank.KeyState = SoftKeyStates.Selected;
                }
            }
        }
    }
}
