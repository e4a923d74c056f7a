using System.Reflection;
using STB.Messages;

namespace STB.Utilities
{
   /// <summary>
   /// Version Release (Major, Minor) Mask (VRMF) support.
   /// </summary>
   public static class VRMF
   {
      /// <summary>
      /// Split a version string into its four tokens.
      /// </summary>
      /// <param name="versionString">Version string.</param>
      /// <returns>Version string tokens.</returns>
      public static string[] Tokenise(string versionString)
      {
         string[] versionTokens = versionString.Split(new char [] {'.'});
         if (versionTokens.Length != 4)
            throw new System.InvalidOperationException
               (string.Format("Version String {0} has an incorrect number of tokens {1}.",
                              versionString, versionTokens.Length));
         return (versionTokens);
      }

      /// <summary>
      /// Get the VRMF.
      /// </summary>
      /// <returns>VRMF.</returns>
      public static System.Version getVersion()
      {
         return (Assembly.GetCallingAssembly().GetName().Version);
      }

      /// <summary>
      /// Get (the short) VRM (dropping the build) part of the VRMF.
      /// </summary>
      /// <returns>(string) VRM.</returns>
      public static string getShortVersion()
      {
         return (Assembly.GetCallingAssembly().GetName().Version.ToString(3));
      }

      /// <summary>
      /// Compare two versions.
      /// </summary>
      /// <param name="versionA">Version one.</param>
      /// <param name="versionB">Version two.</param>
      /// <returns>Which version is greater, or that both are equal.</returns>
      public static VersionComparison Compare(string versionA, string versionB)
      {
         if (TraceLog.isActive)
            TraceLog.Write (string.Format ("> VRMF.Compare versionA:{0}, versionB:{1}", versionA, versionB));

         string[] verATokens = Tokenise (versionA);
         string[] verBTokens = Tokenise (versionB);

         for (int token = 0; token < verATokens.Length; token++)
         {
            ushort tokenVer;
            if (ushort.TryParse (verATokens [token], out tokenVer) == false)
               throw new System.InvalidOperationException
                  (string.Format ("VMF.VersionComparison: VersionA String {0} contains a invalid value at position {1}",
                                  versionA, token));
            ushort tokenVerB;
            if (ushort.TryParse (verBTokens [token], out tokenVerB) == false)
               throw new System.InvalidOperationException
                  (string.Format ("VRMF.VersionComparison: VersionB String {0} contains a invalid value at position {1}",
                                  versionB, token));
            // A beats B
            if (tokenVer > tokenVerB)
            {
               if (TraceLog.isActive)
                  TraceLog.Write (string.Format ("< VRMF.Compare versionA is greater at index:{0}", token));
               return (VersionComparison.AisGreaterThanB);
            }
            if (tokenVerB > tokenVer) // B beats A
            {
               if (TraceLog.isActive)
                  TraceLog.Write (string.Format ("< VRMF.Compare versionB is greater at index:{0}", token));
               return (VersionComparison.BisGreaterThanA);
            }
         }
         if (TraceLog.isActive)
            TraceLog.Write (string.Format ("< VRMF.Compare versionA is equal to versionB"));
         return (VersionComparison.AisEqualToB);
      }
   }
}
