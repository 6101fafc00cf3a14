/*
 * Places and removes garden items on a 41-by-41 grid, where world coordinates from -20 to 20 map
 * to array indices by adding 20. flm reads a footprint string for the selected item, writes each
 * covered cell into the shared grids m, ag, di and lo, and calls place to spawn the models. The
 * same footprint also drives the blinking preview and its blue or red cell markers. Several
 * helpers read fields one at a time from the shared string s, and the rest handle quest rewards,
 * the camera tour and yield values.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class garden : MonoBehaviour{

/// <summary>
/// Looked up by flt to choose the footprint; it is not serialized, so it must be filled at run
/// time.
/// </summary>
[System.NonSerialized]
public static UnityScript.Lang.Array pre;

// [	CUSTOM FUNCTIONS  ]	////////////////////////////////////////////////	

public virtual void flm (float x, float z) {

	clearp();

	// Each character after the leading "0" is one more cell, and fwd is called once per character.
	fig = "0";

	if (Equals(pre[flt],"tablew")) {fig = "0FRRFRFRF";}
	if (Equals(pre[flt],"well") || Equals(pre[flt],"wagon") || Equals(pre[flt],"brunnen1") || Equals(pre[flt],"brunnen2")) {fig = "0FRR";}
	if (Equals(pre[flt],"bench") || Equals(pre[flt],"bench2")) {fig = "0FF";}
	if (Equals(pre[flt],"rosearch")) {fig = "0FFFF";}
	if (Equals(pre[flt],"table")) {fig = "0LLFLL";}
	if (Equals(pre[flt],"mill")) {fig = "0FFFFLFFFLFFFLFFLFFLFLFLL";}
	if (Equals(pre[flt],"house2") || Equals(pre[flt],"house2a")) {fig = "0FFFFFFFFFRFFFRFFFFFFFFRFFRFFFFFFFRFRFFFFFFRRFFFFF";}
	if (Equals(pre[flt],"fountain")) {fig = "0FRRFRFRF";}
	
	mx = Mathf.RoundToInt(x);
	mz = Mathf.RoundToInt(z);

// When done is above zero, the footprint is committed to the grid.
if (done>0) {
	
	backx = Mathf.Round(backx);
	backz = Mathf.Round(backz);

	d = d2;
	for(var i=0;i<fig.Length;i++) {
	print("flm:"+i+","+flt);

	fwd (i);

	m[mx+20,mz+20] = flt;

		// A new planting starts at age 0 and its timer ends kt*36 seconds from now, so kt=2 gives
		// 72 seconds; every other case is stored as age 99.
		if (sel<=0 && kt[flt]>0.001) {ag[mx+20,mz+20] = 0;ft[mx+20,mz+20] = Time.time+kt[m[mx+20,mz+20]]*36;}
		else {ag[mx+20,mz+20] = 99;}

	di[mx+20,mz+20] = d2;

	// Items at 500 or above tag every cell with two characters of al taken at the anchor cell,
	// which groups the cells so del can clear them together.
	if (flt<500) {lo[mx+20,mz+20] = "";} else{
	if (done==1) {lo[mx+20,mz+20] = al.Substring(mx2+20,1)+al.Substring(mz2+20,1);}
	else         {lo[mx+20,mz+20] = al.Substring((int)(backx+20),1)+al.Substring((int)(backz+20),1);}}
	place();

	}

	}
	
	if (flt==0){return;}

	// A coordinate of 99 or more only moves the prefab without drawing any markers.
	if(x>=99 || z>=99) {

	var pos = fl[flt].transform.position;
	pos.x = mx;
	fl[flt].transform.position = pos;

	pos = fl[flt].transform.position;
	pos.z = mz;
	fl[flt].transform.position = pos;

	}
    else {

    can = 1;

	if (flt==0) {d=di[mx+20,mz+20];}

	for(var b=0;b<fig.Length;b++){fwd (b);}
  
    // y keeps the value that the first fwd pass left in can, and that value picks blue or red for
    // every marker.
    var y=can;
  
	d=d2;

	mx = Mathf.RoundToInt(x);
	mz = Mathf.RoundToInt(z);

	if (flt==0) {d=di[mx+20,mz+20];}/// Rotate

	var pos = fl[flt].transform.position;
	pos.y = 0;
	fl[flt].transform.position = pos;

	// This lifts the preview to y=99 in alternate seconds, so it blinks.
	if (Time.time%2>=1 ) {pos.y = 99;}
	else                 {pos.y = 0;}

	pos.x = mx;
	pos.z = mz;
	fl[flt].transform.position = pos;
	fl[flt].transform.rotation = Quaternion.Euler(0, d*90, 0);

	for(var b3=0;b3<fig.Length;b3++){fwd (b3);

		if (y==1) {Object.Instantiate(blue,new Vector3(mx,0.01f,mz),blue.transform.rotation);}
		else {Object.Instantiate(red,new Vector3(mx,0.01f,mz),red.transform.rotation);}

	}
  
	// The cursor and direction are put back to the raw pointer position, because the fwd passes
	// moved them.
	mx = Mathf.RoundToInt(x);mxf = x;
	mz = Mathf.RoundToInt(z);mzf = z;
	d=d2;

	}

}

public virtual void place () {
	var b = flt;
	
	if (b<500) {
	
		// The scale follows age: age 0 gives 0.5, age 50 gives 1.0 and age 99 gives 1.49.
		var ch = (ag[mx+20,mz+20]+50)/100f;
		// Cells younger than 50 show fl[0] in place of their own model.
		if (ag[mx+20,mz+20]<50) {b=0;}
		fl[b].transform.localScale = new Vector3(ch,ch,ch);
		fl[b].name = "Flower_"+mx+"_"+mz;
		if (ini==0) {Object.Instantiate(fl[b],new Vector3(mx,0,mz),fl[b].transform.rotation);} else                  {Object.Instantiate(fl[b],new Vector3(mx,0,mz),Quaternion.Euler(0, di[mx+20,mz+20]*90, 0 ));}
	}
	
	if (b>500) {
		if (ag[mx+20,mz+20]<50) {b=499;}
		fl[b].name = "Flower_"+mx+"_"+mz;
		// A multi-cell item is spawned only on the cell whose lo code matches its own coordinates,
		// so it appears once; young cells show fl[499].
		if (ag[mx+20,mz+20]<50 || (lo[mx+20,mz+20].Substring(0,1)==al.Substring(mx+20,1) && lo[mx+20,mz+20].Substring(1,1) == al.Substring(mz+20,1)) ) {Object.Instantiate(fl[b],new Vector3(mx,0,mz),Quaternion.Euler(0,di[mx+20,mz+20]*90,0));}
	}

}

public virtual void del (int xx,int zz) {

if (m[xx+20,zz+20]>500) {
	
	var s3 = lo[xx+20,zz+20];
	
	// This clears every grid cell that shares the removed item's non-empty lo code.
	for (var i2=0;i2<=40;i2++) {for (var b2=0;b2<=40;b2++) {
	
	if (s3!="" && lo[b2,i2]==s3) {
	
		m[b2,i2] = 0;
		di[b2,i2] = 0;
		ag[b2,i2] = 0;
		lo[b2,i2] = "";

	}}}
}

m[xx+20,zz+20] = 0;

GameObject[] obj;

obj = GameObject.FindGameObjectsWithTag("flower");

// Only clones standing exactly at xx,zz are destroyed, so the prefab templates are kept.
for (var b2=0;b2<obj.Length;b2++) {if (obj[b2].name.IndexOf("Clone")>=0) {if (obj[b2].transform.position.x==xx) {if (obj[b2].transform.position.z==zz) {Object.Destroy(obj[b2]); };}}}

obj = GameObject.FindGameObjectsWithTag("obj");

for (var b3=0;b3<obj.Length;b3++) {if (obj[b3].name.IndexOf("Clone")>=0) {if (obj[b3].transform.position.x==xx) {if (obj[b3].transform.position.z==zz) {Object.Destroy(obj[b3]); };}}}

obj = GameObject.FindGameObjectsWithTag("other");

for (var b4=0;b4<obj.Length;b4++) {if (obj[b4].name.IndexOf("Clone")>=0) {if (obj[b4].transform.position.x==xx) {if (obj[b4].transform.position.z==zz) {Object.Destroy(obj[b4]); };}}}

}

public virtual void movieset () {

	lt = Time.time;
	var x = Random.Range(-max,max);
	var z = max;

	// Random.Range(0,9) returns 0 to 8, so each flip happens with a chance of 5 in 9.
	if (Random.Range(0,9)<5) {z = -z;}
	if (Random.Range(0,9)<5) {var move=x;x=z;z=move;}

	start = new Vector3(x,Random.Range(0.5f,5.0f),z);
	
	Camera.main.transform.position = start;
	look.transform.position = new Vector3(Random.Range(-max/2f,max/2f),0.5f,Random.Range(-max/2f,max/2f));
	// The target is the start mirrored through the origin, so the camera path crosses the garden.
	target.transform.position = new Vector3(-x,Random.Range(0.5f,5.0f),-z);

}

public virtual int inte (string pa) {
	try              {return UnityBuiltins.parseInt(pa);}
	catch (System.Exception) {return 0;}
	}

public virtual int tk () {

	int back;

	if (s=="") {back = 0;}
	else {
		// With s="12_x_" this returns 12 and leaves "x_". An empty token returns 0 and leaves s as
		// it was.
		var i = s.IndexOf('_');
		if (i<0) {back = 0;}
		else {
			var s2 = s.Substring(0,i);
			if (s2.Length==0) {back = 0;}
			else {
				s = s.Substring(i+1);
				back = UnityBuiltins.parseInt(s2);
			}
		}
	}

	return back;

}

public virtual string tks () {

	string back;

	if (s=="") {back = "";}
	else {
		var i = s.IndexOf('_');
		if (i<0) {back = "";}
		else {
			back = s.Substring(0,i);
			s = s.Substring(i+1);
		}
	}

	return back;

}

public virtual int tka (string pa) {

int back;

	if (s.IndexOf(pa)<0) {back = 0;}
	else {
		// The extra 1 skips the separator after the key: with s="a=5&b=7&", tka("b") reads "7".
		var s2 = s.Substring(s.IndexOf(pa)+pa.Length+1);
		
		// When there is no closing '&', IndexOf gives -1, Substring throws, and the result is 0.
		try              {back = UnityBuiltins.parseInt(s2.Substring(0,s2.IndexOf('&')));}
		catch (System.Exception) {back = 0;}
		
  		}
		
return back;

}

public virtual string tksa (string pa) {

string back;

	if (s.IndexOf(pa)<0) {back = "";}
	else {
		var s2 = s.Substring(s.IndexOf(pa)+pa.Length+1);
		
		try              {back = s2.Substring(0,s2.IndexOf('&'));}
		catch (System.Exception) {back = "";}
		
  		}
		
return back;

}

public virtual void quest () {
	
	// This takes the lowest quest from 1 to 6 whose state is below 2, and only when que is 0.
	for (var b=1;b<=6;b++) {if (qu[b]<2 && que==0 && b<=7) {que = b;}}

}

public virtual void comp () {

	err = "Quest Complete !";
	qfin.Play();
	par1.Play();
	par2.Play();

	// Quest n pays 10n XP and 100n gold; for example, quest 3 gives 30 and 300.
	StartCoroutine(load("dt=x_"+que*10+"_g_"+que*100+"_"));

	gp = gp+que*100;
	xp = xp+que*10;
	sv = 1;

	// The checks run in order, so the first quest still at state 1 marks itself and every earlier
	// quest as 2 and moves que to the next one.
	if (qu[1]==1) {qu[1] = 2;que = 2;}
	if (qu[2]==1) {qu[1] = 2;qu[2] = 2;que = 3;}
	if (qu[3]==1) {qu[1] = 2;qu[2] = 2;qu[3] = 2;que = 4;}
	if (qu[4]==1) {qu[1] = 2;qu[2] = 2;qu[3] = 2;qu[4] = 2;que = 5;}
	if (qu[5]==1) {qu[1] = 2;qu[2] = 2;qu[3] = 2;qu[4] = 2;qu[5] = 2;que = 6;}

}

public virtual int ysc (int f3) {

	// The integer maths rounds down: with ky=25, kt=3 gives 30 and kt=8 gives 37.
	if (f3<=500) {if (kt[f3]<1) {return ky[f3];} else {if (kt[f3]<6) {return ky[f3]*12/10;} else {return ky[f3]*3/2;}}}
	else {return ky[f3]/2;}

}

}
