/*
 * Plays one-shot sound effects and a bubble music track, gated by the saved sfx setting. Each
 * effect gets a fresh child GameObject under the SfxAnchor child, with its own AudioSource, named
 * after the effect and tracked in a list. Click, slide and impact sounds search that list by name
 * and skip playing while one of the same name is still alive; the other effects may overlap.
 * Update destroys finished entries, which frees those names again.
 */
using System.Collections.Generic;
using UnityEngine;

public class SndManager : MonoBehaviour
{
	GameObject sfxAnchor;
	
	public AudioClip sfxSlide;
	public AudioClip sfxClick;
	public AudioClip sfxAlarm;
	public AudioClip sfxExplosion;
	public AudioClip sfxSonar;
	public AudioClip sfxImpact01;
	public AudioClip sfxImpact02;
	public AudioClip sfxImpact03;
	public AudioClip sfxTorpedo;
	public AudioClip sfxDive;
	
	public AudioSource musicBubble;
		
	private List<GameObject> allSfxObj = new List<GameObject>();
	
	private bool isGamePlay;

	
	void Awake()
	{
		// Requires a direct child named SfxAnchor, since playSfx parents every effect under it.
		sfxAnchor = gameObject.transform.FindChild("SfxAnchor").gameObject;
	}
	
	void Start()
	{
		// isGamePlay is set only here, from whether an object named WaterLevel exists.
		if (GameObject.Find("WaterLevel") != null)
		{
			isGamePlay = true;
		}
		else
		{
			isGamePlay = false;
		}
		
		PlayMusicBubble(true);
	}

	public void PlayClickBtnSfx()
	{
		if (SaveSingleton.Instance.sfx == 0)
		{
			return;
		}
        
		string clickSfxName = "click";
		bool clickExist = false;
		
		for(int i=0; i<allSfxObj.Count; i++)
		{
			if (allSfxObj[i].name.Equals(clickSfxName))
			{
				clickExist = true;
				break;
			}
		}
		
		if(!clickExist)
		{
			playSfx(sfxClick, clickSfxName);
		}
	}

	public void PlaySlideBtnSfx(float percent)
	{
		if (SaveSingleton.Instance.sfx == 0)
		{
			return;
		}
		
		string slideSfxName = "slide";
		bool slideExist = false;
		
		for(int i=0; i<allSfxObj.Count; i++)
		{
			if (allSfxObj[i].name.Equals(slideSfxName))
			{
				slideExist = true;
				break;
			}
		}
		
		if(!slideExist)
		{
			// Volume is fixed at 0.05 and pitch rises with percent. Mathf.Lerp clamps its input,
			// so 0 gives 1.0, 0.5 gives 1.25, and 1 or more gives 1.5.
			playSfx(sfxSlide,slideSfxName, 0.05f, Mathf.Lerp(1.0f, 1.5f, percent));
		}
	}

	public void PlayAlarmSfx()
	{
		if (SaveSingleton.Instance.sfx == 0)
		{
			return;
		}
        
		playSfx(sfxAlarm,"alarm");
	}

	public void PlayExplosionSfx()
	{
		if (SaveSingleton.Instance.sfx == 0)
		{
			return;
		}
		
		playSfx(sfxExplosion, "explosion");
	}

	public void PlaySonarSfx()
	{
		if (SaveSingleton.Instance.sfx == 0)
		{
			return;
		}
        
		playSfx(sfxSonar, "sonar");
	}
		
	public void PlayImpactSfx()
	{
		if (SaveSingleton.Instance.sfx == 0)
		{
			return;
		}
        
		string impactSfxName = "impact";
		bool impactExist = false;
		
		for(int i=0; i<allSfxObj.Count; i++)
		{
			if (allSfxObj[i].name.Equals(impactSfxName))
			{
				impactExist = true;
				break;
			}
		}
		
		AudioClip impactClip = sfxImpact01;
		// Integer Random.Range excludes its maximum, giving 1 to 99. Each remainder then occurs 33
		// times, so all three clips are equally likely; for example, 34 picks sfxImpact02.
		int index = Random.Range(1, 100);
		if(index%3 == 0)
		{
			impactClip = sfxImpact01;
		}
		else if(index%3 ==1)
		{
			impactClip = sfxImpact02;
		}
		else if(index%3 ==2)
		{
			impactClip = sfxImpact03;
		}
		
		if(!impactExist)
		{
			playSfx( impactClip, impactSfxName);
		}
	}
	
	public void PlayTorpedoSfx()
	{
		if (SaveSingleton.Instance.sfx == 0)
		{
			return;
		}
        
		playSfx(sfxTorpedo, "torpedo");
	}

	public void PlayDiveSfx()
	{
		if (SaveSingleton.Instance.sfx == 0)
		{
			return;
		}
        
		playSfx(sfxDive, "dive");
	}		

	public void PlayMusicBubble(bool start)
	{
		if(start)
		{
			if (SaveSingleton.Instance.sfx == 1)
			{
				musicBubble.Play();
			}
		}
		else
		{
			musicBubble.Stop();
		}
	}

	// switch bubble music when sfx setting changed.
	public void RefreshThemeMusic(int lvlNum)
	{
		if (SaveSingleton.Instance.sfx == 0)
		{
			PlayMusicBubble(false);
		}
		else
		{
			// Music starts only for sfx value 1; any other nonzero value leaves the track
			// unchanged.
			if (SaveSingleton.Instance.sfx == 1)
			{
				PlayMusicBubble(true);	
			}
		}
	}

	public GameObject playSfx(AudioClip clip, string name, float vol = 1.0f, float pitch=1.0f)
	{
		GameObject newSfx = new GameObject("SfxObject");
		newSfx.transform.parent = sfxAnchor.transform;
		newSfx.name = name;
		AudioSource aS = newSfx.AddComponent<AudioSource>();
		// A panLevel of 0 plays the clip as 2D, so the anchor's position has no effect.
		aS.panLevel = 0.0f;
		aS.volume = vol;
		aS.clip = clip;
		aS.pitch = pitch;
		aS.Play();
		allSfxObj.Add(newSfx);

		return newSfx;
	}
	
	void Update ()
	{	
		for(int i=0; i<allSfxObj.Count; i++)
		{
			// gameObject already destroyed
			if (allSfxObj[i] == null)
			{
				allSfxObj.RemoveAt(i);
				// Breaking after a removal keeps the loop from skipping the shifted next entry. As
				// a result, at most one entry is removed per frame, and the rest wait for later
				// frames.
				break;
			}	

			if(!allSfxObj[i].audio.isPlaying)
			{
				Destroy(allSfxObj[i]);
				allSfxObj.RemoveAt(i);
				break;
			}				
		}
	}
}
