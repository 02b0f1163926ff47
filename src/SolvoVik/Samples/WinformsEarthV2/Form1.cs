/*
 * Shows a map image for one shared MapPosition. Every button changes that position and then calls
 * showPosition, which refreshes the labels, the boxes and the map URL from it. The position is
 * saved on close, and captured images can be written to PNG files.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;

namespace SolvoVik.Samples.WinformsEarthV2
{
	public class Form1 : Form
	{
		private MapPosition position = new MapPosition();
		internal Label lat_label = new Label(), lon_label = new Label(), zoom_label = new Label();
		internal TextBox lat_box = new TextBox(), lon_box = new TextBox();
		internal PictureBox map_box = new PictureBox();
		private FlowLayoutPanel panel = new FlowLayoutPanel();
		
		public Form1()
		{
			this.panel.Dock = DockStyle.Left;
			this.panel.Controls.AddRange(new Control[] { this.lat_label, this.lon_label, this.zoom_label, this.lat_box, this.lon_box });
			this.addButton("Go", this.go);
			this.addButton("USA", delegate { this.moveTo(MapPosition.USA()); });
			this.addButton("World", delegate { this.moveTo(MapPosition.World()); });
			this.addButton("Save map", delegate { this.saveImage(ImagingUtils.GetControlImageCapture(this.map_box)); });
			this.addButton("Save screen", delegate { this.saveImage(ImagingUtils.GetScreenCapture()); });
			this.map_box.Dock = DockStyle.Fill;
			// Adding the fill control before the left-docked panel makes the panel dock first, so
			// the map takes only the space beside it.
			this.Controls.Add(this.map_box);
			this.Controls.Add(this.panel);
			this.ClientSize = new Size(840, 480);
			this.FormClosed += delegate { this.position.save(); };
			this.showPosition();
		}
		
		private void addButton(string text, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.AutoSize = true;
			button.Click += click;
			this.panel.Controls.Add(button);
		}
		
		private void go(object sender, EventArgs e)
		{
			double lat, lon;
			// Both boxes must parse in the current culture or nothing moves. The zoom is kept, and
			// showPosition then overwrites any bad text with the current values.
			if (Double.TryParse(this.lat_box.Text, out lat) && Double.TryParse(this.lon_box.Text, out lon))
			{
				this.position.setPosition(lat, lon, this.position.zoom);
			}
			this.showPosition();
		}
		
		private void moveTo(MapPosition pos)
		{
			this.position.setPosition(pos.lat, pos.lon, pos.zoom);
			this.showPosition();
		}
		
		private void showPosition()
		{
			this.position.updateLabels(this.lat_label, this.lon_label, this.zoom_label);
			this.position.updateFields(this.lat_box, this.lon_box);
			// MapUrl is a format string taking lat, lon and zoom as {0}, {1} and {2}; the
			// invariant culture writes a latitude of 40.5 with a point in any locale.
			this.map_box.ImageLocation = String.Format(CultureInfo.InvariantCulture, ConfigurationManager.AppSettings["MapUrl"], this.position.lat, this.position.lon, this.position.zoom);
		}
		
		private void saveImage(Image image)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				image.Save(dialog.FileName, ImageFormat.Png);
			}
			dialog.Dispose();
			// The image is disposed even when the dialog is cancelled, so callers hand over a
			// fresh capture.
			image.Dispose();
		}
	}
}
