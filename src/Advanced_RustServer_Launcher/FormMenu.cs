using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Advanced_RustServer_Launcher
{
    /// <summary>
    /// A borderless form with no control box. The only control added here is the left menu.
    /// </summary>
    public class FormMenu : Form_Window
    {
        /// <summary>
        /// Nothing assigns this here, so Dispose only reaches base.Dispose.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// SetChildIndex(…, 0) puts the menu at the front of the z-order. WinForms docks front
        /// controls last, so the menu takes the left edge inside any other docked controls.
        /// </summary>
        public Menu_Default Menu_Left;

        public FormMenu()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Menu_Left = new Menu_Default();
            this.SuspendLayout();
            // 
            // Menu_Left
            // 
            this.Menu_Left.Dock = System.Windows.Forms.DockStyle.Left;
            this.Menu_Left.Location = new System.Drawing.Point(2, 31);
            this.Menu_Left.Name = "Menu_Left";
            this.Menu_Left.Size = new System.Drawing.Size(160, 726);
            this.Menu_Left.TabIndex = 1;
            // 
            // FormMenu
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1296, 759);
            this.ControlBox = false;
            this.Controls.Add(this.Menu_Left);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new Point(0, 0);
            this.Name = "FormMenu";
            this.Text = "";            
            this.Controls.SetChildIndex(this.Menu_Left, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
