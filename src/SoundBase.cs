/*
 * Audio wrapper that throttles repeats by id. CheckSoundById records an id with its time and wait
 * and starts updateTime each frame; while the id stays recorded, further checks return false.
 * updateTime drops expired entries and stops once none remain. Pause also clears all entries.
 */
using System.Collections;
using UnityEngine;

public class SoundBase : Sprite
{
	
	private Hashtable WaitHash;
	
	private void Start()
	{
		this.DalayTime = 0.02f;
		this.WaitHash = new Hashtable();
	}
	
	public void Pause()
	{
		audio.Stop();
		if (this.WaitHash != null)
		{
			this.RemoveEnterFrame();
			this.WaitHash.Clear();
		}
	}
	
	public void Resume()
	{
		audio.Play();
	}
	
	public void Mute()
	{
		audio.mute = true;
	}
	
	public void UnMute()
	{
		audio.mute = false;
	}
	
	public bool CheckSoundById(int SoundId, float WaitTime)
	{
		if (this.WaitHash.ContainsKey(SoundId))
		{
			return false;
		}
		else
		{
			SoundUO soundUO = new SoundUO();
			soundUO.id = SoundId;
			soundUO.waitTime = WaitTime;
			soundUO.lastTime = Time.time;
			this.WaitHash.Add(SoundId, soundUO);
			if (!this.isRunning())
			{
				this.onEnterFrame("updateTime", null);
			}
			return true;
		}
	}
	
	public void updateTime()
	{
		if (this.WaitHash.Count > 0)
		{
			foreach (DictionaryEntry dictionaryEntry in this.WaitHash)
			{
				SoundUO soundUO = (SoundUO)this.WaitHash[dictionaryEntry.Key];
				if (soundUO.lastTime != 0f)
				{
					if (Time.time - soundUO.lastTime > soundUO.waitTime)
					{
						// Removing an entry during the foreach would break the enumeration, so at
						// most one expired entry is removed per frame.
						this.WaitHash.Remove(dictionaryEntry.Key);
						break;
						
					}
				}
			}
		}
		else
		{
			this.RemoveEnterFrame();
		}
	}
}
