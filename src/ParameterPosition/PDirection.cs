/*
 * Arrangement commands for positioned parameters, numbered from 0 for Horizontal to 8 for
 * SameSize.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using ParameterControls;

namespace ParameterPosition
{
	enum PDirection
	{
		Horizontal,
		Vertical,
		HorizontalDistribute,
		VerticalDistribute,
		Deselect,
		HorizontalDistributeP,
		VerticalDistributeP,
		DistributeBlock,
		SameSize
	}
}
