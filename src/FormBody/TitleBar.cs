/*
 * Wraps a custom title bar in a UserControl. A three-column table holds an icon button, a centered
 * title label and a nested table with the minimize, maximize and close buttons. The control
 * performs no window actions itself: each inner control's MouseDown is re-raised as a public
 * event, and the hosting form decides what happens. The overridden appearance properties and the
 * per-button properties pass through to the inner controls. The maximize button's tooltip follows
 * its text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace FormBody
{
	public partial class TitleBar : UserControl
	{
		/// <summary>
		/// One ToolTip serves all the buttons. The field initializer creates it, so it exists
		/// before the constructor body assigns any tip.
		/// </summary>
		private ToolTip toolTip = new ToolTip();

		public TitleBar()
		{
			InitializeComponent();
			// Replaces the Font scaling mode set in InitializeComponent, so later font changes do
			// not trigger automatic scaling.
			this.AutoScaleMode = AutoScaleMode.None;
			// Only minimize and close get fixed tips here. The maximize tip comes from
			// btnMaximize_TextChanged. The designer assigns the maximize button's initial text
			// before attaching that handler, so the button shows no tip until its text changes.
			toolTip.SetToolTip(btnMinimize, "Minimize");
			toolTip.SetToolTip(btnClose, "Close");
		}

		#region TitleBar Window Properties
		/// <summary>
		/// Raised from the title label's MouseDown, so it fires when any mouse button is pressed,
		/// before release.
		/// </summary>
		[Browsable(true)]
		[Category("Adv TitleBar")]
		[Description("Invoked when user clicks the TitleBarText")]
		public event MouseEventHandler TitleBarMouseDown;

		[Browsable(true)]
		[Category("Adv TitleBar")]
		[Description("Invoked when user DoubleClicks the TitleBarText")]
		public event MouseEventHandler TitleBarDoubleClick;

		#region TitleBar Window Icon Properties and Controls
		[Browsable(true)]
		[Category("Adv TitleBar Icon")]
		[Description("Invoked when user clicks the TitleBarIcon")]
		public event MouseEventHandler IconMouseDown;

		[Browsable(true)]
		[Category("Adv TitleBar Icon")]
		[Description("Invoked when user DoubleClicks the TitleBarIcon")]
		public event MouseEventHandler IconDoubleClick;
		#endregion

		#region Adv TitleBar's Minimize Button Properties and Controls

		[Browsable(true)]
		[Category("Adv Min Button")]
		[Description("Invoked when user clicks the Minimize Button")]
		public event MouseEventHandler Btn_MinClick;

		#endregion

		#region Adv TitleBar's Maximize/Restore Button Properties and Controls
		[Browsable(true)]
		[Category("Adv TitleBar Max Button")]
		[Description("Invoked when user clicks the Min/Max Button")]
		public event MouseEventHandler Btn_MaxClick;

		#endregion

		#region Adv TitleBar's Close Button Properties and Controls
		[Browsable(true)]
		[Category("Adv TitleBar Close Button")]
		[Description("Invoked when user clicks the Close Button")]
		public event MouseEventHandler Btn_Close_Click;

		#endregion

		#endregion

		#region TitleBar Properties

		private void TitleBar_Load(object sender, EventArgs e)
		{

		}

		[Browsable(true)]
		[Category("Adv TitleBar")]
		public override Image BackgroundImage
		{
			get
			{
				return this.TitleBarIcon.BackgroundImage;
			}
			// The image appears on the icon button, not behind the whole control. Clearing
			// base.BackgroundImage keeps the UserControl from painting one, and the getter reports
			// only the icon's image.
			set
			{
				base.BackgroundImage = null;
				this.TitleBarIcon.BackgroundImage = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar")]
		public override ImageLayout BackgroundImageLayout
		{
			get
			{
				return this.TitleBarIcon.BackgroundImageLayout;
			}
			set
			{
				this.TitleBarIcon.BackgroundImageLayout = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar")]
		public string DefaultText
		{
			get
			{
				return this.FormWindowTitle.Text;
			}
			// The same value goes to base.Text and the label. The getter reads only the label, so
			// assigning Text directly does not change the shown title.
			set
			{
				this.FormWindowTitle.Text = base.Text = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar")]
		public override Font Font
		{
			get
			{
				return FormWindowTitle.Font;
			}
			// The control and the label both receive the new font. With AutoScaleMode set to None,
			// this does not rescale the layout.
			set
			{
				FormWindowTitle.Font = base.Font = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar")]
		public override Color ForeColor
		{
			get
			{
				return FormWindowTitle.ForeColor;
			}
			// Only the label's color changes; base.ForeColor keeps its value.
			set
			{
				this.FormWindowTitle.ForeColor = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar")]
		public override Color BackColor
		{
			get
			{
				return panelTitleBar.BackColor;
			}
			// The color goes to the panel that fills the bar, and the control's own background is
			// forced to Transparent. The getter therefore reports the panel's color.
			set
			{
				panelTitleBar.BackColor = value;
				base.BackColor = Color.Transparent;
			}
		}

		#region Min Button Properties
		/// <summary>
		/// Each Min, Max and Close button property passes straight through to one property of its
		/// button, with no checks. MaxButton_Text also updates the maximize tooltip through
		/// TextChanged.
		/// </summary>
		[Browsable(true)]
		[Category("Adv TitleBar Min Button")]
		public Color MinButton_Color
		{
			get
			{
				return this.btnMinimize.BackColor;
			}
			set
			{
				this.btnMinimize.BackColor = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Min Button")]
		public string MinButton_Text
		{
			get
			{
				return this.btnMinimize.Text;
			}
			set
			{
				this.btnMinimize.Text = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Min Button")]
		public Image MinButton_Image
		{
			get
			{
				return this.btnMinimize.BackgroundImage;
			}
			set
			{
				this.btnMinimize.BackgroundImage = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Min Button")]
		public ImageLayout MinButton_ImageLayout
		{
			get
			{
				return this.btnMinimize.BackgroundImageLayout;
			}
			set
			{
				this.btnMinimize.BackgroundImageLayout = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Min Button")]
		public Color MinButton_TextColor
		{
			get
			{
				return this.btnMinimize.ForeColor;
			}
			set
			{
				this.btnMinimize.ForeColor = value;
			}
		}

		#endregion

		#region Max Button Properties
		[Browsable(true)]
		[Category("Adv TitleBar Max Button")]
		public Color MaxButton_Color
		{
			get
			{
				return this.btnMaximize.BackColor;
			}
			set
			{
				this.btnMaximize.BackColor = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Max Button")]
		public string MaxButton_Text
		{
			get
			{
				return this.btnMaximize.Text;
			}
			set
			{
				this.btnMaximize.Text = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Max Button")]
		public Image MaxButton_Image
		{
			get
			{
				return this.btnMaximize.BackgroundImage;
			}
			set
			{
				this.btnMaximize.BackgroundImage = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Max Button")]
		public ImageLayout MaxButton_ImageLayout
		{
			get
			{
				return this.btnMaximize.BackgroundImageLayout;
			}
			set
			{
				this.btnMaximize.BackgroundImageLayout = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Max Button")]
		public Color MaxButton_TextColor
		{
			get
			{
				return this.btnMaximize.ForeColor;
			}
			set
			{
				this.btnMaximize.ForeColor = value;
			}
		}

		#endregion

		#region Close Button Properties
		[Browsable(true)]
		[Category("Adv TitleBar Close Button")]
		public Color CloseButton_Color
		{
			get
			{
				return this.btnClose.BackColor;
			}
			set
			{
				this.btnClose.BackColor = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Close Button")]
		public string CloseButton_Text
		{
			get
			{
				return this.btnClose.Text;
			}
			set
			{
				this.btnClose.Text = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Close Button")]
		public Image CloseButton_Image
		{
			get
			{
				return this.btnClose.BackgroundImage;
			}
			set
			{
				this.btnClose.BackgroundImage = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Close Button")]
		public ImageLayout CloseButton_ImageLayout
		{
			get
			{
				return this.btnClose.BackgroundImageLayout;
			}
			set
			{
				this.btnClose.BackgroundImageLayout = value;
			}
		}

		[Browsable(true)]
		[Category("Adv TitleBar Close Button")]
		public Color CloseButton_TextColor
		{
			get
			{
				return this.btnClose.ForeColor;
			}
			set
			{
				this.btnClose.ForeColor = value;
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Re-raises the label's MouseDown with the label as sender and the original arguments; if
		/// nothing is subscribed, nothing happens. The forwarders below follow the same pattern for
		/// their own controls.
		/// </summary>
		void FormWindowTitle_Click(object sender, MouseEventArgs e)
		{
			if (TitleBarMouseDown != null)
			{
				TitleBarMouseDown(sender, e);
			}
		}

		void TitleBarIcon_Click(object sender, MouseEventArgs e)
		{
			if (IconMouseDown != null)
			{
				IconMouseDown(sender, e);
			}
		}

		void btnMinimize_Click(object sender, MouseEventArgs e)
		{
			if (Btn_MinClick != null)
			{
				Btn_MinClick(sender, e);
			}
		}

		void btnMaximize_Click(object sender, MouseEventArgs e)
		{
			if (Btn_MaxClick != null)
			{
				Btn_MaxClick(sender, e);
			}
		}

		void btnClose_Click(object sender, MouseEventArgs e)
		{
			if (Btn_Close_Click != null)
			{
				Btn_Close_Click(sender, e);
			}
		}

		/// <summary>
		/// Text "1" sets the tip to Maximize and "2" sets it to Restore Down; any other text keeps
		/// the previous tip. For example, setting MaxButton_Text to "1" makes hovering show
		/// Maximize.
		/// </summary>
		void btnMaximize_TextChanged(object sender, EventArgs e)
		{
			if (btnMaximize.Text == "1")
			{
				toolTip.SetToolTip(btnMaximize, "Maximize");
			}
			else if (btnMaximize.Text == "2")
			{
				toolTip.SetToolTip(btnMaximize, "Restore Down");
			}
		}
	}
}
