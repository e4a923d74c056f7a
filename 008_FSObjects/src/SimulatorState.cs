/*
 * Tracks whether the simulator is paused and keeps a snapshot of that flag, taken by
 * AssertViewAiPauseState and later returned by wasPausedBeforeViewAi. Both flags start false.
 */
namespace FSObjects
{
    using STB.Messages;

    public class SimulatorState
    {
        #region member variables
        private bool _isSimPaused;
        private bool _simPausedBeforeViewAi;
        #endregion

        //___________________________________________________________________________ChangePauseState
        //    date      description
        // 27/11/2007   Created
        public void ChangePauseState(uint pauseState)
        {
            // The trace is written before the update, so "previous" shows the old flag.
            if (TraceLog.isActive)
                TraceLog.Write(string.Format(">< SimulatorState.ChangePauseChanged current:{0}, previous:{1}", pauseState, this._isSimPaused));

            // Only a value of exactly 1 counts as paused; 0, 2 or any other value clears the flag.
            if (pauseState == 1)
            {
                this._isSimPaused = true;
            }
            else
            {
                this._isSimPaused = false;
            }
        }

        //____________________________________________________________________________________isPaused
        //    date      description
        // 05/04/2008   Created
        public bool isPaused()
        {
            return this._isSimPaused;
        }

        //__________________________________________________________________________wasPausedBeforeViewAi
        //    date      description
        // 09/11/2010   Created.
        public bool wasPausedBeforeViewAi()
        {
            return this._simPausedBeforeViewAi;
        }

        //________________________________________________________________________AssertViewAiPauseState
        //    date      description
        // 09/11/2010   Created.
        public void AssertViewAiPauseState()
        {
            // Later pause changes leave this snapshot unchanged until this method is called again.
            this._simPausedBeforeViewAi = this._isSimPaused;
        }
    }
}
