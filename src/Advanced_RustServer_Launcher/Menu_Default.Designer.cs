namespace Advanced_RustServer_Launcher
{
    partial class Menu_Default
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SideMenuPanel = new System.Windows.Forms.Panel();
            this.Helpbtn = new System.Windows.Forms.Button();
            this.ServersPanel = new System.Windows.Forms.Panel();
            this.Server5btn = new System.Windows.Forms.Button();
            this.Server4btn = new System.Windows.Forms.Button();
            this.Server3btn = new System.Windows.Forms.Button();
            this.Server2btn = new System.Windows.Forms.Button();
            this.Server1btn = new System.Windows.Forms.Button();
            this.ServersBtn = new System.Windows.Forms.Button();
            this.DashboardBtn = new System.Windows.Forms.Button();
            this.LogoPanel = new System.Windows.Forms.Panel();
            this.ARSLbtn = new System.Windows.Forms.Button();
            this.SideMenuPanel.SuspendLayout();
            this.ServersPanel.SuspendLayout();
            this.LogoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SideMenuPanel
            // 
            this.SideMenuPanel.BackColor = System.Drawing.Color.FromArgb(32, 34, 37);
            this.SideMenuPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SideMenuPanel.Controls.Add(this.Helpbtn);
            this.SideMenuPanel.Controls.Add(this.ServersPanel);
            this.SideMenuPanel.Controls.Add(this.ServersBtn);
            this.SideMenuPanel.Controls.Add(this.DashboardBtn);
            this.SideMenuPanel.Controls.Add(this.LogoPanel);
            this.SideMenuPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.SideMenuPanel.Location = new System.Drawing.Point(0, 0);
            this.SideMenuPanel.Name = "SideMenuPanel";
            this.SideMenuPanel.Padding = new System.Windows.Forms.Padding(2);
            this.SideMenuPanel.Size = new System.Drawing.Size(160, 865);
            this.SideMenuPanel.TabIndex = 6;
            // 
            // Helpbtn
            // 
            this.Helpbtn.BackColor = System.Drawing.Color.FromArgb(41, 43, 47);
            this.Helpbtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.Helpbtn.FlatAppearance.BorderSize = 0;
            this.Helpbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Helpbtn.ForeColor = System.Drawing.Color.Gainsboro;
            this.Helpbtn.Location = new System.Drawing.Point(2, 448);
            this.Helpbtn.Name = "Helpbtn";
            this.Helpbtn.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.Helpbtn.Size = new System.Drawing.Size(156, 45);
            this.Helpbtn.TabIndex = 4;
            this.Helpbtn.Text = "Help";
            this.Helpbtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Helpbtn.UseVisualStyleBackColor = false;
            this.Helpbtn.Click += new System.EventHandler(this.Helpbtn_Click);
            // 
            // ServersPanel
            // 
            this.ServersPanel.BackColor = System.Drawing.Color.FromArgb(47, 49, 54);
            this.ServersPanel.Controls.Add(this.Server5btn);
            this.ServersPanel.Controls.Add(this.Server4btn);
            this.ServersPanel.Controls.Add(this.Server3btn);
            this.ServersPanel.Controls.Add(this.Server2btn);
            this.ServersPanel.Controls.Add(this.Server1btn);
            this.ServersPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ServersPanel.Location = new System.Drawing.Point(2, 248);
            this.ServersPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ServersPanel.Name = "ServersPanel";
            this.ServersPanel.Size = new System.Drawing.Size(156, 200);
            this.ServersPanel.TabIndex = 3;
            // 
            // Server5btn
            // 
            this.Server5btn.Dock = System.Windows.Forms.DockStyle.Top;
            this.Server5btn.FlatAppearance.BorderSize = 0;
            this.Server5btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Server5btn.ForeColor = System.Drawing.Color.Gainsboro;
            this.Server5btn.Location = new System.Drawing.Point(0, 160);
            this.Server5btn.Name = "Server5btn";
            this.Server5btn.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
            this.Server5btn.Size = new System.Drawing.Size(156, 40);
            this.Server5btn.TabIndex = 4;
            this.Server5btn.Text = "Server5";
            this.Server5btn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Server5btn.UseVisualStyleBackColor = true;
            this.Server5btn.Click += new System.EventHandler(this.Server5btn_Click);
            // 
            // Server4btn
            // 
            this.Server4btn.Dock = System.Windows.Forms.DockStyle.Top;
            this.Server4btn.FlatAppearance.BorderSize = 0;
            this.Server4btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Server4btn.ForeColor = System.Drawing.Color.Gainsboro;
            this.Server4btn.Location = new System.Drawing.Point(0, 120);
            this.Server4btn.Name = "Server4btn";
            this.Server4btn.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
            this.Server4btn.Size = new System.Drawing.Size(156, 40);
            this.Server4btn.TabIndex = 3;
            this.Server4btn.Text = "Server4";
            this.Server4btn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Server4btn.UseVisualStyleBackColor = true;
            this.Server4btn.Click += new System.EventHandler(this.Server4btn_Click);
            // 
            // Server3btn
            // 
            this.Server3btn.Dock = System.Windows.Forms.DockStyle.Top;
            this.Server3btn.FlatAppearance.BorderSize = 0;
            this.Server3btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Server3btn.ForeColor = System.Drawing.Color.Gainsboro;
            this.Server3btn.Location = new System.Drawing.Point(0, 80);
            this.Server3btn.Name = "Server3btn";
            this.Server3btn.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
            this.Server3btn.Size = new System.Drawing.Size(156, 40);
            this.Server3btn.TabIndex = 2;
            this.Server3btn.Text = "Server3";
            this.Server3btn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Server3btn.UseVisualStyleBackColor = true;
            this.Server3btn.Click += new System.EventHandler(this.Server3btn_Click);
            // 
            // Server2btn
            // 
            this.Server2btn.Dock = System.Windows.Forms.DockStyle.Top;
            this.Server2btn.FlatAppearance.BorderSize = 0;
            this.Server2btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Server2btn.ForeColor = System.Drawing.Color.Gainsboro;
            this.Server2btn.Location = new System.Drawing.Point(0, 40);
            this.Server2btn.Name = "Server2btn";
            this.Server2btn.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
            this.Server2btn.Size = new System.Drawing.Size(156, 40);
            this.Server2btn.TabIndex = 1;
            this.Server2btn.Text = "Server2";
            this.Server2btn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Server2btn.UseVisualStyleBackColor = true;
            this.Server2btn.Click += new System.EventHandler(this.Server2btn_Click);
            // 
            // Server1btn
            // 
            this.Server1btn.Dock = System.Windows.Forms.DockStyle.Top;
            this.Server1btn.FlatAppearance.BorderSize = 0;
            this.Server1btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Server1btn.ForeColor = System.Drawing.Color.Gainsboro;
            this.Server1btn.Location = new System.Drawing.Point(0, 0);
            this.Server1btn.Name = "Server1btn";
            this.Server1btn.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
            this.Server1btn.Size = new System.Drawing.Size(156, 40);
            this.Server1btn.TabIndex = 0;
            this.Server1btn.Text = "Server1";
            this.Server1btn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Server1btn.UseVisualStyleBackColor = true;
            this.Server1btn.Click += new System.EventHandler(this.Server1btn_Click);
            // 
            // ServersBtn
            // 
            this.ServersBtn.BackColor = System.Drawing.Color.FromArgb(41, 43, 47);
            this.ServersBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.ServersBtn.FlatAppearance.BorderSize = 0;
            this.ServersBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ServersBtn.ForeColor = System.Drawing.Color.Gainsboro;
            this.ServersBtn.Location = new System.Drawing.Point(2, 203);
            this.ServersBtn.Name = "ServersBtn";
            this.ServersBtn.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.ServersBtn.Size = new System.Drawing.Size(156, 45);
            this.ServersBtn.TabIndex = 2;
            this.ServersBtn.Text = "Servers";
            this.ServersBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ServersBtn.UseVisualStyleBackColor = false;
            this.ServersBtn.Click += new System.EventHandler(this.ServersBtn_Click);
            // 
            // DashboardBtn
            // 
            this.DashboardBtn.BackColor = System.Drawing.Color.FromArgb(41, 43, 47);
            this.DashboardBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.DashboardBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.DashboardBtn.FlatAppearance.BorderSize = 0;
            this.DashboardBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DashboardBtn.ForeColor = System.Drawing.Color.Gainsboro;
            this.DashboardBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DashboardBtn.Location = new System.Drawing.Point(2, 158);
            this.DashboardBtn.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.DashboardBtn.Name = "DashboardBtn";
            this.DashboardBtn.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.DashboardBtn.Size = new System.Drawing.Size(156, 45);
            this.DashboardBtn.TabIndex = 1;
            this.DashboardBtn.Text = "Dashboard";
            this.DashboardBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DashboardBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.DashboardBtn.UseVisualStyleBackColor = false;
            this.DashboardBtn.Click += new System.EventHandler(this.DashboardBtn_Click);
            // 
            // LogoPanel
            // 
            this.LogoPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.LogoPanel.Controls.Add(this.ARSLbtn);
            this.LogoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.LogoPanel.Location = new System.Drawing.Point(2, 2);
            this.LogoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.LogoPanel.Name = "LogoPanel";
            this.LogoPanel.Padding = new System.Windows.Forms.Padding(2);
            this.LogoPanel.Size = new System.Drawing.Size(156, 156);
            this.LogoPanel.TabIndex = 0;
            // 
            // ARSLbtn
            // 
            this.ARSLbtn.BackgroundImage = global::Advanced_RustServer_Launcher.Properties.Resources.ARSL_150x150;
            this.ARSLbtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ARSLbtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ARSLbtn.FlatAppearance.BorderSize = 0;
            this.ARSLbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ARSLbtn.Location = new System.Drawing.Point(2, 2);
            this.ARSLbtn.Margin = new System.Windows.Forms.Padding(0);
            this.ARSLbtn.Name = "ARSLbtn";
            this.ARSLbtn.Size = new System.Drawing.Size(152, 152);
            this.ARSLbtn.TabIndex = 0;
            this.ARSLbtn.UseVisualStyleBackColor = true;
            this.ARSLbtn.Click += new System.EventHandler(this.ARSLbtn_Click);
            // 
            // Menu_Default
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SideMenuPanel);
            this.Name = "Menu_Default";
            this.Size = new System.Drawing.Size(160, 865);
            this.Load += new System.EventHandler(this.Menu_Default_Load);
            this.SideMenuPanel.ResumeLayout(false);
            this.ServersPanel.ResumeLayout(false);
            this.LogoPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel SideMenuPanel;
        private System.Windows.Forms.Button Helpbtn;
        public System.Windows.Forms.Panel ServersPanel;
        private System.Windows.Forms.Button Server5btn;
        private System.Windows.Forms.Button Server4btn;
        private System.Windows.Forms.Button Server3btn;
        private System.Windows.Forms.Button Server2btn;
        private System.Windows.Forms.Button Server1btn;
        private System.Windows.Forms.Button ServersBtn;
        private System.Windows.Forms.Button DashboardBtn;
        private System.Windows.Forms.Panel LogoPanel;
        private System.Windows.Forms.Button ARSLbtn;
    }
}
