/*
 * Shares one Random instance, created once, across all callers, so every draw comes from a single
 * sequence. GetChar picks an uppercase letter A to Z evenly from it.
 */
using System;

namespace STB.SharedComponents
{
    public class RandomNumbers
    {
        private static Random _generator = new Random();
        public static Random generator
        {
            get
            {
                return _generator;
            }
        }

        private const string UPPERCASE = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public static char GetChar()
        {
            Int32 letter = _generator.Next(UPPERCASE.Length);
            char randomChar = UPPERCASE[letter];
            return randomChar;
        }
    }
}
