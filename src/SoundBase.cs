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
		base.audio.Stop();
		if (this.WaitHash != null)
		{
			this.RemoveEnterFrame();
			this.WaitHash.Clear();
		}
	}
	
	public void Resume()
	{
		base.audio.Play();
	}
	
	public void Mute()
	{
		base.audio.mute = true;
	}
	
	public void UnMute()
	{
		base.audio.mute = false;
	}
	
	public bool CheckSoundById(int SoundId, float WaitTime)
	{
		bool flag = this.WaitHash.ContainsKey(SoundId);
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			SoundUO soundUO = new SoundUO();
			soundUO.id = SoundId;
			soundUO.waitTime = WaitTime;
			soundUO.lastTime = Time.time;
			this.WaitHash.Add(SoundId, soundUO);
			bool flag2 = !this.isRunning();
			if (flag2)
			{
				this.onEnterFrame("updateTime", null);
			}
			result = true;
		}
		return result;
	}
	
	public void updateTime()
	{
		bool flag = this.WaitHash.Count > 0;
		if (flag)
		{
			foreach (DictionaryEntry dictionaryEntry in this.WaitHash)
			{
				SoundUO soundUO = (SoundUO)this.WaitHash[dictionaryEntry.Key];
				bool flag2 = soundUO.lastTime != 0f;
				if (flag2)
				{
					float num = Time.time;
					bool flag3 = num - soundUO.lastTime > soundUO.waitTime;
					if (flag3)
					{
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
