/*
 * Lets lambdas run on a control's UI thread, because Control.Invoke and BeginInvoke take a
 * Delegate and an Action converts to one.
 */
using System;
using System.Windows.Forms;

namespace Caldarel.Equinox.DemoApp {
    internal static class ControlExtensions {
        public static void Invoke(this Control control, Action action) {
            control.Invoke(action);
        }

        public static void BeginInvoke(this Control control, Action action) {
            control.BeginInvoke(action);
        }
    }
}
