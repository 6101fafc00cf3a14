// Stand-in for the Unity player: the frame loop that runs the scene's scripts, and an input device driven by typed
// commands, one a line. After each command it prints what the last GUI pass drew, one control a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class player{
	public static List<IEnumerator> co=new List<IEnumerator>();

	public static void reset(){GameObject.all.Clear();co.Clear();GUI.drawn.Clear();Time.time=0;Application.quit=false;}

	// An exception in a script is printed and the frame goes on, as in Unity.
	static void call(MonoBehaviour b,string n){
		try{b.GetType().GetMethod(n)?.Invoke(b,null);}
		catch(Exception e){Console.WriteLine(e.InnerException??e);}
	}

	public static void step(IEnumerator e){
		try{if(e.MoveNext()){if(!co.Contains(e)) co.Add(e);}else co.Remove(e);}
		catch(Exception x){Console.WriteLine(x);co.Remove(e);}
	}

	// One frame: Start once, Update, the coroutines that were waiting when the frame began, one OnGUI pass.
	public static void frame(){
		var now=co.ToArray();
		var bs=GameObject.all.Where(g=>g.active).SelectMany(g=>g.parts.OfType<MonoBehaviour>()).ToArray();
		foreach(var b in bs) if(!b.started){b.started=true;call(b,"Start");}
		foreach(var b in bs) call(b,"Update");
		foreach(var e in now) step(e);
		GUI.drawn.Clear();
		foreach(var b in bs) call(b,"OnGUI");
		GUI.click=null;
		Time.time+=Time.deltaTime;
	}

	static void input(bool down,bool up,Vector3 mouse,params Touch[] t){Input.down=down;Input.up=up;Input.mousePosition=mouse;Input.touches=t;}

	// x, y are GUI points (top-left origin); the mouse has its origin bottom-left.
	public static void click(float x,float y){
		var p=new Vector3(x,Screen.height-y,0);
		input(true,false,p);
		GUI.click=new Vector2(x,y);
		frame();
		input(false,true,p);
		frame();
		input(false,false,p);
	}

	// What the last pass drew on the screen, line breaks read as spaces: only that is shown and can be clicked.
	public static (string kind,Rect rect,string text)[] shown(){
		return GUI.drawn.Where(c=>c.rect.x<Screen.width&&c.rect.y<Screen.height&&c.rect.x+c.rect.width>0&&c.rect.y+c.rect.height>0).Select(c=>(c.kind,c.rect,(c.text??"").Replace("\n"," "))).ToArray();
	}

	// A control whose whole text is the label comes before one whose text only starts with it.
	public static bool click(string label){
		var cs=shown();
		foreach(var c in cs.Where(c=>c.text==label).Concat(cs.Where(c=>c.text.StartsWith(label)))){click(c.rect.x+c.rect.width/2,c.rect.y+c.rect.height/2);return true;}
		Console.WriteLine("nothing drawn starts with "+label);
		return false;
	}

	public static void drag(float x1,float y1,float x2,float y2){
		var p=new Vector3();
		for(var i=0;i<=10;i++){
			p=new Vector3(x1+(x2-x1)*i/10,Screen.height-y1-(y2-y1)*i/10,0);
			input(i==0,false,p,new Touch{phase=i==0?TouchPhase.Began:TouchPhase.Moved,position=p});
			if(i==0) GUI.click=new Vector2(x1,y1);
			frame();
		}
		input(false,true,p);
		frame();
		input(false,false,p);
	}

	public static void pinch(float d1,float d2){
		for(var i=0;i<=10;i++){
			var d=d1+(d2-d1)*i/10;
			var ph=i==0?TouchPhase.Began:TouchPhase.Moved;
			input(false,false,Input.mousePosition,new Touch{phase=ph,position=new Vector2(Screen.width/2-d/2,Screen.height/2)},new Touch{phase=ph,position=new Vector2(Screen.width/2+d/2,Screen.height/2)});
			frame();
		}
		input(false,false,Input.mousePosition);
		frame();
	}

	public static void type(string text){
		if(iPhoneKeyboard.open!=null){iPhoneKeyboard.open.done=true;iPhoneKeyboard.open.text=text;}
		frame();
		frame();
	}

	public static void wait(float s){for(var i=0;i<s*30;i++) frame();}

	static string f(float v){return v.ToString("0.##",CultureInfo.InvariantCulture);}

	public static void scene(){
		// Many objects of one name and tag, such as the border blocks, are counted on one line.
		foreach(var k in GameObject.all.Where(g=>g.active&&g.name.Contains("(Clone)")).GroupBy(g=>g.name+" "+g.tag)){
			if(k.Count()>8){Console.WriteLine(k.Key+" x"+k.Count());continue;}
			foreach(var g in k){
				var p=g.transform.position;var s=g.transform.localScale;
				Console.WriteLine(k.Key+" ("+f(p.x)+","+f(p.y)+","+f(p.z)+") scale "+f(s.x));
			}
		}
		var cam=Camera.main;
		Console.WriteLine("camera ("+f(cam.transform.position.x)+","+f(cam.transform.position.y)+","+f(cam.transform.position.z)+") "+(cam.orthographic?"orthographic size "+f(cam.orthographicSize):"perspective"));
		foreach(var g in GameObject.all) foreach(var c in g.parts){
			if(c is AudioSource a&&a.isPlaying) Console.WriteLine("sound "+g.name+" volume "+f(a.volume));
			if(c is Light li) Console.WriteLine("light "+g.name+" intensity "+f(li.intensity));
			if(c is ParticleSystem ps&&ps.isPlaying) Console.WriteLine("particles "+g.name+" rate "+f(ps.emissionRate));
		}
	}

	public static void show(){
		foreach(var c in shown()) Console.WriteLine(c.kind+" "+f(c.rect.x)+" "+f(c.rect.y)+" "+f(c.rect.width)+" "+f(c.rect.height)+" "+c.text);
		Console.WriteLine("--- time "+f(Time.time));
	}

	public static void run(TextReader r){
		frame();
		show();
		string l;
		while(!Application.quit&&(l=r.ReadLine())!=null){
			var a=l.Trim().Split(' ',StringSplitOptions.RemoveEmptyEntries);
			if(a.Length==0) continue;
			var rest=l.Trim().Substring(a[0].Length).Trim();
			var n=a.Skip(1).Select(x=>float.TryParse(x,NumberStyles.Float,CultureInfo.InvariantCulture,out var v)?v:float.NaN).ToArray();
			try{
				if(a[0]=="quit") return;
				else if(a[0]=="click"&&n.Length==2&&!n.Any(float.IsNaN)) click(n[0],n[1]);
				else if(a[0]=="click") click(rest);
				else if(a[0]=="drag") drag(n[0],n[1],n[2],n[3]);
				else if(a[0]=="pinch") pinch(n[0],n[1]);
				else if(a[0]=="type") type(rest);
				else if(a[0]=="wait") wait(n[0]);
				else if(a[0]=="scene") scene();
				else Console.WriteLine("commands: click LABEL | click X Y | drag X1 Y1 X2 Y2 | pinch D1 D2 | type TEXT | wait S | scene | quit");
			}catch(Exception e){Console.WriteLine(e.Message);}
			show();
		}
	}
}
