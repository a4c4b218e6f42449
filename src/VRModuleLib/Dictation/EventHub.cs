/*
 * Republishes the events of the speech engine's shared objects as this hub's own events, so
 * subscribers attach to one object instead of to each engine interface. RegisterEvents hooks a
 * private handler to each engine event on the objects DnsShared holds, and each handler invokes
 * the matching hub delegate, passing ref arguments straight through so that values written by
 * subscribers reach the engine's caller. DnsShared.Create builds the engine objects first and only
 * then creates the hub and calls RegisterEvents. DisposeEditor calls UnRegisterEvents before
 * releasing the mic and editor objects, because both methods read those objects through DnsShared.
 * Adds and removes on the hub events use compare-and-swap loops, so concurrent subscribers do not
 * overwrite each other. The mic-state event is passed on only while NotifyMicStateChange is true.
 */
using System;
using System.Threading;
using DNSTools;

namespace VRModuleLib.Dictation
{
     /// <summary>
     /// Instances are created by DnsShared.Create and reached through DnsShared.EventHub. The hub
     /// keeps no engine references of its own and always goes through the DnsShared accessors.
     /// </summary>
     public class EventHub
     {
          /// <summary>
          /// Gate for MicStateChange. It is false by default, so engine mic-state events are
          /// dropped until a caller sets NotifyMicStateChange to true.
          /// </summary>
          private bool _bMicStateChange;

          /// <summary>
          /// Plain bool read in DNSMicBtnEvent_MicState on every mic-state event. Toggling it takes
          /// effect on the next event and needs no re-registration.
          /// </summary>
          public bool NotifyMicStateChange { get { return _bMicStateChange; } set { _bMicStateChange = value; } }

          #region Events are defined in the EventHub
          // Move the event declaration from Dictation to Event hub. This solves the problem in changing 
          // the event names on different interfaces. This event hub will be common across all the release.

          // Dictation.MicStateChange = EventHub.MicStateChange
          private DnsMicStateChangeEventHandler _onMicStateChange;
          /// <summary>
          /// Custom accessors replace the compiler's field-like event so the delegate field can be
          /// read and swapped with Interlocked. Every event below repeats this pattern on its own
          /// field.
          /// </summary>
          public event DnsMicStateChangeEventHandler MicStateChange
          {
               add
               {
                    // Read once. Later iterations reuse the value CompareExchange returned instead
                    // of rereading the field.
                    DnsMicStateChangeEventHandler current = this._onMicStateChange;
                    DnsMicStateChangeEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         // Combine builds a new delegate and leaves snapshot unchanged, which is
                         // what lets the swap be retried. With snapshot null the result is just
                         // value, and a null value gives back snapshot.
                         DnsMicStateChangeEventHandler updated = (DnsMicStateChangeEventHandler)Delegate.Combine(snapshot, value);
                         // CompareExchange writes updated only if the field still holds snapshot,
                         // and returns whatever it found. Example: thread A reads null, then
                         // thread B installs handler H first. A's exchange finds H rather than
                         // null, so nothing is written, current becomes H, and A loops to combine
                         // with H, keeping both handlers.
                         current = Interlocked.CompareExchange<DnsMicStateChangeEventHandler>(ref this._onMicStateChange, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               // Removing a handler that was never added leaves the list as it is: updated equals
               // snapshot, the exchange finds snapshot, and the loop ends after one pass.
               remove
               {
                    DnsMicStateChangeEventHandler current = this._onMicStateChange;
                    DnsMicStateChangeEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         // Remove takes out the last occurrence of value from the invocation list.
                         // If value is absent, the list comes back unchanged. Removing the only
                         // handler gives null, which the ?. invocations below treat as having no
                         // subscribers.
                         DnsMicStateChangeEventHandler updated =
                              (DnsMicStateChangeEventHandler)Delegate.Remove(snapshot, value);
                         // Same retry rule as in add: the loop ends only when the field held
                         // exactly the snapshot this removal was computed from.
                         current = Interlocked.CompareExchange<DnsMicStateChangeEventHandler>(ref this._onMicStateChange,
                                                                                              updated,
                                                                                              snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.DialogClosed = EventHub.DialogClosed
          private DnsDialogClosedEventHandler _onDialogClosed;
          /// <summary>
          /// Forwarded from the engine control's DialogClosed. Both arguments are ref, so a
          /// subscriber may change them and the change is seen by whoever raised the engine event.
          /// </summary>
          public event DnsDialogClosedEventHandler DialogClosed
          {
               add
               {
                    DnsDialogClosedEventHandler current = this._onDialogClosed;
                    DnsDialogClosedEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsDialogClosedEventHandler updated =
                              (DnsDialogClosedEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsDialogClosedEventHandler>(ref this._onDialogClosed,
                                                                                            updated,
                                                                                            snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsDialogClosedEventHandler current = this._onDialogClosed;
                    DnsDialogClosedEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsDialogClosedEventHandler updated =
                              (DnsDialogClosedEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsDialogClosedEventHandler>(ref this._onDialogClosed,
                                                                                            updated,
                                                                                            snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.SpeakerChange = EventHub.SpeakerChange
          private DnsEventHandler _onSpeakerChange;
          /// <summary>
          /// Raised when the engine control reports SpeakerChanged. The hub's event name drops the
          /// past tense, but the source is that event.
          /// </summary>
          public event DnsEventHandler SpeakerChange
          {
               add
               {
                    DnsEventHandler current = this._onSpeakerChange;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onSpeakerChange, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsEventHandler current = this._onSpeakerChange;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onSpeakerChange, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.SpeakerClosing = EventHub.SpeakerClosing
          private DnsEventHandler _onSpeakerClosing;
          /// <summary>
          /// Forwarded from the engine control's SpeakerClosing, with no arguments.
          /// </summary>
          public event DnsEventHandler SpeakerClosing
          {
               add
               {
                    DnsEventHandler current = this._onSpeakerClosing;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onSpeakerClosing, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsEventHandler current = this._onSpeakerClosing;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onSpeakerClosing, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.PlaybackBeginning = EventHub.PlaybackBeginning
          private DnsEventHandler _onPlaybackBeginning;
          /// <summary>
          /// PlaybackBeginning, PlaybackStopped and PlaybackNowPlaying are sourced from
          /// DnsShared.DNSDictEdit rather than from the engine control.
          /// </summary>
          public event DnsEventHandler PlaybackBeginning
          {
               add
               {
                    DnsEventHandler current = this._onPlaybackBeginning;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onPlaybackBeginning, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsEventHandler current = this._onPlaybackBeginning;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onPlaybackBeginning, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.PlaybackStopped = EventHub.PlaybackStopped
          private DnsEventHandler _onPlaybackStopped;
          public event DnsEventHandler PlaybackStopped
          {
               add
               {
                    DnsEventHandler current = this._onPlaybackStopped;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onPlaybackStopped, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsEventHandler current = this._onPlaybackStopped;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onPlaybackStopped, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.PlaybackNowPlaying = EventHub.PlaybackNowPlaying
          private DnsPlaybackNowPlayingEventHandler _onPlaybackNowPlaying;
          /// <summary>
          /// Carries the now-playing info by ref, so every subscriber works on the same variable
          /// the edit object passed in.
          /// </summary>
          public event DnsPlaybackNowPlayingEventHandler PlaybackNowPlaying
          {
               add
               {
                    DnsPlaybackNowPlayingEventHandler current = this._onPlaybackNowPlaying;
                    DnsPlaybackNowPlayingEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsPlaybackNowPlayingEventHandler updated = (DnsPlaybackNowPlayingEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsPlaybackNowPlayingEventHandler>(ref this._onPlaybackNowPlaying, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsPlaybackNowPlayingEventHandler current = this._onPlaybackNowPlaying;
                    DnsPlaybackNowPlayingEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsPlaybackNowPlayingEventHandler updated = (DnsPlaybackNowPlayingEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsPlaybackNowPlayingEventHandler>(ref this._onPlaybackNowPlaying, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.UtteranceBegin = EventHub.UtteranceBegin
          private DnsEventHandler _onUtteranceBegin;
          /// <summary>
          /// UtteranceBegin and UtteranceEnd mirror the engine control's events of the same names,
          /// with no arguments.
          /// </summary>
          public event DnsEventHandler UtteranceBegin
          {
               add
               {
                    DnsEventHandler current = this._onUtteranceBegin;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onUtteranceBegin, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsEventHandler current = this._onUtteranceBegin;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onUtteranceBegin, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.UtteranceEnd = EventHub.UtteranceEnd
          private DnsEventHandler _onUtteranceEnd;
          public event DnsEventHandler UtteranceEnd
          {
               add
               {
                    DnsEventHandler current = this._onUtteranceEnd;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onUtteranceEnd, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsEventHandler current = this._onUtteranceEnd;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onUtteranceEnd, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.ScriptExecuted
          private DnsEventHandler _onScriptExecuted;
          /// <summary>
          /// Raised for the voice command object's ActionComplete. The ID and Aborted values that
          /// event carries are not passed on, so subscribers cannot tell which action finished or
          /// whether it was aborted.
          /// </summary>
          public event DnsEventHandler ScriptExecuted
          {
               add
               {
                    DnsEventHandler current = this._onScriptExecuted;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onScriptExecuted, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsEventHandler current = this._onScriptExecuted;
                    DnsEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEventHandler updated = (DnsEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEventHandler>(ref this._onScriptExecuted, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.OnDnsEditGetChanges = EventHub.GetChanges
          private DnsEditorGetChangesEventHandler _onGetChanges;
          /// <summary>
          /// Forwards the edit object's GetChanges with all eight arguments by ref. Values that
          /// subscribers assign travel back to the edit object's caller.
          /// </summary>
          public event DnsEditorGetChangesEventHandler GetChanges
          {
               add
               {
                    DnsEditorGetChangesEventHandler current = this._onGetChanges;
                    DnsEditorGetChangesEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEditorGetChangesEventHandler updated = (DnsEditorGetChangesEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEditorGetChangesEventHandler>(ref this._onGetChanges, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsEditorGetChangesEventHandler current = this._onGetChanges;
                    DnsEditorGetChangesEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEditorGetChangesEventHandler updated = (DnsEditorGetChangesEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEditorGetChangesEventHandler>(ref this._onGetChanges, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          // Dictation.OnDnsEditMakeChanges = EventHub.MakeChanges
          private DnsEditorMakeChangesEventHandler _onMakeChanges;
          /// <summary>
          /// MakeChanges carries a range (Start, NumChars), replacement Text and a new selection,
          /// all by ref.
          /// </summary>
          public event DnsEditorMakeChangesEventHandler MakeChanges
          {
               add
               {
                    DnsEditorMakeChangesEventHandler current = this._onMakeChanges;
                    DnsEditorMakeChangesEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEditorMakeChangesEventHandler updated = (DnsEditorMakeChangesEventHandler)Delegate.Combine(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEditorMakeChangesEventHandler>(ref this._onMakeChanges, updated, snapshot);
                    }
                    while (current != snapshot);
               }
               remove
               {
                    DnsEditorMakeChangesEventHandler current = this._onMakeChanges;
                    DnsEditorMakeChangesEventHandler snapshot;
                    do
                    {
                         snapshot = current;
                         DnsEditorMakeChangesEventHandler updated = (DnsEditorMakeChangesEventHandler)Delegate.Remove(snapshot, value);
                         current = Interlocked.CompareExchange<DnsEditorMakeChangesEventHandler>(ref this._onMakeChanges, updated, snapshot);
                    }
                    while (current != snapshot);
               }
          }

          #endregion


          #region Registration
          /// <summary>
          /// Attaches the handlers below to the events of the engine's objects in DnsShared.
          /// </summary>
          public void RegisterEvents()
          {
               // Every line dereferences a DnsShared accessor, so all four engine objects must
               // already exist. DnsShared.Create meets this by creating them before it constructs
               // the hub.
               DnsShared.DNSEngineControl.DialogClosed += new DgnDialogClosedEventHandler(DNSEngineControl_DialogClosed);
               DnsShared.DNSEngineControl.SpeakerChanged += new DgnEventHandler(DNSEngineControl_SpeakerChanged);
               DnsShared.DNSEngineControl.SpeakerClosing += new DgnEventHandler(DNSEngineControl_SpeakerClosing);
               DnsShared.DNSEngineControl.UtteranceBegin += new DgnEventHandler(DNSEngineControl_UtteranceBegin);
               DnsShared.DNSEngineControl.UtteranceEnd += new DgnEventHandler(DNSEngineControl_UtteranceEnd);
               // The mic event is reached through DNSMicBtnEvent, the events-interface view of the
               // same mic button object that DNSMicBtn returns.
               DnsShared.DNSMicBtnEvent.MicState += new DgnMicStateEventHandler(DNSMicBtnEvent_MicState);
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
               // A fresh delegate for the same instance method compares equal to the one attached
               // in RegisterEvents, so -= finds and removes it. Like RegisterEvents, this needs
               // all four objects to still be present, which is why DisposeEditor calls it before
               // releasing the mic and edit objects.
               DnsShared.DNSEngineControl.DialogClosed -= new DgnDialogClosedEventHandler(DNSEngineControl_DialogClosed);
               DnsShared.DNSEngineControl.SpeakerChanged -= new DgnEventHandler(DNSEngineControl_SpeakerChanged);
               DnsShared.DNSEngineControl.SpeakerClosing -= new DgnEventHandler(DNSEngineControl_SpeakerClosing);
               DnsShared.DNSEngineControl.UtteranceBegin -= new DgnEventHandler(DNSEngineControl_UtteranceBegin);
               DnsShared.DNSEngineControl.UtteranceEnd -= new DgnEventHandler(DNSEngineControl_UtteranceEnd);
               DnsShared.DNSMicBtnEvent.MicState -= new DgnMicStateEventHandler(DNSMicBtnEvent_MicState);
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
          /// Receives NewState by ref but hands subscribers a copy of the value, so changes they
          /// make do not reach the mic button.
          /// </summary>
          private void DNSMicBtnEvent_MicState(ref short NewState)
          {
               // Only set MicStateChange to true if we needs to set it for any specific interfaces as after Dragon Engine is closed its raising this
               // event to the interface which is not expected.
               if (!_bMicStateChange)
                    return;

               // ?. reads the field once, so a handler removed on another thread between the check
               // and the call cannot cause a call on null.
               this._onMicStateChange?.Invoke(NewState);
          }

          private void DNSEngineControl_DialogClosed(ref DgnDialogConstants Dialog, ref int ExitCode)
          {
               // Writes made by subscribers land in the engine's own Dialog and ExitCode
               // variables, because the ref arguments are passed on unchanged.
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

          private void DNSVoiceCmd_ActionComplete(ref int ID, ref bool Aborted)
          {
               this._onScriptExecuted?.Invoke();
          }

          private void DNSVoiceCmd_CommandRecognize(ref string Command, ref int ID, ref string Action, ref DgnStrings ListResults)
          {
          }
          #endregion

          #region Dictate and Edit interface II

          private void DNSDictEdit_GetChanges(ref bool HaveChanges, ref int Start, ref int NumChars, ref string Text, ref int SelStart,
                                              ref int SelNumChars, ref int VisibleStart, ref int VisibleNumChars)
          {
               // With several subscribers, each receives the same ref variables in turn, so a
               // later handler sees what an earlier one wrote. Example: handler A sets HaveChanges
               // to true and Text to "abc", and handler B leaves them alone, so the edit object's
               // caller ends up with true and "abc". If B also assigns Text, B's value wins.
               this._onGetChanges?.Invoke(ref HaveChanges, ref Start, ref NumChars, ref Text, ref SelStart, ref SelNumChars, ref VisibleStart, ref VisibleNumChars);
          }

          private void DNSDictEdit_MakeChanges(ref int Start, ref int NumChars, ref string Text, ref int SelStart, ref int SelNumChars)
          {
               // As with GetChanges, the last subscriber to assign a ref argument decides the
               // value passed back.
               this._onMakeChanges?.Invoke(ref Start, ref NumChars, ref Text, ref SelStart, ref SelNumChars);
          }
          #endregion
     }
}
