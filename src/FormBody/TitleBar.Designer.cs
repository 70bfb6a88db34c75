namespace FormBody
{
    partial class TitleBar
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTitleBar = new System.Windows.Forms.TableLayoutPanel();
            this.FormWindowTitle = new System.Windows.Forms.Label();
            this.TitleBarButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnMinimize = new System.Windows.Forms.Button();
            this.btnMaximize = new System.Windows.Forms.Button();
            this.TitleBarIcon = new System.Windows.Forms.Button();
            this.panelTitleBar.SuspendLayout();
            this.TitleBarButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitleBar
            // 
            this.panelTitleBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))),((int)(((byte)(28)))),((int)(((byte)(28)))));
            this.panelTitleBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelTitleBar.ColumnCount = 3;
            this.panelTitleBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.panelTitleBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelTitleBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.panelTitleBar.Controls.Add(this.FormWindowTitle, 1, 0);
            this.panelTitleBar.Controls.Add(this.TitleBarButtons, 2, 0);
            this.panelTitleBar.Controls.Add(this.TitleBarIcon, 0, 0);
            this.panelTitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitleBar.Font = new System.Drawing.Font("Hack", 10F);
            this.panelTitleBar.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.panelTitleBar.Location = new System.Drawing.Point(0, 0);
            this.panelTitleBar.Margin = new System.Windows.Forms.Padding(0);
            this.panelTitleBar.Name = "panelTitleBar";
            this.panelTitleBar.RowCount = 1;
            this.panelTitleBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelTitleBar.Size = new System.Drawing.Size(560, 33);
            this.panelTitleBar.TabIndex = 4;
            // 
            // FormWindowTitle
            // 
            this.FormWindowTitle.AutoSize = true;
            this.FormWindowTitle.BackColor = System.Drawing.Color.Transparent;
            this.FormWindowTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormWindowTitle.Font = new System.Drawing.Font("Hack", 11F);
            this.FormWindowTitle.ForeColor = System.Drawing.Color.White;
            this.FormWindowTitle.Location = new System.Drawing.Point(123, 0);
            this.FormWindowTitle.Name = "FormWindowTitle";
            this.FormWindowTitle.Size = new System.Drawing.Size(314, 33);
            this.FormWindowTitle.TabIndex = 1;
            this.FormWindowTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.FormWindowTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormWindowTitle_Click);
            // 
            // TitleBarButtons
            // 
            this.TitleBarButtons.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.TitleBarButtons.ColumnCount = 3;
            this.TitleBarButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TitleBarButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TitleBarButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TitleBarButtons.Controls.Add(this.btnClose, 2, 0);
            this.TitleBarButtons.Controls.Add(this.btnMinimize, 0, 0);
            this.TitleBarButtons.Controls.Add(this.btnMaximize, 1, 0);
            this.TitleBarButtons.Location = new System.Drawing.Point(442, 0);
            this.TitleBarButtons.Margin = new System.Windows.Forms.Padding(0);
            this.TitleBarButtons.Name = "TitleBarButtons";
            this.TitleBarButtons.RowCount = 1;
            this.TitleBarButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TitleBarButtons.Size = new System.Drawing.Size(118, 33);
            this.TitleBarButtons.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(( (int)(((byte)(68)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))),((int)(((byte)(33)))),((int)(((byte)(33)))));
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnClose.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.btnClose.Location = new System.Drawing.Point(80, 0);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(38, 31);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "r";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnClose_Click);
            // 
            // btnMinimize
            // 
            this.btnMinimize.BackColor = System.Drawing.Color.Transparent;
            this.btnMinimize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnMinimize.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnMinimize.FlatAppearance.BorderSize = 0;
            this.btnMinimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))),((int)(((byte)(33)))),((int)(((byte)(33)))));
            this.btnMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimize.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnMinimize.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.btnMinimize.Location = new System.Drawing.Point(0, 0);
            this.btnMinimize.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new System.Drawing.Size(38, 31);
            this.btnMinimize.TabIndex = 0;
            this.btnMinimize.Text = "0";
            this.btnMinimize.UseVisualStyleBackColor = false;
            this.btnMinimize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMinimize_Click);
            // 
            // btnMaximize
            // 
            this.btnMaximize.BackColor = System.Drawing.Color.Transparent;
            this.btnMaximize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnMaximize.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnMaximize.FlatAppearance.BorderSize = 0;
            this.btnMaximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMaximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))),((int)(((byte)(33)))),((int)(((byte)(33)))));
            this.btnMaximize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMaximize.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnMaximize.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.btnMaximize.Location = new System.Drawing.Point(39, 0);
            this.btnMaximize.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.Size = new System.Drawing.Size(39, 31);
            this.btnMaximize.TabIndex = 0;
            this.btnMaximize.Text = "2";
            this.btnMaximize.UseVisualStyleBackColor = false;
            this.btnMaximize.TextChanged += new System.EventHandler(this.btnMaximize_TextChanged);
            this.btnMaximize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMaximize_Click);
            // 
            // TitleBarIcon
            // 
            this.TitleBarIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.TitleBarIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.TitleBarIcon.FlatAppearance.BorderSize = 0;
            this.TitleBarIcon.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.TitleBarIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.TitleBarIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TitleBarIcon.Location = new System.Drawing.Point(1, 1);
            this.TitleBarIcon.Margin = new System.Windows.Forms.Padding(1, 1, 0, 5);
            this.TitleBarIcon.Name = "TitleBarIcon";
            this.TitleBarIcon.Size = new System.Drawing.Size(27, 27);
            this.TitleBarIcon.TabIndex = 3;
            this.TitleBarIcon.UseVisualStyleBackColor = true;
            this.TitleBarIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitleBarIcon_Click);
            // 
            // TitleBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Controls.Add(this.panelTitleBar);
            this.Font = new System.Drawing.Font("Hack", 10F);
            this.MaximumSize = new System.Drawing.Size(1000000000, 29);
            this.MinimumSize = new System.Drawing.Size(420, 29);
            this.Name = "TitleBar";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.Size = new System.Drawing.Size(560, 29);
            this.Load += new System.EventHandler(this.TitleBar_Load);
            this.panelTitleBar.ResumeLayout(false);
            this.panelTitleBar.PerformLayout();
            this.TitleBarButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel panelTitleBar;
        private System.Windows.Forms.Label FormWindowTitle;
        private System.Windows.Forms.TableLayoutPanel TitleBarButtons;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnMinimize;
        private System.Windows.Forms.Button btnMaximize;
        private System.Windows.Forms.Button TitleBarIcon;
    }
}
