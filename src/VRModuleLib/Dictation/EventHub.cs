using System;
using System.Threading;
using DNSTools;

namespace VRModuleLib.Dictation
{
     public class EventHub
     {
          private bool _bMicStateChange;

          public bool NotifyMicStateChange { get { return _bMicStateChange; } set { _bMicStateChange = value; } }

          #region Events are defined in the EventHub
          // Move the event declaration from Dictation to Event hub. This solves the problem in changing 
          // the event names on different interfaces. This event hub will be common across all the release.

          // Dictation.MicStateChange = EventHub.MicStateChange
          private DnsMicStateChangeEventHandler _onMicStateChange;
          /// <summary>
          /// Add and remove swap the whole invocation list with a compare-and-swap loop, so
          /// concurrent subscribers never lose each other's handlers without taking a lock.
          /// </summary>
          public event DnsMicStateChangeEventHandler MicStateChange
          {
               add
               {
                    DnsMicStateChangeEventHandler EventHandler = this._onMicStateChange;
                    DnsMicStateChangeEventHandler MicStateChangeEventHandler;
                    do
                    {
                         MicStateChangeEventHandler = EventHandler;
                         DnsMicStateChangeEventHandler MicStateChangeEventHandler1 = (DnsMicStateChangeEventHandler)Delegate.Combine(MicStateChangeEventHandler, value);
                         // CompareExchange writes the combined list only if the field still holds
                         // the snapshot taken above; otherwise it returns the newer list and the
                         // loop retries against it.
                         EventHandler = Interlocked.CompareExchange<DnsMicStateChangeEventHandler>(ref this._onMicStateChange, MicStateChangeEventHandler1, MicStateChangeEventHandler);
                    }
                    while (EventHandler != MicStateChangeEventHandler);
               }
               remove
               {
                    DnsMicStateChangeEventHandler EventHandler = this._onMicStateChange;
                    DnsMicStateChangeEventHandler MicStateChangeEventHandler;
                    do
                    {
                         MicStateChangeEventHandler = EventHandler;
                         // Removing a handler that was never added leaves the list unchanged, and
                         // removing the last handler yields null, which the raise methods treat as
                         // having no subscribers.
                         DnsMicStateChangeEventHandler MicStateChangeEventHandler1 =
                              (DnsMicStateChangeEventHandler)Delegate.Remove(MicStateChangeEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsMicStateChangeEventHandler>(ref this._onMicStateChange,
                                                                                                   MicStateChangeEventHandler1,
                                                                                                   MicStateChangeEventHandler);
                    }
                    while (EventHandler != MicStateChangeEventHandler);
               }
          }

          // Dictation.DialogClosed = EventHub.DialogClosed
          private DnsDialogClosedEventHandler _onDialogClosed;
          /// <summary>
          /// Same lock-free add/remove pattern as MicStateChange, applied to the dialog-closed
          /// event.
          /// </summary>
          public event DnsDialogClosedEventHandler DialogClosed
          {
               add
               {
                    DnsDialogClosedEventHandler EventHandler = this._onDialogClosed;
                    DnsDialogClosedEventHandler DialogClosedEventHandler;
                    do
                    {
                         DialogClosedEventHandler = EventHandler;
                         DnsDialogClosedEventHandler DialogClosedEventHandler1 =
                              (DnsDialogClosedEventHandler)Delegate.Combine(DialogClosedEventHandler, value);
                         // Retries until no other thread has replaced the list between the read
                         // and the swap.
                         EventHandler = Interlocked.CompareExchange<DnsDialogClosedEventHandler>(ref this._onDialogClosed,
                                                                                                 DialogClosedEventHandler1,
                                                                                                 DialogClosedEventHandler);
                    }
                    while (EventHandler != DialogClosedEventHandler);
               }
               remove
               {
                    DnsDialogClosedEventHandler EventHandler = this._onDialogClosed;
                    DnsDialogClosedEventHandler DialogClosedEventHandler;
                    do
                    {
                         DialogClosedEventHandler = EventHandler;
                         DnsDialogClosedEventHandler DialogClosedEventHandler1 =
                              (DnsDialogClosedEventHandler)Delegate.Remove(DialogClosedEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsDialogClosedEventHandler>(ref this._onDialogClosed,
                                                                                                 DialogClosedEventHandler1,
                                                                                                 DialogClosedEventHandler);
                    }
                    while (EventHandler != DialogClosedEventHandler);
               }
          }

          // Dictation.SpeakerChange = EventHub.SpeakerChange
          private DnsEventHandler _onSpeakerChange;
          /// <summary>
          /// Speaker-change subscribers are added and removed with the same compare-and-swap loop.
          /// </summary>
          public event DnsEventHandler SpeakerChange
          {
               add
               {
                    DnsEventHandler EventHandler = this._onSpeakerChange;
                    DnsEventHandler SpeakerChangeEventHandler;
                    do
                    {
                         SpeakerChangeEventHandler = EventHandler;
                         DnsEventHandler SpeakerChangeEventHandler1 = (DnsEventHandler)Delegate.Combine(SpeakerChangeEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onSpeakerChange, SpeakerChangeEventHandler1, SpeakerChangeEventHandler);
                    }
                    while (EventHandler != SpeakerChangeEventHandler);
               }
               remove
               {
                    DnsEventHandler EventHandler = this._onSpeakerChange;
                    DnsEventHandler SpeakerChangeEventHandler;
                    do
                    {
                         SpeakerChangeEventHandler = EventHandler;
                         DnsEventHandler SpeakerChangeEventHandler1 = (DnsEventHandler)Delegate.Remove(SpeakerChangeEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onSpeakerChange, SpeakerChangeEventHandler1, SpeakerChangeEventHandler);
                    }
                    while (EventHandler != SpeakerChangeEventHandler);
               }
          }

          // Dictation.SpeakerClosing = EventHub.SpeakerClosing
          private DnsEventHandler _onSpeakerClosing;
          /// <summary>
          /// Speaker-closing subscribers use the same compare-and-swap loop.
          /// </summary>
          public event DnsEventHandler SpeakerClosing
          {
               add
               {
                    DnsEventHandler EventHandler = this._onSpeakerClosing;
                    DnsEventHandler SpeakerClosingEventHandler;
                    do
                    {
                         SpeakerClosingEventHandler = EventHandler;
                         DnsEventHandler SpeakerClosingEventHandler1 = (DnsEventHandler)Delegate.Combine(SpeakerClosingEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onSpeakerClosing, SpeakerClosingEventHandler1, SpeakerClosingEventHandler);
                    }
                    while (EventHandler != SpeakerClosingEventHandler);
               }
               remove
               {
                    DnsEventHandler EventHandler = this._onSpeakerClosing;
                    DnsEventHandler SpeakerClosingEventHandler;
                    do
                    {
                         SpeakerClosingEventHandler = EventHandler;
                         DnsEventHandler SpeakerClosingEventHandler1 = (DnsEventHandler)Delegate.Remove(SpeakerClosingEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onSpeakerClosing, SpeakerClosingEventHandler1, SpeakerClosingEventHandler);
                    }
                    while (EventHandler != SpeakerClosingEventHandler);
               }
          }

          // Dictation.PlaybackBeginning = EventHub.PlaybackBeginning
          private DnsEventHandler _onPlaybackBeginning;
          /// <summary>
          /// Playback-beginning subscribers use the same compare-and-swap loop.
          /// </summary>
          public event DnsEventHandler PlaybackBeginning
          {
               add
               {
                    DnsEventHandler EventHandler = this._onPlaybackBeginning;
                    DnsEventHandler PlaybackBeginningEventHandler;
                    do
                    {
                         PlaybackBeginningEventHandler = EventHandler;
                         DnsEventHandler PlaybackBeginningEventHandler1 = (DnsEventHandler)Delegate.Combine(PlaybackBeginningEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onPlaybackBeginning, PlaybackBeginningEventHandler1, PlaybackBeginningEventHandler);
                    }
                    while (EventHandler != PlaybackBeginningEventHandler);
               }
               remove
               {
                    DnsEventHandler EventHandler = this._onPlaybackBeginning;
                    DnsEventHandler PlaybackBeginningEventHandler;
                    do
                    {
                         PlaybackBeginningEventHandler = EventHandler;
                         DnsEventHandler PlaybackBeginningEventHandler1 = (DnsEventHandler)Delegate.Remove(PlaybackBeginningEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onPlaybackBeginning, PlaybackBeginningEventHandler1, PlaybackBeginningEventHandler);
                    }
                    while (EventHandler != PlaybackBeginningEventHandler);
               }
          }

          // Dictation.PlaybackStopped = EventHub.PlaybackStopped
          private DnsEventHandler _onPlaybackStopped;
          /// <summary>
          /// Playback-stopped subscribers use the same compare-and-swap loop.
          /// </summary>
          public event DnsEventHandler PlaybackStopped
          {
               add
               {
                    DnsEventHandler EventHandler = this._onPlaybackStopped;
                    DnsEventHandler PlaybackStoppedEventHandler;
                    do
                    {
                         PlaybackStoppedEventHandler = EventHandler;
                         DnsEventHandler PlaybackStoppedEventHandler1 = (DnsEventHandler)Delegate.Combine(PlaybackStoppedEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onPlaybackStopped, PlaybackStoppedEventHandler1, PlaybackStoppedEventHandler);
                    }
                    while (EventHandler != PlaybackStoppedEventHandler);
               }
               remove
               {
                    DnsEventHandler EventHandler = this._onPlaybackStopped;
                    DnsEventHandler PlaybackStoppedEventHandler;
                    do
                    {
                         PlaybackStoppedEventHandler = EventHandler;
                         DnsEventHandler PlaybackStoppedEventHandler1 = (DnsEventHandler)Delegate.Remove(PlaybackStoppedEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onPlaybackStopped, PlaybackStoppedEventHandler1, PlaybackStoppedEventHandler);
                    }
                    while (EventHandler != PlaybackStoppedEventHandler);
               }
          }

          // Dictation.PlaybackNowPlaying = EventHub.PlaybackNowPlaying
          private DnsPlaybackNowPlayingEventHandler _onPlaybackNowPlaying;
          /// <summary>
          /// Now-playing subscribers use the same loop; the handler receives the play info by ref.
          /// </summary>
          public event DnsPlaybackNowPlayingEventHandler PlaybackNowPlaying
          {
               add
               {
                    DnsPlaybackNowPlayingEventHandler EventHandler = this._onPlaybackNowPlaying;
                    DnsPlaybackNowPlayingEventHandler PlaybackNowPlayingEventHandler;
                    do
                    {
                         PlaybackNowPlayingEventHandler = EventHandler;
                         DnsPlaybackNowPlayingEventHandler PlaybackNowPlayingEventHandler1 = (DnsPlaybackNowPlayingEventHandler)Delegate.Combine(PlaybackNowPlayingEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsPlaybackNowPlayingEventHandler>(ref this._onPlaybackNowPlaying, PlaybackNowPlayingEventHandler1, PlaybackNowPlayingEventHandler);
                    }
                    while (EventHandler != PlaybackNowPlayingEventHandler);
               }
               remove
               {
                    DnsPlaybackNowPlayingEventHandler EventHandler = this._onPlaybackNowPlaying;
                    DnsPlaybackNowPlayingEventHandler PlaybackNowPlayingEventHandler;
                    do
                    {
                         PlaybackNowPlayingEventHandler = EventHandler;
                         DnsPlaybackNowPlayingEventHandler PlaybackNowPlayingEventHandler1 = (DnsPlaybackNowPlayingEventHandler)Delegate.Remove(PlaybackNowPlayingEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsPlaybackNowPlayingEventHandler>(ref this._onPlaybackNowPlaying, PlaybackNowPlayingEventHandler1, PlaybackNowPlayingEventHandler);
                    }
                    while (EventHandler != PlaybackNowPlayingEventHandler);
               }
          }

          // Dictation.UtteranceBegin = EventHub.UtteranceBegin
          private DnsEventHandler _onUtteranceBegin;
          /// <summary>
          /// Utterance-begin subscribers use the same compare-and-swap loop.
          /// </summary>
          public event DnsEventHandler UtteranceBegin
          {
               add
               {
                    DnsEventHandler EventHandler = this._onUtteranceBegin;
                    DnsEventHandler UtteranceBeginEventHandler;
                    do
                    {
                         UtteranceBeginEventHandler = EventHandler;
                         DnsEventHandler UtteranceBeginEventHandler1 = (DnsEventHandler)Delegate.Combine(UtteranceBeginEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onUtteranceBegin, UtteranceBeginEventHandler1, UtteranceBeginEventHandler);
                    }
                    while (EventHandler != UtteranceBeginEventHandler);
               }
               remove
               {
                    DnsEventHandler EventHandler = this._onUtteranceBegin;
                    DnsEventHandler UtteranceBeginEventHandler;
                    do
                    {
                         UtteranceBeginEventHandler = EventHandler;
                         DnsEventHandler UtteranceBeginEventHandler1 = (DnsEventHandler)Delegate.Remove(UtteranceBeginEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onUtteranceBegin, UtteranceBeginEventHandler1, UtteranceBeginEventHandler);
                    }
                    while (EventHandler != UtteranceBeginEventHandler);
               }
          }

          // Dictation.UtteranceEnd = EventHub.UtteranceEnd
          private DnsEventHandler _onUtteranceEnd;
          /// <summary>
          /// Utterance-end subscribers use the same compare-and-swap loop.
          /// </summary>
          public event DnsEventHandler UtteranceEnd
          {
               add
               {
                    DnsEventHandler EventHandler = this._onUtteranceEnd;
                    DnsEventHandler UtteranceEndEventHandler;
                    do
                    {
                         UtteranceEndEventHandler = EventHandler;
                         DnsEventHandler UtteranceEndEventHandler1 = (DnsEventHandler)Delegate.Combine(UtteranceEndEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onUtteranceEnd, UtteranceEndEventHandler1, UtteranceEndEventHandler);
                    }
                    while (EventHandler != UtteranceEndEventHandler);
               }
               remove
               {
                    DnsEventHandler EventHandler = this._onUtteranceEnd;
                    DnsEventHandler UtteranceEndEventHandler;
                    do
                    {
                         UtteranceEndEventHandler = EventHandler;
                         DnsEventHandler UtteranceEndEventHandler1 = (DnsEventHandler)Delegate.Remove(UtteranceEndEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onUtteranceEnd, UtteranceEndEventHandler1, UtteranceEndEventHandler);
                    }
                    while (EventHandler != UtteranceEndEventHandler);
               }
          }

          // Dictation.ScriptExecuted
          private DnsEventHandler _onScriptExecuted;
          /// <summary>
          /// Script-executed subscribers use the same compare-and-swap loop; the event is raised
          /// when a voice command action completes.
          /// </summary>
          public event DnsEventHandler ScriptExecuted
          {
               add
               {
                    DnsEventHandler EventHandler = this._onScriptExecuted;
                    DnsEventHandler ScriptExecutedEventHandler;
                    do
                    {
                         ScriptExecutedEventHandler = EventHandler;
                         DnsEventHandler ScriptExecutedEventHandler1 = (DnsEventHandler)Delegate.Combine(ScriptExecutedEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onScriptExecuted, ScriptExecutedEventHandler1, ScriptExecutedEventHandler);
                    }
                    while (EventHandler != ScriptExecutedEventHandler);
               }
               remove
               {
                    DnsEventHandler EventHandler = this._onScriptExecuted;
                    DnsEventHandler ScriptExecutedEventHandler;
                    do
                    {
                         ScriptExecutedEventHandler = EventHandler;
                         DnsEventHandler ScriptExecutedEventHandler1 = (DnsEventHandler)Delegate.Remove(ScriptExecutedEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEventHandler>(ref this._onScriptExecuted, ScriptExecutedEventHandler1, ScriptExecutedEventHandler);
                    }
                    while (EventHandler != ScriptExecutedEventHandler);
               }
          }

          // Dictation.OnDnsEditGetChanges = EventHub.GetChanges
          private DnsEditorGetChangesEventHandler _onGetChanges;
          /// <summary>
          /// Get-changes subscribers use the same loop; their handlers fill in the ref arguments
          /// the engine reads back.
          /// </summary>
          public event DnsEditorGetChangesEventHandler GetChanges
          {
               add
               {
                    DnsEditorGetChangesEventHandler EventHandler = this._onGetChanges;
                    DnsEditorGetChangesEventHandler EditorGetChangesEventHandler;
                    do
                    {
                         EditorGetChangesEventHandler = EventHandler;
                         DnsEditorGetChangesEventHandler EditorGetChangesEventHandler1 = (DnsEditorGetChangesEventHandler)Delegate.Combine(EditorGetChangesEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEditorGetChangesEventHandler>(ref this._onGetChanges, EditorGetChangesEventHandler1, EditorGetChangesEventHandler);
                    }
                    while (EventHandler != EditorGetChangesEventHandler);
               }
               remove
               {
                    DnsEditorGetChangesEventHandler EventHandler = this._onGetChanges;
                    DnsEditorGetChangesEventHandler EditorGetChangesEventHandler;
                    do
                    {
                         EditorGetChangesEventHandler = EventHandler;
                         DnsEditorGetChangesEventHandler EditorGetChangesEventHandler1 = (DnsEditorGetChangesEventHandler)Delegate.Remove(EditorGetChangesEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEditorGetChangesEventHandler>(ref this._onGetChanges, EditorGetChangesEventHandler1, EditorGetChangesEventHandler);
                    }
                    while (EventHandler != EditorGetChangesEventHandler);
               }
          }

          // Dictation.OnDnsEditMakeChanges = EventHub.MakeChanges
          private DnsEditorMakeChangesEventHandler _onMakeChanges;
          /// <summary>
          /// Make-changes subscribers use the same loop; the engine passes the text edit it wants
          /// applied.
          /// </summary>
          public event DnsEditorMakeChangesEventHandler MakeChanges
          {
               add
               {
                    DnsEditorMakeChangesEventHandler EventHandler = this._onMakeChanges;
                    DnsEditorMakeChangesEventHandler EditorMakeChangesEventHandler;
                    do
                    {
                         EditorMakeChangesEventHandler = EventHandler;
                         DnsEditorMakeChangesEventHandler EditorMakeChangesEventHandler1 = (DnsEditorMakeChangesEventHandler)Delegate.Combine(EditorMakeChangesEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEditorMakeChangesEventHandler>(ref this._onMakeChanges, EditorMakeChangesEventHandler1, EditorMakeChangesEventHandler);
                    }
                    while (EventHandler != EditorMakeChangesEventHandler);
               }
               remove
               {
                    DnsEditorMakeChangesEventHandler EventHandler = this._onMakeChanges;
                    DnsEditorMakeChangesEventHandler EditorMakeChangesEventHandler;
                    do
                    {
                         EditorMakeChangesEventHandler = EventHandler;
                         DnsEditorMakeChangesEventHandler EditorMakeChangesEventHandler1 = (DnsEditorMakeChangesEventHandler)Delegate.Remove(EditorMakeChangesEventHandler, value);
                         EventHandler = Interlocked.CompareExchange<DnsEditorMakeChangesEventHandler>(ref this._onMakeChanges, EditorMakeChangesEventHandler1, EditorMakeChangesEventHandler);
                    }
                    while (EventHandler != EditorMakeChangesEventHandler);
               }
          }

          #endregion


          #region Registration
          /// <summary>
          /// Attaches the handlers below to the events of the engine's objects in DnsShared.
          /// </summary>
          public void RegisterEvents()
          {
               DnsShared.DNSEngineControl.DialogClosed += new DgnDialogClosedEventHandler(DNSEngineControl_DialogClosed);
               DnsShared.DNSEngineControl.SpeakerChanged += new DgnEventHandler(DNSEngineControl_SpeakerChanged);
               DnsShared.DNSEngineControl.SpeakerClosing += new DgnEventHandler(DNSEngineControl_SpeakerClosing);
               DnsShared.DNSEngineControl.UtteranceBegin += new DgnEventHandler(DNSEngineControl_UtteranceBegin);
               DnsShared.DNSEngineControl.UtteranceEnd += new DgnEventHandler(DNSEngineControl_UtteranceEnd);
               DnsShared.DNSMicBtnEvent.MicState += new DgnMicStateEventHandler(EventHub_MicState);
               DnsShared.DNSDictEdit.PlaybackBeginning += new DgnEventHandler(DNSDictEdit_PlaybackBeginning);
               DnsShared.DNSDictEdit.PlaybackStopped += new DgnEventHandler(DNSDictEdit_PlaybackStopped);
               DnsShared.DNSDictEdit.PlaybackNowPlaying += new DgnPlaybackNowPlayingEventHandler(DNSDictEdit_PlaybackNowPlaying);
               DnsShared.DNSDictEdit.GetChanges += new DgnGetChangesEventHandler(DNSDictEdit_GetChanges);
               DnsShared.DNSDictEdit.MakeChanges += new DgnMakeChangesEventHandler(DNSDictEdit_MakeChanges);
               DnsShared.DNSVoiceCmd.ActionComplete += new DgnActionCompleteEventHandler(DNSVoiceCmd_ActionComplete);
               DnsShared.DNSVoiceCmd.CommandRecognize += new DgnCommandRecognizeEventHandler(DNSVoiceCmd_CommandRecognize);
          }

          /// <summary>
          /// Detaches what RegisterEvents attached.
          /// </summary>
          public void UnRegisterEvents()
          {
               DnsShared.DNSEngineControl.DialogClosed -= new DgnDialogClosedEventHandler(DNSEngineControl_DialogClosed);
               DnsShared.DNSEngineControl.SpeakerChanged -= new DgnEventHandler(DNSEngineControl_SpeakerChanged);
               DnsShared.DNSEngineControl.SpeakerClosing -= new DgnEventHandler(DNSEngineControl_SpeakerClosing);
               DnsShared.DNSEngineControl.UtteranceBegin -= new DgnEventHandler(DNSEngineControl_UtteranceBegin);
               DnsShared.DNSEngineControl.UtteranceEnd -= new DgnEventHandler(DNSEngineControl_UtteranceEnd);
               DnsShared.DNSMicBtnEvent.MicState -= new DgnMicStateEventHandler(EventHub_MicState);
               DnsShared.DNSDictEdit.PlaybackBeginning -= new DgnEventHandler(DNSDictEdit_PlaybackBeginning);
               DnsShared.DNSDictEdit.PlaybackStopped -= new DgnEventHandler(DNSDictEdit_PlaybackStopped);
               DnsShared.DNSDictEdit.PlaybackNowPlaying -= new DgnPlaybackNowPlayingEventHandler(DNSDictEdit_PlaybackNowPlaying);
               DnsShared.DNSDictEdit.GetChanges -= new DgnGetChangesEventHandler(DNSDictEdit_GetChanges);
               DnsShared.DNSDictEdit.MakeChanges -= new DgnMakeChangesEventHandler(DNSDictEdit_MakeChanges);
               DnsShared.DNSVoiceCmd.ActionComplete -= new DgnActionCompleteEventHandler(DNSVoiceCmd_ActionComplete);
               DnsShared.DNSVoiceCmd.CommandRecognize -= new DgnCommandRecognizeEventHandler(DNSVoiceCmd_CommandRecognize);
          }
          #endregion

          #region DNSEngineControl
          /// <summary>
          /// The state is forwarded by value, so subscribers cannot change the engine's ref
          /// argument.
          /// </summary>
          private void EventHub_MicState(ref short NewState)
          {
               // Only set MicStateChange to true if we needs to set it for any specific interfaces as after Dragon Engine is closed its raising this
               // event to the interface which is not expected.
               if (!_bMicStateChange)
                    return;

               this._onMicStateChange?.Invoke(NewState);
          }

          /// <summary>
          /// Dialog and ExitCode pass through by ref, so a subscriber's changes reach the engine.
          /// </summary>
          private void DNSEngineControl_DialogClosed(ref DgnDialogConstants Dialog, ref int ExitCode)
          {
               this._onDialogClosed?.Invoke(ref Dialog, ref ExitCode);
          }

          private void DNSEngineControl_SpeakerChanged()
          {
               this._onSpeakerChange?.Invoke();
          }

          private void DNSEngineControl_SpeakerClosing()
          {
               this._onSpeakerClosing?.Invoke();
          }

          private void DNSDictEdit_PlaybackBeginning()
          {
               this._onPlaybackBeginning?.Invoke();
          }

          private void DNSDictEdit_PlaybackStopped()
          {
               this._onPlaybackStopped?.Invoke();
          }

          private void DNSDictEdit_PlaybackNowPlaying(ref DgnNowPlayingInfos PlayInfos)
          {
               this._onPlaybackNowPlaying?.Invoke(ref PlayInfos);
          }

          private void DNSEngineControl_UtteranceBegin()
          {
               this._onUtteranceBegin?.Invoke();
          }

          private void DNSEngineControl_UtteranceEnd()
          {
               this._onUtteranceEnd?.Invoke();
          }

          /// <summary>
          /// ID and Aborted are not forwarded; subscribers learn only that some action finished,
          /// aborted or not.
          /// </summary>
          private void DNSVoiceCmd_ActionComplete(ref int ID, ref bool Aborted)
          {
               this._onScriptExecuted?.Invoke();
          }

          /// <summary>
          /// Command recognition is accepted here and deliberately produces no event.
          /// </summary>
          private void DNSVoiceCmd_CommandRecognize(ref string Command, ref int ID, ref string Action, ref DgnStrings ListResults)
          {
          }
          #endregion

          #region Dictate and Edit interface II

          /// <summary>
          /// With no subscriber the ref arguments return to the engine unchanged, so HaveChanges
          /// keeps whatever value the engine passed in.
          /// </summary>
          private void DNSDictEdit_GetChanges(ref bool HaveChanges, ref int Start, ref int NumChars, ref string Text, ref int SelStart,
                                              ref int SelNumChars, ref int VisibleStart, ref int VisibleNumChars)
          {
               this._onGetChanges?.Invoke(ref HaveChanges, ref Start, ref NumChars, ref Text, ref SelStart, ref SelNumChars, ref VisibleStart, ref VisibleNumChars);
          }

          /// <summary>
          /// Start and NumChars describe the span to replace with Text; SelStart and SelNumChars
          /// give the selection afterwards.
          /// </summary>
          private void DNSDictEdit_MakeChanges(ref int Start, ref int NumChars, ref string Text, ref int SelStart, ref int SelNumChars)
          {
               this._onMakeChanges?.Invoke(ref Start, ref NumChars, ref Text, ref SelStart, ref SelNumChars);
          }
          #endregion
     }
}
