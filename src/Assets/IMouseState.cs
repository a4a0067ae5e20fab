public class IMouseState {
	public static int MOUSEUP = 0;
	public static int MOUSEDOWN = 1;
	public static int MOUSEMOVE = 2;
	
	public static int MouseState = MOUSEUP;
}
