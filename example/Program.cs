/*
 * Takes a speaker name, a topic name and a text from the command line, gets the engine, and
 * creates the speaker and topic or opens the ones that exist. It opens the speaker, plays the text
 * back and then rewinds it, and after each it waits on evStopped, which the PlaybackStopped
 * handler sets after it returns the engine to Idle. It then speaks the text and waits for the
 * UtteranceMonitor to report the utterance complete. Last, it mutes and unmutes the microphone,
 * printing the recording line volumes each time, closes the speaker and disposes the helpers.
 */
using System;
using System.Threading;
using DNSTools;
using MuteMicCSharp;
using VRModuleLib.Dictation;

namespace Example
{
    /// <summary>
    /// Plays the caller of VRModuleLib: opens a speaker, plays a text back and rewinds it, speaks
    /// one utterance, mutes the microphone, and closes the speaker.
    /// Usage: SPEAKER TOPIC "TEXT"
    /// </summary>
    class Program
    {
        /// <summary>
        /// The editor that dictation would go into; the library only keeps it.
        /// </summary>
        class ExampleEditor : IEditor
        {
        }

        /// <summary>
        /// The dictation source; the library only keeps it.
        /// </summary>
        class ExampleSource : DictationSource
        {
        }

        private const int WaitTime = 10000;

        static int Main(string[] args)
        {
            // The text must be the third of exactly three arguments and hold a character that is
            // not white space; otherwise the usage line goes to stderr and the exit code is 2.
            if (args.Length != 3 || args[2].Trim().Length == 0)
            {
                Console.Error.WriteLine("Usage: dotnet run --project example -- SPEAKER TOPIC \"TEXT\"");
                return 2;
            }
            string strSpeaker = args[0];
            string strTopic = args[1];
            string strText = args[2];

            // The engine is used only by the PlaybackStopped handler below, to bring its shared
            // state back to Idle.
            IEngineHybrid engine = ComponentFactory.CreateEngineHybrid();

            // A null result is taken to mean the speaker already exists, and an instance over the
            // existing speaker is made instead.
            Speaker speaker = Speaker.CreateInSystem(strSpeaker);
            if (speaker != null)
            {
                Console.WriteLine("Speaker {0} created", strSpeaker);
            }
            else
            {
                Console.WriteLine("Speaker {0} exists", strSpeaker);
                speaker = Speaker.CreateInstance(strSpeaker);
            }
            // A new topic is based on the General topic; as with the speaker, null is taken to
            // mean it exists already.
            Topic topic = Topic.CreateInSystem(strTopic, speaker, Topic.CreateInstance("General"));
            if (topic != null)
            {
                Console.WriteLine("Topic {0} created, based on General", strTopic);
            }
            else
            {
                Console.WriteLine("Topic {0} exists", strTopic);
                topic = Topic.CreateInstance(strTopic);
            }
            // The editor and source are empty classes; the library only keeps them, so they carry
            // no behaviour.
            Console.WriteLine("Open: {0}", speaker.Open(new ExampleEditor(), topic, new ExampleSource()));
            Console.WriteLine("Current speaker: {0}", new RuntimeInfo().CurrentSpeaker);

            // Being an AutoResetEvent, each Set releases exactly one wait, so the playback wait
            // and the rewind wait can share it; it also serves as the lock that keeps the two
            // handlers' console lines apart.
            AutoResetEvent evStopped = new AutoResetEvent(false);
            DragonPlaybackControlEx playback = new DragonPlaybackControlEx();
            playback.TextBuffer = strText;
            // Holds the last span printed, so a span reported twice in a row prints once: [0, 4)
            // followed by [0, 4) again gives one line.
            PlaybackEventArgs lastSpan = null;
            playback.NowPlaying += delegate(object sender, PlaybackEventArgs e)
            {
                lock (evStopped)
                {
                    if (lastSpan != null && lastSpan.Start == e.Start && lastSpan.Count == e.Count)
                        return;
                    lastSpan = e;
                    // The span prints half-open with its text, e.g. Start 4, Count 4 on "the
                    // quick" prints [4, 8) "quic".
                    Console.WriteLine("  now playing [{0}, {1}) \"{2}\"", e.Start, e.Start + e.Count, strText.Substring(e.Start, e.Count));
                }
            };
            playback.PlaybackStopped += delegate(object sender, EventArgs e)
            {
                // The caller completes the engine's return to Idle.
                engine.ChangeState(EngineStateConstants.Idle);
                lock (evStopped)
                {
                    Console.WriteLine("  stopped");
                }
                // Signalled after the engine is back in Idle, so the main thread resumes with the
                // state already reset.
                evStopped.Set();
            };

            Console.WriteLine("Playback of \"{0}\"", strText);
            playback.Playback(0, strText.Length);
            // The wait gives up after WaitTime (10 s), and the program goes on whether or not
            // playback stopped.
            evStopped.WaitOne(WaitTime);

            Console.WriteLine("Rewind from the end");
            // Cleared so that the first rewind span is not dropped as a repeat of the last
            // playback span.
            lastSpan = null;
            // Rewind starts at the end of the text; when it ends, the same PlaybackStopped handler
            // returns the engine to Idle and sets evStopped.
            playback.Rewind(strText.Length, 1);
            evStopped.WaitOne(WaitTime);

            UtteranceMonitor monitor = new UtteranceMonitor();
            monitor.TimeOut = 200;
            // A ManualResetEvent stays set, so a completion reported before WaitOne starts is
            // still seen.
            ManualResetEvent evComplete = new ManualResetEvent(false);
            monitor.OnUtteranceComplete += delegate(object sender, EventArgs e) { evComplete.Set(); };
            Console.WriteLine("Speaking \"{0}\"", strText);
            DgnPerson.Speak(strText);
            Console.WriteLine(evComplete.WaitOne(WaitTime) ? "Utterance complete" : "Utterance not complete");

            SystemMicImpl mic = new SystemMicImpl();
            PrintVolumes("Microphone lines");
            mic.Mute = true;
            PrintVolumes("Muted");
            mic.Mute = false;
            PrintVolumes("Unmuted");

            // Quotes make an empty current speaker name visible as "" once the close has
            // completed.
            speaker.CloseWait();
            Console.WriteLine("Closed; current speaker: \"{0}\"", new RuntimeInfo().CurrentSpeaker);

            mic.Dispose();
            monitor.Dispose();
            playback.Dispose();
            return 0;
        }

        private static void PrintVolumes(string strTitle)
        {
            Console.Write(strTitle + ":");
            // Each call builds a new Mixers and prints every user line of the recording mixer as
            // name=volume on one line.
            foreach (MixerLine line in new Mixers().Recording.UserLines)
                Console.Write(" {0}={1}", line.Name, line.Volume);
            Console.WriteLine();
        }
    }
}
