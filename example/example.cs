// The start: the host's part, which Unity's scene does for the script. It builds the scene (camera, light, ground,
// placeholder prefabs, sounds, particles, skins, blank textures for all art), puts garden on an object, points its
// server setting at this machine (port GARDEN_PORT, default 8080) and runs the player on the commands typed in.
using System;
using System.Linq;
using UnityEngine;

public class example{
	static Transform obj(string name,string tag,bool inscene){
		var g=new GameObject(name){tag=tag};
		g.transform.position=new Vector3(0,-99,0);
		if(!inscene) GameObject.all.Remove(g);
		return g.transform;
	}

	public static garden scene(int port){
		player.reset();
		Camera.main=new GameObject("Main Camera").AddComponent<Camera>();
		Camera.main.transform.position=new Vector3(-2,5,-2);
		Camera.main.transform.rotation=Quaternion.Euler(45,45,0);
		var ground=new GameObject("ground");
		ground.AddComponent<BoxCollider>();
		ground.transform.localScale=new Vector3(41,1,41);
		var g=new GameObject("garden").AddComponent<garden>();
		g.light1=new GameObject("light1");
		g.light1.AddComponent<Light>();
		g.fl=new Transform[540];
		for(var i=0;i<540;i++) if(i<=34||i>=499) g.fl[i]=obj("fl"+i,i<499?"flower":i==500?"no":"obj",i!=500);
		g.blue=obj("blue","plane",false);
		g.red=obj("red","plane",false);
		g.rain=new GameObject("rain"){active=false};
		g.raind=new GameObject("raind"){active=false};
		g.look=new GameObject("look");
		g.target=new GameObject("target");
		foreach(var f in typeof(garden).GetFields()){
			if(f.FieldType==typeof(AudioSource)) f.SetValue(g,new GameObject(f.Name).AddComponent<AudioSource>());
			if(f.FieldType==typeof(ParticleSystem)) f.SetValue(g,new GameObject(f.Name).AddComponent<ParticleSystem>());
			if(f.FieldType==typeof(Texture2D)) f.SetValue(g,new Texture2D{name=f.Name});
			if(f.FieldType==typeof(GUISkin)) f.SetValue(g,new GUISkin());
		}
		g.ic=Enumerable.Range(0,540).Select(i=>new Texture2D{name="ic"+i}).ToArray();
		g.forest.Play();
		g.bee.Play();
		g.url="http://127.0.0.1:"+port+"/gar/gar.php";
		return g;
	}

	public static void Main(){
		scene(int.Parse(Environment.GetEnvironmentVariable("GARDEN_PORT")??"8080"));
		player.run(Console.In);
	}
}
