/*
 * Calls garden's methods directly to pin down the rules behind the jobs: placement footprints,
 * building cells, quest rewards and sell prices.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, through garden's own methods.
public class rules:play{
	static Vector3[] tiles(string n){return GameObject.FindGameObjectsWithTag("plane").Where(o=>o.name==n+"(Clone)").Select(o=>o.transform.position).ToArray();}

	[Fact]
	public void footprints(){
		start();
		g.flt=501;
		// 501 at (0,0) covers z 0 to 2, shown as blue tiles at y 0.01; a 6 at m[20,22] turns all
		// three red.
		g.flm(0,0);
		Assert.Equal(1,g.can);
		Assert.Equal(new[]{new Vector3(0,0.01f,0),new Vector3(0,0.01f,1),new Vector3(0,0.01f,2)},tiles("blue"));
		g.m[20,22]=6;
		g.flm(0,0);
		Assert.Equal(0,g.can);
		Assert.Equal(3,tiles("red").Length);
		g.max=20;
		g.put();
		// With max 20 the last index is 40, so a footprint from z 18 fits, using indices 38 to 40,
		// and one from 19 does not.
		g.flm(0,18);
		Assert.Equal(1,g.can);
		g.flm(0,19);
		Assert.Equal(0,g.can);
		g.m[20,22]=0;
		g.d=g.d2=1;
		g.flm(0,0);
		Assert.Equal(new[]{new Vector3(0,0.01f,0),new Vector3(1,0.01f,0),new Vector3(2,0.01f,0)},tiles("blue"));
	}

	[Fact]
	public void buildings(){
		start();
		g.flt=501;
		g.done=1;
		g.flm(0,0);
		Assert.Equal(new[]{501,501,501},new[]{g.m[20,20],g.m[20,21],g.m[20,22]});
		Assert.Equal(new[]{"uu","uu","uu"},new[]{g.lo[20,20],g.lo[20,21],g.lo[20,22]});
		g.del(0,2);
		Assert.Equal(new[]{0,0,0},new[]{g.m[20,20],g.m[20,21],g.m[20,22]});
		Assert.Equal("",g.lo[20,20]);
	}

	[Fact]
	public void quest_rewards(){
		start();
		g.qu[1]=g.qu[2]=2;
		g.qu[3]=1;
		g.que=3;
		// Completing quest 3 adds 300 gp and 30 xp, and lv reaches 2 only after a frame.
		g.comp();
		Assert.Equal(800,g.gp);
		Assert.Equal(30,g.xp);
		Assert.Equal(4,g.que);
		Assert.Equal(2,g.qu[3]);
		player.frame();
		Assert.Equal(2,g.lv);
		Assert.Equal(1,g.lk[3]);
		Assert.Equal(0,g.lk[5]);
	}

	[Fact]
	public void sell_prices(){
		Assert.Equal(10,g.ysc(6));
		Assert.Equal(180,g.ysc(9));
		Assert.Equal(450,g.ysc(12));
		Assert.Equal(50,g.ysc(501));
	}
}
