using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    /// <summary>
    /// Tests that touch the engine, DnsShared or the stand-ins share process-wide state, so they
    /// run one at a time in this collection.
    /// </summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
        public const int Timeout = 5000;

        /// <summary>
        /// Tests block pool threads while they wait; enough of them keep the timer callbacks that
        /// WaitTimer runs on from starting late.
        /// </summary>
        static EngineCollection()
        {
            ThreadPool.SetMinThreads(16, 16);
        }

        /// <summary>
        /// The engine, created as a caller creates it, back in Idle with no change pending.
        /// </summary>
        public static IEngineHybrid IdleEngine()
        {
            IEngineHybrid engine = ComponentFactory.CreateEngineHybrid();
            engine.DismissStateChange();
            engine.ChangeState(EngineStateConstants.Idle);
            return engine;
        }

        public static bool WaitUntil(Func<bool> condition)
        {
            return SpinWait.SpinUntil(condition, Timeout);
        }
    }

    /// <summary>
    /// Records what a playback control raises: the spans it reports (a span repeated back to back
    /// is kept once), and how often it started and stopped.
    /// </summary>
    public class PlaybackRecorder
    {
        private readonly List<(int Start, int Count)> _spans = new List<(int Start, int Count)>();
        public int Started;
        public int Stopped;
        public readonly AutoResetEvent StoppedSignal = new AutoResetEvent(false);
        public Action OnStopped;

        public PlaybackRecorder(IPlaybackControl control)
        {
            control.PlaybackStarted += (sender, e) => Interlocked.Increment(ref Started);
            control.NowPlaying += (sender, e) =>
            {
                lock (_spans)
                {
                    if (_spans.Count == 0 || _spans[^1] != (e.Start, e.Count))
                        _spans.Add((e.Start, e.Count));
                }
            };
            control.PlaybackStopped += (sender, e) =>
            {
                OnStopped?.Invoke();
                Interlocked.Increment(ref Stopped);
                StoppedSignal.Set();
            };
        }

        public (int Start, int Count)[] Spans
        {
            get
            {
                lock (_spans)
                {
                    return _spans.ToArray();
                }
            }
        }

        public bool WaitStopped()
        {
            return StoppedSignal.WaitOne(EngineCollection.Timeout);
        }
    }
}
