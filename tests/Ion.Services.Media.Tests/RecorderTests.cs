using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Ion.Services.Media.Tests
{
    /// <summary>
    /// The recorders of the running agent writing into the archives that the storage management
    /// makes on the mounted drive.
    /// </summary>
    [Collection("MediaServices")]
    public class RecorderTests
    {
        private readonly MediaServices m_Services;

        public RecorderTests(MediaServices services)
        {
            m_Services = services;
        }

        [Fact]
        public void ARecordingLandsInTheArchiveOfTheDrive()
        {
            string archive;
            string[] clips = m_Services.RecordedClips(out archive);
            Assert.Equal(Path.Combine(m_Services.Drive, "IonVideoArchive"), archive);

            foreach (string clip in clips)
            {
                // The folder of the unit's serial number, then of its input (videoinput_1-0, videoinput_2-0).
                Assert.Matches("^" + System.Text.RegularExpressions.Regex.Escape(Path.Combine(archive, "10004217", "videoinput_")) + "[12]-0/", clip);
                byte[] asf = File.ReadAllBytes(clip);
                // The ASF header object.
                Assert.Equal(new byte[] { 0x30, 0x26, 0xB2, 0x75 }, new[] { asf[0], asf[1], asf[2], asf[3] });
            }
        }

        [Fact]
        public void ARecordedClipIsExportedToMp4()
        {
            byte[] mp4 = m_Services.Agent.ExportMp4(m_Services.RecordedClips(out _).Max());

            // The top-level boxes: the file type, the frames and the index of the video track.
            List<string> boxes = new List<string>();
            int mdat = 0;
            for (int at = 0; at + 8 <= mp4.Length; at += (mp4[at] << 24) | (mp4[at + 1] << 16) | (mp4[at + 2] << 8) | mp4[at + 3])
            {
                boxes.Add(Encoding.ASCII.GetString(mp4, at + 4, 4));
                mdat = boxes.Last() == "mdat" ? at : mdat;
            }
            Assert.Equal(new[] { "ftyp", "mdat", "moov" }, boxes);
            // The first sample starts with the encoder's SPS as a length-prefixed NAL unit, which
            // the track's avcC carries too.
            Assert.Equal(0x67, mp4[mdat + 8 + 4]);
            Assert.Contains("avcC", Encoding.ASCII.GetString(mp4));
        }

        [Fact]
        public void AnInputPinAlarmStartsAnAlarmRecording()
        {
            MediaServices.AgentRun agent = m_Services.Agent;
            // The alarm manager's input pin alarm, which the first alarm input of the recorder names.
            Assert.Equal("InputPin/StateChange", agent.Attribute("alarm_1.topic"));
            Assert.Equal("1", agent.Attribute("videoinput_1:0.recordingalarm_1.alarmid"));

            // Enabled again when the recording of the board's start has been ended.
            agent.EnableRecorder();
            agent.SetAttribute("videoinput_1:0.recording.recordmode", "RecordOnIOEvent");
            try
            {
                Assert.DoesNotContain("RecordOnIOEvent", agent.Attribute("videoinput_1:0.recording.recordingmode"));
                agent.FireInput("inputpin_1:0", "on");
                MediaServices.WaitFor(() => agent.Attribute("videoinput_1:0.recording.recordingmode").Contains("RecordOnIOEvent"));
            }
            finally
            {
                agent.FireInput("inputpin_1:0", "off");
                agent.SetAttribute("videoinput_1:0.recording.recordmode", "RecordContinuous");
            }
        }

        [Fact]
        public void AnAlarmInputBuiltFromItsStoredConfigurationRecordsOnItsAlarm()
        {
            // The first alarm input names the input pin alarm (alarm_1), which records on I/O events.
            Assert.True(m_Services.Agent.StoredAlarmEnabled(Common.RecordMode.RecordOnIOEvent));
        }

        [Fact]
        public void AnOnDemandRecordingRecordsUntilItIsStopped()
        {
            MediaServices.AgentRun agent = m_Services.Agent;
            // The alarm manager's on-demand alarm, which the second alarm input of the recorder names.
            Assert.Equal("Recorder/OnDemandRecording", agent.Attribute("alarm_2.topic"));

            agent.EnableRecorder();
            agent.SetAttribute("videoinput_1:0.recording.recordmode", "RecordOnDemand");
            agent.SetAttribute("videoinput_2:0.recording.recordmode", "RecordOnDemand");
            try
            {
                Assert.DoesNotContain("RecordOnDemand", agent.Attribute("videoinput_1:0.recording.recordingmode"));
                agent.OnDemandRecording("videoinput_1:0", true);
                MediaServices.WaitFor(() => agent.Attribute("videoinput_1:0.recording.recordingmode").Contains("RecordOnDemand"));
                // Only the input asked for records.
                Thread.Sleep(1000);
                Assert.DoesNotContain("RecordOnDemand", agent.Attribute("videoinput_2:0.recording.recordingmode"));
                agent.OnDemandRecording("videoinput_1:0", false);
                MediaServices.WaitFor(() => !agent.Attribute("videoinput_1:0.recording.recordingmode").Contains("RecordOnDemand"));
            }
            finally
            {
                agent.SetAttribute("videoinput_1:0.recording.recordmode", "RecordContinuous");
                agent.SetAttribute("videoinput_2:0.recording.recordmode", "RecordContinuous");
            }
        }

        [Fact]
        public void ADownloadedClipIsTheFileOnTheDrive()
        {
            string clip = m_Services.RecordedClips(out _).Max();

            Assert.Equal(File.ReadAllBytes(clip), m_Services.Agent.DownloadAsf(clip));
        }

        [Fact]
        public void ASnapshotIsStoredInTheSnapshotArchive()
        {
            string snapshot = Assert.Single(m_Services.Agent.StoreSnapshot());

            Assert.StartsWith(Path.Combine(m_Services.Drive, "IonSnapshotArchive") + Path.DirectorySeparatorChar, snapshot);
            // A plain picture of the input's JPEG encoder at its configured size (704x480), from
            // its start marker to its end marker.
            byte[] jpeg = File.ReadAllBytes(snapshot);
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { jpeg[0], jpeg[1] });
            int frame = Enumerable.Range(0, jpeg.Length - 9).First(i => jpeg[i] == 0xFF && jpeg[i + 1] == 0xC0);
            Assert.Equal(480, (jpeg[frame + 5] << 8) | jpeg[frame + 6]);
            Assert.Equal(704, (jpeg[frame + 7] << 8) | jpeg[frame + 8]);
            Assert.Equal(new byte[] { 0xFF, 0xD9 }, jpeg.Skip(jpeg.Length - 2));
        }
    }
}
