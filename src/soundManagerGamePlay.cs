/*
 * The six AudioSource fields must each be assigned from outside before their methods run; each
 * method plays or stops one source, and playGp picks between Play and Stop for the gameplay music
 * by its flag.
 */
using UnityEngine;

/// <summary>
/// Plays and stops the game's music and sounds, one AudioSource each.
/// </summary>
public class soundManagerGamePlay : MonoBehaviour {

	public AudioSource MainMenuMusic;
	public AudioSource SelectionScreenMusic;
	public AudioSource GamePlayMusic;
	public AudioSource ButtonClickSound;
	public AudioSource LevelFailSound;
	public AudioSource LevelCompleteSound;

	public void PlayMainMenuMusic()
	{
		MainMenuMusic.Play ();
	}

	public void StopMainMenuMusic()
	{
		MainMenuMusic.Stop ();
	}

	public void PlaySelectionScreenMusic()
	{
		SelectionScreenMusic.Play ();
	}

	public void StopSelectionScreenMusic()
	{
		SelectionScreenMusic.Stop ();
	}

	public void playGp(bool play)
	{
		if (play)
			GamePlayMusic.Play ();
		else
			GamePlayMusic.Stop ();
	}

	public void playButtonClickedSound()
	{
		ButtonClickSound.Play ();
	}

	public void playLevelFail()
	{
		LevelFailSound.Play ();
	}

	public void playLevelComplete()
	{
		LevelCompleteSound.Play ();
	}
}
