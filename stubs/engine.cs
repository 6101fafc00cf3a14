// Stand-in for the Unity engine (namespace UnityEngine): only the members that the garden script calls, doing the
// real work in memory: a scene of objects, vector maths, the camera and a ground for Physics, input, an immediate-mode
// GUI that records what it draws, PlayerPrefs kept in a file, WWW posting over HTTP.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine{

public class Object{
	public virtual string name{get;set;}
	/// <summary>
	/// Unlike Unity, which copies every component, the clone gets only the name with (Clone), the
	/// tag and the transform values, so it has no BoxCollider, Light or other part.
	/// </summary>
	public static T Instantiate<T>(T original,Vector3 position,Quaternion rotation) where T:Object{
		var o=original as GameObject??((Component)(Object)original).gameObject;
		var c=new GameObject(o.name+"(Clone)"){tag=o.tag};
		c.transform.position=position;
		c.transform.rotation=rotation;
		c.transform.localScale=o.transform.localScale;
		return (T)(Object)(original is GameObject?c:c.transform);
	}
	/// <summary>
	/// Unity destroys at the end of the frame and also removes a component passed to it; here a
	/// GameObject leaves the list at once and anything else is ignored.
	/// </summary>
	public static void Destroy(Object o){if(o is GameObject g) GameObject.all.Remove(g);}
}

public class GameObject:Object{
	public static List<GameObject> all=new List<GameObject>();
	public string tag="Untagged";
	public bool active=true;
	public List<Component> parts=new List<Component>();
	public Transform transform;
	public GameObject(string name){this.name=name;transform=AddComponent<Transform>();all.Add(this);}
	public T AddComponent<T>() where T:Component,new(){var c=new T{gameObject=this};parts.Add(c);return c;}
	public T GetComponent<T>() where T:Component{return parts.OfType<T>().FirstOrDefault();}
	public Light light{get{return GetComponent<Light>();}}
	/// <summary>
	/// Only this object's flag changes; Unity's also sets the children.
	/// </summary>
	public void SetActiveRecursively(bool a){active=a;}
	public static GameObject Find(string n){return all.FirstOrDefault(g=>g.active&&g.name==n);}
	/// <summary>
	/// An undefined tag gives an empty array here, where Unity throws.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTag(string t){return all.Where(g=>g.active&&g.tag==t).ToArray();}
}

public class Component:Object{
	public GameObject gameObject;
	public Transform transform{get{return gameObject.transform;}}
	public override string name{get{return gameObject.name;}set{gameObject.name=value;}}
}

public class Transform:Component{
	public Vector3 position,localScale=new Vector3(1,1,1);
	public Quaternion rotation=Quaternion.Euler(0,0,0);
	public void LookAt(Transform t){
		var d=t.position-position;
		rotation=Quaternion.Euler((float)(-Math.Atan2(d.y,Math.Sqrt(d.x*d.x+d.z*d.z))*180/Math.PI),(float)(Math.Atan2(d.x,d.z)*180/Math.PI),0);
	}
}

public class MonoBehaviour:Component{
	public bool started;
	public static void print(object m){Console.WriteLine(m);}
	public void StartCoroutine(IEnumerator e){player.step(e);}
}

public class Light:Component{public float intensity=1;}
public class BoxCollider:Component{}
public class AudioSource:Component{
	public float volume=1;
	public bool isPlaying;
	public void Play(){isPlaying=true;}
	public void Stop(){isPlaying=false;}
}
public class ParticleSystem:Component{
	public float emissionRate;
	public bool isPlaying;
	public void Play(){isPlaying=true;}
	public void Stop(){isPlaying=false;}
}
public class Texture:Object{}
public class Texture2D:Texture{}
public class GUIStyle{public int fontSize;}
public class GUISkin{public GUIStyle label=new GUIStyle(),button=new GUIStyle(),box=new GUIStyle();}

public struct Vector2{
	public float x,y;
	public Vector2(float x,float y){this.x=x;this.y=y;}
	public static float Distance(Vector2 a,Vector2 b){return (float)Math.Sqrt((a.x-b.x)*(a.x-b.x)+(a.y-b.y)*(a.y-b.y));}
	public static implicit operator Vector2(Vector3 v){return new Vector2(v.x,v.y);}
}

public struct Vector3{
	public float x,y,z;
	public Vector3(float x,float y,float z){this.x=x;this.y=y;this.z=z;}
	public static Vector3 operator+(Vector3 a,Vector3 b){return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z);}
	public static Vector3 operator-(Vector3 a,Vector3 b){return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z);}
	public static Vector3 operator*(Vector3 a,float f){return new Vector3(a.x*f,a.y*f,a.z*f);}
	public static float Dot(Vector3 a,Vector3 b){return a.x*b.x+a.y*b.y+a.z*b.z;}
	public static Vector3 Cross(Vector3 a,Vector3 b){return new Vector3(a.y*b.z-a.z*b.y,a.z*b.x-a.x*b.z,a.x*b.y-a.y*b.x);}
	public Vector3 normalized{get{return this*(1/(float)Math.Sqrt(Dot(this,this)));}}
	public static Vector3 Lerp(Vector3 a,Vector3 b,float t){return a+(b-a)*Math.Clamp(t,0,1);}
}

public struct Quaternion{
	public float x,y,z,w;
	public Quaternion(float x,float y,float z,float w){this.x=x;this.y=y;this.z=z;this.w=w;}
	static Quaternion axis(float d,int i){
		var s=(float)Math.Sin(d*Math.PI/360);
		return new Quaternion(i==0?s:0,i==1?s:0,i==2?s:0,(float)Math.Cos(d*Math.PI/360));
	}
	// Unity's order: z first, then x, then y.
	public static Quaternion Euler(float x,float y,float z){return axis(y,1)*axis(x,0)*axis(z,2);}
	public static Quaternion operator*(Quaternion a,Quaternion b){
		return new Quaternion(a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y,a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w,a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
	}
	public static Vector3 operator*(Quaternion q,Vector3 v){
		var u=new Vector3(q.x,q.y,q.z);
		var t=Vector3.Cross(u,v)*2;
		return v+t*q.w+Vector3.Cross(u,t);
	}
}

public struct Rect{
	public float x,y,width,height;
	public Rect(float x,float y,float w,float h){this.x=x;this.y=y;width=w;height=h;}
	public bool Contains(Vector2 p){return p.x>=x&&p.x<x+width&&p.y>=y&&p.y<y+height;}
}

public struct Ray{
	public Vector3 origin,direction;
	public Ray(Vector3 o,Vector3 d){origin=o;direction=d;}
}
public struct RaycastHit{public Vector3 point;}

public static class Mathf{
	public static float Sin(float f){return (float)Math.Sin(f);}
	public static float Abs(float f){return Math.Abs(f);}
	public static int Abs(int i){return Math.Abs(i);}
	public static float Round(float f){return (float)Math.Round(f);}
	public static int RoundToInt(float f){return (int)Math.Round(f);}
	public static int FloorToInt(float f){return (int)Math.Floor(f);}
	public static float Pow(float f,float p){return (float)Math.Pow(f,p);}
}

public static class Random{
	static System.Random r=new System.Random();
	public static int Range(int a,int b){return a<b?r.Next(a,b):a;}
	public static float Range(float a,float b){return a+(float)r.NextDouble()*(b-a);}
}

/// <summary>
/// deltaTime is fixed here; in Unity it is the measured length of the last frame.
/// </summary>
public static class Time{public static float time,deltaTime=1/30f;}
public static class Screen{public static int width=960,height=640;}

public class Camera:Component{
	public static Camera main;
	public bool orthographic=true;
	public float orthographicSize=5,nearClipPlane=0.3f,fieldOfView=60;
	Vector3 ax(float x,float y,float z){return transform.rotation*new Vector3(x,y,z);}
	// World units a pixel: the view is 2 * orthographicSize high, or 2 * tan(fov / 2) at distance 1.
	float k(){return (orthographic?2*orthographicSize:2*(float)Math.Tan(fieldOfView*Math.PI/360))/Screen.height;}
	public Ray ScreenPointToRay(Vector3 p){
		var d=ax((p.x-Screen.width/2f)*k(),(p.y-Screen.height/2f)*k(),0);
		return orthographic?new Ray(transform.position+d,ax(0,0,1)):new Ray(transform.position,(ax(0,0,1)+d).normalized);
	}
	public Vector3 WorldToScreenPoint(Vector3 w){
		var d=w-transform.position;
		var z=Vector3.Dot(d,ax(0,0,1));
		var s=orthographic?k():k()*z;
		return new Vector3(Vector3.Dot(d,ax(1,0,0))/s+Screen.width/2f,Vector3.Dot(d,ax(0,1,0))/s+Screen.height/2f,z);
	}
}

public static class Physics{
	// Hits the top of any active object with a BoxCollider: a square at its y, as wide as its scale.
	public static bool Raycast(Ray r,out RaycastHit hit,float distance){
		hit=new RaycastHit();
		foreach(var g in GameObject.all.Where(g=>g.active&&g.GetComponent<BoxCollider>()!=null)){
			var t=(g.transform.position.y-r.origin.y)/r.direction.y;
			var p=r.origin+r.direction*t;
			var c=g.transform.position-p;
			if(t>=0&&t<=distance&&Math.Abs(c.x)<=g.transform.localScale.x/2&&Math.Abs(c.z)<=g.transform.localScale.z/2){hit.point=p;return true;}
		}
		return false;
	}
}

public enum TouchPhase{Began,Moved,Stationary,Ended,Canceled}
public struct Touch{public TouchPhase phase;public Vector2 position;}

public static class Input{
	public static bool down,up;
	public static Vector3 mousePosition;
	public static Touch[] touches=new Touch[0];
	/// <summary>
	/// The button name and mouse index are ignored, as both read the shared flags; Unity checks the
	/// named button.
	/// </summary>
	public static bool GetButtonDown(string b){return down;}
	public static bool GetMouseButtonUp(int b){return up;}
	public static int touchCount{get{return touches.Length;}}
	public static Touch GetTouch(int i){return touches[i];}
}

public static class GUI{
	public static GUISkin skin;
	// What the pass drew, and the click of this frame (top-left origin).
	public static List<(string kind,Rect rect,string text)> drawn=new List<(string,Rect,string)>();
	public static Vector2? click;
	// The first control whose rect holds the click takes it.
	static Vector2? take(Rect r){
		var c=click;
		if(c==null||!r.Contains(c.Value)) return null;
		click=null;
		return c;
	}
	public static bool Button(Rect r,string text){drawn.Add(("Button",r,text));return take(r)!=null;}
	public static void Label(Rect r,string text){drawn.Add(("Label",r,text));}
	public static void Label(Rect r,Texture t){drawn.Add(("Label",r,t?.name));}
	public static void Box(Rect r,string text){drawn.Add(("Box",r,text));}
	public static void DrawTexture(Rect r,Texture t){drawn.Add(("Texture",r,t?.name));}
	public static float HorizontalSlider(Rect r,float v,float a,float b){
		var c=take(r);
		if(c!=null) v=a+(b-a)*(c.Value.x-r.x)/r.width;
		drawn.Add(("Slider",r,v.ToString("0.00",CultureInfo.InvariantCulture)));
		return v;
	}
}

/// <summary>
/// Unity keeps prefs in platform storage and writes them on Save or quit; here every change
/// rewrites a tab-separated text file.
/// </summary>
public static class PlayerPrefs{
	static string f="prefs.txt";
	static Dictionary<string,string> d;
	public static string file{get{return f;}set{f=value;d=null;}}
	static Dictionary<string,string> all(){
		if(d==null){
			d=new Dictionary<string,string>();
			if(File.Exists(f)) foreach(var l in File.ReadAllLines(f)) d[l.Split('\t')[0]]=l.Substring(l.IndexOf('\t')+1);
		}
		return d;
	}
	public static string GetString(string k){return all().TryGetValue(k,out var v)?v:"";}
	// The file is written only when a value changes: the settings screen sets "r" every frame while it is open.
	public static void SetString(string k,string v){
		if(GetString(k)==v&&d.ContainsKey(k)) return;
		d[k]=v;
		File.WriteAllLines(f,d.Select(p=>p.Key+"\t"+p.Value));
	}
	public static float GetFloat(string k,float def=0){var v=GetString(k);return v==""?def:float.Parse(v,CultureInfo.InvariantCulture);}
	public static void SetFloat(string k,float v){SetString(k,v.ToString(CultureInfo.InvariantCulture));}
}

public class WWWForm{
	public List<KeyValuePair<string,string>> fields=new List<KeyValuePair<string,string>>();
	public void AddField(string k,string v){fields.Add(new KeyValuePair<string,string>(k,v));}
	public void AddField(string k,int v){AddField(k,v.ToString());}
}

// Posts at once and waits for the answer, so a coroutine that yields it finds it done in the next frame.
public class WWW{
	static HttpClient http=new HttpClient();
	public string text="",error;
	public WWW(string url,WWWForm form){
		// An HTTP error status still lands in text with error left null, whereas Unity's WWW
		// reports it in error.
		try{text=http.PostAsync(url,new FormUrlEncodedContent(form.fields)).Result.Content.ReadAsStringAsync().Result;}
		catch(Exception e){error=e.Message;}
	}
}

public static class SystemInfo{
	/// <summary>
	/// Unity reads a hardware identifier; this reads DEVICE_ID, falling back to the machine name.
	/// </summary>
	public static string deviceUniqueIdentifier{get{return Environment.GetEnvironmentVariable("DEVICE_ID")??Environment.MachineName;}}
}

public enum SystemLanguage{English,Japanese}

public static class Application{
	public static bool quit;
	public static SystemLanguage systemLanguage{get{return (Environment.GetEnvironmentVariable("LANG")??"").StartsWith("ja")?SystemLanguage.Japanese:SystemLanguage.English;}}
	public static void Quit(){quit=true;}
}

public class iPhoneKeyboard{
	public static iPhoneKeyboard open;
	public bool done;
	public string text;
	public static iPhoneKeyboard Open(string t){return open=new iPhoneKeyboard{text=t};}
}
}
