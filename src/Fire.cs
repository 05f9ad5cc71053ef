/*
 * create builds a GameObject with both Fire and Ennemi1. On its first Start, Fire builds static
 * fire (6 frames) and ash (5 frames) animations from the fire atlas, each frame a quad mesh shared
 * by every instance. Start then adds a mesh filter and renderer if needed, starts the fire
 * animation and links itself to Ennemi1 through mAnim and setEnnemi. Update steps through the
 * current frame set, swapping the shared mesh.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
	public bool isAshes;
	
	private float nextFrame;
	private int frameCount;
	private Frame[] frames;
	private int frame;
	private MeshFilter mf;
	private MeshRenderer mr;
	/// <summary>
	/// init is static, so only the first Start builds the meshes and material setup, and every
	/// later instance reuses them.
	/// </summary>
	private static bool init;
	private static Anim animFire;
	private static Anim animAsh;
	private static Material material;
	
	public static Fire create () {				
		GameObject a = new GameObject("Fire");
		Fire f = a.AddComponent<Fire> ();
		a.AddComponent<Ennemi1>();
		return f;		
	}
	
	public void Start()
	{			
		if(!init){
			init = true;		
			UIAtlas atlas = GameManager.Instance.AtlasFire;
			Texture2D texture = (Texture2D)atlas.texture;							
			material = atlas.spriteMaterial;
			material.SetTexture("_MainTex", texture);						
			animFire = new Anim();
			animFire.frames = new Frame[6];
			for (int i = 1; i <= animFire.frames.Length; i++) {
				// Fire frames use the atlas sprites "Flamme01" to "Flamme06" with a vertical
				// offset of 20; ash frames below use an offset of 15.
				animFire.frames [i-1] = new Frame (atlas.GetSprite ("Flamme0" + i), 20);
			}		
			animAsh = new Anim();
			animAsh.frames = new Frame[5];
			for (int i = 1; i <= animAsh.frames.Length; i++) {
				animAsh.frames [i-1] = new Frame (atlas.GetSprite ("Cendre0" + i), 15);
			}
		}
		
		mf = gameObject.GetComponent<MeshFilter>();
		if(mf == null){
			mf = gameObject.AddComponent<MeshFilter>();
		}
		
		mr = gameObject.GetComponent<MeshRenderer>();
		if(mr == null){
			mr = gameObject.AddComponent<MeshRenderer>();
		}		
		
		mr.sharedMaterial = material;
		
		SetFire();
		
		Ennemi1 test = GetComponent<Ennemi1> ();
		test.mAnim = this;
		test.setEnnemi(transform.localPosition);
	}		
	
	public void SetAsh(){
		frameCount = animAsh.frames.Length;
		// A random start frame and a delay of up to 0.08 seconds keep instances out of step.
		nextFrame = Random.value * 0.08f;
		frame = Random.Range(0, animAsh.frames.Length);
		frames = animAsh.frames;
		Frame fra = frames[frame];
		mf.sharedMesh = fra.mesh;				

		isAshes = true;
	}
	
	public void SetFire(){
		frameCount = animFire.frames.Length;
		nextFrame = Random.value * 0.08f;
		frame = Random.Range(0, animFire.frames.Length);
		frames = animFire.frames;
		Frame fra = frames[frame];
		mf.sharedMesh = fra.mesh;		

		isAshes = false;
	}
	
	private void Update ()
	{		
		nextFrame -= Time.deltaTime;
		if(nextFrame <= 0){
			// The frame index wraps after the last frame; with six fire frames, 5 becomes 0.
			frame = (frame+=1)%frameCount;
			Frame fra = frames[frame];
			mf.sharedMesh = fra.mesh;		
			nextFrame = fra.time;
		}
	}
	
	/// <summary>
	/// Builds a quad centred on the origin and shifted up by OfsY. Its size is the sprite's inner
	/// rect divided by 1.5, so a 60 by 45 sprite gives 40 by 30. w and h stay 0, so the inner size
	/// is always used.
	/// </summary>
	private static Mesh createMesh(UIAtlas.Sprite u, float OfsY) {				
			
		Texture a = material.mainTexture;
					
		int w = 0;
		int h = 0;
			
		float x0 = 0, x1 = 0, y0 = 0, y1 = 0;
		float fw = 0, fh = 0, uvX1 = 0, uvY1 = 0;
			
		int _w = (int)u.inner.width;
		int _h = (int)u.inner.height;
			
		// Choose the final sprite size
		int fullWidth = _w;
		int fullHeight = _h;
		
		int x = (int)u.inner.x;		
		int y = (int)u.inner.y;
			
		fw = (float)x/(float)a.width;
		// v is 1 minus the pixel y over the texture height, which flips the atlas y axis.
		fh = 1f - (float)y/(float)a.height;
		uvX1 = (float)(x+fullWidth)/(float)a.width;
		uvY1 = 1f -(float)(y+fullHeight)/(float)a.height;
		
		fullWidth = (int)((w > 0 ? w : fullWidth) / 1.5F);
		fullHeight = (int)((h > 0 ? h : fullHeight) / 1.5F);
		
		Mesh m = new Mesh();
		// The integer shift halves with truncation: width 41 gives a half-width of 20.
		float hw = fullWidth >> 1;
		x0 = -hw;
		x1 = hw;
		float hh = fullHeight >> 1;
		y0 = -hh;
		y1 = hh;
		
		m.vertices = new Vector3[] {
	            new Vector3(x0, y1+OfsY),
	            new Vector3(x1, y1+OfsY),
	            new Vector3(x1, y0+OfsY),
	            new Vector3(x0, y0+OfsY),
	        };
		
		m.normals = new Vector3[] {
			    new Vector3(0,0,1),
			    new Vector3(0,0,1),
			    new Vector3(0,0,1),
			    new Vector3(0,0,1),
			};
		
		m.uv = new Vector2[]{
			    new Vector2(fw, fh),
			    new Vector2(uvX1, fh),
			    new Vector2(uvX1, uvY1),
			    new Vector2(fw, uvY1),
		};
		
		m.triangles = new int[] { 
				0, 1, 2, 
				2, 3, 0, 
			};
		
		m.RecalculateBounds();
		m.Optimize();
 		
		return m;
	}
	
	class Anim {
		public Frame[] frames;
	}
	
	class Frame {
		public Mesh mesh;
		public float time;
		/// <summary>
		/// time is fixed at 0.08 seconds for every frame whatever sprite is passed.
		/// </summary>
		public Frame(UIAtlas.Sprite sp, int OfsY){
			mesh = createMesh(sp, OfsY);						
			time = 0.08f;
		}
	}
}
