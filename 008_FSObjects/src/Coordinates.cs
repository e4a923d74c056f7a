using System;

namespace FSObjects
{
	/*
		Source: http://www.movable-type.co.uk/scripts/gis-faq-5.1.html

		Q. How do I find the distance from one point to another, given their latitude/longitudes?
		A. When calculating large distances (e.g. trans-continental), need to take account of 
		   the curvature of the Earth: the geodesic (a great circle on a sphere) distance between 
		   two points A and B whose co-ordinates are known.

		The formulae for calculating the initial bearing (sometimes referred to in search engines as 
		the "forward azimuth") which if followed in a straight line along a great-circle arc 
		will take you from the start point to the end point:

		Latitude/longitude formula
		Javascript:
		var y = Math.sin(dLon) * Math.cos(lat2);
		var x = Math.cos(lat1)*Math.sin(lat2) -
		        Math.sin(lat1)*Math.cos(lat2)*Math.cos(dLon);
		var brng = Math.atan2(y, x).toDeg();
	*/

	public sealed class Coordinates
	{
		/// <summary>
		/// CalculateDistance uses its own literal, 3443.0. The projections use the nautical-mile
		/// radius here.
		/// </summary>
		public const double EARTH_RADIUS_MILES         = 3961.0;
		public const double EARTH_RADIUS_NAUTICAL_MILES = 3440.0;
		public const double DEGREES_TO_RADIANS_FACTOR   = Math.PI / 180.0;

		/// <summary>
		/// Wraps once when the sum reaches 360, e.g. 350 + 20 = 370 → 10.
		/// </summary>
		public static void IncreaseBearing(ref double bearing, uint delta)
		{
			bearing += delta;
			if (bearing >= 360.0)
			{
				bearing -= 360.0;
			}
		}

		/// <summary>
		/// Wraps once below zero, e.g. 10 - 20 = -10 → 350.
		/// </summary>
		public static void DecreaseBearing(ref double bearing, uint delta)
		{
			bearing -= delta;
			if (bearing < 0.0)
			{
				bearing += 360.0;
			}
		}

		/// <summary>
		/// Distance between two Lat/Long coordinates.
		/// </summary>
		public static double CalculateDistance(double aLat, double aLong, double bLat, double bLong)
		{
			// Spherical law of cosines. Inputs are in degrees; the result is in nautical miles.
			// One degree of latitude along a meridian gives 3443 × π/180 ≈ 60.09 nm.
			double latA = aLat * DEGREES_TO_RADIANS_FACTOR;
			double longA = aLong * DEGREES_TO_RADIANS_FACTOR;
			double latB = bLat * DEGREES_TO_RADIANS_FACTOR;
			double longB = bLong * DEGREES_TO_RADIANS_FACTOR;

			// nm
			return Math.Acos(Math.Cos(latA) * Math.Cos(latB) * Math.Cos(longB - longA) + Math.Sin(latA) * Math.Sin(latB)) * 3443.0;
		}

		/// <summary>
		/// Initial bearing, in degrees 0-360, from the start to the end position.
		/// </summary>
		public static double CalculateBearing(Aircraft.WORLD_COORDINATES start, Aircraft.WORLD_COORDINATES end)
		{
			double startLat = start.latitude  * DEGREES_TO_RADIANS_FACTOR;
			double startLon = start.longitude * DEGREES_TO_RADIANS_FACTOR;
			double endLat   = end.latitude    * DEGREES_TO_RADIANS_FACTOR;
			double endLon   = end.longitude   * DEGREES_TO_RADIANS_FACTOR;

			// Atan2 returns -π..π, so the modulo leaves it unchanged. Negative results are shifted
			// up, e.g. -90 → 270 (due west). A due-east track on the equator gives Atan2(1, 0) =
			// 90.
			double bearing = (Math.Atan2(Math.Sin(endLon - startLon) * Math.Cos(endLat), Math.Cos(startLat) * Math.Sin(endLat) - Math.Sin(startLat) * Math.Cos(endLat) * Math.Cos(endLon - startLon)) % (2.0 * Math.PI))  / DEGREES_TO_RADIANS_FACTOR; 
			if (bearing < 0.0)
			{
				bearing += 360.0;
			}
			return bearing;
		}

		/// <summary>
		/// Initial bearing, in degrees 0-360, from the start latitude/longitude to the end position.
		/// </summary>
		public static double CalculateBearing(double startLatitude, double startLongitude, Aircraft.WORLD_COORDINATES end)
		{
			double startLat = startLatitude  * DEGREES_TO_RADIANS_FACTOR;
			double startLon = startLongitude * DEGREES_TO_RADIANS_FACTOR;
			double endLat   = end.latitude    * DEGREES_TO_RADIANS_FACTOR;
			double endLon   = end.longitude   * DEGREES_TO_RADIANS_FACTOR;

			double bearing = (Math.Atan2(Math.Sin(endLon - startLon) * Math.Cos(endLat), Math.Cos(startLat) * Math.Sin(endLat) - Math.Sin(startLat) * Math.Cos(endLat) * Math.Cos(endLon - startLon)) % (2.0 * Math.PI))  / DEGREES_TO_RADIANS_FACTOR; 
			if (bearing < 0.0)
			{
				bearing += 360.0;
			}
			return bearing;
		}

		/// <summary>
		/// Calculates the position reached by travelling the given distance (nautical miles)
		/// from the start position along its heading.
		/// </summary>
		public static Aircraft.WORLD_COORDINATES CalculateCoordinates(ref Aircraft.WORLD_COORDINATES_HEADING startCoordinates, float distance)  // but, must be positive!
		{
			Aircraft.WORLD_COORDINATES newPosition = new Aircraft.WORLD_COORDINATES();

			// Angular distance in radians, e.g. 60 nm / 3440 ≈ 0.01744 rad, about 1°.
			double distanceAngle = distance / EARTH_RADIUS_NAUTICAL_MILES;

			double heading       = startCoordinates.heading   * DEGREES_TO_RADIANS_FACTOR;
			double startLat      = startCoordinates.latitude  * DEGREES_TO_RADIANS_FACTOR;
			double startLong     = startCoordinates.longitude * DEGREES_TO_RADIANS_FACTOR;

			double lat = Math.Asin(Math.Sin(startLat) * Math.Cos(distanceAngle) + 
				                   Math.Cos(startLat) * Math.Sin(distanceAngle) * Math.Cos(heading));
			double lng;

			// A zero cosine puts the destination on a pole, where longitude has no meaning. The
			// start longitude is kept there to avoid dividing by zero.
			if (Math.Cos(lat) == 0.0)
			{
				lng = startLong;
			}
			else
			{
				// Shifting by π before the modulo and back after wraps an eastward crossing of
				// 180°, e.g. start 179° plus 2° → 181 + 180 = 361, 361 % 360 = 1, 1 - 180 = -179°.
				lng = ((startLong + Math.Asin((Math.Sin(heading) * Math.Sin(distanceAngle) / Math.Cos(lat))) + Math.PI) % (2.0 * Math.PI)) - Math.PI;
			}

			newPosition.latitude  = lat / DEGREES_TO_RADIANS_FACTOR;
			newPosition.longitude = lng / DEGREES_TO_RADIANS_FACTOR;

			return newPosition;
		}

		/// <summary>
		/// Same projection as the overload above, with the heading passed in whole degrees.
		/// </summary>
		public static Aircraft.WORLD_COORDINATES CalculateCoordinates(ref Aircraft.WORLD_COORDINATES startCoordinates, ushort heading, float distance)  // but, must be positive!
		{
			Aircraft.WORLD_COORDINATES newPosition = new Aircraft.WORLD_COORDINATES();

			double distanceAngle = distance / EARTH_RADIUS_NAUTICAL_MILES;

			double lheading      = heading                  * DEGREES_TO_RADIANS_FACTOR;
			double startLat      = startCoordinates.latitude* DEGREES_TO_RADIANS_FACTOR;
			double startLong     = startCoordinates.longitude* DEGREES_TO_RADIANS_FACTOR;

			double lat = Math.Asin(Math.Sin(startLat) * Math.Cos(distanceAngle) + 
								   Math.Cos(startLat) * Math.Sin(distanceAngle) * Math.Cos(lheading));
			double lng;

			if (Math.Cos(lat) == 0.0)
			{
				lng = startLong;
			}
			else
			{
				lng = ((startLong + Math.Asin((Math.Sin(lheading) * Math.Sin(distanceAngle) / Math.Cos(lat))) + Math.PI) % (2.0 * Math.PI)) - Math.PI;
			}

			newPosition.latitude = lat / DEGREES_TO_RADIANS_FACTOR;
			newPosition.longitude = lng / DEGREES_TO_RADIANS_FACTOR;

			return newPosition;
		}

		// A duplicate function that can be called when the start position has no heading (e.g. from a landing aircraft, using runways-ILS records).
		public static Aircraft.WORLD_COORDINATES CalculateCoordinates(double latitude, double longitude, double heading, float distance)  // but, must be positive!
		{
			Aircraft.WORLD_COORDINATES newPosition = new Aircraft.WORLD_COORDINATES();

			double lheading = heading * DEGREES_TO_RADIANS_FACTOR;

			double distanceAngle = distance / EARTH_RADIUS_NAUTICAL_MILES;

			double lat1Radians = latitude * DEGREES_TO_RADIANS_FACTOR;
			double lng1Radians = longitude * DEGREES_TO_RADIANS_FACTOR;

			double lat2Radians = Math.Asin(Math.Sin(lat1Radians ) * Math.Cos(distanceAngle) +
										   Math.Cos(lat1Radians ) * Math.Sin(distanceAngle) * Math.Cos(lheading));
			double lng2Radians;

			if (Math.Cos(lat2Radians) == 0.0)
			{
				lng2Radians = lng1Radians;
			}
			else
			{
				lng2Radians = ((lng1Radians + Math.Asin((Math.Sin(lheading) * Math.Sin(distanceAngle) / Math.Cos(lat2Radians))) + Math.PI) % (2.0 * Math.PI)) - Math.PI;
			}

			newPosition.latitude  = lat2Radians / DEGREES_TO_RADIANS_FACTOR;
			newPosition.longitude = lng2Radians / DEGREES_TO_RADIANS_FACTOR;

			return newPosition;
		}

		/// <summary>
		/// True when heading2 lies within ±tolerance of heading1, with wrap-around at north. E.g.
		/// heading1 5, tolerance 10: 358 matches through the 355 bound, and 16 does not.
		/// </summary>
		public static bool CompareHeadings(double heading1, double heading2, byte tolerance)
		{
			double minHeading = heading1 - tolerance;
			double maxHeading = heading1 + tolerance;

			if (heading2 >= minHeading && heading2 <= maxHeading)
			{
				return true;
			}

			// 360.0 check - 1.0 will be a match for a range of 350 - 10.
			if (minHeading < 0.0)
			{
				double tempMaxHeading = minHeading + 360.0;
				if (heading2 > tempMaxHeading)
				{
					return true;
				}
			}

			// 362 check - 359 will be a match for a range of 350 - 10.
			if (maxHeading > 359.0)
			{
				double tempMinHeading = maxHeading - 360.0;
				if (heading2 <= tempMinHeading)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Expects 0-359. E.g. 90 → 270 and 270 → 90.
		/// </summary>
		public static int ReciprecateHeading(int heading)
		{
			heading += 180;

			if (heading > 359)
			{
				heading -= 360;
			}

			return heading;
		}

		public static double ReciprecateHeading(double heading)
		{
			heading += 180.0;

			if (heading >= 360.0)
			{
				heading -= 360.0;
			}

			return heading;
		}

		/// <summary>
		/// Formats as hemisphere letter, degrees, minutes and seconds, with seconds rounded to two
		/// decimals. E.g. (51.5, -0.25) gives N51° 30' 0",W0° 15' 0".
		/// </summary>
		public static string ConvertToDMS(double latitude, double longitude)
		{
			System.Text.StringBuilder buff = new System.Text.StringBuilder();

			if (latitude < 0)
			{
				buff.Append("S");
			}
			else
			{
				buff.Append("N");
			}

			latitude = Math.Abs(latitude);

			double degrees2 = (UInt16) Math.Truncate(latitude);
			buff.Append(degrees2);
			buff.Append("° ");

			double remainder2 = (latitude - degrees2) * 60.0;
			UInt16 minutes2   = (UInt16) Math.Truncate(remainder2);
			buff.Append(minutes2);
			buff.Append("' ");

			string seconds = Convert.ToString(System.Math.Round((remainder2 - minutes2) * 60.0, 2));
			// A comma decimal separator from the current culture is replaced, so the seconds
			// always use a dot.
			buff.Append(seconds.Replace(',', '.'));
			buff.Append("\",");

			if (longitude < 0)
			{
				buff.Append("W");
			}
			else
			{
				buff.Append("E");
			}

			longitude = Math.Abs(longitude);

			UInt16 degrees3 = (UInt16) Math.Truncate(longitude);
			buff.Append(degrees3);
			buff.Append("° ");

			double remainder3 = (longitude - degrees3) * 60.0;
			UInt16 minutes3   = (UInt16) Math.Truncate(remainder3);
			buff.Append(minutes3);
			buff.Append("' ");

			seconds = Convert.ToString(System.Math.Round((remainder3 - minutes3) * 60.0, 2));
			buff.Append(seconds.Replace(',', '.'));
			buff.Append("\"");

			return buff.ToString();
		}
	}
}
