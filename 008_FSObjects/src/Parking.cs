/*
 * Holds one parking position as a latitude and longitude parsed from text. It measures the
 * distance from that position to an aircraft vector or to a given point through
 * Coordinates.CalculateDistance. The class is marked Serializable, so both coordinate fields are
 * written out when an instance is serialised.
 */
namespace FSObjects
{
	using System;
	using STB.Messages;
	using STB.Utilities;		

	[Serializable] public class Parking
	{
	    #region member variables
        private double _latitude;
        private double _longitude;
        #endregion
        #region properties
        //____________________________________________________________________________ latitude
        //    date      description
        // 29/10/2009   Created.
        public double latitude
        {
            get { return _latitude; }
        }

        //_____________________________________________________________________________longitude
        //    date      description
        // 29/10/2009   Created.
        public double longitude
        {
            get { return _longitude; }
        }
        #endregion
        #region construction
        // ____________________________________________________________________________ constructor
        //    date      description
        // 06/12/2008   Created
        public Parking(string latitude, string longitude)
		{
            // Parsing uses the Language.fsNFI number format instead of the thread's current
            // culture, so the result does not depend on the machine's regional settings. Text that
            // is not a number throws FormatException.
            _latitude = Convert.ToDouble(latitude, Language.fsNFI);
            _longitude = Convert.ToDouble(longitude, Language.fsNFI);
		}

        //_______________________________________________________________________________ToString
        //    date      description
        // 06/12/2008   Created
        public override string ToString()
        {
            return string.Format("Parking latitude:{0}, longitude:{1}", this._latitude, this._longitude);
        }
        #endregion
        #region support
        // ______________________________________________________________________CalculateDistance
        //    date      description
        // 17/12/2008   Created
        public double CalculateDistance(ref Aircraft.SIMPLE_VECTOR vector)
        {
            // The vector is passed by ref, but only its latitude and longitude are read. This
            // parking position is always the first point given to CalculateDistance.
            return (Coordinates.CalculateDistance(this._latitude, this._longitude, vector.latitude, vector.longitude));
        }

        //_ CalculateDistance
        //    date      description
        // 02/11/2009   Created.
        public double CalculateDistance(double latitude, double longitude)
        {
            return (Coordinates.CalculateDistance(this._latitude, this._longitude, latitude, longitude));
        }
        #endregion
	}
}
