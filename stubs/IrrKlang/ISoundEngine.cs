// Stand-in for the IrrKlang sound engine: a device, so a sound that plays writes one line to
// standard output in place of the speakers. Only the members that the game calls are here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace IrrKlang
{
    public class ISoundEngine
    {
        private readonly List<ISound> sounds = new List<ISound>();

        public ISoundSource AddSoundSourceFromFile(string fileName)
        {
            return new ISoundSource(fileName);
        }

        public ISound Play2D(ISoundSource source, bool playLooped, bool startPaused)
        {
            Console.WriteLine("sound {0}{1}{2}", source.Name, playLooped ? " looping" : " once",
                startPaused ? " paused" : "");
            var sound = new ISound(source, playLooped) { Paused = startPaused };
            sounds.RemoveAll(playing => playing.Finished);
            sounds.Add(sound);
            return sound;
        }

        public void SetAllSoundsPaused(bool paused)
        {
            sounds.RemoveAll(playing => playing.Finished);
            foreach (var sound in sounds)
                sound.Paused = paused;
        }
    }

    public class ISoundSource
    {
        internal ISoundSource(string fileName)
        {
            Name = fileName;
            // A plain PCM WAV file: the byte rate at offset 28, the samples after a 44-byte header.
            var data = File.ReadAllBytes(fileName);
            PlayLength = TimeSpan.FromSeconds((double)(data.Length - 44) / BitConverter.ToInt32(data, 28));
        }

        internal string Name { get; private set; }

        internal TimeSpan PlayLength { get; private set; }
    }

    public class ISound
    {
        private readonly ISoundSource source;
        private readonly bool looped;
        private readonly Stopwatch played = new Stopwatch();

        internal ISound(ISoundSource source, bool looped)
        {
            this.source = source;
            this.looped = looped;
        }

        public bool Paused
        {
            get { return !played.IsRunning; }
            set
            {
                if (value)
                    played.Stop();
                else
                    played.Start();
            }
        }

        internal bool Finished
        {
            get { return !looped && played.Elapsed >= source.PlayLength; }
        }
    }
}
