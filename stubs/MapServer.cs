// Stand-in for the online static map service: a PNG of meridians and parallels around the
// query's lat and lon, two to the zoom pixels a degree.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Net;

class MapServer
{
	static void Main(string[] args)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://localhost:8080/");
		listener.Start();
		while (true)
		{
			var context = listener.GetContext();
			var query = context.Request.QueryString;
			float lat = Single.Parse(query["lat"], CultureInfo.InvariantCulture), lon = Single.Parse(query["lon"], CultureInfo.InvariantCulture);
			int zoom = Int32.Parse(query["zoom"]);
			Bitmap bmp = new Bitmap(640, 480);
			Graphics g = Graphics.FromImage(bmp);
			g.Clear(Color.SteelBlue);
			for (int deg = -180; deg <= 180; deg += 10)
			{
				float x = 320 + (deg - lon) * (1 << zoom), y = 240 - (deg / 2 - lat) * (1 << zoom);
				g.DrawLine(Pens.White, x, 0, x, 480);
				g.DrawLine(Pens.White, 0, y, 640, y);
			}
			g.FillEllipse(Brushes.Red, 315, 235, 10, 10);
			g.DrawString(lat + ", " + lon + ", zoom " + zoom, SystemFonts.DefaultFont, Brushes.White, 5, 5);
			context.Response.ContentType = "image/png";
			bmp.Save(context.Response.OutputStream, ImageFormat.Png);
			context.Response.Close();
			g.Dispose();
			bmp.Dispose();
		}
	}
}
