/*
 * Plays collision and bonus sound effects through two AudioSource components on the same object,
 * and each clip carries its own volume. Ordinary effects use the first source and bonus effects
 * use the second, so a bonus sound does not cut off an ordinary one. PlaySoundForBonus maps a
 * bonus index to its clip.
 */
using UnityEngine;
using System;

public class SoundElementColision : MonoBehaviour {

	public static SoundElementColision Inst;

	private AudioSource audioPlayerSound;
	private AudioSource audioPlayerBonusSound;

	public SoundClip colorSucessful;
	public SoundClip colorFail;
	public SoundClip changeColorSucessful;
	public SoundClip changeColorcolorFail;
	public SoundClip snakeDie;
	public SoundClip snakeRevive;
	public SoundClip deadResurection;

	public SoundClip BonusDecreaseTail;
	public SoundClip BonusAddLife;
	public SoundClip ColorBonus;
	public SoundClip BonusDecreaseSpeedSnake;
	public SoundClip DoubleScoreBonus;

	[Serializable]
	public class SoundClip {
		public AudioClip sound;
		[Range(0,1)]public float volume = 1;
	}

	void Awake(){
		// Only the first instance to awake is stored and gets its sources. The object needs at
		// least two AudioSource components for the indexing below.
		if(Inst == null){Inst = this;
		audioPlayerSound = gameObject.GetComponents<AudioSource>()[0];
		audioPlayerBonusSound = gameObject.GetComponents<AudioSource>()[1];
		}
	}

	public void PlayAudioClip(ref SoundClip clip){
		audioPlayerSound.clip = clip.sound;
		audioPlayerSound.volume = clip.volume;
		audioPlayerSound.Play();
	}

	public void PlaySoundForBonus(int indexEffectBonus){
		// Indices outside 1 to 5 play nothing.
		switch(indexEffectBonus){
		//1.1 Bonus Decrease Tail
		case 1:
			PlayAudioClipBonus(ref BonusDecreaseTail); break;
		//1.2 Bonus Add Life
		case 2:
            PlayAudioClipBonus(ref BonusAddLife); break;
		//1.3 Color Bonus 
        case 3:
            PlayAudioClipBonus(ref ColorBonus); break;
		//1.4 Bonus Decrease Speed Snake
        case 4:
            PlayAudioClipBonus(ref BonusDecreaseSpeedSnake); break;
		//1.5 Double Score Bonus
        case 5:
            PlayAudioClipBonus(ref DoubleScoreBonus); break;
		}
	}

	public void PlayAudioClipBonus(ref SoundClip clip){
		audioPlayerBonusSound.clip = clip.sound;
		audioPlayerBonusSound.volume = clip.volume;
		audioPlayerBonusSound.Play();
	}
}
