namespace STB.Board
{
    class StbServerDefines
    {
        public StbServerDefines() { }

        /// <summary>
        /// Return codes start at 1, so 0 is not one of these codes.
        /// </summary>
        public enum STB_AIROUND_RETURN_CODES
        {
            STB_AIROUND_RET_FORBIDDEN = 1,
            STB_AIROUND_RET_NO_AI = 2, // Not used yet for 3.5.x releases.
            STB_AIROUND_RET_AI_STATE_MISMATCH = 3, // Not used yet for 3.5.x releases.
        };
    }
}
