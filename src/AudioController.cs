/*
 * Maps each AudioType to one of the AudioSource fields set on this component and plays or stops
 * it, gated by the music and sound settings in GameData. The first time play meets a looping
 * source, it records it in one of two lists, music or sound, and stop removes it again. The turnOn
 * and turnOff pairs, pause and resume act on those lists alone, so one-shot sounds are never
 * touched by them. Music and sound are told apart only by the switch in play: the two music types
 * set isMusic, and every other type counts as sound.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AudioController : Instance<AudioController>{
	
	/// <summary>
	/// Each source is assigned outside this code; a null one makes play and stop do nothing for its
	/// type.
	/// </summary>
	public AudioSource music_main;
	public AudioSource music_ui;
	public AudioSource sound_audience_man;
	public AudioSource sound_audience_playing;
	public AudioSource sound_audience_playing_intense;
	public AudioSource sound_audience_women;
	public AudioSource sound_ball_dribble;
	public AudioSource sound_ballhitbasketry;
	public AudioSource sound_button;
	public AudioSource sound_cheer_score;
	public AudioSource sound_countdown;
	public AudioSource sound_dunk;
	public AudioSource sound_getcoin;
	public AudioSource sound_getgem;
	public AudioSource sound_layup;
	public AudioSource sound_lose;
	public AudioSource sound_net;
	public AudioSource sound_shoerubground;
	public AudioSource sound_timeup;
	public AudioSource sound_win;
	public AudioSource sound_changeModeOrTeam;//选择模式变化
	public AudioSource sound_dialog;
	public AudioSource sound_normalcard;
	public AudioSource sound_specialcard;
	public AudioSource sound_tag;
	public AudioSource sound_unlock;
	public AudioSource sound_levelup;
	public AudioSource sound_whistle;
	public AudioSource sound_achievestar;
	public AudioSource sound_audience_whistle;
	public AudioSource sound_defense;
	public AudioSource sound_catch;
	public AudioSource sound_weak;
	public AudioSource sound_costcoin;
	public AudioSource sound_costgem;
	public AudioSource sound_s_card;

	/// <summary>
	/// Looping sources seen by play, each kept at most once; these lists are all that
	/// turnOnSound/turnOffSound and turnOnMusic/turnOffMusic walk.
	/// </summary>
	public List<AudioSource> loopList_Sound = new List<AudioSource>();
	public List<AudioSource> loopList_Music = new List<AudioSource>();
	
	
	/// <summary>
	/// Picks the source in the switch; an AudioType with no case leaves audio null, and nothing
	/// happens.
	/// </summary>
	public void play(AudioType audioType) {
		AudioSource audio = null;
		bool isMusic = false;
		switch(audioType) {
		case AudioType.Music_main:
			isMusic = true;
			audio   = music_main;
			break;
		case AudioType.Music_ui:
			isMusic = true;
			audio   = music_ui;
			break;
		case AudioType.Sound_audience_man:
			audio   = sound_audience_man;
			break;
		case AudioType.Sound_audience_playing:
			audio   = sound_audience_playing;
			break;
		case AudioType.Sound_audience_playing_intense:
			audio   = sound_audience_playing_intense;
			break;
		case AudioType.Sound_audience_women:
			audio   = sound_audience_women;
			break;
		case AudioType.Sound_ballhitbasketry:
			audio   = sound_ballhitbasketry;
			break;
		case AudioType.Sound_ball_dribble:
			audio   = sound_ball_dribble;
			break;
		case AudioType.Sound_button:
			audio   = sound_button;
			break;
		case AudioType.Sound_cheer_score:
			audio   = sound_cheer_score;
			break;
		case AudioType.Sound_countdown:
			audio   = sound_countdown;
			break;
		case AudioType.Sound_dunk:
			audio   = sound_dunk;
			break;
		case AudioType.Sound_getcoin:
			audio   = sound_getcoin;
			break;
		case AudioType.Sound_getgem:
			audio   = sound_getgem;
			break;
		case AudioType.Sound_layup:
			audio   = sound_layup;
			break;
		case AudioType.Sound_lose:
			audio   = sound_lose;
			break;
		case AudioType.Sound_net:
			audio   = sound_net;
			break;
		case AudioType.Sound_shoerubground:
			audio   = sound_shoerubground;
			break;
		case AudioType.Sound_timeup:
			audio   = sound_timeup;
			break;
		case AudioType.Sound_win:
			audio   = sound_win;
			break;
		case AudioType.Sound_changeModeOrTeam:
			audio   = sound_changeModeOrTeam;
			break;
		case AudioType.Sound_dialog:
			audio   = sound_dialog;
			break;
		case AudioType.Sound_normalcard:
			audio   = sound_normalcard;
			break;
		case AudioType.Sound_specialcard:
			audio   = sound_specialcard;
			break;
		case AudioType.Sound_tag:
			audio   = sound_tag;
			break;
		case AudioType.Sound_unlock:
			audio   = sound_unlock;
			break;
		case AudioType.Sound_levelup:
			audio   = sound_levelup;
			break;
		case AudioType.Sound_whistle:
			audio   = sound_whistle;
			break;
		case AudioType.Sound_achievestar:
			audio   = sound_achievestar;
			break;
		case AudioType.Sound_audience_whistle:
			audio   = sound_audience_whistle;
			break;
		case AudioType.Sound_defense:
			audio   = sound_defense;
			break;
		case AudioType.Sound_catch:
			audio   = sound_catch;
			break;
		case AudioType.Sound_weak:
			audio   = sound_weak;
			break;
		case AudioType.Sound_costcoin:
			audio   = sound_costcoin;
			break;
		case AudioType.Sound_costgem:
			audio   = sound_costgem;
			break;
		case AudioType.Sound_s_card:
			audio   = sound_s_card;
			break;
		}
		
		if(audio != null) {
			// A looping source is recorded before any setting is checked, so one met while its
			// setting is off still sits in the list and is started later by turnOn or resume.
			if(audio.loop) {
				addToLooplist(audio, isMusic);
			}
			
			if(isMusic) {
				if(GameData.isMusicOn) {
					audio.Play();
				}
			} else {
				// In scene index 4 on phones flagged super-low, non-music sounds are skipped
				// entirely, though a looping one was already recorded above.
				if(Application.loadedLevel == 4 && MyScreen.isSuperLowPhone) {
					return;
				}
				if(GameData.isSoundOn) {
					audio.Play();
				}
			}
		}
	}
	
	/// <summary>
	/// Only Music_ui and Sound_audience_playing are handled; every other type falls through with
	/// audio null and is ignored.
	/// </summary>
	public void stop(AudioType soundType) {
		AudioSource audio    = null;
		bool        isMusic  = false;
		switch(soundType) {
		case AudioType.Music_ui:
			isMusic = true;
			audio   = music_ui;
			break;
		case AudioType.Sound_audience_playing:
			audio   = sound_audience_playing;
			break;
		}
		
		if(audio != null) {
			audio.Stop();
			// Dropping it from its list keeps resume and turnOn from restarting a loop that stop
			// has ended.
			removeFromLoopList(audio, isMusic);
		}
	}
	
	public void turnOffMusic() {
		for(int i=0; i<loopList_Music.Count; i++) {
			loopList_Music[i].Stop();
		}
	}
	
	/// <summary>
	/// Plays every recorded music loop without checking GameData.isMusicOn; resume checks it before
	/// calling.
	/// </summary>
	public void turnOnMusic() {
		for(int i=0; i<loopList_Music.Count; i++) {
			loopList_Music[i].Play();
		}
	}
	
	public void turnOffSound() {
		for (int i=0; i<loopList_Sound.Count; i++) {
			loopList_Sound[i].Stop();
		}
	}
	
	public void turnOnSound() {
		for (int i=0; i<loopList_Sound.Count; i++) {
			loopList_Sound[i].Play();
		}
	}
	
	/// <summary>
	/// Stops every recorded loop; resume() restarts those whose setting is on.
	/// </summary>
	public void pause() {
		turnOffMusic();
		turnOffSound();
	}
	
	public void resume() {
		if(GameData.isSoundOn) turnOnSound();
		if(GameData.isMusicOn) turnOnMusic();
	}
	
	
	
	/// <summary>
	/// The Contains check keeps repeated play calls from adding the same source twice.
	/// </summary>
	private void addToLooplist(AudioSource audio, bool isMusic) {
		if(isMusic) {
			if(loopList_Music.Contains(audio) == false)
				loopList_Music.Add(audio);
		} else {
			if(loopList_Sound.Contains(audio) == false)
				loopList_Sound.Add(audio);
		}
	}
	
	/// <summary>
	/// Remove does nothing when the source isn't listed.
	/// </summary>
	private void removeFromLoopList(AudioSource audio, bool isMusic) {
		if(isMusic) {
			loopList_Music.Remove(audio);
		} else {
			loopList_Sound.Remove(audio);
		}
	}
}
