/*
 * Drives Form1 through its buttons and checks its shown texts, its map URL and its captures;
 * open(true) clears the saved registry state so a test starts at the USA view.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using SolvoVik.Samples.WinformsEarthV2;
using Xunit;

public class FormTests
{
	static Form1 open(bool firstRun)
	{
		if (firstRun)
		{
			Registry.CurrentUser.DeleteSubKeyTree("Software\\SolvoVik\\WinformsEarth", false);
		}
		Form1 form = new Form1();
		// The red background gives the capture tests a known color to find at map point (100,
		// 100).
		form.map_box.BackColor = Color.Red;
		form.Show();
		// Lets the form handle its pending show and paint messages before the test reads it.
		Application.DoEvents();
		return form;
	}
	
	static Form1 click(Form1 form, string text)
	{
		// Mono's PictureBox throws while the last map still loads.
		while (form.map_box.Image == form.map_box.InitialImage)
		{
			Application.DoEvents();
		}
		((Button)form.lat_box.Parent.Controls.Cast<Control>().First(control => control.Text == text)).PerformClick();
		return form;
	}
	
	static void assertShows(Form1 form, string shown)
	{
		// Joins the lat, lon and zoom labels and then the lat and lon boxes, so the USA start
		// reads "40 -97 4 40 -97".
		Assert.Equal(shown, String.Join(" ", form.lat_label.Text, form.lon_label.Text, form.zoom_label.Text, form.lat_box.Text, form.lon_box.Text));
	}
	
	[Fact]
	public void startsAtUsaOnFirstRun()
	{
		assertShows(open(true), "40 -97 4 40 -97");
	}
	
	[Fact]
	public void goMovesToTypedPositionUnlessBoxIsEmpty()
	{
		Form1 form = open(true);
		form.lat_box.Text = "10";
		form.lon_box.Text = "20";
		assertShows(click(form, "Go"), "10 20 4 10 20");
		Assert.Equal(String.Format(CultureInfo.InvariantCulture, ConfigurationManager.AppSettings["MapUrl"], 10, 20, 4), form.map_box.ImageLocation);
		form.lat_box.Text = "";
		// An empty lat box fails parsing, so the position stays at 10, 20 and the box is refilled.
		assertShows(click(form, "Go"), "10 20 4 10 20");
	}
	
	[Fact]
	public void worldAndUsaButtons()
	{
		Form1 form = click(open(true), "World");
		assertShows(form, "0 0 1 0 0");
		assertShows(click(form, "USA"), "40 -97 4 40 -97");
	}
	
	[Fact]
	public void reopensAtPositionSavedOnClose()
	{
		// Closing raises FormClosed, which saves the World position that the form from open(false)
		// must show.
		click(open(true), "World").Close();
		assertShows(open(false), "0 0 1 0 0");
	}
	
	[Fact]
	public void mapCaptureHoldsTheMapView()
	{
		Form1 form = open(true);
		Bitmap map = (Bitmap)ImagingUtils.GetControlImageCapture(form.map_box);
		Assert.Equal(form.map_box.Size, map.Size);
		Assert.Equal(Color.Red.ToArgb(), map.GetPixel(100, 100).ToArgb());
	}
	
	[Fact]
	public void screenCaptureHoldsTheFormWhereItIs()
	{
		Form1 form = open(true);
		Bitmap screen = (Bitmap)ImagingUtils.GetScreenCapture();
		// The virtual screen can start at negative coordinates; with it at (-1920, 0), screen
		// point (100, 50) becomes bitmap pixel (2020, 50).
		Point at = form.map_box.PointToScreen(new Point(100, 100)) - (Size)SystemInformation.VirtualScreen.Location;
		Assert.Equal(SystemInformation.VirtualScreen.Size, screen.Size);
		Assert.Equal(Color.Red.ToArgb(), screen.GetPixel(at.X, at.Y).ToArgb());
	}
}
