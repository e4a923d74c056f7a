using STB.Utilities;

namespace STB.Ut2Interface
{
    /// <summary>
    /// Accepts every stanza and line without acting on any of them.
    /// </summary>
    public class ut2StandaloneConfig : ConfigurationFile 
    {
        /// <summary>
        /// Sub-class supposed to override and figure out what to do with each stanza and line.
        /// </summary>
        protected override void ProcessStanza(string stanza, string line)
        {
        }

    }
}
