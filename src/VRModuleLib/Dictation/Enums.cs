using System;
using DNSTools;

namespace VRModuleLib.Dictation
{
    /// <summary>
    /// The outcome of a request to the engine.
    /// </summary>
    public enum ResultCode
    {
        Success,
        Failed
    }

    /// <summary>
    /// What a player is doing: stopped, playing, fast forwarding or rewinding.
    /// </summary>
    public enum PlayerState
    {
        Stopped,
        Playback,
        Forward,
        Rewind
    }

    /// <summary>
    /// Flags for the engine's PlaybackEx call.
    /// </summary>
    [Flags]
    public enum DnsPlayback
    {
        StartTTSAtTextStart = 1,
        DisplaySelection = 2,
        SingleWord = 4
    }

    /// <summary>
    /// The way a text selection walks through the buffer.
    /// </summary>
    public enum Direction
    {
        Reverse
    }

    /// <summary>
    /// The engine's states. Each value indexes EngineState's transition table.
    /// </summary>
    public enum EngineStateConstants
    {
        Idle = 0,
        PlaybackRunning = 1,
        PlaybackFastForward = 2,
        PlaybackFastRewind = 3,
        RecognitionRunning = 4,
        RecognitionPending = 5
    }

    /// <summary>
    /// A speaker's language code (ko-KR, en-US).
    /// </summary>
    public enum EngineLanguages
    {
        KoKR,
        EnUS
    }

    /// <summary>
    /// The audio source a speaker dictates through; each value is the engine's own constant for
    /// that source.
    /// </summary>
    public enum DictationSourceType
    {
        Microphone = DgnDictationSourceConstants.dgndictsrcMicrophoneMicIn,
        Recorder = DgnDictationSourceConstants.dgndictsrcRecorderGeneric,
        Telephony = DgnDictationSourceConstants.dgndictsrcTelephony,
        WaveFiles = DgnDictationSourceConstants.dgndictsrcWaveFiles
    }

    /// <summary>
    /// The state of a dictation source, as DictationSourceStateEventArgs carries it.
    /// </summary>
    public enum DictationSourceState
    {
    }

    /// <summary>
    /// How the user closed an engine tool's dialog box.
    /// </summary>
    public enum EngineToolExitCode
    {
        OK = 1,
        Cancel = 2
    }
}
