/*
 * Turns a borderless WinForms window into one that can still be resized, dragged, maximized and
 * restored, and that reopens where it was closed. The constructor switches to a sizable border
 * style, and WndProc then hides that frame while mapping the outer 10 pixels to resize hit codes.
 * Mouse presses on the custom title bar start a system move, and double clicks toggle maximize.
 * Resize events keep the padding and maximize glyph in step with the window state. FormClosing
 * writes the bounds and state to Settings and Load reads them back, with LastWindowState covering
 * a window that is closed while minimized.
 */
using Advanced_RustServer_Launcher.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Advanced_RustServer_Launcher
{
    public class Form_Window : Form
    {
        /// <summary>
        /// Padding in Normal state; with BackColor showing through it, this forms a 2-pixel frame
        /// around the docked controls.
        /// </summary>
        int borderSize = 2;
        Color borderColor = Color.FromArgb(28, 28, 28);

        string AppName = Application.ProductName;

        /// <summary>
        /// Client size captured before maximizing or minimizing and reapplied when
        /// btnMaximize_Click restores.
        /// </summary>
        Size formSize;
        /// <summary>
        /// Last non-minimized state, set by system maximize/restore commands and the maximize
        /// button, so OnClose never saves Minimized.
        /// </summary>
        FormWindowState LastWindowState;

        public Form_Window()
        {
            InitializeComponent();
            // Re-enables the sizable style and control box that the designer turned off, so
            // Windows supplies edge resizing; the WM_NCCALCSIZE handling keeps that frame from
            // being drawn.
            this.WindowResizeHandle(this);

            this.Padding = new Padding(borderSize);
            this.BackColor = borderColor;

            this.Text = AppName;
        }

        private void Form_Window_Load(object sender, EventArgs e)
        {
            // Calls the two-argument OnLoad below, not Form.OnLoad(EventArgs).
            this.OnLoad(sender, e);
        }

        protected override void WndProc(ref Message m)
        {
            // WM_NCHITTEST
            if (m.Msg == 0x0084)
            {
                // The base call runs first so that only points it reports as HTCLIENT are
                // remapped, and only in Normal state; a maximized window gets no edge resizing.
                base.WndProc(ref m);
                if (this.WindowState == FormWindowState.Normal && (int)m.Result == 0x0001)
                {
                    // LParam packs the screen point as x in the low word and y in the high word,
                    // which the Point(int) constructor unpacks. Only the low 32 bits are taken, as
                    // a 64-bit LParam of a negative y does not fit an int.
                    Point pos = new Point(unchecked((int)m.LParam.ToInt64()));
                    pos = PointToClient(pos);
                    // For a 1280-wide window, (5,5) gives HTTOPLEFT 13, (640,5) gives HTTOP 12 and
                    // (1275,5) gives HTTOPRIGHT 14.
                    if (pos.Y <= 10)
                    {
                        if (pos.X <= 10) m.Result = (IntPtr)13;
                        else if (pos.X < (Size.Width - 10)) m.Result = (IntPtr)12;
                        else m.Result = (IntPtr)14;
                    }
                    else if (pos.Y <= (Size.Height - 10))
                    {
                        // In the middle band only the left and right edges change; the interior
                        // stays HTCLIENT.
                        if (pos.X <= 10) m.Result = (IntPtr)10;
                        else if (pos.X > (this.Width - 10)) m.Result = (IntPtr)11;
                    }
                    else
                    {
                        if (pos.X <= 10) m.Result = (IntPtr)16;
                        else if (pos.X < (Size.Width - 10)) m.Result = (IntPtr)15;
                        else m.Result = (IntPtr)17;
                    }
                }
                // Returns here so the trailing base call cannot overwrite the chosen hit code.
                return;
            }

            // WM_NCCALCSIZE
            if (m.Msg == 0x0083)
            {
                // Skipping the base call leaves Result at 0, so the client area covers the whole
                // window and the sizable frame is not drawn.
                if (m.WParam.ToInt32() == 1)
                {
                    //ignore
                    return;
                }
            }

            // WM_SYSCOMMAND
            if (m.Msg == 0x0112)
            {
                // The low four bits of the command are used by the system, so they are masked off
                // before comparing.
                int wParam = m.WParam.ToInt32() & 0xFFF0;
                if (wParam == 0xF030) // Maximized
                {
                    LastWindowState = FormWindowState.Maximized;
                }
                else if (wParam == 0xF120) // Restored
                {
                    LastWindowState = FormWindowState.Normal;
                }
            }

            base.WndProc(ref m);
        }

        private void AdjustForm()
        {
            // Minimized matches no case and leaves padding and glyph unchanged.
            switch (this.WindowState)
            {
                case FormWindowState.Normal:
                    this.btnMaximize.Text = "1";
                    // The check avoids reassigning Padding, and relaying out, on every Resize
                    // event.
                    if (Padding.Top != borderSize)
                        this.Padding = new Padding(borderSize);
                    break;
                case FormWindowState.Maximized:
                    this.btnMaximize.Text = "2";
                    this.Padding = new Padding(10, 10, 10, 10);
                    break;
            }
        }

        public void WindowResizeHandle(Form form)
        {
            form.FormBorderStyle = FormBorderStyle.Sizable;
            form.ControlBox = true;
        }

        public void OnLoad(object sender, EventArgs e)
        {
            // A saved size of 0x0 means nothing was stored yet, so the designer's 1280x720 layout
            // stays. The location and size are set before the state, so maximizing keeps them as
            // the restore bounds.
            if (Settings.Default.WindowSize != new Size(0, 0))
            {
                this.Location = Settings.Default.WindowLocation;
                this.Size = Settings.Default.WindowSize;
                this.WindowState = Settings.Default.WindowState;
            }
        }

        public void OnClose()
        {
            // In other states Location and Size describe the maximized or minimized window, so
            // RestoreBounds supplies the normal bounds.
            if (WindowState == FormWindowState.Normal)
            {
                Settings.Default.WindowLocation = this.Location;
                Settings.Default.WindowSize = this.Size;
            }
            else
            {
                Settings.Default.WindowLocation = this.RestoreBounds.Location;
                Settings.Default.WindowSize = this.RestoreBounds.Size;
            }

            // For example, maximize, minimize, then close: Maximized is saved.
            if (WindowState == FormWindowState.Minimized)
                Settings.Default.WindowState = LastWindowState;
            else
                Settings.Default.WindowState = this.WindowState;

            Settings.Default.Save();
        }

        //drag form
        [DllImport("user32.DLL", EntryPoint = "ReleaseCapture")]
        private extern static void ReleaseCapture();

        [DllImport("user32.DLL", EntryPoint = "SendMessage")]
        private extern static void SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

        private void panelTitleBar_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left && e.Clicks >= 2)
            {
                // The second click of a double click starts no drag; MouseDoubleClick maximizes.
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Releasing capture and then sending WM_SYSCOMMAND 0xF012 (SC_MOVE with HTCAPTION)
                // starts the system move loop, as a drag on a real caption would.
                ReleaseCapture();
                SendMessage(this.Handle, 0x0112, 0xf012, 0);
            }
        }

        private void FormWindowTitle_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.btnMaximize_Click(sender, e);
        }

        private void BorderLessForm_Resize(object sender, System.EventArgs e)
        {
            // Resize also fires for state changes made by the system, so the glyph and padding
            // follow those too.
            AdjustForm();
        }

        private void btnMinimize_Click(object sender, MouseEventArgs e)
        {
            formSize = this.ClientSize;
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Wired to MouseDown, so any mouse button toggles; it is also reached by double clicks on
        /// the title bar.
        /// </summary>
        private void btnMaximize_Click(object sender, MouseEventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                formSize = this.ClientSize;
                this.WindowState = FormWindowState.Maximized;
                LastWindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                LastWindowState = FormWindowState.Normal;
                this.Size = formSize;
            }
        }

        private void btnClose_Click(object sender, MouseEventArgs e)
        {
            // Application.Exit raises FormClosing, so the window settings are still saved.
            if (e.Button == MouseButtons.Left) { Application.Exit(); }
        }

        private void FormWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.OnClose();
        }

        #region Auto-generated
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer sets no border, no control box and padding 3; the constructor overrides all
        /// three afterwards. The title bar has a 29-pixel icon column, a stretching title column
        /// and a 90-pixel button column. The icon, title and panel share the same MouseDown and
        /// MouseDoubleClick handlers, so dragging works anywhere in the bar.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_Window));
            this.btnMinimize = new Button();
            this.btnMaximize = new Button();
            this.btnClose = new Button();
            this.FormWindowTitle = new Label();
            this.TitleBarButtons = new TableLayoutPanel();
            this.panelTitleBar = new TableLayoutPanel();
            this.TitleBarIcon = new Panel();
            TitleBarButtons.SuspendLayout();
            panelTitleBar.SuspendLayout();
            SuspendLayout();
            // 
            // btnMinimize
            // 
            this.btnMinimize.BackColor = Color.FromArgb(28, 28, 28);
            this.btnMinimize.Dock = DockStyle.Left;
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatAppearance.MouseOverBackColor = Color.FromArgb(33, 33, 33);
            this.btnMinimize.FlatStyle = FlatStyle.Flat;
            this.btnMinimize.Font = new Font("Webdings", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 2);
            this.btnMinimize.ForeColor = SystemColors.WindowFrame;
            this.btnMinimize.Location = new Point(0, 0);
            this.btnMinimize.Margin = new Padding(0, 0, 0, 2);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new Size(28, 27);
            this.btnMinimize.TabIndex = 0;
            this.btnMinimize.Text = "0";
            this.btnMinimize.UseVisualStyleBackColor = false;
            this.btnMinimize.MouseDown += btnMinimize_Click;
            // 
            // btnMaximize
            // 
            this.btnMaximize.BackColor = Color.FromArgb(28, 28, 28);
            this.btnMaximize.Dock = DockStyle.Top;
            this.btnMaximize.FlatAppearance.BorderSize = 0;
            this.btnMaximize.FlatAppearance.MouseOverBackColor = Color.FromArgb(33, 33, 33);
            this.btnMaximize.FlatStyle = FlatStyle.Flat;
            this.btnMaximize.Font = new Font("Webdings", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 2);
            this.btnMaximize.ForeColor = SystemColors.WindowFrame;
            this.btnMaximize.Location = new Point(29, 0);
            this.btnMaximize.Margin = new Padding(0, 0, 0, 2);
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.Size = new Size(29, 27);
            this.btnMaximize.TabIndex = 0;
            this.btnMaximize.Text = "2";
            this.btnMaximize.UseVisualStyleBackColor = false;
            this.btnMaximize.MouseDown += btnMaximize_Click;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = Color.FromArgb(68, 28, 28);
            this.btnClose.Dock = DockStyle.Right;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(98, 33, 33);
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.ForeColor = SystemColors.WindowFrame;
            this.btnClose.Font = new Font("Webdings", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 2);
            this.btnClose.Location = new Point(60, 0);
            this.btnClose.Margin = new Padding(0, 0, 0, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(28, 27);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "r";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.MouseDown += btnClose_Click;
            // 
            // FormWindowTitle
            // 
            this.FormWindowTitle.AutoSize = true;
            this.FormWindowTitle.Dock = DockStyle.Fill;
            this.FormWindowTitle.Font = new Font("Hack", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormWindowTitle.ForeColor = Color.White;
            this.FormWindowTitle.Location = new Point(32, 0);
            this.FormWindowTitle.Name = "FormWindowTitle";
            this.FormWindowTitle.Size = new Size(1149, 29);
            this.FormWindowTitle.TabIndex = 1;
            this.FormWindowTitle.Text = "Advanced RustServer Launcher";
            this.FormWindowTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.FormWindowTitle.MouseDoubleClick += FormWindowTitle_MouseDoubleClick;
            this.FormWindowTitle.MouseDown += panelTitleBar_MouseDown;
            // 
            // TitleBarButtons
            // 
            this.TitleBarButtons.Anchor = AnchorStyles.Right;
            this.TitleBarButtons.ColumnCount = 3;
            this.TitleBarButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.TitleBarButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.TitleBarButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.TitleBarButtons.Controls.Add(this.btnClose, 2, 0);
            this.TitleBarButtons.Controls.Add(this.btnMinimize, 0, 0);
            this.TitleBarButtons.Controls.Add(this.btnMaximize, 1, 0);
            this.TitleBarButtons.Location = new Point(1186, 0);
            this.TitleBarButtons.Margin = new Padding(0);
            this.TitleBarButtons.Name = "TitleBarButtons";
            this.TitleBarButtons.RowCount = 1;
            this.TitleBarButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.TitleBarButtons.Size = new Size(88, 29);
            this.TitleBarButtons.TabIndex = 2;
            // 
            // panelTitleBar
            // 
            this.panelTitleBar.BackColor = Color.FromArgb(28, 28, 28);
            this.panelTitleBar.ColumnCount = 3;
            this.panelTitleBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 29F));
            this.panelTitleBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.panelTitleBar.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.panelTitleBar.Controls.Add(this.FormWindowTitle, 1, 0);
            this.panelTitleBar.Controls.Add(this.TitleBarButtons, 2, 0);
            this.panelTitleBar.Controls.Add(this.TitleBarIcon, 0, 0);
            this.panelTitleBar.Dock = DockStyle.Top;
            this.panelTitleBar.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.panelTitleBar.Location = new Point(3, 3);
            this.panelTitleBar.Margin = new Padding(0);
            this.panelTitleBar.Name = "panelTitleBar";
            this.panelTitleBar.RowCount = 1;
            this.panelTitleBar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.panelTitleBar.Size = new Size(1274, 29);
            this.panelTitleBar.TabIndex = 3;
            this.panelTitleBar.MouseDoubleClick += FormWindowTitle_MouseDoubleClick;
            this.panelTitleBar.MouseDown += panelTitleBar_MouseDown;
            // 
            // TitleBarIcon
            // 
            this.TitleBarIcon.BackgroundImage = Resources.ARSL_75x75;
            this.TitleBarIcon.BackgroundImageLayout = ImageLayout.Zoom;
            this.TitleBarIcon.Location = new Point(3, 3);
            this.TitleBarIcon.Name = "TitleBarIcon";
            this.TitleBarIcon.Size = new Size(23, 23);
            this.TitleBarIcon.TabIndex = 3;
            this.TitleBarIcon.MouseDoubleClick += FormWindowTitle_MouseDoubleClick;
            this.TitleBarIcon.MouseDown += panelTitleBar_MouseDown;
            // 
            // Form_Window
            // 
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.ClientSize = new Size(1280, 720);
            this.ControlBox = false;
            this.Controls.Add(this.panelTitleBar);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(467, 263);
            this.Name = "Form_Window";
            this.Padding = new Padding(3);
            this.FormClosing += FormWindow_FormClosing;
            this.Load += Form_Window_Load;
            this.Resize += BorderLessForm_Resize;
            TitleBarButtons.ResumeLayout(false);
            panelTitleBar.ResumeLayout(false);
            panelTitleBar.PerformLayout();
            ResumeLayout(false);
        }

        private Button btnMinimize;
        private Button btnMaximize;
        private Button btnClose;
        private Label FormWindowTitle;
        private TableLayoutPanel TitleBarButtons;
        private TableLayoutPanel panelTitleBar;
        private Panel TitleBarIcon;
        #endregion Auto-generated
    }
}
