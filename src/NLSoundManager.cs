/*
 * Keeps one persistent audio manager that holds fixed title, home and button sources from the
 * Inspector, plus three clip-name-keyed pools of AudioSources (general SE, battle BGM, battle SE,
 * and voice) built at runtime. Callers first register AudioClips, which creates a child GameObject
 * with an AudioSource under the matching parent and stores it under the clip's name. Later play
 * and stop calls look sources up by that name, and unknown or empty names are silently ignored.
 * The Clear methods stop, forget and destroy a whole pool. Mute toggles act on exposed AudioMixer
 * parameters rather than on individual sources.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

public class NLSoundManager : Singleton<NLSoundManager>
{
	NLParticlePlaySe particlePlaySe;
	[SerializeField]
	AudioMixer audioMixer = null;
	[SerializeField]
	AudioMixerGroup bgmMixerGroup = null;
	[SerializeField]
	AudioMixerGroup seMixerGroup = null;
	[SerializeField]
	AudioSource titleBgmSource = null;
	[SerializeField]
	AudioSource homeBgmSource = null;
	[SerializeField]
	AudioSource buttonSource = null;
	[SerializeField]
	GameObject parentSE = null;
	[SerializeField]
	GameObject parentBattleBGM = null;
	[SerializeField]
	GameObject parentBattleSE = null;
	[SerializeField]
	GameObject parentVoice = null;

	Dictionary<string, AudioSource> seAudios = new Dictionary<string, AudioSource>();
	Dictionary<string, AudioSource> battleBgmAudios = new Dictionary<string, AudioSource>();
	Dictionary<string, AudioSource> battleSeAudios = new Dictionary<string, AudioSource>();
	Dictionary<string, AudioSource> voiceAudios = new Dictionary<string, AudioSource>();

	/// <summary>
	/// Any copy that is not the instance Singleton reports destroys its own GameObject. The
	/// surviving instance is kept across scene loads, so the registered pools outlive scene
	/// changes.
	/// </summary>
	void Awake()
	{
		if (this != NLSoundManager.Instance) {
			GameObject.Destroy (this.gameObject);
			return;
		}

		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// BGM volume setting
	/// </summary>
	public void SetBGMVolume( bool mute ){
		// Sets the exposed "BGMVolume" mixer parameter in decibels. -80 dB is the Unity mixer's
		// floor and acts as mute, and unmuting restores -10 dB. Nothing happens if no mixer is
		// assigned.
		if( audioMixer ){
			if( mute ) {
				audioMixer.SetFloat ("BGMVolume", -80.0f);
			} else {
				audioMixer.SetFloat ("BGMVolume", -10.0f);
			}
		}
	}

	/// <summary>
	/// SE volume setting
	/// </summary>
	public void SetSEVolume( bool mute ){
		// Same scheme as SetBGMVolume, but unmuting restores -5 dB. Every SE and voice source
		// created here routes to seMixerGroup, so this toggle likely mutes voices too if that
		// group feeds "SEVolume".
		if (audioMixer) {
			if (mute) {
				audioMixer.SetFloat ("SEVolume", -80.0f);
			} else {
				audioMixer.SetFloat ("SEVolume", -5.0f);
			}
		}
	}

	/// <summary>
	/// Title BGM play
	/// </summary>
	public void TitleBGMPlay()
	{
		if (titleBgmSource) {
			// The isPlaying check lets repeated calls leave the track running rather than restart
			// it from the beginning.
			if (titleBgmSource.isPlaying == false) {
				titleBgmSource.Play ();
			}
		}
	}

	/// <summary>
	/// Title BGM Stop
	/// </summary>
	public void TitleBGMStop()
	{
		if (titleBgmSource) {
			titleBgmSource.Stop ();
		}
	}

	/// <summary>
	/// Home BGM Play
	/// </summary>
	public void HomeBGMPlay()
	{
		// Title music is stopped first so the two tracks never overlap. With no isPlaying check
		// here, a repeat call restarts the home track.
		TitleBGMStop ();

		if (homeBgmSource && homeBgmSource.clip != null) {
			homeBgmSource.Play ();
		}
	}

	/// <summary>
	/// Home BGM Stop
	/// </summary>
	public void HomeBGMStop()
	{
		if (homeBgmSource && homeBgmSource.clip != null) {
			homeBgmSource.Stop ();
		}
	}

	public void BattleBGMPlay( string audioName )
	{
		if (string.IsNullOrEmpty (audioName)) {
			return;
		}

		AudioSource source = null;
		if (battleBgmAudios.TryGetValue (audioName, out source)) {
			source.Play ();
		}
	}

	public void BattleBGMStop( string audioName )
	{
		if( string.IsNullOrEmpty( audioName ) ){
			return;
		}

		AudioSource source = null;
		if( battleBgmAudios.TryGetValue( audioName, out source ) ){
			source.Stop ();
		}
	}

	/// <summary>
	/// Stop all playing BGM
	/// </summary>
	public void BattleBGMStop()
	{
		// Stops every registered battle track but keeps the sources, so they can be played again
		// by name.
		foreach( AudioSource aus in battleBgmAudios.Values ){
			if( aus.isPlaying ){
				aus.Stop ();
			}
		}
	}

	/// <summary>
	/// Button SE play
	/// </summary>
	public void SEButtonPlay()
	{
		if (buttonSource) {
			buttonSource.Play ();
		}
	}
	/// <summary>
	/// Gacha Start SE play
	/// </summary>
	public void SEGachaStartPlay()
	{
		// All four button-style SE methods play the same buttonSource.
		if (buttonSource) {
			buttonSource.Play ();
		}
	}

	/// <summary>
	/// Page Swipe SE play
	/// </summary>
	public void SEPageSwipePlay()
	{
		if (buttonSource) {
			buttonSource.Play ();
		}
	}

	/// <summary>
	/// Tab Button SE play
	/// </summary>
	public void SETabButtonPlay()
	{
		if (buttonSource) {
			buttonSource.Play ();
		}
	}

	public void PlaySE( string audioName ){
		if (string.IsNullOrEmpty (audioName)) {
			return;
		}

		AudioSource source = null;

		// seAudios is searched before battleSeAudios, so if a name exists in both pools the
		// general SE wins.
		if (seAudios.TryGetValue (audioName, out source)) {
			source.Play ();
			return;
		}

		if (battleSeAudios.TryGetValue (audioName, out source)) {
			source.Play ();
			return;
		}
	}

	public void StopSE( string audioName )
	{
		if (string.IsNullOrEmpty (audioName)) {
			return;
		}

		AudioSource source = null;

		if (seAudios.TryGetValue (audioName, out source)) {
			if (source.isPlaying) {
				source.Stop ();
			}
			return;
		}

		if (battleSeAudios.TryGetValue (audioName, out source)) {
			if (source.isPlaying) {
				source.Stop ();
			}
		}
	}

	public void PlayBattleSE( string audioName, bool isLoop = false )
	{
		if (string.IsNullOrEmpty (audioName)) {
			return;
		}


		AudioSource source = null;
		if (battleSeAudios.TryGetValue (audioName, out source)) {
			// Passing false does not clear a loop flag set by an earlier call. The flag is only
			// reset by StopBattleSE.
			if (isLoop) {
				source.loop = true;
			}
			source.Play ();
		}
	}

	public void StopBattleSE( string audioName )
	{
		if (string.IsNullOrEmpty (audioName)) {
			return;
		}

		AudioSource source = null;

		if (battleSeAudios.TryGetValue (audioName, out source)) {
			if (source.isPlaying) {
				source.Stop ();
			}
			// Resetting loop here makes the next PlayBattleSE without isLoop play once.
			source.loop = false;
		}
	}

	public void PlayVoice( string audioName, bool isLoop = false )
	{
		if( string.IsNullOrEmpty( audioName ) ){
			return;
		}

		AudioSource source = null;
		if( voiceAudios.TryGetValue( audioName, out source ) ){
			// As with battle SE, loop is only ever set here and is cleared by StopVoice.
			if( isLoop ){
				source.loop = true;
			}
			source.Play ();
		}
	}

	public void StopVoice( string audioName )
	{
		if (string.IsNullOrEmpty (audioName)) {
			return;
		}

		AudioSource source = null;

		if (voiceAudios.TryGetValue (audioName, out source)) {
			if (source.isPlaying) {
				source.Stop ();
			}
			source.loop = false;
		}
	}

	/// <summary>
	/// Register Home BGM
	/// </summary>
	public void RegistHomeBgm( AudioClip clip )
	{
		if (homeBgmSource) {
			// Only swaps the clip. HomeBGMPlay then plays it, and a null clip makes HomeBGMPlay
			// and HomeBGMStop do nothing.
			homeBgmSource.clip = clip;
		}
	}

	/// <summary>
	/// Register Battle BGM
	/// </summary>
	public void RegistBattleBgmAudioSource(AudioClip clip)
	{
		if (clip == null) {
			return;
		}

		// The first clip registered under a name wins, and later clips with the same name are
		// ignored until ClearBattleBGM.
		if (battleBgmAudios.ContainsKey (clip.name)) {
			return;
		}

		GameObject go = new GameObject ();
		go.name = clip.name;
		// parentBattleBGM must be assigned in the Inspector, or this line throws after the
		// GameObject has already been created.
		go.transform.SetParent (parentBattleBGM.transform);
		AudioSource aus = go.AddComponent<AudioSource> ();
		aus.clip = clip;
		// Battle BGM sources always loop, so they run until stopped or cleared.
		aus.loop = true;
		aus.outputAudioMixerGroup = bgmMixerGroup;

		battleBgmAudios [clip.name] = aus;
	}

	/// <summary>
	/// Clear Battle BGM
	/// </summary>
	public void ClearBattleBGM()
	{
		foreach (AudioSource aus in battleBgmAudios.Values) {
			if (aus.isPlaying) {
				aus.Stop ();
			}
		}

		//削除
		battleBgmAudios.Clear ();

		foreach (Transform child in parentBattleBGM.transform) {
			GameObject.Destroy (child.gameObject);
		}
	}

	/// <summary>
	/// Register Battle SE
	/// </summary>
	public void RegistBattleSeAudioSource( AudioClip clip )
	{
		if (clip == null) {
			return;
		}

		// A name already registered as general SE is not duplicated in the battle pool. PlaySE
		// would find it in seAudios anyway.
		if (seAudios.ContainsKey (clip.name)) {
			return;
		}

		if (battleSeAudios.ContainsKey (clip.name)) {
			return;
		}

		GameObject go = new GameObject ();
		go.name = clip.name;
		go.transform.SetParent (parentBattleSE.transform);
		AudioSource aus = go.AddComponent<AudioSource> ();
		aus.clip = clip;
		aus.outputAudioMixerGroup = seMixerGroup;

		battleSeAudios [clip.name] = aus;
	}

	/// <summary>
	/// Clear Battle SE
	/// </summary>
	public void ClearBattleSE()
	{
		foreach (AudioSource aus in battleSeAudios.Values) {
			if (aus.isPlaying) {
				aus.Stop ();
			}
		}

		//削除
		battleSeAudios.Clear ();

		// Destroys every child of the parent, registered or not. Unity defers the actual
		// destruction to the end of the frame.
		foreach (Transform child in parentBattleSE.transform) {
			GameObject.Destroy (child.gameObject);
		}
	}

	/// <summary>
	/// リソースからサウンドを生成する
	/// </summary>
	public void RegistSeAudioSource(AudioClip clip)
	{
		if (clip == null) {
			return;
		}

		// Unlike battle SE registration, this does not check battleSeAudios, so one name can end
		// up in both pools.
		if (seAudios.ContainsKey (clip.name)) {
			return;
		}

		GameObject go = new GameObject ();
		go.name = clip.name;
		go.transform.SetParent (parentSE.transform);
		AudioSource aus = go.AddComponent<AudioSource> ();
		aus.clip = clip;
		aus.outputAudioMixerGroup = seMixerGroup;

		seAudios [clip.name] = aus;
	}


	/// <summary>
	/// SEを削除する。
	/// </summary>
	public void ClearSE()
	{
		foreach (AudioSource aus in seAudios.Values) {
			if (aus.isPlaying) {
				aus.Stop ();
			}
		}

		foreach (Transform child in parentSE.transform) {
			GameObject.Destroy (child.gameObject);
		}

		seAudios.Clear ();
	}

	/// <summary>
	/// Register Voice sound
	/// </summary>
	public void RegistVoiceAudioSource(AudioClip clip)
	{
		if (clip == null) {
			return;
		}

		if (voiceAudios.ContainsKey (clip.name)) {
			return;
		}

		GameObject go = new GameObject ();
		go.name = clip.name;
		go.transform.SetParent (parentVoice.transform);
		AudioSource aus = go.AddComponent<AudioSource> ();
		aus.clip = clip;
		// Voices share the SE mixer group rather than having their own.
		aus.outputAudioMixerGroup = seMixerGroup;

		voiceAudios [clip.name] = aus;
	}

	/// <summary>
	/// Clear Voice sound
	/// </summary>
	public void ClearVoice()
	{
		foreach (AudioSource aus in voiceAudios.Values) {
			if (aus.isPlaying) {
				aus.Stop ();
			}
		}

		// The dictionary is emptied before the GameObjects are destroyed, so any later lookup in
		// the same frame misses, even though the objects still exist until the frame ends.
		voiceAudios.Clear ();

		foreach (Transform child in parentVoice.transform) {
			GameObject.Destroy (child.gameObject);
		}
	}
}
