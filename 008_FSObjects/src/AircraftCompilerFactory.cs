/*
 * Vend returns a new FSXAircraftCompiler, typed as its AircraftCompiler base.
 */
namespace FSObjects
{
    public class AircraftCompilerFactory
    {
        public static AircraftCompiler Vend()
        {
            return new FSXAircraftCompiler();
        }
    }
}
