/*
 * Enums describing print output: driver type, text alignment, output target and font size.
 */
namespace StandardUtilities
{
	public enum LType { 
		NONE = 0, 
		ESC = 10, 
		OPOS = 20
	};

	public enum LAlign { left, center, right };
	
	public enum LOutput { Printer, Display };

	public enum LFontSize { normal, height_x2, width_x2, width_height_x2 };
}
