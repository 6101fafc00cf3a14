/*
 * Runs a garden game on a 41 by 41 grid of cells at coordinates -20..20, whose item type, age,
 * facing and anchor code live in parallel arrays indexed with a +20 offset. Start parses the item
 * table and builds the grids. load and save exchange the garden and player totals with the server
 * through form posts. Update drives everything else each frame: purchase results, watering,
 * growth, touch placement, panning, pinch zoom and the movie camera. Many int fields act as mode
 * flags shared by these methods, and setting sv to 1 anywhere queues one save on the next Update.
 */
using UnityEngine;
using System;
using System.Collections;



public partial class garden:MonoBehaviour{
public string url="http://203.0.113.10/gar/gar.php";
public float sw,sh,bv,fv,wt,wt2,sun,amb,vol,okx,oky,moux,mouy,mxf,mzf,backx,backz,newPos,backDist,lt,vy;
public int mx,mz,mx2,mz2,flt,fll,sel,d,d2,done,can,key,tch,fin,mn,mn2,pay,sv,dn,unl,que,ini,tes,deb,demo,jp,idc,pn,max,lv,xp,gp,pp,gp2,pp2,r4,r6,fs,fe,ff,yy,ys,gy,by;
public string s="",fig="",id="",la="",gst="",lo2="",ver="",err="",msd="",lab="",inp="",al="";
/// <summary>
/// m holds the item type per cell (0 empty, 500 border, above 500 a decoration), ag its age 0..99
/// and di its facing 0..3 in quarter turns; all are indexed [x+20, z+20].
/// </summary>
public int[,] m,ag,di;
/// <summary>
/// Per cell, the Time.time at which the age next rises by one.
/// </summary>
public float[,] ft;
/// <summary>
/// For decorations, a two-letter code of the anchor cell, with one letter of al per axis.
/// </summary>
public string[,] lo;
public float[] kt;
public int[] ky,il,lk,nl,fo,qu,vx,vz;
public string[] enam,fnam,inv,fid;
public UnityScript.Lang.Array quee,quej;
public Transform[] fl;
public Transform blue,red;
public Texture2D[] ic;
public Texture2D tit,box,gold,gem,yes,rot,no,ar1,arf,barg,barb,waku16,whi,grey,@lock;
public GUISkin skin,skin2;
public AudioSource bgm1,forest,qfin,water,coin3;
public ParticleSystem bee,par1,par2,par3,par4;
public GameObject rain,raind,light1,look,target;
public bool query;
public iPhoneKeyboard keyboard;
public RaycastHit hit,mov;
public Vector3 start,lastMousePosition;


/// <summary>
/// Posts the device id and the bought amount, then takes the new gp and pp from the reply, which is
/// kept in s with "&amp;" appended; sv=1 makes the next Update save.
/// </summary>
public virtual IEnumerator https(int adgp){

WWWForm form = new WWWForm();
form.AddField( "id", SystemInfo.deviceUniqueIdentifier );
form.AddField( "inappp", adgp );

WWW w = new WWW(url , form);
yield return w;
s=w.text+"&";
print(s);
gp=tka("gp");
pp=tka("pp");
sv=1;

}

/// <summary>
/// q is appended to the URL as a query string; results are assigned from the reply in a fixed
/// sequence, so the order of the tks and tk calls below must match the reply layout.
/// </summary>
public virtual IEnumerator load(string q){
WWWForm form = new WWWForm();
form.AddField( "id", SystemInfo.deviceUniqueIdentifier );

WWW w = new WWW(url+"?"+q , form);
yield return w;
s=w.text;
ver=String.Empty;
var e=tks();
// Only a non-empty error replaces err, so an earlier message survives a clean reply.
if(e!=String.Empty) err=e;
id=tks();
idc=tk();
var n=tk();
for(var i=0;i<inv.Length;i++) inv[i]=String.Empty;
// Every listed entry is read even past the ten slots, keeping later reads in step; the extra ones
// are dropped.
for(var i=0;i<n;i++){ e=tks(); if(i<inv.Length) inv[i]=e; }
n=tk();
for(var i=0;i<fid.Length;i++) fid[i]=String.Empty;
for(var i=0;i<n;i++){ e=tks(); if(i<fid.Length) fid[i]=e; }
// Only queries containing "ini" carry totals, quests, unlocks and the garden; other replies update
// just the two lists above.
if(q.IndexOf("ini")>=0){
	gst=tks();
	gp=tk();
	pp=tk();
	xp=tk();
	lv=tk();
	max=tk();
	wt=tk();
	for(var i=1;i<=6;i++) qu[i]=tk();
	for(var i=0;i<lk.Length;i++) lk[i]=0;
	n=tk();
	// Each listed index is marked unlocked; lk was cleared first, so the reply is the full set.
	for(var i=0;i<n;i++) lk[tk()]=1;
	n=tk();
	ini=1;
	// Cells arrive in the same six-value order that save writes: x, z, type, age, facing, code;
	// ini stays 1 for the whole loop.
	for(var i=0;i<n;i++){
		mx=tk();
		mz=tk();
		flt=tk();
		m[mx+20,mz+20]=flt;
		ag[mx+20,mz+20]=tk();
		di[mx+20,mz+20]=tk();
		lo[mx+20,mz+20]=tks();
		// Growth restarts from now at one age step every kt*36 seconds, so 99 steps take about kt
		// hours; a tulip (0.0167) steps every 0.6 s.
		ft[mx+20,mz+20]=Time.time+kt[flt]*36;
		place();
	}
	ini=0;
	flt=0;
	clear();
	put();
}
//レベルアップ
while(lv<nl.Length-1 && xp>=nl[lv]) lv++;
// Before this, lv climbs while xp reaches nl[lv]=lv*lv*20; xp 100 passes 0, 20 and 80 and stops at
// 180 with lv 3. Then every item whose unlock level is at most lv is unlocked, after every load.
for(var i=0;i<il.Length;i++) if(il[i]<=lv) lk[i]=1;
}

/// <summary>
/// Sends the whole state as "_"-terminated lists: quests 1..6, unlocked indices, and six values per
/// occupied non-border cell with coordinates shifted back to -20..20.
/// </summary>
public virtual IEnumerator save(){
WWWForm form = new WWWForm();
form.AddField( "id", SystemInfo.deviceUniqueIdentifier );
form.AddField( "gp", gp );
form.AddField( "pp", pp );
form.AddField( "xp", xp );
form.AddField( "lv", lv );
form.AddField( "max", max );
var g=String.Empty;
for(var i=1;i<=6;i++) g+=qu[i]+"_";
form.AddField( "qu", g );
g=String.Empty;
for(var i=0;i<lk.Length;i++) if(lk[i]>0) g+=i+"_";
form.AddField( "lk", g );
g=String.Empty;
// A marigold at cell (2,-1), age 50, facing 1 becomes "2_-1_6_50_1_" followed by its lo code and
// "_".
for(var x=0;x<=40;x++) for(var z=0;z<=40;z++) if(m[x,z]>0 && m[x,z]!=500) g+=(x-20)+"_"+(z-20)+"_"+m[x,z]+"_"+ag[x,z]+"_"+di[x,z]+"_"+lo[x,z]+"_";
form.AddField( "gd", g );

WWW w = new WWW(url+"?sv=1" , form);
yield return w;
}

/// <summary>
/// Pads to three digits: 7 gives "007", 42 gives "042", and 123 comes back as the number itself.
/// </summary>
public virtual object format(int s3){
return s3>=10?(s3>=100?(object)s3 : "0"+s3):"00"+s3;
}
/// <summary>
/// Pads to two digits: 5 gives "05", while 12 stays 12.
/// </summary>
public virtual object format2(int s3){
return s3>=10?(object)s3 :"0"+s3;
}
/// <summary>
/// A purchase result in the "log" preference takes the whole frame; otherwise watering, animations,
/// growth, taps, drags, pinch, the movie camera and pending saves run in that order.
/// </summary>
public virtual void Update(){
string log=PlayerPrefs.GetString("log");
if(log.IndexOf("suc")==0){
// The key is cleared first so each result is handled once.
PlayerPrefs.SetString("log",String.Empty);
	if(log.IndexOf("sucerr")>=0){
		if(jp!=0) msd="購入できませんでした";
		else msd="Purchase faild";
			}else{
				pay=0;
				fin=0;
				tch=0;
				mn2=0;
				msd=String.Empty;
					// Each matched product credits a server amount through https, and a save
					// follows.
					if(log.IndexOf("sucgar20")>=0) StartCoroutine(https(20));
					if(log.IndexOf("sucgar50")>=0) StartCoroutine(https(50));
					if(log.IndexOf("sucgar110")>=0) StartCoroutine(https(110));
					if(log.IndexOf("sucgar350")>=0) StartCoroutine(https(350));
					if(log.IndexOf("sucgar600")>=0) StartCoroutine(https(650));
					if(log.IndexOf("sucgarc20")>=0) StartCoroutine(https(20000));
					if(log.IndexOf("sucgarc50")>=0) StartCoroutine(https(50000));
					if(log.IndexOf("sucgarc110")>=0) StartCoroutine(https(110000));
					if(log.IndexOf("sucgarc350")>=0) StartCoroutine(https(350000));
					if(log.IndexOf("sucgarc600")>=0) StartCoroutine(https(650000));
				StartCoroutine(save());
			}
}else{
//取得、体力回復待ち
if(mn==2){
// Watering: wt2 climbs 30 per second, so from 0 it reaches 99 in about 3.3 s, and wt never falls
// below it.
wt2+=Time.deltaTime*30;
	if(wt < wt2) wt = wt2;
	if(wt >= 99){
		wt =99;
		mn=0;
	rain.SetActiveRecursively(false);
raind.SetActiveRecursively(false);

		if(qu[3]==1)comp();
		StartCoroutine(load("dt=c_99_&gst="+gst));
	}
}






//ステータスコイン数アニメ
if(gp2 < gp) {
			// Displayed coins ease toward gp by a fifth of the gap plus 5 and snap once they pass
			// it; from 0 to 100 they show 25, 45, 61 and onward until 100.
			gp2+=(gp-gp2)/5+5;
			if(gp2 >= gp) gp2=gp;
			}
	if(gp2 > gp) {
			gp2-=(gp2-gp)/5+5;
			if(gp2 <= gp) gp2=gp;
			}

if(pp2 < pp) {
			pp2+=(pp-pp2)/5+5;
			if(pp2 >= pp) pp2=pp;
			}
	if(pp2 > pp) {
			pp2-=(pp2-pp)/5+5;
			if(pp2 <= pp) pp2=pp;
			}
if(bv > 0){
// bv climbs half a unit per second; past 0.18 it is set to 0.16, after which the inequality stops
// it.
if(bv!=0.16f) bv+=Time.deltaTime/2;
if(bv > 0.18f) bv=0.16f;
}
if(fv > 0){
// fv rises a tenth per second and is held at 0.1.
if(fv!=0.1f) fv+=Time.deltaTime/10;
if(fv > 0.1f) fv=0.1f;
}

GameObject[] obj= GameObject.FindGameObjectsWithTag("flower");
var y=0;
float tilt;
int flo;
while(y< obj.Length ){//風に揺れる
	// Lean grows as water drops: wt 99 leaves only the sine sway of ±0.01, while wt 0 adds 0.66 to
	// the rotation's x component.
	tilt=Mathf.Sin(y + Time.time * 5)/100+((99-wt)/150);

		var Q3=obj[y].transform.rotation;
		Q3.x=tilt;
		obj[y].transform.rotation=Q3;

y++;
}
// Rows run only within ±max, columns over the whole grid. Flowers (1..499) age one step when their
// time passes, scale from 0.5 at age 0 to 1.49 at 99, and swap to a fresh model at ages 50 and 99.
for(var z=-max;z<=max;z++){//グロウ
	for(var xx=-20;xx<=20;xx++){
		if(m[xx+20 , z+20]>0 && m[xx+20 , z+20]<500 && ft[xx+20 , z+20]<Time.time && ag[xx+20 , z+20]<99){
			ag[xx+20 , z+20]+=1;
			ft[xx+20 , z+20]=Time.time+kt[m[xx+20 , z+20]]*36;
tilt=(ag[xx+20 , z+20]+50)/100f;
GameObject.Find("Flower_"+xx+"_"+z+"(Clone)").transform.localScale = new Vector3(tilt,tilt,tilt);
			if(ag[xx+20 , z+20]==50 ||   ag[xx+20 , z+20]==99){
				flo=m[xx+20 , z+20];
				Destroy(GameObject.Find("Flower_"+xx+"_"+z+"(Clone)"));
				// The prefab itself is rescaled and renamed, so the new copy's "(Clone)" name
				// matches the lookup above.
				fl[flo].transform.localScale = new Vector3(tilt,tilt,tilt);
				fl[flo].name="Flower_"+xx+"_"+z;
				Instantiate(fl[flo],new Vector3(xx, 0, z),Quaternion.Euler(0,di[xx+20 , z+20]*90,0));
			}
		}
	// Decorations only count age; at 99 the model is re-created only in the cell whose own letters
	// match its lo code, so a multi-cell item appears once.
	if(m[xx+20 ,z+20]>0 && m[xx+20 , z+20]>500 && ft[xx+20 , z+20]<Time.time && ag[xx+20 , z+20]<99){
			ag[xx+20 , z+20]+=1;
			ft[xx+20 , z+20]=Time.time+kt[m[xx+20 , z+20]]*36;
				if(ag[xx+20 , z+20]==99){
					flo=m[xx+20 , z+20];
					Destroy(GameObject.Find("Flower_"+xx+"_"+z+"(Clone)"));
					if(lo[xx+20 , z+20].Substring(0,1)==al.Substring(xx+20,1) && lo[xx+20 , z+20].Substring(1,1)==al.Substring(z+20,1))
					Instantiate(fl[m[xx+20 , z+20]],new Vector3(xx, 0, z),Quaternion.Euler(0,di[xx+20 , z+20]*90,0));
				}
		}
	}
}//グロウ

obj= GameObject.FindGameObjectsWithTag("spr");
y=0;
while(y< obj.Length ){
	// Applies the same water-driven lean to "spr" objects, with a larger sway on y.
	tilt=(99-wt)/240;//萎える？

		var Q=obj[y].transform.rotation;
		Q.x=tilt;
		obj[y].transform.rotation=Q;

		tilt=Mathf.Sin(y + Time.time * 5)/20;//風に揺れる
		Q=obj[y].transform.rotation;
		Q.y=tilt;
		obj[y].transform.rotation=Q;
y++;
}

// Taps count only left of 90% of the width and above 13% of the height.
if(tch==0 && fin==0)if(Input.GetButtonDown("Fire1"))
if(Input.mousePosition.x<sw*0.9f)if(Input.mousePosition.y>sh*0.13f){
// A pending bee reward is paid first and uses up the tap.
if(r4>0){
ver="You gained "+r6+" Coins & "+r4+" XP!";
		gp+=r6;
		xp+=r4;
StartCoroutine(load("dt=x_"+r4+"_g_"+r6+"_"));
r6=0;
r4=0;
bee.emissionRate=0;
if(qu[4]==1)comp();
return;
}
if(mn2!=0 || key!=0) return;
// Mode 100 ends on a tap: it stores sun/2 as "r", swaps the music and returns to the 45°
// orthographic view.
if(mn==100){
PlayerPrefs.SetFloat("r" , sun/2f );
	mn=0;

bgm1.Stop();
par3.Stop();
	par4.Stop();

forest.Play();
Camera.main.orthographic=true;
Camera.main.nearClipPlane=-10;
	Camera.main.transform.position =new Vector3(-2,5,-2);
Camera.main.transform.rotation=Quaternion.Euler(45,45,0);
return;
}




lastMousePosition=Input.mousePosition;
dn=1;
moux=Input.mousePosition.x;
mouy=Input.mousePosition.y;

print("ok:"+moux+","+mouy+" "+(sh*0.1f));

// The three buttons sit at okx-0.1sw, okx and okx+0.1sw, all at oky-0.04sw, and each is hit within
// 0.05sw on both axes. Cancel puts a moved item (sel>0) back at mx2, mz2 with facing d2.
if(flt > 0)if(Mathf.Abs(okx-sw*0.1f-Input.mousePosition.x)<sw*0.05f)if(Mathf.Abs(oky-sw*0.04f-Input.mousePosition.y)<sw*0.05f){
	print("cancel:");
	tch=1;
	if(sel>0){
		mx=mx2;
		mz=mz2;
		backx=mx2;
		backz=mz2;
		done=2;
		d=d2;
		flm(mx,mz);
		done=0;
	}
	key=0;
	flm(99,99);
	flt=0;
	fll=0;
	sel=0;
	tch=0;
	return;
}
// Rotate advances the facing by a quarter turn in both d and the cell's di.
if(flt > 0)if(Mathf.Abs(okx-Input.mousePosition.x)<sw*0.05f)if(Mathf.Abs(oky-sw*0.04f-Input.mousePosition.y)<sw*0.05f){
	print("rotate:"+okx+" "+Input.mousePosition.x+","+(oky-sw*0.04f)+" "+Input.mousePosition.y);
	mx=Mathf.RoundToInt(backx);
	mz=Mathf.RoundToInt(backz);
	d=(d+1)%4;
	d2=d;
	di[mx+20 , mz+20]=(di[mx+20 , mz+20]+1)%4;
	flm(mx,mz);
	return;
}
// Confirm keeps the spot in mx2, mz2. Short of coins for a new item, it opens the purchase prompt
// instead.
if(can>0)if(Mathf.Abs(okx+sw*0.1f-Input.mousePosition.x)<sw*0.05f)if(Mathf.Abs(oky-sw*0.04f-Input.mousePosition.y)<sw*0.05f){
		mx2=mx;
		mz2=mz;
	// The else belongs to the inner if, so moving an existing item is never charged.
	if(sel==0)if(gp<ky[flt]){
	mn2=2;
	if(jp!=0) msd="コインが足りません。購入しますか？";
	else msd="Not enough coins\nDo you want to purchase coins?";
	return;
	}else{
		gp-=ky[flt];
		coin3.Play();
	}
	done=1;
	flm(mx,mz);
	print("buy:"+mx+","+mz);
	// Placing a marigold (type 6) completes quest 1 or 2.
	if(qu[1]==1||qu[2]==1)
	if(flt==6)comp();
		done=0;
		flm(99,99);
		// A new purchase keeps its type in fll; a move just clears sel.
		if(sel>0)sel=0;
		else fll=flt;
		flt=0;

		sv=1;
	return;
}

		// With nothing carried, the tap selects a cell.
		if(flt==0)tap(Input.mousePosition);
}
// The carried preview blinks by dropping to y -99 for a quarter second of every half second.
if(flt>0 && fl[flt]!=null){
	var fp=fl[flt].transform.position;
	if((Time.time%0.5f) < 0.25f){
	fp.y=0;
	}else{
	fp.y=-99;
	}
	fp.z=mz;
	fl[flt].transform.position=fp;
}
	// gy eases back toward 0 by 2 per frame.
	if(gy<0){
	gy+=2;
	if(gy>=0) gy=0;
}
 	if(gy>0){
	gy-=2;
  	if(gy<=0) gy=0;
 }
//y座標に慣性
if(dn==0)vy+=gy;
 // While not pressed, vy gathers gy; it is clamped so by+vy stays between
 // -fe*100*Screen.height/320 and 0, for example -600 to 0 with fe 3 on a 640-pixel screen.
 if(by+vy > 0) vy=-by;
 if(by+vy < -fe*100*Screen.height/320) vy=-fe*100*Screen.height/320-by;

// One-finger drags scroll vertically in mode 3; otherwise they need a ray hit on the garden.
if(tch==0 && Input.touchCount==1){
	//タッチ操作
	if (Input.GetTouch(0).phase == TouchPhase.Moved){
	

		Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(mn==3){
			if(dn==1){
			gy=(int)(lastMousePosition.y-Input.mousePosition.y);
			vy+=gy;
			lastMousePosition.y=Input.mousePosition.y;
			}
		}else if (Physics.Raycast(ray1, out mov, 100)){//ゲーム

		var ax=mov.point.x;
		var az=mov.point.z;
		if(flt>0){
			
			// The screen drag is turned 45° to match the camera: right moves +x and -z, up moves
			// +x and +z, scaled by zoom/500. With newPos 5, a 100-pixel right drag moves the item
			// 1 on x and -1 on z.
			mxf+=(Input.mousePosition.x-moux)*newPos/500;
			mzf+=(Input.mousePosition.y-mouy)*newPos/500;
			mzf-=(Input.mousePosition.x-moux)*newPos/500;
			mxf+=(Input.mousePosition.y-mouy)*newPos/500;
			
			
			if(mxf > 20) mxf=20;
			if(mxf < -20) mxf=-20;
			if(mzf > 20) mzf=20;
			if(mzf< -20) mzf=-20;
			
	
			// Near the screen edges the camera creeps 0.1 per frame to follow the item.
			if(okx<sw*0.1f){ var camPos=Camera.main.transform.position; camPos.x-=0.1f; Camera.main.transform.position=camPos; }
			if(okx>sw*0.8f){ var camPos=Camera.main.transform.position; camPos.x+=0.1f; Camera.main.transform.position=camPos; }
			if(oky>sh*0.9f){ var camPos=Camera.main.transform.position; camPos.z+=0.1f; Camera.main.transform.position=camPos; }
			if(oky<sh*0.2f){ var camPos=Camera.main.transform.position; camPos.z-=0.1f; Camera.main.transform.position=camPos; }
			mx=Mathf.RoundToInt(mxf);
			mz=Mathf.RoundToInt(mzf);
			flm(mxf,mzf);
		}else{
			// Without a carried item, the drag pans the camera the opposite way.
			var cam=Camera.main.transform.position;
			cam.x-=(Input.mousePosition.x-moux)*newPos/500;
			cam.z+=(Input.mousePosition.x-moux)*newPos/500;
			cam.x-=(Input.mousePosition.y-mouy)*newPos/500;
			cam.z-=(Input.mousePosition.y-mouy)*newPos/500;
			Camera.main.transform.position=cam;
			

			print("moved:"+(backx-ax)+" , "+(backz-az));


		}
// The button anchor follows the current cell on screen.
var oks=Camera.main.WorldToScreenPoint(new Vector3(mx,0,mz));
okx=oks.x;
oky=oks.y;
backx=ax;
backz=az;
mouy=Input.mousePosition.y;
moux=Input.mousePosition.x;
		}
	}
}

// Pinch: closing the fingers by 200 pixels raises the orthographic size by 2, kept within 1..17;
// spreading them lowers it.
if (Input.touchCount >= 2){
	//ピンチ操作
	Touch tac1 = Input.GetTouch(0);
	Touch tac2 = Input.GetTouch(1);


	if (tac2.phase == TouchPhase.Began){
		backDist = Vector2.Distance(tac1.position, tac2.position);
	}else if (tac1.phase == TouchPhase.Moved && tac2.phase == TouchPhase.Moved){
		var dist = Vector2.Distance(tac1.position, tac2.position);
		var diff=(backDist - dist)/100;


		if(diff!=0){
			newPos+=diff;
			if(1>newPos) newPos=1;
			if(newPos>17) newPos=17;
			Camera.main.orthographic=true;
			Camera.main.orthographicSize=newPos;
			print("pinch:"+newPos);
			backDist = dist;
		}
	}
}


// The perspective camera is the movie: it looks at look and glides from start toward target over
// 100 s from lt, while target drifts +x at 0.2 per second; once past max it calls movieset.
if(Camera.main.orthographic==false){//動画のカメラ
Camera.main.transform.LookAt(look.transform);
	Camera.main.transform.position=Vector3.Lerp(start,target.transform.position,(Time.time-lt)/100);
	if(Camera.main.transform.position.x > max) movieset();
	var tp=target.transform.position;
	tp.x+=Time.deltaTime/5;
	target.transform.position=tp;
}
// Releasing ends the press, which lets the inertia above run.
if(Input.GetMouseButtonUp(0)){
dn=0;
}

// A save runs at most once per frame, however many requests were queued.
if(sv > 0){
		sv=0;
	StartCoroutine(save());
}}}
/// <summary>
/// Destroys every object tagged "no".
/// </summary>
public virtual void clear(){
		var obj = GameObject.FindGameObjectsWithTag("no");
		for(var y=0;y<obj.Length;y++) Destroy(obj[y]);
}

/// <summary>
/// Destroys only cloned flower, obj and other objects, keeping the prefabs, then empties every grid
/// cell.
/// </summary>
public virtual void clearall(){
		var obj = GameObject.FindGameObjectsWithTag("flower");
		var y=0;
		while(y< obj.Length){
			if(obj[y].name.IndexOf("Clone")>= 0) Destroy(obj[y]);
			y++;
		}
		obj = GameObject.FindGameObjectsWithTag("obj");
		y=0;
		while(y< obj.Length){
			if(obj[y].name.IndexOf("Clone")>= 0) Destroy(obj[y]);
			y++;
		}
		obj = GameObject.FindGameObjectsWithTag("other");
		y=0;
		while(y< obj.Length){
			if(obj[y].name.IndexOf("Clone")>= 0) Destroy(obj[y]);
			y++;
		}

		for(y=-20;y<=20;y++){
	for(var z=-20;z<=20;z++){
			m[z+20,y+20]=0;
			ag[z+20,y+20]=0;
			di[z+20,y+20]=0;
			lo[z+20,y+20]=String.Empty;
	}}
}
/// <summary>
/// Destroys every object tagged "plane".
/// </summary>
public virtual void clearp(){
		var obj = GameObject.FindGameObjectsWithTag("plane");
		for(var y=0;y<obj.Length;y++) Destroy(obj[y]);
}
/// <summary>
/// Turns a screen point into a grid cell by raycast; while carrying it moves the item, otherwise it
/// selects what is in the cell.
/// </summary>
public virtual void tap(Vector3 mo){
		//2Dを3D座標に
		Ray ray2 = Camera.main.ScreenPointToRay(mo);
		string code;
		if (Physics.Raycast(ray2, out hit, 100)){
			print("hit:"+hit.point.x+","+hit.point.y+","+hit.point.z);
			if(flt==0 || flt == 500)clearp();
			if(flt>0){


				flm(hit.point.x,hit.point.z);
			
			}else{
				mx= Mathf.RoundToInt(hit.point.x);
				mz= Mathf.RoundToInt(hit.point.z);
				print("sel:"+mx+","+mz);
				sel=m[mx+20 , mz+20];
				if(sel > 500){
					code=lo[mx+20 , mz+20];
					print("obj:"+code);
					// A decoration cell points to its anchor through each letter's position in al
					// minus 20, so code "Aa" gives (6,-20).
					mx = al.IndexOf(code.Substring(0,1))-20;
					mz = al.IndexOf(code.Substring(1,1))-20;
					print("obj:"+mx+","+mz);
				
				}
				
				if(sel==0){
						sel=0;
				flt=0;
				ver=String.Empty;
				okx=999;
				return;
				}
				// Border cells cannot be picked.
				if(sel==500){
						sel=0;
				okx=999;
				return;
				}

			}
				
			backx=hit.point.x;
			backz=hit.point.z;
			moux=Input.mousePosition.x;
			mouy=Input.mousePosition.y;
		}
		// The markers are spawned just above the ground even when the ray misses, at the last mx,
		// mz.
		var oks =Camera.main.WorldToScreenPoint(new Vector3(mx,0,mz));
		okx=oks.x;
		oky=oks.y-sh*0.1f;
		Instantiate(blue, new Vector3(mx, 0.01f, mz),blue.transform.rotation);
		Instantiate(red, new Vector3(mx, 0.01f, mz),red.transform.rotation);
print("okxy "+okx+","+oky);

}
/// <summary>
/// Steps by letter b of fig: F forward, B back two, L and R turn and then step. Directions 0..3 are
/// +z, +x, -z, -x. can drops to 0 when the step leaves ±20 or lands on an occupied cell, and it is
/// never set back to 1 here. The letter goes into s, the field that also holds server replies.
/// </summary>
public virtual void fwd(int b){
		s=(fig.Substring(b,1));
			if(s=="F"){
			mx+=vx[d];
			mz+=vz[d];
			}
			if(s=="B"){
			mx-=vx[d]*2;
			mz-=vz[d]*2;
			}
			if(s=="L"){
			d=(d+3)%4;
			mx+=vx[d];
			mz+=vz[d];
			}
			if(s=="R"){
			d=(d+1)%4;
			mx+=vx[d];
			mz+=vz[d];
			}
		if(Mathf.Abs(mx) > 20 || Mathf.Abs(mz) > 20){
			can=0;
		}else if(m[mx+20,mz+20]>0) can=0;
}

//枠の外をふさぐ
public virtual void put(){
	// With max 3 a 7 by 7 area stays open and everything else becomes 500 with a border model;
	// former border cells inside the area are freed after an expansion.
	for(var x=-20;x<=20;x++) for(var z=-20;z<=20;z++){
		if(Mathf.Abs(x)>max || Mathf.Abs(z)>max){
			m[x+20,z+20]=500;
			Instantiate(fl[500],new Vector3(x,0,z),fl[500].transform.rotation);
		}else if(m[x+20,z+20]==500) m[x+20,z+20]=0;
	}
}

/// <summary>
/// Builds the item tables, grids and lists that every other method indexes, then reads the audio
/// and light settings.
/// </summary>
public virtual void Start(){
jp=Application.systemLanguage==SystemLanguage.Japanese?1:0;
la=jp!=0?"ja":"en";
pre=new UnityScript.Lang.Array();
enam=new string[540];
fnam=new string[540];
kt=new float[540];
ky=new int[540];
il=new int[540];
lk=new int[540];
for(var i=0;i<540;i++) pre.Add(String.Empty);
// Indices up to 539 fit the 540-slot arrays. Hours are parsed with the invariant culture, so
// "0.0167" reads the same under any device locale.
foreach(var l in items.Split('\n')){
	var t=l.Trim().Split(',');
	var i=int.Parse(t[0]);
	pre[i]=t[1];
	enam[i]=t[2];
	fnam[i]=t[3];
	kt[i]=float.Parse(t[4],System.Globalization.CultureInfo.InvariantCulture);
	ky[i]=int.Parse(t[5]);
	il[i]=int.Parse(t[6]);
}
fo=new int[]{0,6,1,2,3,4,5,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31,32,33,34};
nl=new int[50];
// Level thresholds are lv*lv*20: 0, 20, 80, 180 and so on.
for(var i=0;i<nl.Length;i++) nl[i]=i*i*20;
vx=new int[]{0,1,0,-1};
vz=new int[]{1,0,-1,0};
// 41 letters, one per coordinate -20..20, used in lo codes.
al="abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNO";
// Quest texts are indexed 1..6, like qu.
quee=new UnityScript.Lang.Array(String.Empty,"Quest 1\nBuy a Marigold in Menu > Store\nand place it in your garden.","Quest 2\nPlace another Marigold\nwith the + button.","Quest 3\nWater your garden:\nMenu > Watering.","Quest 4\nBees are coming!\nTap the garden to catch them.","Quest 5\nExpand your garden:\nMenu > Store > Land.","Quest 6");
quej=new UnityScript.Lang.Array(String.Empty,"クエスト1\nメニュー > ショップでマリーゴールドを買って\nガーデンに植えましょう","クエスト2\n+ボタンでマリーゴールドを\nもう一つ植えましょう","クエスト3\nメニュー > お水で\nガーデンに水をあげましょう","クエスト4\nハチが飛んできます\nタップで捕まえましょう","クエスト5\nメニュー > ショップ > 土地で\nガーデンを広げましょう","クエスト6");
m=new int[41,41];
ag=new int[41,41];
di=new int[41,41];
ft=new float[41,41];
lo=new string[41,41];
for(var x=0;x<=40;x++) for(var z=0;z<=40;z++) lo[x,z]=String.Empty;
qu=new int[7];
inv=new string[10];
fid=new string[100];
// One loop clears both lists; inv is shorter, so it is guarded.
for(var i=0;i<fid.Length;i++){ if(i<inv.Length) inv[i]=String.Empty; fid[i]=String.Empty; }
vol=PlayerPrefs.GetFloat("vol",1);
amb=PlayerPrefs.GetFloat("amb",0.7f);
sun=PlayerPrefs.GetFloat("sun");
bgm1.volume=vol;
// Forest and quest sounds play at a fifth of the volume.
forest.volume=vol/5;
qfin.volume=vol/5;
water.volume=vol;
coin3.volume=vol;
light1.light.intensity=amb;
newPos=Camera.main.orthographicSize;
demo=1;
fv=0.01f;
// The border is laid from the current max.
put();
}

// One line an item: index, model name, English name, Japanese name, growth hours, price, unlock level.
// Flowers are 1..34, decorations 501..539; 0 is the seedling, 499 the building site, 500 the border block.
const string items=@"0,seed,Seedling,苗,0,0,0
1,tulip,Tulip,チューリップ,0.0167,20,1
2,daisy,Daisy,デイジー,0.05,30,1
3,pansy,Pansy,パンジー,0.1,40,2
4,poppy,Poppy,ポピー,0.25,50,2
5,violet,Violet,スミレ,0.5,60,3
6,marigold,Marigold,マリーゴールド,0.005,10,1
7,cosmos,Cosmos,コスモス,1,80,3
8,lily,Lily,ユリ,2,100,4
9,rose,Rose,バラ,3,150,4
10,sunflower,Sunflower,ヒマワリ,4,200,5
11,iris,Iris,アヤメ,5,250,5
12,camellia,Camellia,ツバキ,6,300,6
13,hydrangea,Hydrangea,アジサイ,8,400,6
14,lavender,Lavender,ラベンダー,10,500,7
15,freesia,Freesia,フリージア,12,600,7
16,dahlia,Dahlia,ダリア,0.75,350,8
17,gerbera,Gerbera,ガーベラ,1.5,450,8
18,carnation,Carnation,カーネーション,2.5,550,9
19,orchid,Orchid,ラン,24,2000,10
20,peony,Peony,シャクヤク,16,1200,10
21,anemone,Anemone,アネモネ,0.2,150,11
22,cyclamen,Cyclamen,シクラメン,3,700,11
23,gardenia,Gardenia,クチナシ,4,800,12
24,jasmine,Jasmine,ジャスミン,6,900,12
25,lotus,Lotus,ハス,18,1600,13
26,magnolia,Magnolia,モクレン,20,1800,14
27,morningglory,Morning Glory,アサガオ,0.3,250,14
28,narcissus,Narcissus,スイセン,0.4,300,15
29,primrose,Primrose,サクラソウ,0.6,350,16
30,snowdrop,Snowdrop,スノードロップ,0.008,100,17
31,lupin,Lupin,ルピナス,8,1000,18
32,zinnia,Zinnia,ジニア,1,400,19
33,gladiolus,Gladiolus,グラジオラス,10,1300,20
34,edelweiss,Edelweiss,エーデルワイス,48,5000,25
499,site,Building site,工事中,0,0,0
500,block,Border,境界,0,0,0
501,bench,Bench,ベンチ,0.01,100,1
502,bench2,Long Bench,長いベンチ,0.05,200,2
503,well,Well,井戸,0.2,300,3
504,wagon,Wagon,荷車,0.5,400,4
505,tablew,Garden Table,ガーデンテーブル,0.1,250,2
506,table,Table,テーブル,0.3,350,3
507,rosearch,Rose Arch,バラのアーチ,1,600,5
508,brunnen1,Fountain Well,噴水井戸,2,800,6
509,brunnen2,Stone Well,石の井戸,3,1000,7
510,fountain,Fountain,噴水,4,1500,8
511,mill,Windmill,風車,8,3000,10
512,house2,Cottage,コテージ,12,5000,12
513,house2a,Red Cottage,赤いコテージ,12,6000,14
514,fence,Fence,フェンス,0,40,1
515,pot,Flower Pot,植木鉢,0,50,1
516,lamp,Lamp,ランプ,0,80,2
517,stone,Stone,石,0,30,1
518,gnome,Garden Gnome,こびと,0,150,3
519,birdhouse,Birdhouse,巣箱,0.02,200,4
520,mailbox,Mailbox,郵便受け,0.02,250,4
521,sign,Signpost,立て札,0,100,5
522,barrel,Barrel,たる,0,120,5
523,lantern,Lantern,灯ろう,0.1,300,6
524,sundial,Sundial,日時計,0.2,400,6
525,swing,Swing,ぶらんこ,0.5,600,7
526,statue,Statue,像,1,900,8
527,bell,Bell,鐘,0.3,500,9
528,bush,Bush,茂み,0,100,9
529,tree,Tree,木,1,700,10
530,hedge,Hedge,生け垣,0,150,11
531,pond,Pond,池,2,1200,12
532,bridge,Bridge,橋,3,1500,13
533,gate,Gate,門,2,1100,14
534,chair,Chair,いす,0,200,15
535,umbrella,Parasol,パラソル,0.1,350,16
536,arbor,Arbor,あずまや,4,2500,17
537,pergola,Pergola,パーゴラ,5,3000,18
538,gazebo,Gazebo,ガゼボ,6,4000,20
539,tower,Tower,塔,10,8000,25";
}
