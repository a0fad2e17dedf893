// Stand-in for SFML.Net's SFML.Audio over CSFML 2.5 (csfml-audio): only the members the game calls.
using System;
using System.Runtime.InteropServices;

namespace SFML.Audio
{
    /// <summary>
    /// None of these audio classes frees its CSFML object, whereas the SFML.Net Sound, SoundBuffer
    /// and Music classes free theirs on Dispose or finalization.
    /// </summary>
    public class SoundBuffer
    {
        internal readonly IntPtr Handle;

        public SoundBuffer(string filename)
        {
            Handle = Loading.Check(sfSoundBuffer_createFromFile(filename), "sound buffer", filename);
        }

        [DllImport("csfml-audio")] static extern IntPtr sfSoundBuffer_createFromFile(string filename);
    }

    public class Sound
    {
        private readonly IntPtr handle;
        private readonly SoundBuffer buffer; // the sound plays from it, so it lives as long as the sound

        public Sound(SoundBuffer buffer)
        {
            this.buffer = buffer;
            handle = sfSound_create();
            sfSound_setBuffer(handle, buffer.Handle);
        }

        /// <summary>From 0 to 100.</summary>
        public float Volume
        {
            get => sfSound_getVolume(handle);
            set => sfSound_setVolume(handle, value);
        }

        public void Play() => sfSound_play(handle);

        [DllImport("csfml-audio")] static extern IntPtr sfSound_create();
        [DllImport("csfml-audio")] static extern void sfSound_setBuffer(IntPtr sound, IntPtr buffer);
        [DllImport("csfml-audio")] static extern void sfSound_play(IntPtr sound);
        [DllImport("csfml-audio")] static extern float sfSound_getVolume(IntPtr sound);
        [DllImport("csfml-audio")] static extern void sfSound_setVolume(IntPtr sound, float volume);
    }

    /// <summary>Streams from its file while it plays.</summary>
    public class Music
    {
        private readonly IntPtr handle;

        public Music(string filename)
        {
            handle = Loading.Check(sfMusic_createFromFile(filename), "music", filename);
        }

        public float Volume
        {
            get => sfMusic_getVolume(handle);
            set => sfMusic_setVolume(handle, value);
        }

        public bool Loop
        {
            get => sfMusic_getLoop(handle);
            set => sfMusic_setLoop(handle, value);
        }

        public void Play() => sfMusic_play(handle);

        public void Stop() => sfMusic_stop(handle);

        [DllImport("csfml-audio")] static extern IntPtr sfMusic_createFromFile(string filename);
        [DllImport("csfml-audio")] static extern float sfMusic_getVolume(IntPtr music);
        [DllImport("csfml-audio")] static extern void sfMusic_setVolume(IntPtr music, float volume);
        [DllImport("csfml-audio")] static extern bool sfMusic_getLoop(IntPtr music);
        [DllImport("csfml-audio")] static extern void sfMusic_setLoop(IntPtr music, bool loop);
        [DllImport("csfml-audio")] static extern void sfMusic_play(IntPtr music);
        [DllImport("csfml-audio")] static extern void sfMusic_stop(IntPtr music);
    }
}
