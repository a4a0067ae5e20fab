/*
 * Fits an orthographic camera to an 800 by 480 design area and lets the current page draw GL lines
 * after rendering. Screens taller than the design ratio get a fixed orthographic size, a width
 * capped by maxRatio, a camera shift by clip_width and a CoordinateSystem reinit. Wider screens
 * only get the aspect set.
 */
using UnityEngine;




public class ScreenAdaptation: AdapteInterface
{
	public static float width=800;
	public static float height=480;
	
	
	public static float maxRatio=3f / 5f;
	public static int direction=1;
	
	public static float clip_width=0;
	public static float clip_height=0;
	
	
	public static PageInterface Page;
	
	private   Material lineMaterial;
	public static bool  CanDraw= false;
	public void Adaptation()
	{
		
		
		Camera pCamera=this.gameObject.camera;
		
		float pWidth=width;
		float pHeight=height;
		
		
		float rheight=(float)(Screen.height) / (float)(Screen.width);
		
		// A 1024x768 screen gives rheight 0.75, above 0.6 and above maxRatio. So pWidth = 480 /
		// 0.6 = 800, orthographicSize = 2.4, the aspect is 800/480 and clip_width is 0. A
		// 1920x1080 screen (0.5625) takes the else branch.
		if ((pHeight / pWidth) < rheight)
		{	
			if(rheight > maxRatio)
			{
				pWidth = height / maxRatio;
			}else
			{
				pWidth = (float)Screen.width * height / (float)Screen.height;
			}
			
			pCamera.orthographicSize = pHeight / 100.0f / 2f;
			pCamera.aspect = pWidth / pHeight;
			clip_width = (width - pWidth) / 2 / 100;
			
			CoordinateSystem.Reinit((int)(pWidth),height);
			
			transform.position= new Vector3(transform.position.x-clip_width,transform.position.y,transform.position.z);
			
		}
		else
		{
			pCamera.aspect = pWidth / pHeight;
		}
		
	}
	
	public void init()
	{
		Adaptation();
	
	}
	
	void Start()
	{
	
		// Alpha-blended line material with no depth writes or culling, hidden and never saved.
		lineMaterial= new Material("Shader \"Lines/Colored Blended\" {"+"SubShader { Pass { " +"   BindChannels { Bind \"Color\",color }" +"   Blend SrcAlpha OneMinusSrcAlpha" +"   ZWrite Off Cull Off Fog { Mode Off }" +"} } }");
	
		lineMaterial.hideFlags=HideFlags.HideAndDontSave;
	
		lineMaterial.shader.hideFlags =HideFlags.HideAndDontSave;
	
	}
	
	void OnPostRender () {
		// Draws only while CanDraw is set and Page is one of the four page types checked below.
		if(CanDraw  &&  Page!=null)  {
			
			lineMaterial.SetPass(0);
		
			GL.PushMatrix();
		
			if(Page  is MenuPage)
			{
				(Page as MenuPage).draw();
			}
			else if(Page is MainPage)
			{
				(Page as MainPage).draw();
			}
			else if(Page is OverPage)
			{
				(Page as OverPage).draw();
			}
			else if(Page is HighPage)
			{
				(Page as HighPage).draw();
			}
			
			
			GL.PopMatrix();
		
		}
	}
	

	
	
}
