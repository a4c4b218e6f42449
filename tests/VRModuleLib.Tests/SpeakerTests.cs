/*
 * Walks speakers and topics through their life cycle: creating in the system refuses a name
 * already taken, CreateInstance finds only existing speakers, opening needs a topic the speaker
 * has, RuntimeInfo names the open speaker, and closing resets the session's state. Speakers
 * persist across tests in the Engine collection, so each test starts from IdleEngine and uses a
 * name of its own.
 */
using DNSTools;
using VRModuleLib.Dictation;
using Xunit;

namespace VRModuleLib.Tests
{
    [Collection("Engine")]
    public class SpeakerTests
    {
        [Fact]
        public void SpeakerIsCreatedOpenedSetUpClosedAndDeleted()
        {
            EngineCollection.IdleEngine();
            Speaker ann = Speaker.CreateInSystem("ann");
            Assert.NotNull(ann);
            Assert.Null(Speaker.CreateInSystem("ann"));
            Assert.NotNull(Speaker.CreateInstance("ann"));
            Assert.Null(Speaker.CreateInstance("nobody"));

            Topic t1 = Topic.CreateInSystem("t1", ann, Topic.CreateInstance("General"));
            // ann has only t1, made from General, so opening with letters fails while t1 succeeds.
            Assert.Equal(ResultCode.Failed, ann.Open(null, Topic.CreateInstance("letters"), null));
            Assert.Equal(ResultCode.Success, ann.Open(null, t1, null));
            Assert.Equal("ann", new RuntimeInfo().CurrentSpeaker);

            Assert.False(ann.AudioSetupCompleted);
            // 1 is dgndlgAudioSetupWizard.
            DgnPerson.CloseDialog(1, (int)EngineToolExitCode.OK);
            Assert.True(ann.AudioSetupCompleted);
            Assert.Equal(ResultCode.Success, ann.Save());

            ann.CloseWait();
            // After CloseWait no speaker is current, AudioSetupCompleted reads false again and
            // Save fails.
            Assert.Equal("", new RuntimeInfo().CurrentSpeaker);
            Assert.False(ann.AudioSetupCompleted);
            Assert.Equal(ResultCode.Failed, ann.Save());

            Speaker.DeleteFromSystem(ann);
            Assert.Null(Speaker.CreateInstance("ann"));
        }

        [Fact]
        public void SpeakerWithDictationSourceOpensWithItsFirstTopic()
        {
            EngineCollection.IdleEngine();
            // bea is created with letters as its topic, so opening with letters succeeds without a
            // separate topic being made.
            Speaker bea = Speaker.CreateInSystemWithDictationSource("bea", Topic.CreateInstance("letters"), DictationSourceType.Recorder);
            Assert.NotNull(bea);
            Assert.Null(Speaker.CreateInSystemWithDictationSource("bea", Topic.CreateInstance("letters"), DictationSourceType.Recorder));

            Assert.Equal(ResultCode.Success, bea.Open(null, Topic.CreateInstance("letters"), null));
            Assert.Equal("bea", new RuntimeInfo().CurrentSpeaker);
            bea.CloseWait();
        }

        [Fact]
        public void TopicIsCreatedOnceAndDeletedOnce()
        {
            EngineCollection.IdleEngine();
            Speaker cat = Speaker.CreateInSystem("cat");
            Topic t1 = Topic.CreateInSystem("t1", cat, Topic.CreateInstance("General"));
            Assert.NotNull(t1);
            Assert.Null(Topic.CreateInSystem("t1", cat, Topic.CreateInstance("General")));

            // Deletion succeeds once; a second delete of the same topic fails.
            Assert.Equal(ResultCode.Success, Topic.DeleteFromSystem(cat, t1));
            Assert.Equal(ResultCode.Failed, Topic.DeleteFromSystem(cat, t1));
        }
    }
}
