// Stand-in for the framework audio (Unity AudioSources): nothing is heard; SoundPlayer keeps the
// sounds playing and ends each after its length in frames (length 0 = music, loops until stopped).
using System.Collections.Generic;

namespace kairo.unity.ui {
	public class Sound {
		private int index_, frames_;
		internal int state_, played_;

		internal Sound(int index, int frames) {
			index_ = index;
			frames_ = frames;
		}

		public int GetState() {
			return state_;
		}

		public void Stop() {
			if (state_ == 2) {
				state_ = 3;
			}
			SoundPlayer.GetInstance().playing_.Remove(this);
		}

		public int GetIndex() {
			return index_;
		}

		// Channel 0 is music, 1 sound effects.
		public int GetChannel() {
			return frames_ == 0 ? 0 : 1;
		}

		internal bool Tick() {
			return frames_ > 0 && ++played_ >= frames_;
		}
	}

	public class SoundPlayer {
		private static SoundPlayer instance_;
		internal List<Sound> playing_ = new List<Sound>();
		private int[] volume_ = { 255, 255 };
		private bool[] mute_ = new bool[2];

		public static SoundPlayer GetInstance() {
			if (instance_ == null) {
				instance_ = new SoundPlayer();
			}
			return instance_;
		}

		public void SetVolume(int channel, int volume) {
			volume_[channel] = volume;
		}

		public void SetMute(int channel, bool mute) {
			mute_[channel] = mute;
		}

		public void Play(Sound s) {
			s.state_ = 2;
			s.played_ = 0;
			if (!playing_.Contains(s)) {
				playing_.Add(s);
			}
		}

		public Sound[] GetPlaying() {
			return playing_.ToArray();
		}

		public bool IsAudible(Sound s) {
			return !mute_[s.GetChannel()] && volume_[s.GetChannel()] > 0;
		}

		// One frame of playing time.
		internal void Process() {
			foreach (Sound s in playing_.ToArray()) {
				if (s.Tick()) {
					s.state_ = 3;
					playing_.Remove(s);
				}
			}
		}
	}
}
