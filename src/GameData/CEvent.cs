/// <summary>
/// Carries one object payload, in its public data field, to listeners.
/// </summary>
public class CEvent {
	public object data;

	public CEvent(object data) {
		this.data = data;
	}
}
