/*
 * Plays the game's music and sound effects through one AudioSource. Every member is static, so any
 * script can call music, play or volume without a reference. Start fills in the shared source and
 * clips, so these calls need this object's Start to have run first. The object survives scene
 * loads, so one source keeps playing across scenes.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	static AudioClip main_theme,
		snd_slide,
		snd_click,
		snd_tool_hammer,snd_tool_others,
		snd_win,snd_lose,
		snd_jump,
		snd_pop1,snd_pop2,snd_pop3,
		snd_unwrap;
	static AudioSource audioSource;

	void Awake () { DontDestroyOnLoad(this.gameObject); }

	// Use this for initialization
	void Start () 
	{
		audioSource = GetComponent<AudioSource>();

		main_theme = Resources.Load("Audio/main_theme") as AudioClip;
		snd_click = Resources.Load("Audio/click") as AudioClip;
		snd_jump = Resources.Load("Audio/jump") as AudioClip;
		snd_lose = Resources.Load("Audio/lose") as AudioClip;
		snd_pop1 = Resources.Load("Audio/pop1") as AudioClip;
		snd_pop2 = Resources.Load("Audio/pop2") as AudioClip;
		snd_pop3 = Resources.Load("Audio/pop3") as AudioClip;
		snd_slide = Resources.Load("Audio/slide") as AudioClip;
		snd_tool_hammer = Resources.Load("Audio/tool_hammer") as AudioClip;
		snd_tool_others = Resources.Load("Audio/tool_others") as AudioClip;
		snd_unwrap = Resources.Load("Audio/unwrap") as AudioClip;
		snd_win = Resources.Load("Audio/win") as AudioClip;
	}

	public static void music(string command)
	{
		// Asking for "main" while it is already the clip returns early, so the theme does not
		// restart.
		if (command=="main")
		{
			if (audioSource.clip==main_theme)
				return;
			
			audioSource.clip=main_theme;
		}

		// An empty command clears the clip and stops. Any other command, including one not matched
		// above, plays the current clip.
		if (command==string.Empty)
		{
			audioSource.clip=null;
			audioSource.Stop();
		}
		else
		{
			audioSource.Play();
		}
	}

	/// <summary>
	/// Each command is checked on its own, and a name that matches none plays nothing.
	/// </summary>
	public static void play(string command)
	{
		if (command=="click")
		{
			audioSource.PlayOneShot(snd_click,0.8f);
		}

		if (command=="jump")
		{
			audioSource.PlayOneShot(snd_jump);
		}

		if (command=="lose")
		{
			audioSource.PlayOneShot(snd_lose);
		}

		if (command=="slide")
		{
			audioSource.PlayOneShot(snd_slide);
		}

		if (command=="hammer")
		{
			audioSource.PlayOneShot(snd_tool_hammer,0.5f);
		}

		if (command=="others")
		{
			audioSource.PlayOneShot(snd_tool_others);
		}

		if (command=="unwrap")
		{
			audioSource.PlayOneShot(snd_unwrap);
		}

		if (command=="win")
		{
			audioSource.PlayOneShot(snd_win);
		}

		if (command=="pop")
		{
			// Integer Random.Range excludes the top value, giving 0, 1 or 2 for an even pick among
			// the three pops.
			int i = Random.Range(0,3);
			if (i==0) audioSource.PlayOneShot(snd_pop1,0.5f);
			else if (i==1) audioSource.PlayOneShot(snd_pop2,0.5f);
			else if (i==2) audioSource.PlayOneShot(snd_pop3,0.5f);
		}
	}

	public static void volume(float vol)
	{
		audioSource.volume = vol;
	}
}
