using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Drarivan.PrintProSdk
{
	/// <summary>
	/// The drawing and text calls of a print job, on the current page. Positions and sizes are in
	/// the printer's <see cref="Printer.PrintUnits"/>; colours are passed to the worker as Win32
	/// colour values.
	/// </summary>
	public class Draw
	{
		private IntPtr _worker;
		private Printer _printer;

		/// <summary>
		/// Draw works on the job's worker and converts units with the job's printer.
		/// </summary>
		internal Draw(IntPtr worker, Printer printer)
		{
			_worker = worker;
			_printer = printer;
		}

		/// <summary>
		/// The Win32 LOGFONT layout that PP_SetFont reads.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private class LogFont
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}

		#region Style

		/// <summary>
		/// Gets or sets the colour of text and of lines drawn without a colour of their own.
		/// </summary>
		public Color ForeColor
		{
			get
			{
				int color;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetForeColor(_worker, out color));
				return ColorTranslator.FromWin32(color);
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetForeColor(_worker, ColorTranslator.ToWin32(value))); }
		}

		/// <summary>
		/// Gets or sets the background colour of text and shapes drawn with an opaque BackStyle.
		/// </summary>
		public Color BackColor
		{
			get
			{
				int color;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetBackColor(_worker, out color));
				return ColorTranslator.FromWin32(color);
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetBackColor(_worker, ColorTranslator.ToWin32(value))); }
		}

		/// <summary>
		/// Gets or sets the colour that fills shapes.
		/// </summary>
		public Color FillColor
		{
			get
			{
				int color;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetFillColor(_worker, out color));
				return ColorTranslator.FromWin32(color);
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetFillColor(_worker, ColorTranslator.ToWin32(value))); }
		}

		/// <summary>
		/// Gets or sets whether text and shapes have a transparent or an opaque background.
		/// </summary>
		public BackStyle BackStyle
		{
			get
			{
				BackStyle backStyle;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetBackStyle(_worker, out backStyle));
				return backStyle;
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetBackStyle(_worker, value)); }
		}

		/// <summary>
		/// Gets or sets the pattern that fills shapes.
		/// </summary>
		public FillStyle FillStyle
		{
			get
			{
				FillStyle fillStyle;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetFillStyle(_worker, out fillStyle));
				return fillStyle;
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetFillStyle(_worker, value)); }
		}

		/// <summary>
		/// Gets or sets how the pen combines with the page.
		/// </summary>
		public DrawMode DrawMode
		{
			get
			{
				DrawMode drawMode;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetDrawMode(_worker, out drawMode));
				return drawMode;
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetDrawMode(_worker, value)); }
		}

		/// <summary>
		/// Gets or sets the line style.
		/// </summary>
		public DrawStyle DrawStyle
		{
			get
			{
				DrawStyle drawStyle;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetDrawStyle(_worker, out drawStyle));
				return drawStyle;
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetDrawStyle(_worker, value)); }
		}

		/// <summary>
		/// Gets or sets the line width, in pixels.
		/// </summary>
		public int DrawWidth
		{
			get
			{
				int drawWidth;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetDrawWidth(_worker, out drawWidth));
				return drawWidth;
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetDrawWidth(_worker, value)); }
		}

		/// <summary>
		/// Gets or sets the horizontal position where the next text is printed.
		/// </summary>
		public float CurrentX
		{
			get
			{
				float x;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetCurrentX(_worker, out x));
				return _printer.FromTwipsX(x);
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetCurrentX(_worker, _printer.ToTwipsX(value))); }
		}

		/// <summary>
		/// Gets or sets the vertical position where the next text is printed.
		/// </summary>
		public float CurrentY
		{
			get
			{
				float y;
				ErrorHandler.HandleError(_worker, WorkerImports.PP_GetCurrentY(_worker, out y));
				return _printer.FromTwipsY(y);
			}
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetCurrentY(_worker, _printer.ToTwipsY(value))); }
		}

		/// <summary>
		/// Sets the font of the text printed after it.
		/// </summary>
		public Font Font
		{
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				LogFont logFont = new LogFont();
				value.ToLogFont(logFont);
				// Mono's ToLogFont writes the face name as single-byte text into this wide field,
				// so the name is taken from the font itself.
				logFont.lfFaceName = value.Name;
				// The worker copies the structure during the call, so it only has to live until
				// the call returns.
				IntPtr pLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(logFont));
				try
				{
					Marshal.StructureToPtr(logFont, pLogFont, false);
					ErrorHandler.HandleError(_worker, WorkerImports.PP_SetFont(_worker, pLogFont));
				}
				finally
				{
					Marshal.FreeHGlobal(pLogFont);
				}
			}
		}

		/// <summary>
		/// Sets how aligned text is placed in its rectangle.
		/// </summary>
		public Alignment Alignment
		{
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetAlignment(_worker, value)); }
		}

		/// <summary>
		/// Sets whether aligned text wraps at the edge of its rectangle.
		/// </summary>
		public bool WordWrap
		{
			set { ErrorHandler.HandleError(_worker, WorkerImports.PP_SetWordWrap(_worker, value)); }
		}

		#endregion

		#region Shapes

		/// <summary>
		/// Draws an arc of the ellipse bounded by (x1, y1) and (x2, y2), from startAngle to
		/// endAngle.
		/// </summary>
		public void Arc(float x1, float y1, float x2, float y2, double startAngle, double endAngle, Color color)
		{
			ErrorHandler.HandleError(_worker, WorkerImports.PP_DrawArc(_worker, _printer.ToTwipsX(x1), _printer.ToTwipsY(y1),
				_printer.ToTwipsX(x2), _printer.ToTwipsY(y2), startAngle, endAngle, ColorTranslator.ToWin32(color)));
		}

		/// <summary>
		/// Draws a circle, or an ellipse when aspect (height to width) is not 1.
		/// </summary>
		public void Circle(float x, float y, float radius, Color color, double aspect)
		{
			ErrorHandler.HandleError(_worker, WorkerImports.PP_DrawCircle(_worker, _printer.ToTwipsX(x), _printer.ToTwipsY(y),
				_printer.ToTwipsX(radius), ColorTranslator.ToWin32(color), aspect));
		}

		/// <summary>
		/// Draws a Bezier curve from (x1, y1) to (x4, y4) with the control points (x2, y2) and
		/// (x3, y3).
		/// </summary>
		public void Curve(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, Color color)
		{
			ErrorHandler.HandleError(_worker, WorkerImports.PP_DrawCurve(_worker, _printer.ToTwipsX(x1), _printer.ToTwipsY(y1),
				_printer.ToTwipsX(x2), _printer.ToTwipsY(y2), _printer.ToTwipsX(x3), _printer.ToTwipsY(y3),
				_printer.ToTwipsX(x4), _printer.ToTwipsY(y4), ColorTranslator.ToWin32(color)));
		}

		/// <summary>
		/// Draws a line from (x1, y1) to (x2, y2), or with box the rectangle they span, filled
		/// when fill is also set.
		/// </summary>
		public void Line(float x1, float y1, float x2, float y2, Color color, bool box, bool fill)
		{
			ErrorHandler.HandleError(_worker, WorkerImports.PP_DrawLine(_worker, _printer.ToTwipsX(x1), _printer.ToTwipsY(y1),
				_printer.ToTwipsX(x2), _printer.ToTwipsY(y2), ColorTranslator.ToWin32(color), box, fill));
		}

		/// <summary>
		/// Draws a pie slice of the ellipse bounded by (x1, y1) and (x2, y2), from startAngle to
		/// endAngle.
		/// </summary>
		public void Pie(float x1, float y1, float x2, float y2, double startAngle, double endAngle, Color color)
		{
			ErrorHandler.HandleError(_worker, WorkerImports.PP_DrawPie(_worker, _printer.ToTwipsX(x1), _printer.ToTwipsY(y1),
				_printer.ToTwipsX(x2), _printer.ToTwipsY(y2), startAngle, endAngle, ColorTranslator.ToWin32(color)));
		}

		/// <summary>
		/// Draws a polygon of three to six points.
		/// </summary>
		public void Polygon(PointF[] points, Color color)
		{
			// The worker takes exactly six point pairs and uses the first points.Length of them.
			if (points == null || points.Length < 3 || points.Length > 6)
				throw new ArgumentException(Resources.DrawPolygonPointsArgument);

			float[] twips = new float[12];
			for (int i = 0; i < points.Length; i++)
			{
				twips[2 * i] = _printer.ToTwipsX(points[i].X);
				twips[2 * i + 1] = _printer.ToTwipsY(points[i].Y);
			}
			ErrorHandler.HandleError(_worker, WorkerImports.PP_DrawPolygon(_worker, twips[0], twips[1], twips[2], twips[3],
				twips[4], twips[5], twips[6], twips[7], twips[8], twips[9], twips[10], twips[11],
				ColorTranslator.ToWin32(color), points.Length));
		}

		/// <summary>
		/// Draws the rectangle from (x1, y1) to (x2, y2) with corners rounded by an ellipse of
		/// roundWidth by roundHeight.
		/// </summary>
		public void RoundRect(float x1, float y1, float x2, float y2, float roundWidth, float roundHeight, Color color)
		{
			ErrorHandler.HandleError(_worker, WorkerImports.PP_DrawRoundRect(_worker, _printer.ToTwipsX(x1), _printer.ToTwipsY(y1),
				_printer.ToTwipsX(x2), _printer.ToTwipsY(y2), _printer.ToTwipsX(roundWidth), _printer.ToTwipsY(roundHeight),
				ColorTranslator.ToWin32(color)));
		}

		#endregion

		#region Text

		/// <summary>
		/// Prints text at (CurrentX, CurrentY).
		/// </summary>
		public void Text(string text)
		{
			ErrorHandler.HandleError(_worker, WorkerImports.PP_PrintText(_worker, text));
		}

		/// <summary>
		/// Prints text in the rectangle from (x1, y1) to (x2, y2), placed by Alignment and
		/// WordWrap.
		/// </summary>
		public void Text(string text, float x1, float y1, float x2, float y2)
		{
			ErrorHandler.HandleError(_worker, WorkerImports.PP_PrintTextAligned(_worker, text, _printer.ToTwipsX(x1),
				_printer.ToTwipsY(y1), _printer.ToTwipsX(x2), _printer.ToTwipsY(y2)));
		}

		/// <summary>
		/// Prints text at (x, y) rotated by angle degrees about the pivot point.
		/// </summary>
		public void TextRotated(string text, float x, float y, int angle, RotationPivotMode pivot)
		{
			ErrorHandler.HandleError(_worker, WorkerImports.PP_PrintTextRotated(_worker, _printer.ToTwipsX(x),
				_printer.ToTwipsY(y), text, angle, pivot));
		}

		/// <summary>
		/// Returns the width the text takes in the current font.
		/// </summary>
		public float TextWidth(string text)
		{
			float width;
			ErrorHandler.HandleError(_worker, WorkerImports.PP_TextWidth(_worker, text, out width));
			return _printer.FromTwipsX(width);
		}

		/// <summary>
		/// Returns the height the text takes in the current font.
		/// </summary>
		public float TextHeight(string text)
		{
			float height;
			ErrorHandler.HandleError(_worker, WorkerImports.PP_TextHeight(_worker, text, out height));
			return _printer.FromTwipsY(height);
		}

		#endregion
	}
}
