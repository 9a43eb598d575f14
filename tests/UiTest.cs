using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Reaches the window's parts as the program joins them, and answers message boxes.
    /// </summary>
    public static class UiTest
    {
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            Type type = owner.GetType();
            MethodInfo method = null;
            while (method == null && type != null)
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                type = type.BaseType;
            }
            return method.Invoke(owner, args);
        }

        /// <summary>
        /// Clicks the middle of a grid cell the way Mono delivers a click: down, up, click.
        /// </summary>
        public static void ClickCell(DataGridView grid, int column, int row)
        {
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            Call(grid, "OnMouseDown", click);
            Call(grid, "OnMouseUp", click);
            Call(grid, "OnMouseClick", click);
        }

        /// <summary>
        /// Pumps the window's messages until the condition holds, or fails after the timeout.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs the action, handling each form of type T (by type name) that it opens.
        /// </summary>
        public static void OnForm(string typeName, Action<Form> handle, Action action)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.GetType().Name == typeName && form.Visible)
                    {
                        handle(form);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Runs the action, answering each message box it opens; returns the boxes' texts.
        /// </summary>
        public static string Answer(DialogResult answer, Action action)
        {
            string texts = "";
            OnForm("MessageBoxForm", form =>
            {
                texts += Field<string>(form, "msgbox_text") + "\n";
                form.DialogResult = answer;
            }, action);
            return texts;
        }
    }
}
