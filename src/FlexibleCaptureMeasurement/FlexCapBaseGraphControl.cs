/*
 * Base class for the flexible capture result controls. It keeps the data dictionary that the
 * ResultControl base was given, and it declares empty virtual hooks for setup, resource handling
 * and updates. Derived controls override only the hooks they need; any hook they leave alone does
 * nothing when called.
 */
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Data;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Utils.EventBus;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Spectrum;
using Agilent.SA.BasicGraph;


namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class FlexCapBaseGraphControl: ResultControl
    {
        /// <summary>
        /// The same dictionary passed to the base constructor, kept here so derived controls can
        /// look up their parameters.
        /// </summary>
        protected IDataDictionary m_data;

        public FlexCapBaseGraphControl(IDataDictionary dict)
            : base(dict)
        {
            m_data = dict;
        }

        /// <summary>
        /// Does nothing unless a derived control overrides it.
        /// </summary>
        public virtual void UpdateResults()
        {
        }

        public virtual void UpdateGraph()
        {
        }

        public virtual void InitializeGraph()
        {
        }

        public virtual void PrepareResources()
        {
        }

        public virtual void ReleaseResources()
        {
           
        }
    }

}
