/*
 * Helpers shared by the UI tests. UiThread runs each WinForms test body in turn on one STA thread,
 * Dialogs answers and records the modal dialogs an action opens, and Files makes temp paths,
 * pictures and read-only Open XML documents. Test parallelization is off for the whole assembly,
 * so no two bodies compete for the one UI thread or for the open forms that Dialogs scans.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using ReportOpenXml.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReportOpenXml.Tests
{
    /// <summary>
    /// Runs WinForms work on one long-lived STA thread, as a program's UI thread would.
    /// </summary>
    internal static class UiThread
    {
        /// <summary>
        /// Queue of pending work for the UI thread, filled by Run from the test threads.
        /// </summary>
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static UiThread()
        {
            // The consuming loop never ends, and since the thread is a background thread it does
            // not keep the test process alive.
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            // The apartment state must be set before the thread starts.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                // An exception is caught on the UI thread and rethrown on the caller's thread
                // after the wait, keeping its stack trace. Because done is always set, a failing
                // action never leaves the caller waiting.
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                // Run must not be called from an action already running on the UI thread: the new
                // item would queue behind the current one, and this wait would never end.
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    /// <summary>
    /// Answers the modal dialogs that an action opens: each dialog is handed to the answer, or
    /// closed when the answer leaves it open. Titles and message texts are kept.
    /// </summary>
    internal sealed class Dialogs
    {
        public readonly List<Form> Seen = new List<Form>();
        public readonly List<string> Titles = new List<string>();
        public readonly List<string> Messages = new List<string>();

        public static Dialogs While(Action action, Action<Form> answer = null)
        {
            Dialogs dialogs = new Dialogs();
            // A WinForms timer ticks on the calling thread's message loop, which keeps running
            // while the action is blocked in a modal dialog, so the ticks can answer that dialog.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Skips the report form itself, hidden forms and dialogs already handled,
                        // so each dialog is answered only once.
                        if (form is ReportForm || !form.Visible || dialogs.Seen.Contains(form)) continue;
                        dialogs.Seen.Add(form);
                        dialogs.Titles.Add(form.Text);
                        // Forms that have a private msgbox_text field add its text to Messages,
                        // and other forms add nothing.
                        var text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        if (text != null) dialogs.Messages.Add((string)text.GetValue(form));
                        answer?.Invoke(form);
                        // Closes whatever the answer left open, so the action can return.
                        if (!form.IsDisposed && form.Visible) form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return dialogs;
        }

        /// <summary>Writes the export to path through the file dialog.</summary>
        public static Action<Form> SaveAs(string path)
        {
            return form =>
            {
                // Other dialogs are left for While to close.
                if (form.Text != "Save As") return;
                FileNameBox(form).Text = path;
                // The mnemonic '&' is removed before the button text is compared.
                All(form).OfType<Button>().First(button => button.Text.Replace("&", "") == "Save").PerformClick();
            };
        }

        /// <summary>The file name box of Mono's file dialog (the other plain box holds the filter).</summary>
        public static ComboBox FileNameBox(Form fileDialog)
        {
            // Only boxes of exactly the ComboBox type count, not subclasses, and the box showing
            // "Word" is skipped as the filter.
            return All(fileDialog).OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && box.Text != "Word");
        }

        public static IEnumerable<Control> All(Control parent)
        {
            // Depth-first order: each control comes before its own children.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child)) yield return grandChild;
            }
        }
    }

    internal static class Files
    {
        public static string NewPath(string extension)
        {
            string folder = Path.Combine(Path.GetTempPath(), "ReportOpenXml.Tests");
            Directory.CreateDirectory(folder);
            // A GUID name keeps paths distinct across calls and runs.
            return Path.Combine(folder, Guid.NewGuid().ToString("N") + extension);
        }

        public static string NewPicture(int width, int height, Color color)
        {
            string path = NewPath(".png");
            using (Bitmap bitmap = NewBitmap(width, height, color)) bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            return path;
        }

        public static Bitmap NewBitmap(int width, int height, Color color)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
            return bitmap;
        }

        public static WordprocessingDocument Open(string path)
        {
            // Opened read-only, and the caller disposes the document.
            return WordprocessingDocument.Open(path, false);
        }
    }
}
