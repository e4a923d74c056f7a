/*
 * Shares one lookup object, chosen by the factory, across the program.
 */
namespace RALNEVAN.SharedComponents
{
    public class P3dSimulatorSingleton
    {
        #region FIELDS

        /// <summary>
        /// Vended once during type initialization. If Vend threw, every later access to Instance
        /// would fail with a TypeInitializationException.
        /// </summary>
        private static readonly IP3dSimulator instance = P3dSimulatorFactory.Vend();

        #endregion FIELDS

        #region PROPERTIES

        public static IP3dSimulator Instance
        {
            get
            {
                return instance;
            }
        } // Instance

        #endregion PROPERTIES
    } // class P3dSimulatorSingleon
} // namespace RALNEVAN.SharedComponents
