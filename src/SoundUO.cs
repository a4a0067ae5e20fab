/// <summary>
/// Throttle entry: sound id, time it was recorded and how long repeats stay blocked.
/// </summary>
public class SoundUO
{
	public SoundUO()
	{
	}
	
	public int id;
	public float lastTime;
	public float waitTime;
}
