/*
 * Serves the engine interfaces by passing requests to the engine objects in DnsShared and to one
 * static EngineState that every instance shares. The first constructor, under a static lock,
 * creates the engine objects and that state; later instances reuse both. The state members forward
 * straight to the shared EngineState. Speaker and topic requests run through Call, which turns any
 * exception into ResultCode.Failed and a trace line, so callers get a result code instead of an
 * exception. Queries about the open speaker go through QueryOpenSpeaker, which answers false when
 * no speaker is open.
 */
using System;
using System.Threading;
using DNSTools;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Realizes IEngineHybrid and IEngineCore over the engine's objects in DnsShared. Every
    /// instance shares one EngineState; the first instance creates the engine's objects.
    /// </summary>
    internal class EngineImpl : IEngineHybrid, IEngineCore
    {
        /// <summary>
        /// Static, so constructors on different threads serialize on the same object.
        /// </summary>
        private static readonly object _syncObj = new object();
        /// <summary>
        /// Set once by the first constructor; instance members read it without a null check, which
        /// holds because an instance exists only after its constructor has set it.
        /// </summary>
        private static EngineState _engineState;

        public EngineImpl()
        {
            // Without the lock, two first instances built at once could both see null and call
            // DnsShared.Create twice.
            lock (_syncObj)
            {
                // DnsShared.Create replaces the EventHub, which drops its subscribers, so it runs
                // only for the first engine object.
                if (_engineState == null)
                {
                    DnsShared.Create();
                    _engineState = new EngineState();
                }
            }
        }

        #region State

        public EngineStateConstants State
        {
            get
            {
                return _engineState.State;
            }
        }

        public bool ChangeState(EngineStateConstants eNewState)
        {
            return _engineState.ChangeState(eNewState);
        }

        public void RevertState()
        {
            _engineState.RevertState();
        }

        public bool InitiateStateChange(EngineStateConstants eNewState)
        {
            return _engineState.InitiateStateChange(eNewState);
        }

        public bool DismissStateChange()
        {
            return _engineState.DismissStateChange();
        }

        public bool DisableStateChangeMechanism
        {
            set
            {
                _engineState.Disable = value;
            }
        }

        /// <summary>
        /// Turns the microphone off and returns to Idle; with the state change mechanism disabled
        /// the state stays.
        /// </summary>
        public void StopCurrentActivity()
        {
            // Turning the microphone off runs through Call, so a refusal is only logged and the
            // change to Idle still happens.
            Call("StopCurrentActivity", () => DnsShared.DNSMicBtnInterface.MicState = DgnMicStateConstants.dgnmicOff);
            ChangeState(EngineStateConstants.Idle);
        }

        #endregion

        #region Speakers and topics

        /// <summary>
        /// Runs one engine call; a refusal from the engine is logged and gives ResultCode.Failed.
        /// </summary>
        private ResultCode Call(string strMethod, Action engineCall)
        {
            ResultCode result;
            try
            {
                // The lambda may also assign variables it captures, which is how IsSpeakerExists
                // and QueryOpenSpeaker bring back their answers.
                engineCall();
                result = ResultCode.Success;
            }
            catch (Exception ex)
            {
                result = ResultCode.Failed;
                VRLog.Output(VRLog.LogType.Error, "EngineImpl", strMethod, ex.Message);
            }
            return result;
        }

        public bool IsSpeakerExists(string strSpeakerName)
        {
            bool bExists = false;
            // If the engine throws, bExists keeps its false, so a failed query reads as "no such
            // speaker".
            Call("IsSpeakerExists", () => bExists = DnsShared.DNSEngineControl.UserExists(strSpeakerName));
            return bExists;
        }

        public ResultCode CreateSpeaker(string strSpeakerName)
        {
            // No topic name is given, and the source is the microphone's engine constant.
            return Call("CreateSpeaker", () => DnsShared.DNSEngineControl.UserCreate(strSpeakerName, null, DgnDictationSourceConstants.dgndictsrcMicrophoneMicIn));
        }

        public ResultCode CreateUserWithDictationSource(string strSpeakerName, string strTopicName, DictationSourceType eType)
        {
            // The cast is direct because each DictationSourceType value is defined as the engine's
            // own constant.
            return Call("CreateUserWithDictationSource", () => DnsShared.DNSEngineControl.UserCreate(strSpeakerName, strTopicName, (DgnDictationSourceConstants)eType));
        }

        public ResultCode DeleteSpeaker(string strSpeakerName)
        {
            return Call("DeleteSpeaker", () => DnsShared.DNSEngineControl.UserDelete(strSpeakerName));
        }

        public ResultCode OpenSpeaker(Speaker speaker, IEditor editor, Topic topic, DictationSource dictSource)
        {
            // Only the speaker and topic names reach the engine; the editor and dictation source
            // are accepted but not passed on.
            return Call("OpenSpeaker", () => DnsShared.DNSEngineControl.SpeakerOpen(speaker.Name, topic.Name));
        }

        public ResultCode SaveSpeaker()
        {
            return Call("SaveSpeaker", () => DnsShared.DNSEngineControl.SpeakerSave());
        }

        public ResultCode CloseSpeaker()
        {
            return Call("CloseSpeaker", () => DnsShared.DNSEngineControl.SpeakerClose());
        }

        public ResultCode CloseSpeakerWait()
        {
            ResultCode result = CloseSpeaker();
            // Polls every 10 ms, with no time limit, until the engine reports no open speaker; a
            // failed close returns at once without waiting.
            while (result == ResultCode.Success && DnsShared.DNSEngineControl.Speaker != "")
                Thread.Sleep(10);
            return result;
        }

        /// <summary>
        /// Asks the engine about the open speaker; false with no speaker open or on a refusal.
        /// </summary>
        private bool QueryOpenSpeaker(string strMethod, Func<string, bool> query)
        {
            bool bResult = false;
            Call(strMethod, () =>
            {
                // Read inside Call, so an exception from the getter also gives false.
                string strSpeaker = DnsShared.DNSEngineControl.Speaker;
                // Short-circuit: the query is never called with an empty speaker name.
                bResult = strSpeaker != "" && query(strSpeaker);
            });
            return bResult;
        }

        public bool IsAudioSetupCompleted()
        {
            return QueryOpenSpeaker("IsAudioSetupCompleted", strSpeaker => DnsShared.DNSEngineControl.UserAudioSetupCompleted(strSpeaker));
        }

        public bool IsDictationSourceTrained()
        {
            return QueryOpenSpeaker("IsDictationSourceTrained", strSpeaker => DnsShared.DNSEngineControl.UserDictationSourceTrained(strSpeaker));
        }

        public ResultCode TopicDelete(string strSpeakerName, string strTopicName)
        {
            return Call("TopicDelete", () => DnsShared.DNSEngineControl.TopicDelete(strSpeakerName, strTopicName));
        }

        #endregion
    }
}
