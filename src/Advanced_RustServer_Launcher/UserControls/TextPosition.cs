/*
 * Declares an enum of five named text placement choices; it holds no behavior.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Timers;
using Color = System.Drawing.Color;
using ColorTranslator = System.Drawing.ColorTranslator;
using Timer = System.Timers.Timer;

namespace Advanced_RustServer_Launcher.UserControls
{
    /// <summary>
    /// Members get implicit values 0 to 4 in order, so reordering them changes their numbers.
    /// </summary>
    public enum TextPosition
    {
        Left,
        Right,
        Center,
        Sliding,
        None
    }

}
