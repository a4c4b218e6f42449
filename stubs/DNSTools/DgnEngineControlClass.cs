// Stand-in for the DNS engine's COM object DgnEngineControl, in memory: speakers (users) with their
// topics, dictation source and audio setup and training flags, the open speaker, and its events.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DNSTools
{
    [Guid("DE2DB781-BE83-11D1-A572-006008AAC4E2")]
    public class DgnEngineControlClass : DgnEngineControl
    {
        /// <summary>
        /// The exit code of a dialog closed with OK.
        /// </summary>
        private const int DialogExitOK = 1;

        private class DgnUser
        {
            public List<string> Topics = new List<string>();
            public DgnDictationSourceConstants Source;
            public bool AudioSetupCompleted;
            public bool DictationSourceTrained;
        }

        private readonly Dictionary<string, DgnUser> _users = new Dictionary<string, DgnUser>();
        private string _strSpeaker = "";

        public event DgnDialogClosedEventHandler DialogClosed;
        public event DgnEventHandler SpeakerChanged;
        public event DgnEventHandler SpeakerClosing;
        public event DgnEventHandler UtteranceBegin;
        public event DgnEventHandler UtteranceEnd;

        public DgnEngineControlClass()
        {
            DgnPerson.EngineControl = this;
        }

        public string Speaker
        {
            get { return _strSpeaker; }
        }

        private DgnUser GetUser(string User)
        {
            lock (_users)
            {
                DgnUser user;
                if (User == null || !_users.TryGetValue(User, out user))
                    throw new COMException("Unknown user: " + User);
                return user;
            }
        }

        public bool UserExists(string User)
        {
            lock (_users)
            {
                return User != null && _users.ContainsKey(User);
            }
        }

        /// <summary>
        /// Creates a user, with a first topic where Topic is neither null nor empty.
        /// </summary>
        public void UserCreate(string User, string Topic, DgnDictationSourceConstants Source)
        {
            lock (_users)
            {
                if (String.IsNullOrEmpty(User) || _users.ContainsKey(User))
                    throw new COMException("Cannot create user: " + User);

                DgnUser user = new DgnUser();
                user.Source = Source;
                if (!String.IsNullOrEmpty(Topic))
                    user.Topics.Add(Topic);
                _users.Add(User, user);
            }
        }

        public void UserDelete(string User)
        {
            lock (_users)
            {
                GetUser(User);
                _users.Remove(User);
            }
        }

        public bool UserAudioSetupCompleted(string User)
        {
            return GetUser(User).AudioSetupCompleted;
        }

        public bool UserDictationSourceTrained(string User)
        {
            return GetUser(User).DictationSourceTrained;
        }

        /// <summary>
        /// BasedOn names the topic whose vocabulary the new one starts from; it is not checked.
        /// </summary>
        public void TopicCreate(string User, string Topic, string BasedOn)
        {
            lock (_users)
            {
                DgnUser user = GetUser(User);
                if (String.IsNullOrEmpty(Topic) || user.Topics.Contains(Topic))
                    throw new COMException("Cannot create topic: " + Topic);
                user.Topics.Add(Topic);
            }
        }

        public void TopicDelete(string User, string Topic)
        {
            lock (_users)
            {
                if (!GetUser(User).Topics.Remove(Topic))
                    throw new COMException("Unknown topic: " + Topic);
            }
        }

        public void SpeakerOpen(string User, string Topic)
        {
            lock (_users)
            {
                if (!GetUser(User).Topics.Contains(Topic))
                    throw new COMException("Unknown topic: " + Topic);
                _strSpeaker = User;
            }
            if (SpeakerChanged != null)
                SpeakerChanged();
        }

        public void SpeakerSave()
        {
            if (_strSpeaker == "")
                throw new COMException("No speaker is open");
        }

        public void SpeakerClose()
        {
            if (_strSpeaker == "")
                return;

            if (SpeakerClosing != null)
                SpeakerClosing();
            _strSpeaker = "";
            if (SpeakerChanged != null)
                SpeakerChanged();
        }

        internal void OnUtteranceBegin()
        {
            if (UtteranceBegin != null)
                UtteranceBegin();
        }

        internal void OnUtteranceEnd()
        {
            if (UtteranceEnd != null)
                UtteranceEnd();
        }

        /// <summary>
        /// Closing the audio setup wizard or the general training with OK marks the open speaker's
        /// audio setup or training done.
        /// </summary>
        internal void CloseDialog(DgnDialogConstants Dialog, int ExitCode)
        {
            if (DialogClosed != null)
                DialogClosed(ref Dialog, ref ExitCode);

            lock (_users)
            {
                if (ExitCode != DialogExitOK || _strSpeaker == "")
                    return;
                if (Dialog == DgnDialogConstants.dgndlgAudioSetupWizard)
                    _users[_strSpeaker].AudioSetupCompleted = true;
                else if (Dialog == DgnDialogConstants.dgndlgGeneralTraining)
                    _users[_strSpeaker].DictationSourceTrained = true;
            }
        }
    }
}
