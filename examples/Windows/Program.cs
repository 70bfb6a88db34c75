/*
 * Shows the launcher's two window types outside the console flow. Every side-menu event of
 * Form_ServerInfo's Menu_Left goes to one handler that prints the sender's Name. A borderless
 * 640x360 form carries a top-docked TitleBar whose buttons minimize, toggle maximize and close
 * that form. Application.Run runs the message loop on serverInfo, so closing that window ends Main
 * even while the plain form is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Advanced_RustServer_Launcher;
using FormBody;

/// <summary>
/// Opens the launcher's windows, which nothing in the console flow opens: Form_ServerInfo with its
/// side menu, and a plain form with a FormBody.TitleBar at its top.
/// </summary>
static class Example
{
    [STAThread]
    static void Main()
    {
        var serverInfo = new Form_ServerInfo();
        Menu_Default menu = serverInfo.Menu_Left;
        // The cast assumes every sender is a Control, and because all nine menu events share this
        // one delegate, the printed Name is the only way to tell them apart.
        EventHandler pressed = (sender, e) => Console.WriteLine("Pressed: " + ((Control)sender).Name);
        menu.LogoMouseDown += pressed;
        menu.DashboardBtnClick += pressed;
        menu.ServersBtnClick += pressed;
        menu.Server1BtnClick += pressed;
        menu.Server2BtnClick += pressed;
        menu.Server3BtnClick += pressed;
        menu.Server4BtnClick += pressed;
        menu.Server5BtnClick += pressed;
        menu.HelpBtnClick += pressed;

        var form = new Form { FormBorderStyle = FormBorderStyle.None, Size = new Size(640, 360), StartPosition = FormStartPosition.Manual, Location = new Point(900, 760) };
        var titleBar = new TitleBar { Dock = DockStyle.Top, DefaultText = "FormBody.TitleBar", BackgroundImage = serverInfo.Icon.ToBitmap(), MaxButton_Text = "1" };
        titleBar.TitleBarMouseDown += (sender, e) => Console.WriteLine("Pressed: TitleBar caption");
        titleBar.Btn_MinClick += (sender, e) => form.WindowState = FormWindowState.Minimized;
        titleBar.Btn_MaxClick += (sender, e) =>
        {
            // Reading the state first lets one button toggle: from Normal it maximizes and sets
            // the caption text to "2", and from Maximized it restores and sets it back to "1".
            bool maximize = form.WindowState != FormWindowState.Maximized;
            form.WindowState = maximize ? FormWindowState.Maximized : FormWindowState.Normal;
            titleBar.MaxButton_Text = maximize ? "2" : "1";
        };
        titleBar.Btn_Close_Click += (sender, e) => form.Close();
        form.Controls.Add(titleBar);
        form.Show();

        Application.Run(serverInfo);
    }
}
