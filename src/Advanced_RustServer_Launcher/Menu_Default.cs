/*
 * A side menu control that turns clicks on its logo, Dashboard, Servers, five server and Help
 * buttons into public events a host form can subscribe to. ServersPanel is the only submenu. It is
 * hidden on load and by every button except Servers, which toggles it instead. Each handler first
 * updates the submenu and then raises its own event, passing the clicked button as sender.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Advanced_RustServer_Launcher
{
    public partial class Menu_Default : UserControl
    {
        #region declaration

        #region side menu
        /// <summary>
        /// Raised from the logo button's Click handler, after the submenu has been collapsed.
        /// </summary>
        [Browsable(true)]
        [Category("Adv SideMenu")]
        [Description("Invoked when user clicks the TitleBarText")]
        public event EventHandler LogoMouseDown;
        [Browsable(true)]
        [Category("Adv SideMenu")]
        [Description("Invoked when user clicks the TitleBarText")]
        public event EventHandler DashboardBtnClick;
        [Browsable(true)]
        [Category("Adv SideMenu")]
        [Description("Invoked when user clicks the TitleBarText")]
        public event EventHandler ServersBtnClick;
        /// <summary>
        /// Server1BtnClick through Server5BtnClick each match one button inside ServersPanel, so
        /// they can only fire while that panel is shown.
        /// </summary>
        [Browsable(true)]
        [Category("Adv SideMenu")]
        [Description("Invoked when user clicks the TitleBarText")]
        public event EventHandler Server1BtnClick;
        [Browsable(true)]
        [Category("Adv SideMenu")]
        [Description("Invoked when user clicks the TitleBarText")]
        public event EventHandler Server2BtnClick;
        [Browsable(true)]
        [Category("Adv SideMenu")]
        [Description("Invoked when user clicks the TitleBarText")]
        public event EventHandler Server3BtnClick;
        [Browsable(true)]
        [Category("Adv SideMenu")]
        [Description("Invoked when user clicks the TitleBarText")]
        public event EventHandler Server4BtnClick;
        [Browsable(true)]
        [Category("Adv SideMenu")]
        [Description("Invoked when user clicks the TitleBarText")]
        public event EventHandler Server5BtnClick;
        [Browsable(true)]
        [Category("Adv SideMenu")]
        [Description("Invoked when user clicks the TitleBarText")]
        public event EventHandler HelpBtnClick;
        #endregion

        #endregion

        #region general code

        public Menu_Default()
        {
            // Must run first: it creates ServersPanel, which hideSubMenu reads, and wires every
            // Click handler below.
            InitializeComponent();
        }


        #region side menu
        /// <summary>
        /// Only ServersPanel is handled, so any new submenu panel has to be hidden here too for the
        /// toggle logic to stay exclusive.
        /// </summary>
        private void hideSubMenu()
        {
            if (ServersPanel.Visible)
                ServersPanel.Visible = false;
        }

        /// <summary>
        /// Example: with ServersPanel hidden, a Servers click calls hideSubMenu and then shows the
        /// panel. A second click takes the else branch and hides it again.
        /// </summary>
        private void showSubMenu(Panel submenu)
        {
            if (submenu.Visible == false)
            {
                hideSubMenu();
                submenu.Visible = true;
            }
            else
                submenu.Visible = false;
        }


        private void ARSLbtn_Click(object sender, EventArgs e)
        {
            hideSubMenu();
            // With no subscribers the event is null, and the click only collapses the menu.
            if (LogoMouseDown != null)
                LogoMouseDown.Invoke(sender, e);
        }


        private void DashboardBtn_Click(object sender, EventArgs e)
        {
            hideSubMenu();
            if (DashboardBtnClick != null)
                DashboardBtnClick(sender, e);
        }
        private void ServersBtn_Click(object sender, EventArgs e)
        {
            // The toggle runs before the event, so subscribers see the new Visible state of the
            // public ServersPanel.
            showSubMenu(ServersPanel);
            if (ServersBtnClick != null)
                ServersBtnClick(sender, e);
        }
        private void Server1btn_Click(object sender, EventArgs e)
        {
            // Picking a server collapses the list before subscribers react.
            hideSubMenu();
            if (Server1BtnClick != null)
                Server1BtnClick(sender, e);
        }
        private void Server2btn_Click(object sender, EventArgs e)
        {
            hideSubMenu();
            if (Server2BtnClick != null)
                Server2BtnClick(sender, e);
        }
        private void Server3btn_Click(object sender, EventArgs e)
        {
            hideSubMenu();
            if (Server3BtnClick != null)
                Server3BtnClick(sender, e);
        }
        private void Server4btn_Click(object sender, EventArgs e)
        {
            hideSubMenu();
            if (Server4BtnClick != null)
                Server4BtnClick(sender, e);
        }
        private void Server5btn_Click(object sender, EventArgs e)
        {
            hideSubMenu();
            if (Server5BtnClick != null)
                Server5BtnClick(sender, e);
        }
        private void Helpbtn_Click(object sender, EventArgs e)
        {
            hideSubMenu();
            if (HelpBtnClick != null)
                HelpBtnClick(sender, e);
        }


        #endregion

        #endregion

        private void Menu_Default_Load(object sender, EventArgs e)
        {
            // ServersPanel is visible by default, so Load collapses it and the menu opens showing
            // only the top-level buttons.
            hideSubMenu();
        }
    }
}
