/*
 * Copies screen pixels into a new Bitmap with GDI BitBlt, from either the whole virtual screen or
 * one control's client area. Each method gets a source DC with GetDC and a destination DC from a
 * Graphics over the bitmap. It copies with SourceCopy, releases both DCs and returns the bitmap to
 * the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SolvoVik.Samples.WinformsEarthV2
{
	public class ImagingUtils
	{
		[DllImport("gdi32.dll")]
		private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
		
		[DllImport("User32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);
		
		[DllImport("User32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		
		public static Image GetScreenCapture()
		{
			// A zero window handle gives a DC for the whole screen.
			IntPtr hdcSrc = GetDC(System.IntPtr.Zero);
			
			Bitmap bmp = new Bitmap(SystemInformation.VirtualScreen.Width,SystemInformation.VirtualScreen.Height);
			Graphics g = Graphics.FromImage(bmp);
			
			IntPtr hdcDest = g.GetHdc();
			// VirtualScreen X and Y can be negative, such as -1920 when a monitor sits left of the
			// primary, so the copy starts there.
			BitBlt(hdcDest, 0, 0, bmp.Width, bmp.Height, hdcSrc, SystemInformation.VirtualScreen.X, SystemInformation.VirtualScreen.Y, (int)CopyPixelOperation.SourceCopy);

			ReleaseDC(System.IntPtr.Zero, hdcSrc);
			g.ReleaseHdc(hdcDest);
			g.Dispose();
			
			return bmp;
		}
		
		/// <summary>
		/// The control's handle is created if it has none yet. Only the pixels its client DC shows
		/// now are copied.
		/// </summary>
		public static Image GetControlImageCapture(Control ctrl)
		{
			Bitmap bmp = new Bitmap(ctrl.ClientSize.Width, ctrl.ClientSize.Height);
			
			IntPtr hdcSrc = GetDC(ctrl.Handle);
			Graphics g = Graphics.FromImage(bmp);
			
			IntPtr hdcDest = g.GetHdc();
			
			BitBlt(hdcDest, 0, 0, bmp.Width, bmp.Height, hdcSrc, 0, 0, (int)CopyPixelOperation.SourceCopy);
			
			ReleaseDC(ctrl.Handle, hdcSrc);
			g.ReleaseHdc(hdcDest);
			g.Dispose();
			
			return bmp;
		}		
	}
}
