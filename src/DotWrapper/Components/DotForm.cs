using System;
using System.Drawing;
using System.Windows.Forms;
using InstallerApp;
using ZenveNo.Installation.WinForm;
using ZenveNo.Professional;

namespace DotWrapper.Components
{
    /// <summary>
    /// Base of the wizard's pages: dragging the background moves the main window, quit closes the
    /// page, CloseForm runs while a page closes and NextPage shows the next page.
    /// </summary>
    public class DotForm : Form
    {
        public DotForm()
        {
            Shown += OnShown;
            FormClosing += CloseForm;
        }

        /// <summary>
        /// Moves the window that hosts the page while the left button stays down.
        /// </summary>
        protected virtual void BackgroundMouseDown(object sender, MouseEventArgs e)
        {
            var source = sender as Control;
            if (e.Button != MouseButtons.Left || source == null)
            {
                return;
            }
            Form window = ParentForm ?? this;
            Point start = Cursor.Position;
            Point origin = window.Location;
            MouseEventHandler move = (s, a) =>
                window.Location = new Point(origin.X + Cursor.Position.X - start.X, origin.Y + Cursor.Position.Y - start.Y);
            MouseEventHandler up = null;
            up = (s, a) =>
            {
                source.MouseMove -= move;
                source.MouseUp -= up;
            };
            source.MouseMove += move;
            source.MouseUp += up;
        }

        protected virtual void OnShown(object sender, EventArgs e)
        {
            Focus();
        }

        protected virtual void QuitButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closing the page that the main window shows ends the installer.
        /// </summary>
        protected virtual void CloseForm(object sender, FormClosingEventArgs e)
        {
            if (!Bootstrapper.MainForm.pnlContent.Controls.Contains(this))
                return;

            Bootstrapper.MainForm.Close();
            ZenveNoManager.GetManager().FinalizeInstaller(false);
        }

        protected virtual void NextPage(object sender, EventArgs e)
        {
            FormPageManager.GetManager().LoadNextForm();
        }
    }
}
