/*
 * Holds a map latitude, longitude and zoom, and persists them as strings under a current-user
 * registry key. The parameterless constructor opens or creates the key and loads the last saved
 * position, or falls back to the USA preset if none was saved. save writes the three values back,
 * and other methods copy them into WinForms labels and text boxes.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;


namespace SolvoVik.Samples.WinformsEarthV2
{
	class MapPosition
	{
		private const string CVE_KEY_ROOT = "Software\\SolvoVik\\WinformsEarth";
		private RegistryKey key;
		
		public double lat;
		public double lon;
		public int zoom;
		
		public void setPosition(double lat_arg, double lon_arg, int zoom_arg)
		{
			this.lat = lat_arg;
			this.lon = lon_arg;
			this.zoom = zoom_arg;
		}
		
		public MapPosition(double lat, double lon, int zoom)
		{
			this.setPosition(lat,lon,zoom);
		}
		
		public MapPosition()
		{
			// Opened writable so that save can set values on it.
			key = Registry.CurrentUser.OpenSubKey(CVE_KEY_ROOT, true);
			
			if (key == null)
			{
				key = Registry.CurrentUser.CreateSubKey(CVE_KEY_ROOT);
			}
			
			// Only the latitude value is tested; longitude and zoom are expected beside it, since
			// save writes all three.
			if (key.GetValue("bm_last_lat") != null)
			{
				// Parsing uses the current culture, as ToString does in save.
				this.setPosition(Double.Parse((String)key.GetValue("bm_last_lat")),
				                 Double.Parse((String)key.GetValue("bm_last_lon")),
				                 Int32.Parse((String)key.GetValue("bm_last_zoom")));
			}
			else
			{
				MapPosition pos = MapPosition.USA();
				this.lat = pos.lat;
				this.lon = pos.lon;
				this.zoom = pos.zoom;
			}
		}
		
		/// <summary>
		/// Only instances made by the parameterless constructor hold a key; on a preset key is
		/// null.
		/// </summary>
		public void save()
		{
			key.SetValue("bm_last_lat",this.lat.ToString());
			key.SetValue("bm_last_lon",this.lon.ToString());
			key.SetValue("bm_last_zoom",this.zoom.ToString());
		}
		
		public void updateLabels(Label lat_label, Label lon_label, Label zoom_label)
		{
			lat_label.Text = this.lat.ToString();
			lon_label.Text = this.lon.ToString();
			zoom_label.Text = this.zoom.ToString();
		}

		public void updateFields(TextBox lat_box, TextBox lon_box)
		{
			lat_box.Text = this.lat.ToString();
			lon_box.Text = this.lon.ToString();
		}
		
		public static MapPosition USA()
		{
			return new MapPosition(40.0f, -97.0f, 4);
		}
		
		public static MapPosition World()
		{
			return new MapPosition(0.0f, 0.0f, 1);
		}
	}
}
