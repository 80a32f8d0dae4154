/*
 * Central audio manager, reached through a singleton that is cached on first lookup. It owns a
 * pool of SoundPlayer objects instantiated from a Resources prefab, a dictionary of preloaded sfx
 * clips, a single music player, and the master, music and sfx levels from which each working
 * player's volume is built. OnInitialize must run before any play, load or release call, because
 * it creates the lists and the dictionary; it then starts the scene's ambient sounds and picks
 * music for the current location. Players move from freePlayers to workingPlayers in GetPlayer and
 * back in ReleasePlayer, which SoundPlayer calls when a clip finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

	[AddComponentMenu("Adventure/SoundSystem")]
	public class SoundSystem : MonoBehaviour {
		
		/// <summary>
		/// Cached by Awake or by the first Instance lookup, and cleared by LeaveLocation.
		/// </summary>
		private static SoundSystem instance;

		/// <summary>
		/// Players created up front by OnInitialize; GetPlayer instantiates more when the free pool
		/// is empty.
		/// </summary>
		public static readonly int PreallocatedPlayers = 10;
		public static readonly string SoundPlayerResourcePath = "Prefabs/SoundPlayer";
		private GameObject SoundPlayerPrefab;

		// all was using, pre-precached
		public SoundPlayer[] ambientSounds;
		/// <summary>
		/// Scene-placed players, configured by OnInitialize from their AudioSource clips;
		/// ReleasePlayer never adds them to the free pool.
		/// </summary>
		public SoundPlayer[] dynamicSounds;
		/// <summary>
		/// Names loaded as Sfx at startup and kept in memory; UnloadClip skips these clips.
		/// </summary>
		public string[] preloadedClips;
		
		/// <summary>
		/// Player reused by SetMusic for each music change.
		/// </summary>
		private SoundPlayer musicPlayer;

		/// <summary>
		/// freePlayers holds idle pooled players; workingPlayers holds the players in use and is
		/// the list that volume, pause, resume and stop calls walk.
		/// </summary>
		protected List<SoundPlayer> freePlayers;
		protected List<SoundPlayer> workingPlayers;

		private Dictionary<string, AudioClip> preloadedClipsDict; // already in the memory

        /// <summary>
        /// Resources paths in which {0} is replaced by the clip name.
        /// </summary>
        public static readonly string MUSIC_PATH = "Sounds/Music/{0}";
        public static readonly string SFX_PATH = "Sounds/SFX/{0}";

        /// <summary>
        /// Indexed by the AdventureScene location value in DetectMusicClipName; entries repeat, so
        /// several locations share a track.
        /// </summary>
        private static string[] musicClips = new string[] {
			"1-12", "6-18", "9", "3-17(lajt)", "2-17", 
			"8-10", "4-14", "6-18", "5-12", "2-17", 
			"2-17", "8-10", "5-12", "1-12", "4-14",
			"2-17", "6-18", "1-12", "8-10", "2-17",
		};
		/// <summary>
		/// Set in the inspector to override location-based music; if left empty, OnInitialize fills
		/// it in.
		/// </summary>
		public string musicClipName;

        #region volume
        /// <summary>
        /// Awake zeroes all three levels; OnInitialize then loads music and sfx from player prefs
        /// and sets master back to zero.
        /// </summary>
        float masterVolume = 0;
        
        float musicVolume = 0.9f;
        float sfxVolume = 0.9f;

        #endregion

        /// <summary>
        /// Searches the scene once and caches the result; throws UnityException when no SoundSystem
        /// exists.
        /// </summary>
        public static SoundSystem Instance {
            get {
                if ( instance == null ) {
                    instance = FindObjectOfType( typeof( SoundSystem ) ) as SoundSystem;
                    
                    if ( instance == null ) { 
                        throw new UnityException("SoundSystem monobeh not found");
                    }
                }
                   
                return instance;
            }
        }

		/// <summary>
		/// Dropping the cached reference makes the next Instance access search the scene again.
		/// </summary>
		public static void LeaveLocation() {
			instance = null;
		}
		
		#region volume reactions

		/// <summary>
		/// Each setter clamps to 0–1 (1.4 becomes 1) and reapplies volume to every working player.
		/// </summary>
		private void SetMasterVolume(float volume) {
			this.masterVolume = Mathf.Clamp01(volume);
			this.AdjustPlayerVolumes();
		}
		
		public float MasterVolume {
			get {
				return this.masterVolume;
			}
			set {
                if (DebuggerLog.SoundSystem)
                    Debug.Log("MasterVol: " + value);
                SetMasterVolume(value);
			}
		}
		
		private void SetMusicVolume(float volume) {
			this.musicVolume = Mathf.Clamp01(volume);
			this.AdjustPlayerVolumes();
		}
		
		public float MusicVolume {
			get {
				return this.musicVolume;
			}
			set {
                if (DebuggerLog.SoundSystem)
                    Debug.Log("MusicVol: " + value);
				this.SetMusicVolume(value);
			}
		}
		
		private void SetSfxVolume(float volume) {
			this.sfxVolume = Mathf.Clamp01(volume);
			this.AdjustPlayerVolumes();
		}
		
		public float SfxVolume {
			get {
				return this.sfxVolume;
			}
			set {
                if (DebuggerLog.SoundSystem)
                    Debug.Log("SfxVol: " + value);
				this.SetSfxVolume(value);
			}
		}

		#endregion

		/// <summary>
		/// Registering here lets other objects use Instance without a search; every level starts
		/// silent.
		/// </summary>
		private void Awake() {
			instance = this;

			this.musicVolume = 0.0f;
			this.sfxVolume = 0.0f;
			this.masterVolume = 0.0f;
		}

		/// <summary>
		/// The order matters. The lists must exist before players are created, and the dictionary
		/// must exist before any LoadAudioClip call, including those made for the ambient and
		/// dynamic players further down.
		/// </summary>
		public void OnInitialize() {
			this.freePlayers = new List<SoundPlayer>();
			this.workingPlayers = new List<SoundPlayer>();
			this.SoundPlayerPrefab = Resources.Load(SoundPlayerResourcePath, typeof(GameObject)) as GameObject;
			if ( this.SoundPlayerPrefab == null ) {
				throw new UnityException("SoundPlayerPrefab not found!");
			}

            for (int i = 0; i < PreallocatedPlayers; ++i)
            {
                freePlayers.Add(CreateSoundPlayer());
            }

            this.preloadedClipsDict = new Dictionary<string, AudioClip>();
			// A missing file only logs a warning; a name repeated in preloadedClips would make
			// Dictionary.Add throw.
			for ( int i = 0; i < this.preloadedClips.Length; ++i ) {
				AudioClip clip = LoadAudioClip(SoundPlayFlags.Sfx, this.preloadedClips[i]);
				if ( clip == null ) {
					Debug.LogWarning(String.Format("Preloading clip \"{0}\". File not found", this.preloadedClips[i]));
				}
				else {
					this.preloadedClipsDict.Add(this.preloadedClips[i], clip);
				}
			}

			// Ambient players start at once and stay in workingPlayers; dynamic players are only
			// configured and wait for a caller to play them.
			for ( int i = 0; i < this.ambientSounds.Length; ++i ) {
				this.ambientSounds[i].SetPlayerParams();
				this.ambientSounds[i].Play();
				this.workingPlayers.Add(this.ambientSounds[i]);
			}

			for ( int i = 0; i < this.dynamicSounds.Length; ++i ) {
				this.dynamicSounds[i].SetPlayerParams();
				this.workingPlayers.Add(this.dynamicSounds[i]);
			}

			if ( string.IsNullOrEmpty(this.musicClipName) ) {
				this.musicClipName = DetectMusicClipName();
			}

			// An empty name, as returned for an out-of-range location, leaves the scene without
			// music.
			if ( !string.IsNullOrEmpty(this.musicClipName) ) {
				this.SetMusic(SoundPlayFlags.Repeat | SoundPlayFlags.Music, this.musicClipName);
			}

            // These setters reapply player volumes; master then goes back to zero, so all sound is
            // silent until a caller raises it.
            MusicVolume = ViolettPlayerPrefs.MusicVolume;
            SfxVolume = ViolettPlayerPrefs.SfxVolume;

			// zero volume at start
			MasterVolume = 0;
		}

		/// <summary>
		/// Without an AdventureScene, a fixed track is used; otherwise the location value indexes
		/// musicClips, so location 2 picks the third entry.
		/// </summary>
		private string DetectMusicClipName() {
			if ( !AdventureScene.Exists ) {
				return "3-18(hard)";
			}

			AdventureScene scene = AdventureScene.Instance;
			int locId = (int)scene.location;
			if ( locId >= 0 && locId < SoundSystem.musicClips.Length ) {
				return musicClips[locId];
			}

			return string.Empty;
		}

		#region load
		/// <summary>
		/// Preloaded clips are returned first whatever the flags. Otherwise the music path is tried
		/// before the sfx path, and a clip with neither bit, or a missing file, gives null.
		/// </summary>
		public AudioClip LoadAudioClip(SoundPlayFlags flags, string clipName) {
			AudioClip clip = null;
			if ( !preloadedClipsDict.TryGetValue(clipName, out clip) ) {
				if ( (flags & SoundPlayFlags.Music) == SoundPlayFlags.Music ) {
					clip = Resources.Load(String.Format(MUSIC_PATH, clipName)) as AudioClip;
				}
				else if ( (flags & SoundPlayFlags.Sfx) == SoundPlayFlags.Sfx ) {
					clip = Resources.Load(String.Format(SFX_PATH, clipName)) as AudioClip;
				}
			}

			return clip;
		}
		#endregion

		public SoundPlayer MusicPlayer {
			get {
				return this.musicPlayer;
			}
		}

		/// <summary>
		/// Stopping a music player without FadeOut releases it through ClipFinished, so the
		/// membership check fetches a fresh player. A player still fading out stays in the working
		/// list and is reused, and its Play clears the fade-out cut.
		/// </summary>
		public void SetMusic(SoundPlayFlags flags, string clip) {
            if (DebuggerLog.SoundSystem)
                Debug.Log(string.Format("Set music {0} flags {1}", clip, flags));

			if ( this.musicPlayer == null ) {
				this.musicPlayer = GetPlayer();
			}
			else if ( this.musicPlayer.IsPlaying ) {
				this.musicPlayer.Stop();
			}
			if ( !this.workingPlayers.Contains(this.musicPlayer) ) { // released by its stop
				this.musicPlayer = GetPlayer();
			}
			
			if ( this.musicPlayer.SetPlayerParams(flags, clip) ) {
				this.musicPlayer.Play();
			}
		}

		/// <summary>
		/// Returns null and gives the player back when the clip cannot be loaded; callers keep the
		/// returned player to stop or adjust it.
		/// </summary>
		public SoundPlayer PlayAudioClip(SoundPlayFlags flags, string clip) {
            if (DebuggerLog.SoundSystem)
                Debug.Log("Play audio clip: " + clip);
			SoundPlayer player = GetPlayer();
			if ( player.SetPlayerParams(flags, clip) ) {
				player.Play();
				return player;
			}
			this.ReleasePlayer(player);
			return null;
		}

		/// <summary>
		/// Stops only the first working player with that clip name, fading out if its flags ask for
		/// it.
		/// </summary>
		public bool StopAudioClip(string clipName) {
			for ( int i = 0; i < this.workingPlayers.Count; ++i ) {
				if ( this.workingPlayers[i].ClipName == clipName ) {
					this.workingPlayers[i].Stop();
					return true;
				}
			}
			return false;
		}

		#region pause/resume
		/// <summary>
		/// Players flagged Music keep playing; scene ambient and dynamic players are paused only if
		/// they are playing.
		/// </summary>
		public void PauseSFX() {
			foreach ( SoundPlayer player in this.workingPlayers ) {
				if ( (player.flags & SoundPlayFlags.Music) != SoundPlayFlags.Music ) {
					player.Pause();
				}
			}

			foreach ( SoundPlayer player in this.dynamicSounds ) {
				if ( (player.flags & SoundPlayFlags.Music) != SoundPlayFlags.Music ) {
					if ( player.IsPlaying ) {
						player.Pause();
					}
				}
			}
			
			foreach ( SoundPlayer player in this.ambientSounds ) {
				if ( (player.flags & SoundPlayFlags.Music) != SoundPlayFlags.Music ) {
					if ( player.IsPlaying ) {
						player.Pause();
					}
				}
			}
		}
		
		public void PauseAll() {
            if (DebuggerLog.SoundSystem)
                Debug.Log("SND PAUSE");

			foreach ( SoundPlayer player in this.workingPlayers ) {
                player.Pause();
			}
			
			foreach ( SoundPlayer player in this.dynamicSounds ) {
				if ( player.IsPlaying ) {
					player.Pause();
				}
			}
			
			foreach ( SoundPlayer player in this.ambientSounds ) {
				if ( player.IsPlaying ) {
					player.Pause();
				}
			}
		}
		
		/// <summary>
		/// SoundPlayer.Resume acts only on players that saved a pause position.
		/// </summary>
		public void Resume() {
            if (DebuggerLog.SoundSystem)
                Debug.Log("SND RESUME");

            foreach (SoundPlayer player in this.workingPlayers)
            {
                player.Resume();
            }
			
			foreach ( SoundPlayer player in this.dynamicSounds ) {
				if ( player.IsPlaying ) {
					player.Resume();
				}
			}
			
			foreach ( SoundPlayer player in this.ambientSounds ) {
				if ( player.IsPlaying ) {
					player.Resume();
				}
			}
		}
		#endregion

		public void AdjustPlayerVolumes() {
			for ( int i = 0; i < this.workingPlayers.Count; ++i ) {
				this.workingPlayers[i].AdjustVolume();
			}
		}
		
		/// <summary>
		/// Sets the own volume of only the first working player whose AudioSource clip has this
		/// name.
		/// </summary>
		public void SetCustomVolume( string clipName, float volume ) {
			foreach ( SoundPlayer player in this.workingPlayers ) {
				if ( player.audioSource.clip.name.Equals( clipName ) ) {
					player.Volume = volume;
					player.AdjustCustomVolume();
					break;
				}
			}
		}

		#region player management

		/// <summary>
		/// New players are parented under this object, at its position.
		/// </summary>
		protected SoundPlayer CreateSoundPlayer() {
			GameObject playerObject = Instantiate(this.SoundPlayerPrefab, this.transform.position, this.transform.rotation) as GameObject;
			playerObject.transform.parent = transform;
			return playerObject.GetComponent<SoundPlayer>() as SoundPlayer;
		}
		
		/// <summary>
		/// DontRelease players and scene ambient or dynamic players leave the working list but are
		/// not pooled.
		/// </summary>
		public void ReleasePlayer(SoundPlayer player) {
			this.workingPlayers.Remove(player);
			if ( (player.flags & SoundPlayFlags.DontRelease) == SoundPlayFlags.DontRelease || Array.IndexOf(this.dynamicSounds, player) >= 0 || Array.IndexOf(this.ambientSounds, player) >= 0 ) {
				return;
			}
			
			this.freePlayers.Add(player);
		}

		public void Stop(SoundPlayer player) {
			player.Stop();
		}

		/// <summary>
		/// Takes from the front of the free list, or instantiates a player when the list is empty,
		/// and marks it working before returning it.
		/// </summary>
		public SoundPlayer GetPlayer() {
			SoundPlayer player = null;
			if ( this.freePlayers.Count == 0 ) {
				player = this.CreateSoundPlayer();
			}
			else {
				player = this.freePlayers[0];
				this.freePlayers.RemoveAt(0);
			}
			
			this.workingPlayers.Add(player);
			return player;
		}

		#endregion

		/// <summary>
		/// Music clips and preloaded sfx are not unloaded here; other sfx assets go through
		/// Resources.UnloadAsset.
		/// </summary>
		public void UnloadClip(AudioClip clip, SoundPlayFlags flags) {
			if ( (flags & SoundPlayFlags.Sfx) == 0 ) {
				return;
			}

			foreach ( var pair in this.preloadedClipsDict ) {
				if ( pair.Value == clip ) {
					return;
				}
			}
            Resources.UnloadAsset(clip);
		}

        #region flags
        /// <summary>
        /// Bit flags meant to be combined: Repeat | Music, as used for location music, is 0x12.
        /// </summary>
        [Flags]
        [Serializable]
        public enum SoundPlayFlags
        {
            None = 0,
            Random = 0x01,
            Repeat = 0x02, // loop playback
            FadeOut = 0x04, // stop sound with fadeout period
            FadeIn = 0x08, // playing with fade in
            Music = 0x10,
            Sfx = 0x20,
            Custom = 0x40,
            DontRelease = 0x80
        };
        #endregion
	}
