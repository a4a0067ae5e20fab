/// <summary>
/// Pairs a state string with an integer type, both set by the constructor.
/// </summary>
public class UpdateEvent {
	public int type = 0;
	public string state = "";

	public UpdateEvent(string state, int type)
	{
		this.type = type;
		this.state = state;
	}
}
