	/*
	 * Keeps a single sound manager: the first instance becomes Sound.instance and any later one
	 * destroys its own object. Awake loads the music and sound mute flags from PlayerPrefs. Update
	 * then sets the music volume and fades the rotation loop in while the game is in orbit mode
	 * and sound is on. The Sound* methods pick a random clip from their arrays and play it at a
	 * volume scaled by sfxMult or voiceMult. The mute methods save each flag as 1 or 0 and raise
	 * OnToggle.
	 */
	using UnityEngine;

	public class Sound : MonoBehaviour
	{
		public delegate void FlatEvent();

		public event FlatEvent OnToggle;

		public static Sound instance;
		[Range(0f, 1f)] public float voiceMult = 0.45f;
		[Range(0f, 1f)] public float sfxMult = 0.9f;
		public GameObject soundPrefab;
		public AudioClip[] engageVoice;
		public AudioClip[] leave;
		public AudioClip[] die;
		public AudioClip[] gameOverSFX;
		public AudioClip[] gameOverVoice;
		public AudioClip[] soFastSFX;
		public AudioClip[] soFastVoice;
		public AudioClip[] oneUpSFX;
		public AudioClip[] oneUpVoice;
		public AudioClip[] skippedSFX;
		public AudioClip[] skippedVoice;

		public bool musicMuted;
		public bool soundMuted;

		private AudioSource musicSource;


		public AudioSource rotationLoop;
		private float rotationVolume;

		void Awake()
		{
			//vital! if another instance exists, destroy this
			if (Sound.instance != null)
			{
				Destroy(gameObject);
				return;
			}

			instance = this;
			musicSource = GetComponent<AudioSource>();

			GetStateFromPrefs();

			// Captures the loop's configured volume as the fade-in target; Update overwrites
			// rotationLoop.volume every frame, so this value must be read before that.
			rotationVolume = rotationLoop.volume;
		}

		void Update()
		{
			// The music source is forced to 0.4 or 0 every frame, so volume changes made elsewhere
			// do not persist.
			musicSource.volume = musicMuted ? 0.0f : 0.4f;

			//manage the rotation thrusters sound:
			if (!soundMuted && Game.instance.playerMode == Game.PlayerMode.orbit)
			{
				// Each frame closes a fraction of the gap equal to unscaledDeltaTime times 10,
				// about a sixth at 60 fps, so the fade is independent of Time.timeScale.
				rotationLoop.volume += (rotationVolume - rotationLoop.volume) * Time.unscaledDeltaTime * 10f;
			}
			else
			{
				rotationLoop.volume += (0 - rotationLoop.volume) * Time.unscaledDeltaTime * 10f;
			}
		}

		private void GetStateFromPrefs()
		{
			//player Muted local storage for music/sound
			if (PlayerPrefs.HasKey("musicMuted"))
			{
				musicMuted = (PlayerPrefs.GetInt("musicMuted")) == 1 ? true : false;
			}
			else
			{
				// A missing key stores 0 but leaves the field at its serialized value.
				PlayerPrefs.SetInt("musicMuted", 0);
			}

			if (PlayerPrefs.HasKey("soundMuted"))
			{
				soundMuted = (PlayerPrefs.GetInt("soundMuted")) == 1 ? true : false;
			}
			else
			{
				PlayerPrefs.SetInt("soundMuted", 0);
			}
		}


		public void SoundLeave()
		{
			PlaySound(leave, 1.0f * sfxMult);
		}

		public void SoundDie()
		{
			PlaySound(die, 0.8f * sfxMult);
		}

		public void SoundEngage()
		{
			PlaySound(engageVoice, 1.0f * voiceMult);
		}

		public void SoundGameOver()
		{
			PlaySound(gameOverVoice, 1.0f * voiceMult);
			PlaySound(gameOverSFX, 1.0f * sfxMult);
		}

		public void SoundSoFast()
		{
			PlaySound(soFastVoice, 1.0f * voiceMult);
			PlaySound(soFastSFX, 1.0f * sfxMult);
		}

		public void SoundOneUp()
		{
			PlaySound(oneUpVoice, 1.0f * voiceMult);
			PlaySound(oneUpSFX, 1.0f * sfxMult);
		}

		public void SoundSkipped()
		{
			PlaySound(skippedVoice, 1.0f * voiceMult);
			PlaySound(skippedSFX, 1.0f * sfxMult);
		}

		void PlaySound(AudioClip[] clips, float volume)
		{
			if (soundMuted) return;

			if (clips.Length == 0)
			{
				print("no clips in slot homie");
				return;
			}

			// The int overload excludes the upper bound, so any index from 0 to Length-1 can be
			// picked.
			AudioClip chosenClip = clips[Random.Range(0, clips.Length)];
			// Each call spawns a new object from soundPrefab, so sounds can overlap.
			GameObject newObj = Instantiate(soundPrefab);
			AudioSource newSource = newObj.GetComponent<AudioSource>();

			newSource.clip = chosenClip;
			newSource.volume = volume;
			newSource.Play();
		}





		public void MuteBoth(bool value)
		{
			musicMuted = value;
			soundMuted = value;

			// Saved as 1 or 0, the same encoding GetStateFromPrefs reads.
			PlayerPrefs.SetInt("musicMuted", musicMuted ? 1 : 0);
			PlayerPrefs.SetInt("soundMuted", soundMuted ? 1 : 0);

			if (OnToggle != null)
				OnToggle();
		}

		public void ToggleMusic()
		{
			musicMuted = !musicMuted;

			PlayerPrefs.SetInt("musicMuted", musicMuted ? 1 : 0);

			if (OnToggle != null)
				OnToggle();
		}

		public void ToggleSound()
		{
			soundMuted = !soundMuted;

			PlayerPrefs.SetInt("soundMuted", soundMuted ? 1 : 0);

			if (OnToggle != null)
				OnToggle();
		}
	}
