using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Advanced_RustServer_Launcher
{
    /// <summary>
    /// Empty window that inherits from FormMenu. It sets only its size, icon and title.
    /// </summary>
    public class Form_ServerInfo : FormMenu

    {
        private System.ComponentModel.IContainer components = null;

        public Form_ServerInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned, so only the base Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_ServerInfo));
            this.SuspendLayout();
            //
            // Form_ServerInfo
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(983, 655);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ServerForm";
            this.Text = "ServerForm";
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
