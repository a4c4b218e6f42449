namespace VRModuleLib.Dictation
{
    /// <summary>
    /// Speaker에 대한 Class
    /// Speaker에 Topic와 MainTopic를 Mapping 시킨후 Dictation하며 Speaker의 유니크한 이름을 
    /// Mapping하여 Dictation의 결과물 또는 음성학습에 대한 것들을 관리한다.
    /// </summary>
    public abstract class Speaker
    {//Speaker의 유니크한Name;
        protected string                _strName;
        //LME가 완료되었는지의 status
        protected bool                  _bLMECompleted;
        //Enroll의 Status
        protected bool                  _bCalibrated;
        //Speaker File에의해 바뀐내용이 있었는가?
        protected bool                  _bModified;
        //Dictation Source가 Train되었는가?
        protected bool                  _bDictSrcTrained;
        //Speaker가 존재하는 Directory
        protected string                _strSpeakerDirectory;
        //Speaker가 가지고 있는 Language(ko-KR, en-US....)
        protected EngineLanguages       _eLanguage;
	
        /// <summary>
        /// DictationSource Training에 대한 Property
        /// </summary>
        public abstract bool DictationSourceTrained { get;}
	
        /// <summary>
        /// Audio Setup에 대한 Property
        /// </summary>	
        public abstract bool AudioSetupCompleted { get; }
	
        /// <summary>
        /// Speaker를 Open한다.(Create로 만들어진 Speaker에 대해 Open이 가능하며 Open할때
        /// Editor의 Hook과 Topic와 TopicTopic등을 선정하여 Speaker의 Mapping을 하고 Dictation을 진행시킨다.
        /// </summary>
		
        public abstract ResultCode Open(IEditor dictTarget, Topic topic, DictationSource dictSource);
        /// <summary>
        /// Speaker의 명시적인 Save process
        /// Speaker에 변경된 내용을 File에 Saving 시킨다.
        /// </summary>
        public abstract ResultCode Save();
		
        /// <summary>
        /// Speaker를 Close 시킨다.
        /// User는 Speaker와의 HookImpl이 해제되며 Speaker관련 Resource가 Free된다.
        /// </summary>
        public abstract ResultCode Close();
		
        /// <summary>
        /// Speaker의 Close를 통보하고 Speaker에 대한 Close가 완료되어야지만 Return한다.
        /// </summary>
        public abstract ResultCode CloseWait();

	    /// <summary>
	    /// Setters are internal so only this assembly can change the speaker's state; callers read
	    /// it.
	    /// </summary>
	    public string	Name
        {
            get
            {
                return _strName;
            }
            internal set
            {
                _strName = value;
            }
        }

        public bool	Calibrated
        {
            get
            {
                return _bCalibrated;
            }
            internal set
            {
                _bCalibrated = value;
            }
        }

        public bool	LMECompleted
        {
            get
            {
                return _bLMECompleted;
            }
            internal set
            {
                _bLMECompleted = value;
            }
        }
		
        /// <summary>
        /// Speaker의 언어코드를 설정한다.(ko-KR, en-US)
        /// </summary>
        public EngineLanguages Language
        {
            get
            {
                return _eLanguage;
            }
            internal set
            {
                _eLanguage = value;
            }
        }

        public bool Modified
        {
            get
            {
                return _bModified;
            }
            internal set
            {
                _bModified = value;
            }
        }

        public string Directory
        {
            get
            {
                return _strSpeakerDirectory;
            }
            internal set
            {
                _strSpeakerDirectory = value;
            }
        }
        #region Static

        /// <summary>
        /// Static으로 Speaker를 Create한다.
        /// </summary>
        public static Speaker CreateInstance(string strSpeakerName)
        {
            // The speaker object is only built for a name the engine already knows; otherwise null
            // comes back, so callers must check.
            IEngineHybrid hybrid = ComponentFactory.CreateEngineHybrid();
			
            if (hybrid.IsSpeakerExists(strSpeakerName))
            {
                return new SpeakerImpl(strSpeakerName);
            }
            return null;
        }

        /// <summary>
        /// Static으로 Speaker를 Create하여 실제Dictation Engine에 적용시킨다.
        /// </summary>

        public static Speaker CreateInSystem(string strSpeakerName)
        {
            Speaker SpeakerInstance = null;
            IEngineHybrid dcsInstance = ComponentFactory.CreateEngineHybrid();

            if (dcsInstance.CreateSpeaker(strSpeakerName) == ResultCode.Success)
            {
                SpeakerInstance =new SpeakerImpl(strSpeakerName);
            }
            return SpeakerInstance;
        }

        /// <summary>
        /// DictationSource를 Train을 위한 Speaker를 Create한다.
        /// DictationSource를 Train하지 않는 경우에는 반드시 Default Manager에 의해 Maintainence되는
        /// DefaultUser의 Speakername을 사용한다.
        /// </summary>
        public static Speaker CreateInSystemWithDictationSource(
            string strSpeakerName, 
            Topic topicBasedOn, 
            DictationSourceType eType)
        {
            // topicBasedOn is dereferenced for its Name, so a null topic throws instead of
            // returning null.
            Speaker SpeakerInstance = null;
            IEngineHybrid dcsInstance = ComponentFactory.CreateEngineHybrid();
            ResultCode eResult = dcsInstance.CreateUserWithDictationSource(strSpeakerName, topicBasedOn.Name, eType);
            if (eResult == ResultCode.Success)
            {
                SpeakerInstance =new SpeakerImpl(strSpeakerName);
            }
            return SpeakerInstance;
        }

        /// <summary>
        /// The engine result of DeleteSpeaker is discarded, so callers cannot tell whether the
        /// delete happened. A null speaker throws.
        /// </summary>
        public static void DeleteFromSystem(Speaker speaker)
        {
            IEngineHybrid dcsInstance = ComponentFactory.CreateEngineHybrid();
            dcsInstance.DeleteSpeaker(speaker.Name);
        }

        #endregion
    }

    /// <summary>
    /// Keeps the editor and dictation source from the last Open. Every other operation gets a fresh
    /// engine object from the factory, not _engInstance.
    /// </summary>
    class SpeakerImpl : Speaker
    {
        IEditor _editor;
        DictationSource _dictSource;
        IEngineHybrid _engInstance;
        public SpeakerImpl(string strSpeakerName)
        {
            _strName = strSpeakerName;
            _engInstance = ComponentFactory.CreateEngineHybrid();           
        }

        public override ResultCode Open(IEditor dictTarget, Topic topic, DictationSource dictSource)
        {
            _editor = dictTarget;
            _dictSource = dictSource;
            // Opening needs the core interface, so the hybrid engine object must also implement
            // IEngineCore or this cast throws.
            ResultCode eResult = ((IEngineCore)_engInstance).OpenSpeaker(this, dictTarget, topic, dictSource);
            return eResult;
        }

        /// <summary>
        /// Saves whatever speaker the engine currently has open, not necessarily this one, since no
        /// name is passed.
        /// </summary>
        public override ResultCode Save()
        {
            ResultCode eResult = ResultCode.Success;
            IEngineHybrid dcsInstance = ComponentFactory.CreateEngineHybrid();
            eResult = dcsInstance.SaveSpeaker();
            return eResult;
        }

        /// <summary>
        /// Always returns Success; the engine's close result is not inspected.
        /// </summary>
        public override ResultCode Close()
        {
            ResultCode eResult = ResultCode.Success;
            IEngineHybrid dcsInstance = ComponentFactory.CreateEngineHybrid();
            dcsInstance.CloseSpeaker();
            return eResult;
        }

        /// <summary>
        /// Same as Close but blocks until the engine finishes closing. It also always reports
        /// Success.
        /// </summary>
        public override ResultCode CloseWait()
        {
            ResultCode eResult = ResultCode.Success;
            IEngineHybrid dcsInstance = ComponentFactory.CreateEngineHybrid();
            dcsInstance.CloseSpeakerWait();
            return eResult;
        }

        /// <summary>
        /// Queried live from the engine on every read, so the value is never cached and reflects
        /// the currently open speaker.
        /// </summary>
        public override bool AudioSetupCompleted
        {
            get 
            {
                IEngineHybrid dcsInstance = ComponentFactory.CreateEngineHybrid();
                return dcsInstance.IsAudioSetupCompleted();
            }
        }

        public override bool DictationSourceTrained
        {
            get
            {
                IEngineHybrid dcsInstance = ComponentFactory.CreateEngineHybrid();
                return dcsInstance.IsDictationSourceTrained();
            }
        }
    }
}
