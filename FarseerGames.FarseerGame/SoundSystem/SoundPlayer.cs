using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FarseerGames.FarseerGame.SoundSystem
{
    /// <summary>
    /// Plays the registered MediaElements by id (an int or an enum); ids never added are ignored.
    /// </summary>
    public class SoundPlayer
    {
        private readonly Dictionary<int, MediaElement> sounds = new Dictionary<int, MediaElement>();
        private readonly List<MediaElement> loops = new List<MediaElement>();
        private readonly Random random = new Random();
        private readonly Panel host;
        private bool muted;

        public SoundPlayer(Panel host)
        {
            this.host = host;
        }

        /// <summary>Registers a sound; it is hosted in the (hidden) tree so that it can play.</summary>
        public void Add(int id, MediaElement element)
        {
            element.AutoPlay = false;
            element.IsMuted = muted;
            element.MediaEnded += MediaElement_MediaEnded;
            sounds[id] = element;
            host.Children.Add(element);
        }

        /// <summary>Plays a sound once from the start; with onlyIfStopped, a sound still playing is left alone.</summary>
        public void Play(object id, float volume = 1f, bool onlyIfStopped = false)
        {
            MediaElement element = Find(id);
            if (element == null || (onlyIfStopped && IsPlaying(id))) return;
            element.Volume = volume;
            element.Stop();
            element.Play();
        }

        /// <summary>Plays one of the sounds, picked at random.</summary>
        public void Play(int[] ids, float volume = 1f)
        {
            Play(ids[random.Next(ids.Length)], volume);
        }

        public void PlayLoop(object id, float volume)
        {
            MediaElement element = Find(id);
            if (element == null) return;
            if (!loops.Contains(element)) loops.Add(element);
            Play(id, volume);
        }

        public void StopLoop(object id)
        {
            MediaElement element = Find(id);
            if (element == null) return;
            loops.Remove(element);
            element.Stop();
        }

        public bool IsPlaying(object id)
        {
            MediaElement element = Find(id);
            return element != null && element.CurrentState == MediaElementState.Playing;
        }

        public void Mute(bool mute)
        {
            muted = mute;
            foreach (MediaElement element in sounds.Values)
            {
                element.IsMuted = mute;
            }
        }

        private MediaElement Find(object id)
        {
            MediaElement element;
            sounds.TryGetValue(Convert.ToInt32(id), out element);
            return element;
        }

        private void MediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            MediaElement element = (MediaElement)sender;
            if (!loops.Contains(element)) return;
            element.Position = TimeSpan.Zero;
            element.Play();
        }
    }
}
