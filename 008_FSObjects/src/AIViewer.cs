using System;
using System.Collections;

using STB.Messages;

namespace FSObjects
{
	/// <summary>
	/// Manages state when ViewAi is instructed by the user.
	/// 
	/// This operation is complicted by the fact that FSX has no API to jump the 
	/// external camera directly to a particular AI.
	/// </summary>
	public class AiViewer
	{
        /// <summary>
        /// The caller supplies these actions, and this class only decides when, and how many times,
        /// each one runs.
        /// </summary>
        private Action _pauseFs = null;
        private Action _resumeFs = null;
        private Action _getAiList = null;
        private Action _activateAiCamera = null;
        private Action _cycleViewBackwards = null;
        private Action _cycleViewForward = null;

		private uint _totalEntries;
		private ArrayList _aiList;
		SimulatorState _simState;
		private UInt32 _viewAiFsObjectId;

		public AiViewer( SimulatorState simState,
						 Action pauseCmd,
						 Action resumeCmd,
						 Action getAiList,
						 Action activateAiCamera,
						 Action cycleViewBackwards,
						 Action cycleViewForward)
		{
			if( TraceLog.isActive)
			{
				TraceLog.Write(@">< AiViewer.ctor()");
			}

			this._simState = simState;
			this._pauseFs = pauseCmd;
			this._resumeFs = resumeCmd;
			this._getAiList = getAiList;
			this._activateAiCamera = activateAiCamera;
			this._cycleViewBackwards = cycleViewBackwards;
			this._cycleViewForward = cycleViewForward;
		}

		/******************************************************************************************
		 * Public Methods
		 *****************************************************************************************/

		/// <summary>
		/// Called by the simulator agent when the user instructs View AI.
		/// 
		/// Initiates the pause and request AI list; that is the start of the multi-threaded excursion to 
		/// allow FS to synch the camera onto a particular AI.
		/// </summary>
		/// <param name="fsObjectId"></param>
		public void RequestView( UInt32 fsObjectId)
		{
            if (TraceLog.isActive)
            {
                TraceLog.Write(@"> AiViewer.RequestView() fsObjectId:" + fsObjectId.ToString());
            }

            // This runs before the pause below. Show later uses wasPausedBeforeViewAi to decide
            // whether to resume.
            this._simState.AssertViewAiPauseState();

			this._viewAiFsObjectId = fsObjectId;

			// Do not allow simtime to complete rotation, we want lag  to permit camera synch.
			if( this._simState.isPaused() == false)
			{
				this._pauseFs();
			}

			// The list arrives later through HandleListCallback, and Show runs only when its last
			// entry is received.
			this._getAiList();
        }

		/// <summary>
		/// Called by the simulator agent when the user instructs View AI.
		/// 
		/// Receives and filters arriving traffic.
		/// 
		/// Initiates the pause and request AI list; that is the start of the multi-threaded excursion to 
		/// allow FS to synch the camera onto a particular AI.
		/// </summary>
		/// <param name="fsObjectId"></param>
		public void HandleListCallback( UInt32 entry, UInt32 totalEntries, UInt32 fsObjectId)
		{
			// Entries are numbered from 1, and the first entry replaces any list left from an
			// earlier request.
			if( entry == 1)
			{
                if (TraceLog.isActive)
                {
                    TraceLog.Write(@"AiViewer.HandleListCallback() Recevied first AI in view list.");
                }

				this.CreateNewList( totalEntries);
			}

			/* Ignore the user's aircraft; it's not included in any cycle ip/fp
			 * and should be real easy to locate.
			 */
			if( fsObjectId != 1)
			{
				this._aiList.Add( fsObjectId);
			}

			// Completion is judged by the entry number, not by the list count, because skipped
			// entries make the count smaller.
			if( entry == totalEntries)
			{
                if (TraceLog.isActive)
                {
                    TraceLog.Write(@"AiViewer.HandleListCallback() Recevied last AI in view list.");
                }

				this.Show();
			}
		}

		/******************************************************************************************
		 * Private Methods
		 *****************************************************************************************/

		private void CreateNewList( uint totalEntries)
		{
            if (TraceLog.isActive)
            {
                TraceLog.Write(@">< AiViewer.CreateNewList() Total Entries:" + totalEntries.ToString());
            }

            this._aiList = new ArrayList( (int) totalEntries);
			this._totalEntries = totalEntries;
		}

		private void Show()
		{
            if (TraceLog.isActive)
            {
                TraceLog.Write(@"> AiViewer.Show()");
            }

			// The AI camera is activated before cycling, so each cycle step moves within the AI
			// view.
			this._activateAiCamera();

			this.CycleViewToSelectedAi();

			/* If FS was paused at the time the user instructed view AI then there is no
			 * requirement to resume it; otherwise the camera synch operation is complete
			 * and the pause needs to be let go.
			 */
			if( ! this._simState.wasPausedBeforeViewAi())
			{
                if (TraceLog.isActive)
                {
                    TraceLog.Write(@"AiViewer.Show: Simulator was not paused prior to View AI.  Sending resume.");
                }

                this._resumeFs();
			}

            if (TraceLog.isActive)
            {
                TraceLog.Write(@"< AiViewer.Show()");
            }
        }
		
		/// <summary>
		/// This sorts with ArrayList's default comparer on boxed UInt32 ids, so the order is
		/// ascending object id.
		/// </summary>
		private void CycleViewToSelectedAi()
		{
            if (TraceLog.isActive)
            {
                TraceLog.Write(@"> AiViewer.CycleViewToSelectedAi() AI objectId:" + this._viewAiFsObjectId.ToString());
            }
			
			// List must be sorted into simlauch order so that the distance back equals the external cam distance delta. 
			this._aiList.Sort();
		
			int distanceBack;
			// If the requested id is not in the list, no cycling happens, but Show still resumes
			// the simulator if needed.
			if( (distanceBack = this._aiList.IndexOf( this._viewAiFsObjectId)) < 0)
			{
                if (TraceLog.isActive)
                {
                    TraceLog.Write(@"AiViewer.CycleViewToSelectedAi() Unable to locate requested AI in list.");
                }
                
                return;
			}

			// Cycling goes whichever way is shorter. With 10 entries, index 7 takes 3 steps
			// backwards, index 5 takes 5 forwards, and index 0 takes none.
			if( distanceBack > (this._aiList.Count / 2))
			{
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("AiViewer.CycleViewToSelectedAi() Counting backwards from end of list size {0}, the required AI is at position {1}", this._aiList.Count, distanceBack));
                }

				distanceBack = this._aiList.Count - distanceBack;
				this.CycleCameraBackwards(distanceBack);
			}
			else
			{
                if (TraceLog.isActive)
                {
                    TraceLog.Write(string.Format("AiViewer.CycleViewToSelectedAi(): Counting forwards from start of list size {0}, required AI index from start: {1}", this._aiList.Count, distanceBack ));
                }

                this.CycleCameraForwards(distanceBack);
			}
            
            if (TraceLog.isActive)
            {
                TraceLog.Write(@"< AiViewerCycleViewToSelectedAi()");
            }
        }

		private void CycleCameraBackwards( int index)
		{
			for( int i = 0; i < index; i++)
			{
				this._cycleViewBackwards();
			}
		}

		private void CycleCameraForwards( int index)
		{
			for( int i = 0; i < index; i++)
			{
				this._cycleViewForward();
			}
		}
	}
}
