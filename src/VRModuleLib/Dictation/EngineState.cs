/*
 * Tracks the engine's current and previous state and decides which transitions are legal using a
 * 15-by-15 table filled once by Create. ChangeState applies a move only if the table allows it,
 * ForceChangeState applies any move to a different state, and RevertState swaps current and
 * previous. Each of these clears the pending flag and raises OnStateChange unless notifications
 * are disabled. InitiateStateChange and DismissStateChange form a one-slot reservation: a legal
 * initiate marks a change as pending, and further initiates fail until it is applied or dismissed.
 * With Disable set, ChangeState, ForceChangeState and InitiateStateChange return true and do
 * nothing.
 */
using System;

namespace VRModuleLib.Dictation
{
	internal class EngineState
	{
		// define the delegates and events
		public event EngineStateChangeEventHandler OnStateChange;

		// private data members  
		private const int MaxEngineStates = 15;
		/// <summary>
		/// The row is the current state and the column is the target, both indexed by the integer
		/// value of EngineStateConstants; a value outside 0 to 14 throws IndexOutOfRangeException.
		/// </summary>
		private bool[,] m_stateMatrix = new bool[MaxEngineStates, MaxEngineStates];
		private EngineStateConstants m_eState;
		private EngineStateConstants m_ePrevState;
		private bool _bDisableNotifications;
		/// <summary>
		/// Set by a successful InitiateStateChange. Any applied change or DismissStateChange clears
		/// it.
		/// </summary>
		private bool _bStateChanging;
		private bool _bDisable;

		public EngineState()
		{
			try
			{
				// call the private functions to do the hard work
				Create();

				// Both current and previous start as Idle, so an immediate RevertState changes
				// nothing but still raises OnStateChange.
				m_eState = EngineStateConstants.Idle;
				m_ePrevState = EngineStateConstants.Idle;
				_bDisableNotifications = false;
				_bStateChanging = false;
				_bDisable = false;

				// attach to our own event
				this.OnStateChange += new EngineStateChangeEventHandler(this.EngineState_OnStateChange);

			}
			catch (Exception ex)
			{
				VRLog.Output(VRLog.LogType.Error, "EngineState", "EngineState", ex.Message);
			}
		}

		public void UnSubscribeEvents()
		{
			try
			{
				// Removing a new delegate with the same target and method detaches the handler
				// added in the constructor.
				this.OnStateChange -= new EngineStateChangeEventHandler(this.EngineState_OnStateChange);
			}
			catch (Exception ex)
			{
				VRLog.Output(VRLog.LogType.Error, "EngineState", "UnSubscribeEvents", ex.Message);
			}
		}

		private void EngineState_OnStateChange(object sender, EngineStateChangeEventArgs e)
		{
		}

		public void RevertState()
		{
			EngineStateConstants temp;

			// Example: current A and previous B become current B and previous A, and the event
			// reports A to B. A second call undoes the first.
			temp = m_eState;
			m_eState = m_ePrevState;
			m_ePrevState = temp;
			_bStateChanging = false;

			this.Notify(m_ePrevState, m_eState);
		}

		private void Notify(EngineStateConstants ePrevState, EngineStateConstants eNewState)
		{
			// With DisableNotifications set, the state still changes but no event is raised.
			if (!this._bDisableNotifications && OnStateChange != null)
			{
				OnStateChange(this, new EngineStateChangeEventArgs(ePrevState, eNewState));
			}
		}

		private void Create()
		{
			int nState;
			int nNewState;

			for (nState = 0; nState < MaxEngineStates; nState++)
				for (nNewState = 0; nNewState < MaxEngineStates; nNewState++)
					m_stateMatrix[nState, nNewState] = false;

			// No diagonal entry is ever set, so ChangeState to the current state returns false.
			// Value 6 is reachable only from 4 and 14, and can move only back to them.
			m_stateMatrix[0, 1] = true;
			m_stateMatrix[0, 4] = true;
			m_stateMatrix[0, 5] = true;
			m_stateMatrix[0, 7] = true;
			m_stateMatrix[0, 8] = true;
			m_stateMatrix[0, 9] = true;
			m_stateMatrix[0, 10] = true;
			m_stateMatrix[0, 11] = true;

			m_stateMatrix[1, 0] = true;

			m_stateMatrix[4, 0] = true;
			m_stateMatrix[4, 5] = true;

			m_stateMatrix[5, 4] = true;
			m_stateMatrix[5, 0] = true;

			m_stateMatrix[7, 0] = true;
			m_stateMatrix[8, 0] = true;
			m_stateMatrix[9, 0] = true;
			m_stateMatrix[10, 0] = true;
			m_stateMatrix[11, 0] = true;

			m_stateMatrix[4, 10] = true;
			m_stateMatrix[4, 11] = true;
			m_stateMatrix[10, 4] = true;
			m_stateMatrix[11, 4] = true;

			m_stateMatrix[1, 2] = true;
			m_stateMatrix[1, 3] = true;
			m_stateMatrix[3, 1] = true;
			m_stateMatrix[2, 1] = true;
			m_stateMatrix[0, 2] = true;
			m_stateMatrix[0, 3] = true;
			m_stateMatrix[2, 0] = true;
			m_stateMatrix[3, 0] = true;
			m_stateMatrix[2, 3] = true;
			m_stateMatrix[3, 2] = true;

			m_stateMatrix[12, 0] = true;
			m_stateMatrix[0, 12] = true;
			m_stateMatrix[12, 4] = true;
			m_stateMatrix[4, 12] = true;

			m_stateMatrix[3, 4] = true;
			m_stateMatrix[2, 4] = true;
			m_stateMatrix[1, 4] = true;
			m_stateMatrix[4, 1] = true;
			m_stateMatrix[4, 2] = true;
			m_stateMatrix[4, 3] = true;

			m_stateMatrix[0, 13] = true;
			m_stateMatrix[13, 0] = true;

			m_stateMatrix[14, 0] = true;
			m_stateMatrix[0, 14] = true;
			m_stateMatrix[14, 4] = true;
			m_stateMatrix[4, 14] = true;
			m_stateMatrix[14, 6] = true;
			m_stateMatrix[6, 14] = true;
			m_stateMatrix[14, 5] = true;
			m_stateMatrix[5, 14] = true;

			m_stateMatrix[4, 6] = true;
			m_stateMatrix[6, 4] = true;
		}

		public bool DisableNotifications
		{
			get
			{
				return _bDisableNotifications;
			}

			set
			{
				_bDisableNotifications = value;
			}
		}

		public bool Disable
		{
			get
			{
				return _bDisable;
			}

			set
			{
				_bDisable = value;
			}
		}

		public EngineStateConstants State
		{
			get
			{
				return m_eState;
			}

		}

		public EngineStateConstants PreviousState
		{
			get
			{
				return m_ePrevState;
			}
		}

		public bool ForceChangeState(EngineStateConstants eNewState)
		{
			if (this._bDisable == true)
				return true;

			// Notify runs inside this lock, so other threads calling locked methods wait until the
			// handlers return.
			lock (this)
			{
				// we will do the state change no matter what...this method is meant to be used
				// if the engine state changes unexpectedly ...amounts to syncing up the states
				// used by the engine to the states in the COM library ...sort of

				if (eNewState != m_eState)
				{
					// Moving to the current state changes nothing and leaves any pending
					// reservation in place, but the method still returns true.
					this.m_ePrevState = this.m_eState;
					this.m_eState = eNewState;
					this._bStateChanging = false;

					Notify(m_ePrevState, m_eState);
				}
			}
			
			return true;
		}


		public bool ChangeState(EngineStateConstants eNewState)
		{
			bool bRetVal;

			if (this._bDisable == true)
				return true;

			lock (this)
			{
				// Example: from 1, target 2 is allowed and applied. Target 6 is not allowed, so
				// false is returned and neither the state nor the pending flag changes.
				if (m_stateMatrix[(int)this.m_eState, (int)eNewState] == true)
				{
					m_ePrevState = m_eState;
					m_eState = eNewState;
					bRetVal = true;

					this._bStateChanging = false;

					Notify(m_ePrevState, eNewState);
				}

				else
                {
					bRetVal = false;
                }
			}
			
			return bRetVal;
		}

		public bool CanChangeState(EngineStateConstants eNewState)
		{
			// Checks the same table, but ignores Disable and the pending flag.
			return m_stateMatrix[(int)m_eState, (int)eNewState];
		}

		public bool InitiateStateChange(EngineStateConstants eNewState)
		{
			if (_bDisable == true)
				return true;

			bool bRetVal = false;

			lock(this)
			{
				if (m_stateMatrix[(int)m_eState, (int)eNewState] == false)
                {
					return false;
                }

				// Only one reservation can exist at a time: a second call fails until the first is
				// applied or dismissed.
				if (_bStateChanging)
                {
					return false;
                }

				// Reserves the change without applying it; the caller then calls ChangeState or
				// DismissStateChange.
				_bStateChanging = true;
				bRetVal = true;
			}
			
			return bRetVal;
		}

		public bool DismissStateChange()
		{
			// Returns false when nothing was reserved. It ignores Disable.
			if (this._bStateChanging == false)
				return false;

			this._bStateChanging = false;
			return true;
		}
	};
}
