using System.Drawing;

/// <summary>
/// Stand-in for what Mono does otherwise: the Windows toolbar control takes no button size once
/// its buttons are added, and sizes each button to its image and text, which keeps MainForm's
/// toolbar to the one 42-pixel row its layout was made for. Mono's ToolBar honours the size and
/// wraps the buttons over the received grid. Built into the program off Windows only.
/// </summary>
public class ToolBar : System.Windows.Forms.ToolBar
{
	public new Size ButtonSize
	{
		get
		{
			return base.ButtonSize;
		}
		set
		{
			if (Buttons.Count == 0)
			{
				base.ButtonSize = value;
			}
		}
	}
}
