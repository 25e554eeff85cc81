using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MotorDB.Tests
{
    /// <summary>
    /// Runs Windows Forms code on a thread of its own, as a program's UI thread, and closes each
    /// message box it shows from a timer on that thread.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Runs action and returns the texts of the message boxes it showed, in order.
        /// </summary>
        public static List<string> Run(Action action)
        {
            var boxes = new List<string>();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        boxes.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                try { action(); }
                catch (Exception ex) { failure = ex; }
                finally { timer.Dispose(); }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(60000)) throw new TimeoutException("the UI thread did not finish");
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
            return boxes;
        }

        /// <summary>
        /// Shows the dialog modally and runs script once it is on screen.
        /// </summary>
        public static DialogResult ShowDialog(Form form, Action script)
        {
            form.Shown += (sender, e) => script();
            return form.ShowDialog();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Types text into a box as a user does: the text changes and the box is marked modified.
        /// </summary>
        public static void Type(Form form, string box, string text)
        {
            TextBox textBox = Find<TextBox>(form, box);
            textBox.Text = text;
            textBox.Modified = true;
        }
    }

    /// <summary>
    /// Parameter files that a test writes to a temporary folder.
    /// </summary>
    static class TestFiles
    {
        public static string Write(params string[] lines)
        {
            string path = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(path, lines);
            return path;
        }

        public static string Json(string productType, string operations)
        {
            return Write("{ \"Info\": { \"Product_Type\": \"" + productType + "\", \"JSON_Ver\": \"1.0.0\" },",
                "  \"Operations\": [" + operations + "] }");
        }

        public static string Mda(int index, int data)
        {
            return "{ \"Operation\": \"MDA\", \"Index\": " + index + ", \"Data\": " + data + " }";
        }
    }
}
