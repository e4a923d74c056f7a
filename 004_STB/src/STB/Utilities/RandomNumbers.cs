using System;

using STB.Utilities;
namespace STB.Utilities
{
  /// <summary>
  /// Random numbers are used in various locations, this forms a source for the application
  /// </summary>
  public class RandomNumbers
  {
    /// <summary>
    /// One shared instance avoids repeated time-seeded generators giving equal sequences;
    /// System.Random is not thread safe.
    /// </summary>
    private static Random _generator = new Random();

    private const string UPPERCASE = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    /// <summary>
    /// A generator for random numbers shared acroos the application
    /// </summary>
    public static Random generator
    {
      get
      {
        return _generator;
      }
    }

    /// <summary>
    /// Returns a random char from between A upper and Z upper, inclusive
    /// </summary>
    /// <returns></returns>
    public static char GetChar()
    {
      // Next's upper bound is exclusive, so index runs from 0 to 25 and covers A to Z.
      int index = _generator.Next( UPPERCASE.Length );
      return UPPERCASE[index];

    }
  }
}
