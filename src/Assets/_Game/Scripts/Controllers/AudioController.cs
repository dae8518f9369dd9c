/*
 * Plays the game's music and sound effects and keeps a mute setting in PlayerPrefs. Init adds
 * three AudioSources to this object, so it must run before any play method: one loops the
 * soundtrack, one loops the current power-up sound, and one-shot effects go through
 * PlayClipAtPoint at a world position. While muted, every play and soundtrack call returns at
 * once. The slowdown methods tween only the soundtrack's pitch through iTween, which calls
 * tweenAudioPitch by name on every update.
 */
using UnityEngine;

public class AudioController : Singleton<AudioController>
{
    private AudioSource gameAudioSource;
    /// <summary>
    /// Loops by default; its pitch is what SlowdownAudio and FinishSlowDown change and what Reset
    /// restores.
    /// </summary>
    private AudioSource soundtrackAudioSource;
    /// <summary>
    /// Keeps looping the jump or magnet sound until PlayGameSpecialAudio receives any other clip
    /// value.
    /// </summary>
    private AudioSource specialAudioSource;

    public AudioClip soundtrackGame;
    public AudioClip soundtrackMenu;
    public AudioClip soundtrackEnd;

    public AudioClip audioColisao;
    public AudioClip audioColisaoLateral;
    public AudioClip audioEspecial;
    public AudioClip audioMoeda;
    public AudioClip audioPulo;
    public AudioClip audioPuloMola;
    public AudioClip audioRasteira;
    public AudioClip audioDebloqueio;
    public AudioClip audioChute;
    public AudioClip audioScore;
    public AudioClip audioGol;
    public AudioClip audioSpecialMagnet;
    public AudioClip audioSpecialJump;

	
    #region private and protected members.

    private AudioClip coinCollectAudio;
		
    /// <summary>
    /// When true, the play and soundtrack methods ignore their calls; ToggleNoAudio stores it as 1
    /// or 0 under the same PlayerPrefs key that Init reads.
    /// </summary>
    private bool noAudio;
    #endregion

    #region constructors.
    protected AudioController()
    {
    }
    #endregion
		
    #region public methods.
    /// <summary>
    /// Each AddComponent call adds a new AudioSource, so this is meant to run once.
    /// </summary>
    public void Init()
    {
        this.gameAudioSource = this.gameObject.AddComponent("AudioSource") as AudioSource;
        this.soundtrackAudioSource = this.gameObject.AddComponent("AudioSource") as AudioSource;
        this.specialAudioSource = this.gameObject.AddComponent("AudioSource") as AudioSource;
        this.soundtrackAudioSource.loop = true;
        this.noAudio = false;
        // A missing key reads as 0, so audio is on by default; when muted the menu soundtrack is
        // not started at all.
        if (PlayerPrefs.GetInt("GAME_AUDIO_MUTED", 0) == 1)
        {
            this.noAudio = true;
        }
        else
        {
            this.ChangeSoundtrack(Soundtrack.Menu);
        }
    }
    public void SlowdownAudio()
    {
        // Lowers pitch from 1.0 to 0.65 over 1.5 s; each iTween update passes the interpolated
        // value to tweenAudioPitch.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.65f, "time", 1.5f, "onupdatetarget", this.gameObject, "onupdate", "tweenAudioPitch", "easetype", iTween.EaseType.easeOutQuad));
    }
    public void FinishSlowDown()
    {
        // Starts from the current pitch rather than 0.65, so an interrupted slowdown at, say, 0.8
        // rises smoothly to 1.0 over 1 s.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", this.soundtrackAudioSource.pitch, "to", 1.0f, "time", 1f, "onupdatetarget", this.gameObject, "onupdate", "tweenAudioPitch", "easetype", iTween.EaseType.easeOutQuad));
    }
    /// <summary>
    /// Reached only by name through the "onupdate" string, so renaming it stops the pitch tweens
    /// without a compile error.
    /// </summary>
    void tweenAudioPitch(float value)
    {
        this.soundtrackAudioSource.pitch = value;
    }
    public void Reset()
    {
        // Guards against a call before Init has created the source.
        if (this.soundtrackAudioSource != null)
        {
            this.soundtrackAudioSource.pitch = 1.0f;
        }
    }
    public void PlayGameSpecialAudio(GameAudioClip clip)
    {
        if (this.noAudio)
        {
            return;
        }

        this.specialAudioSource.loop = true;
        if (clip == GameAudioClip.SpecialJump)
        {
            this.specialAudioSource.clip = this.audioSpecialJump;
            this.specialAudioSource.Play();
        }
        else if(clip == GameAudioClip.SpecialMagnet)
        {
            this.specialAudioSource.clip = this.audioSpecialMagnet;
            this.specialAudioSource.Play();
        }
        else
        {
            this.specialAudioSource.Stop();
        }
    }
    /// <summary>
    /// Maps the clip value to an inspector clip; a value with no case, or a clip left unassigned,
    /// leaves selectedClip null and nothing plays.
    /// </summary>
    public void PlayGameAudio(GameAudioClip clip, Vector3 clipPosition)
    {
        if (this.noAudio)
        {
            return;
        }
		
        AudioClip selectedClip = null;
        switch (clip)
        {
            case GameAudioClip.Colisao:
                selectedClip = this.audioColisao;
                break;
				case GameAudioClip.Especial:
					selectedClip = this.audioEspecial;
					break;
				case GameAudioClip.Moeda:
					selectedClip = this.audioMoeda;
					break;
				case GameAudioClip.Pulo:
					selectedClip = this.audioPulo;
					break;
				case GameAudioClip.Rasteira:
					selectedClip = this.audioRasteira;
					break;
				case GameAudioClip.PuloMola:
                selectedClip = this.audioPuloMola;
					break;
				case GameAudioClip.ColisaoLateral:
					selectedClip = this.audioColisaoLateral;
					break;
				case GameAudioClip.Desloqueio:
					selectedClip = this.audioDebloqueio;
					break;
            case GameAudioClip.Chute:
                selectedClip = this.audioChute;
                break;
            case GameAudioClip.Score:
                selectedClip = this.audioScore;
                break;
            case GameAudioClip.Gol:
                selectedClip = this.audioGol;
                break;
        }
		
        if (selectedClip != null)
        {
            // Plays on a temporary source at the given point, so effects are positional and are
            // not affected by the soundtrack pitch tween.
            AudioSource.PlayClipAtPoint(selectedClip, clipPosition);
        }
    }
    /// <summary>
    /// Menu and Game loop, End plays once, and Null stops the source and clears its clip.
    /// </summary>
    public void ChangeSoundtrack(Soundtrack soundtrack)
    {
        if (this.noAudio)
        {
            return;
        }
        switch (soundtrack)
        {
            case Soundtrack.Menu:
                this.soundtrackAudioSource.clip = this.soundtrackMenu;
                this.soundtrackAudioSource.loop = true;
                this.soundtrackAudioSource.Play();
                break;
            case Soundtrack.Game:
                this.soundtrackAudioSource.clip = this.soundtrackGame;
                this.soundtrackAudioSource.loop = true;
                this.soundtrackAudioSource.Play();
                break;
            case Soundtrack.End:
                this.soundtrackAudioSource.clip = this.soundtrackEnd;
                this.soundtrackAudioSource.loop = false;
                this.soundtrackAudioSource.Play();
                break;
            case Soundtrack.Null:
                this.soundtrackAudioSource.Stop();
                this.soundtrackAudioSource.clip = null;
                break;
        }
    }

    /// <summary>
    /// Flips the mute flag and saves it; unmuting always restarts the menu soundtrack, whatever
    /// screen is showing.
    /// </summary>
    public void ToggleNoAudio()
    {
        this.noAudio = !this.noAudio;
        int playerPrefValue = 0;
        if (this.noAudio)
        {
            playerPrefValue = 1;
            this.soundtrackAudioSource.Stop();
        }
        else
        {
            this.soundtrackAudioSource.clip = this.soundtrackMenu;
            this.soundtrackAudioSource.Play();
        }
		
        PlayerPrefs.SetInt("GAME_AUDIO_MUTED", playerPrefValue);
    }

    public bool IsGameMuted()
    {
        return this.noAudio;
    }
    #endregion
}
