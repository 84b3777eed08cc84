/*
 * Holds a double payload for x-delta change events and a helper that finds the first
 * GTCDrawEngineWinform child of a ResultControl.
 */
using System;
using Agilent.SA.Application.Controls;
using System.Windows.Forms;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.QpskEvm
{
    public class XDeltaChangedEventArgs : EventArgs
    {
        public readonly double XDelta;
        public XDeltaChangedEventArgs(double x) { XDelta = x; }
    }

    public class DisplayUtilities
    {
        /// <summary>
        /// Scans the child controls in index order and returns the first one that is a
        /// GTCDrawEngineWinform, typed as object, or null when none matches.
        /// </summary>
        public static object GetGraph(ResultControl parent)
        {
            for (int i = 0; i < parent.Controls.Count; i++)
            {
                object c = parent.Controls[i];
                if (c is GTCDrawEngineWinform)
                    return parent.Controls[i];
            }
            return null;
        }
    }
}
