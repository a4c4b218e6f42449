/*
 * Checks that EventHub forwards the engine's events to its subscribers, that mic state notices
 * follow NotifyMicStateChange, and that editor GetChanges and MakeChanges handlers feed back into
 * dictation. Subscribe attaches a counting handler to every public event of the hub, and
 * ActAtTheEngine drives a fixed sequence of engine, speaker, person and editor calls that in the
 * first test raises 12 distinct events. The hub lives in DnsShared and is shared process-wide, so
 * the class runs in the Engine collection and restores whatever it changes: handlers are removed,
 * flags reset, and DnsShared is recreated after DisposeEditor.
 */
using System.Linq.Expressions;
using System.Reflection;
using DNSTools;
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    [Collection("Engine")]
    public class EventHubTests
    {
        /// <summary>
        /// Counts each of the hub's events by name. The handlers are built at run time because
        /// some events carry DNSTools enums, which the library embeds and this assembly cannot name.
        /// </summary>
        private static Dictionary<string, int> Subscribe(EventHub hub)
        {
            // Every handler writes here and the test thread reads it, hence the locks; an event
            // that is never raised has no key at all, which is what counts.Count measures.
            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (EventInfo info in typeof(EventHub).GetEvents())
            {
                // Each closure captures this iteration's name, so each event is counted under its
                // own key.
                string strName = info.Name;
                Action count = () =>
                {
                    lock (counts)
                    {
                        counts[strName] = counts.GetValueOrDefault(strName) + 1;
                    }
                };
                // One parameter expression per parameter of the delegate's Invoke lets the lambda
                // match any event signature; the body ignores them and only calls count.
                ParameterExpression[] parameters = info.EventHandlerType.GetMethod("Invoke").GetParameters()
                    .Select(parameter => Expression.Parameter(parameter.ParameterType)).ToArray();
                // Compiling against EventHandlerType yields a delegate of exactly the event's
                // type, which AddEventHandler requires.
                info.AddEventHandler(hub, Expression.Lambda(info.EventHandlerType, Expression.Invoke(Expression.Constant(count)), parameters).Compile());
            }
            return counts;
        }

        private static int Count(Dictionary<string, int> counts, string strName)
        {
            lock (counts)
            {
                return counts.GetValueOrDefault(strName);
            }
        }

        private static void ActAtTheEngine(IEngineHybrid engine, Speaker speaker)
        {
            engine.StopCurrentActivity();
            speaker.Open(null, Topic.CreateInstance("General"), null);
            DgnPerson.CloseDialog(0x12, 2);
            DgnPerson.Speak("hello");
            DgnPerson.SayCommand("go to sleep");
            speaker.CloseWait();
            // Playback comes last, so PlaybackStopped is the event the first test waits for before
            // counting.
            DnsShared.DNSDictEdit.PlaybackEx(0, 3, 0);
        }

        [Fact]
        public void ForwardsEveryEngineEventUntilDisposeEditor()
        {
            IEngineHybrid engine = EngineCollection.IdleEngine();
            Speaker speaker = Speaker.CreateInSystemWithDictationSource("eve", Topic.CreateInstance("General"), DictationSourceType.Microphone);
            EventHub hub = DnsShared.EventHub;
            hub.NotifyMicStateChange = true;
            Dictionary<string, int> counts = Subscribe(hub);
            try
            {
                ActAtTheEngine(engine, speaker);
                // Waits for the last event rather than asserting at once, since PlaybackStopped
                // can arrive after PlaybackEx returns.
                Assert.True(EngineCollection.WaitUntil(() => Count(counts, "PlaybackStopped") == 1));
                Assert.Equal(12, counts.Count);
                Assert.Equal(2, counts["SpeakerChange"]);
                Assert.All(counts.Where(c => c.Key != "SpeakerChange"), c => Assert.Equal(1, c.Value));

                // Once DisposeEditor has run the hub forwards nothing: the same sequence leaves
                // every count as it was, and the 300 ms sleep gives any late event time to show
                // up.
                DnsShared.DisposeEditor();
                ActAtTheEngine(engine, speaker);
                Thread.Sleep(300);
                Assert.Equal(1, Count(counts, "PlaybackStopped"));
                Assert.Equal(2, Count(counts, "SpeakerChange"));
                Assert.All(counts.Where(c => c.Key != "SpeakerChange"), c => Assert.Equal(1, c.Value));
            }
            finally
            {
                // Rebuilds DnsShared so later tests in the collection get a working hub again.
                DnsShared.Create();
            }
        }

        [Fact]
        public void StopCurrentActivityTurnsTheMicOffForNotifiedSubscribersAndGoesIdle()
        {
            IEngineHybrid engine = EngineCollection.IdleEngine();
            EventHub hub = DnsShared.EventHub;
            List<short> states = new List<short>();
            DnsMicStateChangeEventHandler handler = state => states.Add(state);
            hub.MicStateChange += handler;

            // The first stop happens with notification off and records nothing; the second, from
            // RecognitionRunning with it on, records exactly one state.
            hub.NotifyMicStateChange = false;
            engine.StopCurrentActivity();
            hub.NotifyMicStateChange = true;
            engine.ChangeState(EngineStateConstants.RecognitionRunning);
            engine.StopCurrentActivity();
            // The flag and handler are reset before asserting, so a failing assert still leaves
            // the shared hub as it was found.
            hub.NotifyMicStateChange = false;
            hub.MicStateChange -= handler;

            // 1 is dgnmicOff.
            Assert.Equal(new short[] { 1 }, states);
            Assert.Equal(EngineStateConstants.Idle, engine.State);
        }

        [Fact]
        public void EditorChangesReachTheEngineBack()
        {
            EngineCollection.IdleEngine();
            EventHub hub = DnsShared.EventHub;
            bool bReportSelection = true;
            List<int> starts = new List<int>();
            DnsEditorGetChangesEventHandler getChanges = delegate(ref bool bHaveChanges, ref int nStart, ref int nNumChars, ref string strText,
                                                                  ref int nSelStart, ref int nSelNumChars, ref int nVisibleStart, ref int nVisibleNumChars)
            {
                // GetChanges reports an empty selection at 5 only while bReportSelection is true;
                // MakeChanges records the start it is given and hands back an insertion point of
                // 2.
                bHaveChanges = bReportSelection;
                nSelStart = 5;
                nSelNumChars = 0;
            };
            DnsEditorMakeChangesEventHandler makeChanges = delegate(ref int nStart, ref int nNumChars, ref string strText, ref int nSelStart, ref int nSelNumChars)
            {
                starts.Add(nStart);
                nSelStart = 2;
            };
            hub.GetChanges += getChanges;
            hub.MakeChanges += makeChanges;
            try
            {
                // The editor's selection reaches the engine, and so does the insertion point that
                // the editor hands back after writing.
                DgnPerson.Speak("world");
                bReportSelection = false;
                DgnPerson.Speak("again");
                Assert.Equal(new[] { 5, 2 }, starts);
            }
            finally
            {
                // Removed in finally because the hub outlives this test.
                hub.GetChanges -= getChanges;
                hub.MakeChanges -= makeChanges;
            }
        }
    }
}
