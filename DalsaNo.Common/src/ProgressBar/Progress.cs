using System.Drawing;
using System.Windows.Forms;

namespace DalsaNo.ProgressBar
{
    /// <summary>
    /// One modeless progress window shared by the whole add-in: a caption, a comment line, a bar
    /// (stepped or marquee) and an optional cancel button.
    /// </summary>
    public static class Progress
    {
        /// <summary>
        /// These are static, so every caller drives the same window. Create fills all four fields
        /// together.
        /// </summary>
        private static Form _form;
        private static Label _comment;
        private static System.Windows.Forms.ProgressBar _bar;
        private static Button _cancel;

        public static bool IsShown => _form != null && _form.Visible;

        public static bool IsCancelled { get; private set; }

        public static void Show(string caption, bool showCancelButton)
        {
            // A disposed form, after Hide(true) or after the user closes the window, is rebuilt
            // instead of reused.
            if (_form == null || _form.IsDisposed)
                Create();
            // Each Show clears a cancel request left over from the previous run.
            IsCancelled = false;
            _form.Text = caption;
            _cancel.Visible = showCancelButton;
            _form.Show();
            // DoEvents lets the window paint now, and lets a Cancel click through, while the
            // caller has not returned to the message loop.
            Application.DoEvents();
        }

        public static void ProgressMargue()
        {
            // Calls made before the first Show do nothing.
            if (_bar == null)
                return;
            _bar.Style = ProgressBarStyle.Marquee;
            Application.DoEvents();
        }

        public static void SetComment(string comment)
        {
            if (_comment == null)
                return;
            _comment.Text = comment;
            Application.DoEvents();
        }

        public static void ShowCancelButton()
        {
            if (_cancel != null)
                _cancel.Visible = true;
        }

        public static void BringToFront()
        {
            _form?.BringToFront();
            Application.DoEvents();
        }

        /// <summary>A stepped bar from 0 to the maximum.</summary>
        public static void ProgressInit(int maximum)
        {
            if (_bar == null)
                return;
            _bar.Style = ProgressBarStyle.Blocks;
            _bar.Maximum = maximum;
            _bar.Value = 0;
        }

        public static void ProgressValue(int value)
        {
            if (_bar == null)
                return;
            // The value is clamped because ProgressBar throws outside Minimum to Maximum. With
            // Maximum 10, a value of 12 shows as 10 and -1 shows as 0.
            _bar.Value = System.Math.Max(_bar.Minimum, System.Math.Min(_bar.Maximum, value));
            Application.DoEvents();
        }

        public static void ProgressNext() => ProgressValue((_bar?.Value ?? 0) + 1);

        public static void HideCancelButton()
        {
            if (_cancel != null)
                _cancel.Visible = false;
        }

        /// <summary>
        /// Hides the window; with force, it is also disposed, so the next Show builds a new one.
        /// </summary>
        public static void Hide(bool force = false)
        {
            if (_form == null)
                return;
            _form.Hide();
            if (force)
            {
                _form.Dispose();
                _form = null;
            }
        }

        private static void Create()
        {
            _form = new Form { Width = 420, Height = 140, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false, TopMost = true };
            _comment = new Label { Location = new Point(12, 10), Width = 380 };
            _bar = new System.Windows.Forms.ProgressBar { Location = new Point(12, 36), Width = 380 };
            _cancel = new Button { Text = "Cancel", Location = new Point(316, 66) };
            // The click only sets a flag. Work stops only where its loop reads IsCancelled.
            _cancel.Click += (s, e) => IsCancelled = true;
            _form.Controls.AddRange(new Control[] { _comment, _bar, _cancel });
        }
    }
}
