/*
 * Builds one runway from a tokenised text record and answers distance queries against its start
 * and centre points. The constructor reads the designator, start position, orientation, centre
 * position and closure markers from fixed token positions. It decodes the designator through
 * DecodeDesignator and ConvertQualifier and adjusts the orientation of left and right runways. The
 * object exposes only getters and is Serializable.
 */
namespace FSObjects
{
	using System;
	using STB.Messages;
	using STB.Utilities;
	
	[Serializable] public class Runway
	{
		#region enumerations
		public enum TYPES
		{
			DEPARTURE,
			ARRIVAL
		};
		#endregion

		#region member variables
		private string _designation;
		private double _startLatitude;
		private double _startLongitude;
		private double _centreLatitude;
		private double _centreLongitude;
		private double _orientation;
		
		/// <summary>
		/// Flag to indicate that arriving aircraft will only arrive on the runway if they have traffic priority.
		/// </summary>
		private bool _closedToTakeOff;
		
		/// <summary>
		/// Flag to indicate that departing aircraft cannot use the runway whilst arriving aircraft are queued.
		/// </summary>
		private bool _closedToLanding;
		#endregion
		
		#region properties
		//_____________________________________________________________________________ designation
		//    date      description
		// 02/11/2009   Created.
		public string designation
		{
			get { return _designation; }
		}
		
		//__________________________________________________________________________ startLatitude
		//    date      description
		// 16/12/2008   Created
		public double startLatitude
		{
			get {return _startLatitude;}
		}
		
		//__________________________________________________________________________ startLongitude
		//    date      description
		// 16/12/2008   Created
		public double startLongitude
		{
			get {return _startLongitude;}
		}
		
		//________________________________________________________________________ centreLatitude
		//    date      description
		// 02/11/2009   Created.
		public double centreLatitude
		{
			get {return _centreLatitude;}
		}
		
		//___________________________________________________________________________ centreLongitude
		//    date      description
		// 02/11/2009   Created.
		public double centreLongitude
		{
			get {return _centreLongitude;}
		}
		
		//_______________________________________________________________________________ orientation
		//    date      description
		// 16/12/2008   Created
		public double orientation
		{
			get {return _orientation;}
		}
		
		//_________________________________________________________________________ isClosedToTakeOff
		//    date      description
		// 22/09/2009   Created.
		public bool isClosedToTakeOff
		{
			get {return _closedToTakeOff;}
		}
		
		//_________________________________________________________________________ isClosedToLanding
		//    date      description
		// 22/09/2009   Created.
		public bool isClosedToLanding
		{
			get {return _closedToLanding;}
		}
		#endregion
		
		#region construction
		// ____________________________________________________________________________ constructor
		//    date      description
		// 16/12/2008   Created
		public Runway(string[] tokens)
		{
			// The first character of token 1 is dropped before decoding. The remaining two or
			// three characters must split into a number and a one-digit qualifier, or
			// DecodeDesignator throws ArgumentException.
			_designation = DecodeDesignator(tokens[1].Substring(1));
			// Numbers are parsed with Language.fsNFI instead of the current culture. Tokens 0, 4,
			// 6 to 9 and 12 are not read by this constructor.
			_startLatitude = Convert.ToDouble(tokens[2], Language.fsNFI);
			_startLongitude = Convert.ToDouble(tokens[3], Language.fsNFI);
			_orientation = Convert.ToDouble(tokens[5], Language.fsNFI);
			
			_centreLatitude = Convert.ToDouble(tokens[10], Language.fsNFI);
			_centreLongitude = Convert.ToDouble(tokens[11], Language.fsNFI);

			// Runway orientations are not very accurate.  Make L/Rs parallel and C the average.
			if (_designation.EndsWith("L"))
			{
				// Only designations ending in L or R change: L raises the bearing by 10 and R
				// lowers it by 10 through Coordinates. C, W, no qualifier and the
				// compass-direction labels keep the parsed value. For example, "091" decodes to
				// "9L", so its orientation is increased by 10.
				Coordinates.IncreaseBearing(ref _orientation, 10);
			}
			else if (_designation.EndsWith("R"))
			{
				Coordinates.DecreaseBearing(ref _orientation, 10);
			}
			
			// The record needs at least 14 tokens, because index 13 is always read; a shorter
			// array throws IndexOutOfRangeException.
			if (tokens[13] == "CT")
			{
				_closedToTakeOff = true;
			}
			else if (tokens[13] == "CL")
			{
				_closedToLanding = true;
			}
			
			// Token 14 is checked only when there are exactly 15 tokens, which lets a record carry
			// both markers, such as CT at 13 and CL at 14. With 16 or more tokens, index 14 is
			// ignored.
			if (tokens.Length == 15)
			{
				if (tokens[14] == "CT")
				{
					_closedToTakeOff = true;
				}
				else if (tokens[14] == "CL")
				{
					_closedToLanding = true;
				}
			}
		}
		
		//__________________________________________________________________________________ToString
		//    date      description
		// 31/08/2007   Created
		public override string ToString()
		{
			return this._designation.ToString();
		}
		#endregion
		
		#region support
		// _________________________________________________________________CalculateStartDistance
		//    date      description
		// 17/12/2008   Created
		public double CalculateStartDistance(ref Aircraft.SIMPLE_VECTOR vector)
		{
			// The ref vector is only read. The overload below takes a plain latitude and longitude
			// instead.
			return (Coordinates.CalculateDistance(this._startLatitude, this._startLongitude, vector.latitude, vector.longitude));
		}
		public double CalculateStartDistance(double latitude, double longitude)
		{
			return (Coordinates.CalculateDistance(this._startLatitude, this._startLongitude, latitude, longitude));
		}
		
		// ________________________________________________________________CalculateCentreDistance
		//    date      description
		// 02/11/2009   Created.
		public double CalculateCentreDistance(ref Aircraft.SIMPLE_VECTOR vector)
		{
			return (Coordinates.CalculateDistance(this._centreLatitude, this._centreLongitude, vector.latitude, vector.longitude));
		}
		public double CalculateCentreDistance(double latitude, double longitude)
		{
			return (Coordinates.CalculateDistance(this._centreLatitude, this._centreLongitude, latitude, longitude));
		}
		#endregion
		
		#region static methods
		// ___________________________________________________________________________DecodeDesignator
		//    date      description
		// 31/08/2007   Created
		public static string DecodeDesignator(string designator)
		{
			// These are the US designations for runways with no qualifier.
			string number;
			string qualifier;
			
			// The length decides the split. Two characters give a one-digit number and a
			// qualifier, and three give a two-digit number and a qualifier, so "271" becomes
			// number "27" and qualifier "1". Any other length throws ArgumentException.
			if (designator.Length == 2)
			{
				number = designator.Substring(0, 1);
				qualifier = designator.Substring(1, 1);
			}
			else if (designator.Length == 3)
			{
				number = designator.Substring(0, 2);
				qualifier = designator.Substring(2, 1);
			}
			else
			{
				throw new ArgumentException(string.Format("DecodeDesignator: Invalid runway designator {0}", designator));
			}
			
			// Numbers 37 to 52 map straight to the compass-direction labels below and return
			// before the qualifier is converted, so their qualifier is never validated.
			switch (number)
			{
				case "37":
					return("N-S");
				case "38":
					return("E-W");
				case "39":
					return("NW-SE");
				case "40":
					return("SE-NW");
				case "41":
					return("S-N");
				case "42":
					return("W-E");
				case "43":
					return("SW-NE");
				case "44":
					return("NE-SW");
				case "45":
					return("N");
				case "46":
					return("W");
				case "47":
					return("NW");
				case "48":
					return("SW");
				case "49":
					return("S");
				case "50":
					return("E");
				case "51":
					return("SE");
				case "52":
					return("NE");
				default:
					// The zero would not have been present yet we have made the runway axial.
					if (number[0] == '0')
					{
						// Example: "090" gives number "09", the zero is stripped to leave "9",
						// qualifier "0" converts to null, and string.Format writes null as empty
						// text, giving "9".
						number = number.Substring(1);
					}
					
					// Only numeric runways reach this conversion, so an unknown qualifier digit
					// throws ArgumentException from ConvertQualifier here.
					qualifier = ConvertQualifier(qualifier);

					return (string.Format("{0}{1}", number, qualifier));
			}
		}

		// ___________________________________________________________________________ConvertQualifier
		//    date      description
		// 13/07/2009   Moved from FlightSim.cls.
		public static string ConvertQualifier(string qualifier)
		{
			switch (qualifier)
			{
				case "0":
					// Null leaves the number alone in the designation, with no letter after it.
					return (null);
				case "1":
					return("L");
				case "2":
					return("R");
				case "3":
					return("C");
				case "4":
					return("W");
				default:
					// Any qualifier outside 0 to 4, including a non-digit, is rejected.
					throw new ArgumentException(string.Format("ConvertQualifier: Invalid runway qualifier {0}.", qualifier));
			}
		}
		#endregion
	}
}
