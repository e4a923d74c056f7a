/*
 * Declares an empty subclass of ConfigurationFile adding no members.
 */
using STB.Utilities;

namespace STB.UacConfigurator
{
    public class ut2StandaloneConfig : ConfigurationFile
    {
    }
}
