// Stand-in for the devices and services behind Unity's API: the microphone (it hears what the host's `mic`
// command says) and the leaderboards (Social: never signed in here).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Microphone
    {
        // host 设的音量, 0..1
        public static float level;
        static AudioClip recording;
        public static string[] devices => new[] { "Microphone" };
        /// <summary>
        /// Ignores deviceName and loop: there is one shared recording and its position wraps around
        /// forever, while Unity stops a recording started with loop false once it is full.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            recording.reader = (offset, data) =>
            {
                // 一个 440Hz 的声音, 振幅就是 level
                for (int i = 0; i < data.Length; i++)
                    data[i] = level * (float)Math.Sin(2 * Math.PI * 440 * (offset + i) / frequency);
                return true;
            };
            return recording;
        }
        public static int GetPosition(string deviceName) =>
            recording == null ? 0 : (int)((long)(Time.unscaledTime * recording.frequency) % recording.samples);
        public static bool IsRecording(string deviceName) => recording != null;
        public static void End(string deviceName) { recording = null; }
    }

    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        }
        public static ILocalUser localUser { get; } = new LocalUser();
        public static void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        public static void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
