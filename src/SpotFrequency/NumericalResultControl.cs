/*
 * A result control that adds no child controls and no behavior beyond ResultControl. Its only
 * state is a component container that InitializeComponent creates and that Dispose releases when
 * disposing is true.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;
using System.ComponentModel;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpotFrequency
{
    [DesignerCategory("")]   //supress code generation for designer
    public class NumericalResultControl : Agilent.SA.Application.Controls.ResultControl
    {
        private System.ComponentModel.Container components;

        public NumericalResultControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
