using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenveNo.UILayouts.UIComponents
{
    /// <summary>
    /// RichTextBox used as a label over a page's background: it shows its parent's background
    /// whatever BackColor is set, and its whole text takes one alignment, one line spacing and
    /// one inner padding. The alignment applies everywhere; line spacing and padding need the
    /// Windows rich edit control (Mono's text box has neither), so elsewhere they are only kept.
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
        private const int EM_SETRECT = 0xB3;
        private const int EM_SETPARAFORMAT = 0x447;
        private const uint PFM_LINESPACING = 0x100;
        private const byte LINE_SPACING_EXACT_TWIPS = 4;

        private HorizontalAlignment _alignment = HorizontalAlignment.Left;
        private int _lineSpacing;
        private int _padding;

        public RichTextBoxEx()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// Alignment of every paragraph of the text.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get { return _alignment; }
            set { _alignment = value; ApplyFormat(); }
        }

        /// <summary>
        /// Exact distance from one line to the next, in twips (260 = 13 pt); 0 keeps the default.
        /// </summary>
        public int LineSpacing
        {
            get { return _lineSpacing; }
            set { _lineSpacing = value; ApplyFormat(); }
        }

        /// <summary>
        /// Space in pixels between the control's edges and its text, the same on every side.
        /// </summary>
        public new int Padding
        {
            get { return _padding; }
            set { _padding = value; base.Padding = new System.Windows.Forms.Padding(value); ApplyFormat(); }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // The pages' designer code gives these boxes a back colour equal to their text colour,
            // so the box stays transparent. The base constructor sets a colour before the style
            // allows transparency; that one is left as it is.
            if (BackColor != Color.Transparent && GetStyle(ControlStyles.SupportsTransparentBackColor))
            {
                BackColor = Color.Transparent;
                return;
            }
            base.OnBackColorChanged(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ApplyFormat();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // New text comes with default paragraph formatting, so the format is applied again
            // before the handlers see it.
            ApplyFormat();
            base.OnTextChanged(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyFormat();
        }

        private void ApplyFormat()
        {
            if (!IsHandleCreated)
            {
                return;
            }
            int start = SelectionStart;
            int length = SelectionLength;
            SelectAll();
            SelectionAlignment = _alignment;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                if (_lineSpacing > 0)
                {
                    ParaFormat2 format = new ParaFormat2();
                    format.cbSize = (uint)Marshal.SizeOf(typeof(ParaFormat2));
                    format.dwMask = PFM_LINESPACING;
                    format.dyLineSpacing = _lineSpacing;
                    format.bLineSpacingRule = LINE_SPACING_EXACT_TWIPS;
                    SendMessage(Handle, EM_SETPARAFORMAT, IntPtr.Zero, ref format);
                }
                Rect rect = new Rect();
                rect.Left = _padding;
                rect.Top = _padding;
                rect.Right = ClientSize.Width - _padding;
                rect.Bottom = ClientSize.Height - _padding;
                SendMessage(Handle, EM_SETRECT, IntPtr.Zero, ref rect);
            }
            Select(start, length);
        }

        /// <summary>
        /// The rich edit PARAFORMAT2 structure (188 bytes); only the members used here are named.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 188)]
        private struct ParaFormat2
        {
            [FieldOffset(0)] public uint cbSize;
            [FieldOffset(4)] public uint dwMask;
            [FieldOffset(164)] public int dyLineSpacing;
            [FieldOffset(170)] public byte bLineSpacingRule;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref ParaFormat2 lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Rect lParam);
    }
}
