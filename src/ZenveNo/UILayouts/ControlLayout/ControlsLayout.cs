using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenveNo.UILayouts.ControlLayout
{
    /// <summary>
    /// A product's layout controls by their Key (CheckBox, Description, Offer, Disclaimer, Logo,
    /// OfferBadge ...); SetLayout applies them to the controls of a product layout template.
    /// </summary>
    public class ControlsLayout
    {
        /// <summary>
        /// The key of the control whose checked state is the user's accept decision.
        /// </summary>
        private const string AcceptKey = "CheckBox";

        public Dictionary<string, ControlSettings> Controls;

        /// <summary>
        /// The control given the AcceptKey settings by the last SetLayout.
        /// </summary>
        private Control _acceptControl;

        public ControlsLayout(Dictionary<string, ControlSettings> controls)
        {
            Controls = controls ?? new Dictionary<string, ControlSettings>();
        }

        /// <summary>
        /// Gives each control whose Name equals a settings' Name attribute that settings' Text,
        /// fetched image, Visible (a control made visible comes to the front) and (check box or
        /// radio button) Checked. Attributes that are missing leave the control as it is.
        /// </summary>
        public void SetLayout(Control.ControlCollection controls)
        {
            foreach (var pair in Controls)
            {
                ControlSettings settings = pair.Value;
                string name = settings.GetAttribute("Name");
                foreach (Control control in controls)
                {
                    if (string.IsNullOrEmpty(name) || control.Name != name)
                    {
                        continue;
                    }

                    if (!string.IsNullOrEmpty(settings.GetAttribute("Text")))
                    {
                        control.Text = settings.GetAttribute("Text");
                    }

                    if (settings.Image != null)
                    {
                        if (control is PictureBox)
                        {
                            ((PictureBox)control).Image = settings.Image;
                        }
                        else
                        {
                            control.BackgroundImage = settings.Image;
                        }
                    }

                    bool flag;
                    if (bool.TryParse(settings.GetAttribute("Visible"), out flag))
                    {
                        control.Visible = flag;
                        if (flag)
                        {
                            // A template may keep a hidden control under its background panel;
                            // shown, it must draw over it.
                            control.BringToFront();
                        }
                    }

                    if (bool.TryParse(settings.Checked(), out flag))
                    {
                        if (control is CheckBox)
                        {
                            ((CheckBox)control).Checked = flag;
                        }
                        else if (control is RadioButton)
                        {
                            ((RadioButton)control).Checked = flag;
                        }
                    }

                    if (pair.Key == AcceptKey)
                    {
                        _acceptControl = control;
                    }
                }
            }
        }

        /// <summary>
        /// The user's decision: the checked state of the control set under Key "CheckBox"; false
        /// when the layout has no such check box or radio button.
        /// </summary>
        internal bool Accepted()
        {
            if (_acceptControl is CheckBox)
            {
                return ((CheckBox)_acceptControl).Checked;
            }
            if (_acceptControl is RadioButton)
            {
                return ((RadioButton)_acceptControl).Checked;
            }
            return false;
        }

        /// <summary>
        /// Starts the background fetch of every image named by URL.
        /// </summary>
        internal void FetchResources()
        {
            foreach (var settings in Controls.Values)
            {
                settings.FetchImage();
            }
        }

        /// <summary>
        /// Waits until every image fetch has ended or the deadline (a UTC time) has passed.
        /// </summary>
        internal void WaitForResources(DateTime deadline)
        {
            foreach (var settings in Controls.Values)
            {
                settings.WaitForImage((int)Math.Max((deadline - DateTime.UtcNow).TotalMilliseconds, 0));
            }
        }
    }
}
