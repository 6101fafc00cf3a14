using UnityEngine;
using System;
using System.Collections;



public partial class garden:MonoBehaviour{


public virtual IEnumerator https(int adgp){
string  url ="http://203.0.113.10/gar/gar.php";

WWWForm form = new WWWForm();
form.AddField( "id", SystemInfo.deviceUniqueIdentifier );
form.AddField( "inappp", adgp );

WWW w = new WWW(url , form);
yield return w;
s=w.text+"&";
print(s);
gp=tka("gp");
pp=tka("pp");

}

public virtual object format(int s3){
return s3>=10?(s3>=100?(object)s3 : "0"+s3):"00"+s3;
}
public virtual object format2(int s3){
return s3>=10?(object)s3 :"0"+s3;
}
public virtual void Update(){
string log=PlayerPrefs.GetString("log");
if(log.IndexOf("suc")==0){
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
if(bv!=0.16f) bv+=Time.deltaTime/2;
if(bv > 0.18f) bv=0.16f;
}
if(fv > 0){
if(fv!=0.1f) fv+=Time.deltaTime/10;
if(fv > 0.1f) fv=0.1f;
}

GameObject[] x= GameObject.FindGameObjectsWithTag("flower");
var y=0;
float tilt;
int flo;
while(y< x.Length ){//風に揺れる
	tilt=Mathf.Sin(y + Time.time * 5)/100+((99-wt)/150);

		var Q3=x[y].transform.rotation;
		Q3.x=tilt;
		x[y].transform.rotation=Q3;

y++;
}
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
				fl[flo].transform.localScale = new Vector3(tilt,tilt,tilt);
				fl[flo].name="Flower_"+xx+"_"+z;
				Instantiate(fl[flo],new Vector3(xx, 0, z),Quaternion.Euler(0,di[xx+20 , z+20]*90,0));
			}
		}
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

x= GameObject.FindGameObjectsWithTag("spr");
y=0;
while(y< x.Length ){
	tilt=(99-wt)/240;//萎える？

		var Q=x[y].transform.rotation;
		Q.x=tilt;
		x[y].transform.rotation=Q;

		tilt=Mathf.Sin(y + Time.time * 5)/20;//風に揺れる
		Q=x[y].transform.rotation;
		Q.y=tilt;
		x[y].transform.rotation=Q;
y++;
}

if(tch==0 && fin==0)if(Input.GetButtonDown("Fire1"))
if(Input.mousePosition.x<sw*0.9f)if(Input.mousePosition.y>sh*0.13f){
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
if(can>0)if(Mathf.Abs(okx+sw*0.1f-Input.mousePosition.x)<sw*0.05f)if(Mathf.Abs(oky-sw*0.04f-Input.mousePosition.y)<sw*0.05f){
		mx2=mx;
		mz2=mz;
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
	if(qu[1]==1||qu[2]==1)
	if(flt==6)comp();
		done=0;
		flm(99,99);
		if(sel>0)sel=0;
		else fll=flt;
		flt=0;

		sv=1;
	return;
}

		if(flt==0)tap(Input.mousePosition);
}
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
 if(by+vy > 0) vy=-by;
 if(by+vy < -fe*100*Screen.height/320) vy=-fe*100*Screen.height/320-by;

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
			
			mxf+=(Input.mousePosition.x-moux)*newPos/500;
			mzf+=(Input.mousePosition.y-mouy)*newPos/500;
			mzf-=(Input.mousePosition.x-moux)*newPos/500;
			mxf+=(Input.mousePosition.y-mouy)*newPos/500;
			
			
			if(mxf > 20) mxf=20;
			if(mxf < -20) mxf=-20;
			if(mzf > 20) mzf=20;
			if(mzf< -20) mzf=-20;
			
	
			if(okx<sw*0.1f){ var camPos=Camera.main.transform.position; camPos.x-=0.1f; Camera.main.transform.position=camPos; }
			if(okx>sw*0.8f){ var camPos=Camera.main.transform.position; camPos.x+=0.1f; Camera.main.transform.position=camPos; }
			if(oky>sh*0.9f){ var camPos=Camera.main.transform.position; camPos.z+=0.1f; Camera.main.transform.position=camPos; }
			if(oky<sh*0.2f){ var camPos=Camera.main.transform.position; camPos.z-=0.1f; Camera.main.transform.position=camPos; }
			mx=Mathf.RoundToInt(mxf);
			mz=Mathf.RoundToInt(mzf);
			flm(mxf,mzf);
		}else{
			var cam=Camera.main.transform.position;
			cam.x-=(Input.mousePosition.x-moux)*newPos/500;
			cam.z+=(Input.mousePosition.x-moux)*newPos/500;
			cam.x-=(Input.mousePosition.y-mouy)*newPos/500;
			cam.z-=(Input.mousePosition.y-mouy)*newPos/500;
			Camera.main.transform.position=cam;
			

			print("moved:"+(backx-ax)+" , "+(backz-az));


		}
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


if(Camera.main.orthographic==false){//動画のカメラ
Camera.main.transform.LookAt(look.transform);
	Camera.main.transform.position=Vector3.Lerp(start,target.transform.position,(Time.time-lt)/100);
	if(Camera.main.transform.position.x > max) movieset();
	var tp=target.transform.position;
	tp.x+=Time.deltaTime/5;
	target.transform.position=tp;
}
if(Input.GetMouseButtonUp(0)){
dn=0;
}

if(sv > 0){
		sv=0;
	StartCoroutine(save());
}}}
public virtual void clear(){
		var x = GameObject.FindGameObjectsWithTag("no");
		for(var y=0;y<x.Length;y++) Destroy(x[y]);
}

public virtual void clearall(){
		var x = GameObject.FindGameObjectsWithTag("flower");
		var y=0;
		while(y< x.Length){
			if(x[y].name.IndexOf("Clone")>= 0) Destroy(x[y]);
			y++;
		}
		x = GameObject.FindGameObjectsWithTag("obj");
		y=0;
		while(y< x.Length){
			if(x[y].name.IndexOf("Clone")>= 0) Destroy(x[y]);
			y++;
		}
		x = GameObject.FindGameObjectsWithTag("other");
		y=0;
		while(y< x.Length){
			if(x[y].name.IndexOf("Clone")>= 0) Destroy(x[y]);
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
public virtual void clearp(){
		var x = GameObject.FindGameObjectsWithTag("plane");
		for(var y=0;y<x.Length;y++) Destroy(x[y]);
}
public virtual void tap(Vector3 mo){
		//2Dを3D座標に
		Ray ray2 = Camera.main.ScreenPointToRay(mo);
		string x;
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
					x=lo[mx+20 , mz+20];
					print("obj:"+x);
					mx = al.IndexOf(x.Substring(0,1))-20;
					mz = al.IndexOf(x.Substring(1,1))-20;
					print("obj:"+mx+","+mz);
				
				}
				
				if(sel==0){
						sel=0;
				flt=0;
				ver=String.Empty;
				okx=999;
				return;
				}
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
		var oks =Camera.main.WorldToScreenPoint(new Vector3(mx,0,mz));
		okx=oks.x;
		oky=oks.y-sh*0.1f;
		Instantiate(blue, new Vector3(mx, 0.01f, mz),blue.transform.rotation);
		Instantiate(red, new Vector3(mx, 0.01f, mz),red.transform.rotation);
print("okxy "+okx+","+oky);

}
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
}
