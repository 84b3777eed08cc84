/*
 * Builds a tracking panel with a span active-function key and an accuracy one-of-N menu key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
    public class PnTrackingPanelInfo : SoftPanelInfo
    {
        #region Instance Variables / Constants

        protected IActiveFunctionSoftKeyInfo _span;
        protected IOneOfNMenuSoftKeyInfo _accuracy;

        #endregion

        public PnTrackingPanelInfo(IDataDictionary data)
            : base(data)
        {
            // AddKeys is virtual and called from the constructor, so an override runs before a
            // derived constructor's body.
            AddKeys();
        }

        #region Methods
        protected virtual void AddKeys()
        {
            Name = "_tracking";
            Title = SoftpanelResources.TrackingTitle;
            _span = AddActiveFunctionKey(ActiveFunctionStyle.Destructive, SoftpanelResources.Span);
            _accuracy = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(_accuracy);
            _accuracy.Name = "_accuracy";
            _accuracy.MenuTitle = SoftpanelResources.AccuracyTitle;
            _accuracy.ButtonStyle = OneOfNBranchStyle.Standard;
            _accuracy.SetMultilineLabels(SoftpanelResources.Accuracy);
            // ApplyProperties is called only after every property has been set on the menu key.
            // Span comes from an Add helper, while the accuracy key is built through the factory.
            _accuracy.ApplyProperties();

        }
        #endregion
    }
}
