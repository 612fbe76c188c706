// Stands in for the Unity engine's web requests: it reads the local file that a file URL names.
using System;
using System.IO;
using NAudio.Wave;
using UnityEngine.Audio;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            Success,
            ConnectionError
        }

        private readonly string url;
        internal byte[] data;

        public Result result { get; private set; }

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public AsyncOperation SendWebRequest()
        {
            // The path is the text after "file:///"; on Linux the game's URL is "file:////tmp/...".
            try
            {
                data = File.ReadAllBytes(url.Substring("file:///".Length));
                result = Result.Success;
            }
            catch (Exception)
            {
                result = Result.ConnectionError;
            }

            return new AsyncOperation();
        }

        public void Dispose()
        {
        }
    }

    public static class UnityWebRequestMultimedia
    {
        /// <summary>
        /// Ignores audioType, and GetContent reads only WAV data; Unity decodes by the given type.
        /// </summary>
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return new UnityWebRequest(uri);
        }
    }

    public static class DownloadHandlerAudioClip
    {
        public static AudioClip GetContent(UnityWebRequest www)
        {
            try
            {
                using (WaveFileReader reader = new WaveFileReader(new MemoryStream(www.data)))
                {
                    return new AudioClip { length = (float)reader.TotalTime.TotalSeconds };
                }
            }
            catch (FormatException)
            {
                return null;
            }
            catch (EndOfStreamException)
            {
                return null;
            }
        }
    }
}
