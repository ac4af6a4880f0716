// Stand-in for the map plug-in's GoShared.Coordinates: Web Mercator metres east (x) and north (z) of the world origin, the device's GPS fix.
using System;
using UnityEngine;

namespace GoShared {
	public class Coordinates {
		const double EarthRadius = 6378137;
		// Set by the host from the device's GPS fix.
		public static Coordinates worldOrigin = new Coordinates(0, 0, 0);
		public double latitude, longitude, altitude;

		public Coordinates(double latitude, double longitude, double altitude) {
			this.latitude = latitude;
			this.longitude = longitude;
			this.altitude = altitude;
		}

		static double East(double longitude) { return EarthRadius * longitude * Math.PI / 180; }
		static double North(double latitude) { return EarthRadius * Math.Log(Math.Tan(Math.PI / 4 + latitude * Math.PI / 360)); }

		public Vector3 convertCoordinateToVector(float y) {
			return new Vector3((float)(East(longitude) - East(worldOrigin.longitude)), y, (float)(North(latitude) - North(worldOrigin.latitude)));
		}
	}
}
