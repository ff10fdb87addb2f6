using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorsaRio.Tests
{
    /// <summary>
    /// Shows controls on a real Form and raises the protected event methods that a mouse or a key
    /// would.
    /// </summary>
    static class UI
    {
        public static Form Show(params Control[] controls)
        {
            Form form = new Form();
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        public static void Mouse(Control control, string method)
        {
            Raise(control, method, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
        }
    }
}
