/*
 * Plays each job of the game through the play base class: a test clicks buttons by the text they
 * were drawn with, drags, pinches, types and waits, then checks the garden's fields and what was
 * drawn. Assertions repeated after restart and start are the values that must outlast a restart.
 * The social test switches the device between two IDs against one server, so the names it claims
 * are random and do not clash with players the server already holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the game, played through the example's scene and the player's clicks.
public class jobs:play{
	[Fact]
	public void title(){
		// Play is drawn only before start; 500, 10 and Level 1 match the gp, pp and lv a new
		// player gets in the server stub.
		Assert.True(drawn("Play"));
		start();
		Assert.Equal(0,g.demo);
		Assert.False(drawn("Play"));
		Assert.True(drawn("500")&&drawn("10")&&drawn("Level 1")&&drawn("XP"));
	}

	[Fact]
	public void store_and_planting(){
		start();
		menu("Store");
		Assert.True(drawn("Marigold")&&drawn("Buy      10")&&drawn("Sell      10")&&drawn("Growth   18 seconds")&&drawn("Growth   1 minute"));
		click("Deco");
		Assert.True(drawn("Bench"));
		click("Flower");
		click("BUY");
		Assert.Equal(6,g.flt);
		click("rot");
		Assert.Equal(1,g.d);
		click("no");
		Assert.Equal(0,g.flt);
		// The default spot is cell (1,1), kept at m[21,21] because the grid index is the
		// coordinate plus 20; gp falls by the Buy price, 500 minus 10 is 490.
		plant();
		Assert.Equal(6,g.m[21,21]);
		Assert.Equal(490,g.gp);
		Assert.NotNull(GameObject.Find("Flower_1_1(Clone)"));
		menu("Store");
		// Buying again while (1,1) is taken leaves can at 0 and shows a red tile, and yes is drawn
		// only after a 100-pixel drag right moves the item to cell (2,0).
		click("BUY");
		Assert.Equal(0,g.can);
		Assert.False(drawn("yes"));
		Assert.NotNull(GameObject.Find("red(Clone)"));
		player.drag(480,330,580,330);
		Assert.True(drawn("yes"));
		// With gp cut to 5 the placement fails and m[22,20] stays empty; the coins message's Yes
		// sets pay to 2, then Cancel and No close both dialogs.
		g.gp=5;
		click("yes");
		Assert.Equal(0,g.m[22,20]);
		Assert.StartsWith("Not enough coins",g.msd);
		click("Yes");
		Assert.Equal(2,g.pay);
		click("Cancel");
		click("No");
		menu("Store");
		Assert.False(drawn("Pansy"));
		player.drag(480,500,480,100);
		player.wait(1);
		Assert.True(drawn("Pansy")&&drawn("    Unlocked at Level 2"));
	}

	[Fact]
	public void growth(){
		start();
		menu("Store");
		click("Deco");
		click("BUY");
		click("yes");
		// The Deco item at (1,1) spans three cells along z, so its last cell is m[21,23], and each
		// cell gets a Flower_1_ object named by its own z.
		Assert.Equal(501,g.m[21,23]);
		Assert.Equal(3,GameObject.FindGameObjectsWithTag("obj").Count(o=>o.name=="Flower_1_"+o.transform.position.z+"(Clone)"));
		menu("Store");
		click("BUY");
		player.drag(480,330,580,330);
		click("yes");
		// A new plant starts at half scale and grows with time: between 1 and 1.4 after 12 seconds
		// and 1.49 after 30 more.
		Assert.Equal(0.5f,GameObject.Find("Flower_2_0(Clone)").transform.localScale.x);
		player.wait(12);
		Assert.InRange(GameObject.Find("Flower_2_0(Clone)").transform.localScale.x,1f,1.4f);
		player.wait(30);
		Assert.Equal(1.49f,GameObject.Find("Flower_2_0(Clone)").transform.localScale.x);
		Assert.Null(GameObject.Find("Flower_1_2(Clone)"));
		Assert.Equal(new Vector3(1,0,1),GameObject.Find("fl501(Clone)").transform.position);
	}

	[Fact]
	public void item(){
		start();
		plant();
		cell(1,1);
		Assert.Equal(6,g.sel);
		Assert.True(drawn("Marigold    Growth:"));
		click("Finish");
		// Finish with YES costs one pp, 10 to 9, and ag reads 99 after the next frame; a moved
		// plant keeps that 99 and gp stays 490.
		click("YES");
		player.frame();
		Assert.Equal(99,g.ag[21,21]);
		Assert.Equal(9,g.pp);
		click("Move");
		Assert.Equal(0,g.m[21,21]);
		player.drag(480,330,580,330);
		click("yes");
		Assert.Equal(6,g.m[22,20]);
		Assert.Equal(99,g.ag[22,20]);
		Assert.Equal(490,g.gp);
		cell(2,0);
		click("Sell");
		Assert.Equal("Do you really want to sell for 10 Coins?",g.msd);
		click("Yes");
		Assert.Equal(0,g.m[22,20]);
		Assert.Equal(500,g.gp);
		plant();
		click("+");
		Assert.Equal(6,g.flt);
		click("no");
		Assert.Equal(0,g.flt);
		cell(1,1);
		g.pp=0;
		click("Finish");
		click("YES");
		Assert.StartsWith("Not enough gems",g.msd);
		Assert.Equal(3,g.mn2);
	}

	[Fact]
	public void saving(){
		start();
		plant();
		menu("Store");
		click("Deco");
		click("BUY");
		click("rot");
		player.drag(480,330,380,330);
		click("yes");
		var m=(int[,])g.m.Clone();
		var di=(int[,])g.di.Clone();
		var lo=(string[,])g.lo.Clone();
		restart();
		start();
		Assert.Equal(m,g.m);
		Assert.Equal(di,g.di);
		Assert.Equal(lo,g.lo);
		// 390 is 500 less 10 for the plant and 100 for the Deco item.
		Assert.Equal(390,g.gp);
		Assert.NotNull(GameObject.Find("Flower_1_1(Clone)"));
	}

	[Fact]
	public void unlock(){
		start();
		menu("Store");
		player.drag(480,500,480,100);
		player.wait(1);
		// The 10-gem Unlock on the scrolled-to item sets unl to 3; YES spends all 10 pp and sets
		// lk[3], so a second unlock fails and lk[4] stays 0.
		click("10 Unlock");
		Assert.Equal(3,g.unl);
		Assert.True(drawn("You can buy this item for coins at Level 2"));
		click("YES");
		Assert.Equal(1,g.lk[3]);
		Assert.Equal(0,g.pp);
		click("10 Unlock");
		click("YES");
		Assert.StartsWith("Not enough gems",g.msd);
		Assert.Equal(0,g.lk[4]);
		restart();
		start();
		Assert.Equal(1,g.lk[3]);
	}

	[Fact]
	public void land(){
		start();
		menu("Store");
		click("Land");
		Assert.True(drawn("Available at Level 4"));
		g.lv=4;
		g.gp=1000;
		player.frame();
		Assert.True(drawn("Expand your garden for 774coins?"));
		Assert.Equal(500,g.m[25,20]);
		click("expand");
		Assert.Equal(6,g.max);
		Assert.Equal(226,g.gp);
		// The 500 at index 25 moves to 27: the open square is 2 times max plus 1 cells centred on
		// index 20, spanning 16 to 24 for max 4 and 14 to 26 for max 6, so 41 squared minus 13
		// squared cells keep a no object.
		Assert.Equal(0,g.m[25,20]);
		Assert.Equal(500,g.m[27,20]);
		Assert.Equal(41*41-13*13,GameObject.FindGameObjectsWithTag("no").Length);
		g.lv=8;
		menu("Store");
		click("Land");
		click("expand");
		Assert.StartsWith("Not enough coins",g.msd);
		Assert.Equal(6,g.max);
		click("No");
		// max 20 already fills the 41-cell grid (20 + 20 + 1), so no expand button is drawn.
		g.max=20;
		player.frame();
		Assert.True(drawn("Can not expand any more"));
		Assert.False(drawn("expand"));
	}

	[Fact]
	public void watering(){
		start();
		menu("Watering");
		Assert.True(g.rain.active&&g.water.isPlaying);
		player.wait(4);
		Assert.Equal(99,g.wt);
		Assert.False(g.rain.active);
		restart();
		start();
		Assert.Equal(99,g.wt);
	}

	[Fact]
	public void quests(){
		start();
		click("Quests");
		Assert.StartsWith("Quest 1",g.err);
		click("OK");
		Assert.True(drawn("ar1"));
		plant();
		// Planting completes quest 1, and gp ends at 590: 500 less 10 for the plant plus a 100
		// reward.
		Assert.Equal("Quest Complete !",g.err);
		Assert.Equal(590,g.gp);
		click("OK");
		click("Quests");
		click("OK");
		click("+");
		player.drag(480,330,580,330);
		click("yes");
		// Quests 2 to 4 follow: a plant bought with +, a watering, then a click at (300,300) after
		// the bee emission starts, which lifts xp to 200 and lv to 4, setting lk[8] but not
		// lk[10].
		Assert.Equal(2,g.qu[2]);
		click("OK");
		click("Quests");
		click("OK");
		menu("Watering");
		player.wait(4);
		Assert.Equal(2,g.qu[3]);
		click("OK");
		click("Quests");
		Assert.Equal(1,g.bee.emissionRate);
		click("OK");
		player.click(300,300);
		Assert.Equal(2,g.qu[4]);
		Assert.Equal(200,g.xp);
		Assert.Equal(4,g.lv);
		Assert.Equal(1,g.lk[8]);
		Assert.Equal(0,g.lk[10]);
		restart();
		start();
		Assert.Equal(new[]{0,2,2,2,2,0,0},g.qu);
		click("Quests");
		click("OK");
		menu("Store");
		click("Land");
		click("expand");
		Assert.Equal(2,g.qu[5]);
		click("OK");
		click("Quests");
		Assert.Equal("Coming soon..",g.err);
	}

	[Fact]
	public void purchase(){
		start();
		menu("Buy");
		Assert.True(drawn("600000 Coins"));
		// With GoogleIAB.paid false a purchase waits on Processing... until Cancel, leaving pp at
		// 10; with paid true, 50 gems arrive within 0.1 seconds and outlast a restart.
		click("20 Gems");
		player.frame();
		Assert.True(drawn("Processing..."));
		click("Cancel");
		Assert.Equal("Purchase faild",g.msd);
		Assert.Equal(10,g.pp);
		click("No");
		GoogleIAB.paid=true;
		click("Buy");
		click("50 Gems");
		player.wait(0.1f);
		Assert.Equal(60,g.pp);
		restart();
		start();
		Assert.Equal(60,g.pp);
	}

	[Fact]
	public void social(){
		// Both IDs share one random tail and differ in their first letter, so they are new on each
		// run and are only ASCII letters and digits, as the server's ID check requires.
		var b="b"+System.Guid.NewGuid().ToString("N").Substring(0,8);
		var a="a"+b.Substring(1);
		var me=System.Environment.GetEnvironmentVariable("DEVICE_ID");
		device(b);
		start();
		menu("Social");
		click("Change");
		player.type(b);
		Assert.Equal("Your ID is now "+b+".",g.err);
		device(me);
		start();
		menu("Social");
		Assert.True(drawn("Your ID:user"));
		click("Change");
		player.type(b);
		Assert.Equal("This ID can not be used.",g.err);
		click("OK");
		click("Change");
		player.type(a);
		Assert.Equal(a,g.id);
		click("OK");
		Assert.False(drawn("Change"));
		click("Invite");
		player.type(b);
		Assert.Equal("Invitation sent to "+b+".",g.err);
		click("OK");
		click("x");
		plant();
		Assert.Equal(6,g.m[21,21]);
		device(b);
		start();
		Assert.True(drawn(a+" invited you."));
		click("yes");
		player.frame();
		Assert.Equal(a,g.fid[0]);
		menu("Social");
		click(a+"  Visit");
		player.frame();
		Assert.Equal(a,g.gst);
		Assert.True(drawn(a+"'s Garden"));
		// Watering while visiting a's garden is recorded for a, so on device me wt reads 99; Del
		// on b drops the friendship on both sides, leaving fid[0] empty for me too.
		menu("Watering");
		player.wait(4);
		click("Home");
		player.frame();
		Assert.Equal("",g.gst);
		menu("Social");
		click("Del");
		player.frame();
		Assert.Equal("",g.fid[0]);
		device(me);
		start();
		Assert.Equal(99,g.wt);
		Assert.Equal("",g.fid[0]);
	}

	[Fact]
	public void settings(){
		start();
		menu("Settings");
		// The two clicks land on the two sliders; vol and amb apply at once to bgm1 and light1,
		// survive a restart, and forest plays at a fifth of vol.
		player.click(400,250);
		player.click(600,370);
		Assert.Equal(g.vol,g.bgm1.volume);
		Assert.Equal(g.amb,g.light1.light.intensity);
		click("OK");
		var vol=g.vol;
		var amb=g.amb;
		restart();
		Assert.Equal(vol,g.vol);
		Assert.Equal(amb,g.light1.light.intensity);
		Assert.Equal(vol/5,g.forest.volume);
	}

	[Fact]
	public void movie(){
		start();
		click("Movie");
		Assert.False(Camera.main.orthographic);
		Assert.True(g.bgm1.isPlaying);
		Assert.False(drawn("Menu"));
		var p=Camera.main.transform.position;
		player.wait(2);
		Assert.NotEqual(p,Camera.main.transform.position);
		player.click(400,300);
		Assert.True(Camera.main.orthographic);
		Assert.Equal(new Vector3(-2,5,-2),Camera.main.transform.position);
		Assert.True(g.forest.isPlaying&&!g.bgm1.isPlaying);
		Assert.True(drawn("Menu"));
	}

	[Fact]
	public void camera(){
		start();
		player.drag(400,300,500,300);
		// The drag pans away from the start at (-2,5,-2); pinching out from 100 to 300 pixels
		// gives size 3 and the reverse gives 5 again.
		Assert.True(Camera.main.transform.position.x<-2&&Camera.main.transform.position.z>-2);
		player.pinch(100,300);
		Assert.Equal(3,Camera.main.orthographicSize,3);
		player.pinch(300,100);
		Assert.Equal(5,Camera.main.orthographicSize,3);
	}

	[Fact]
	public void japanese(){
		// LANG is set before restart because Application.systemLanguage reads it on every call.
		System.Environment.SetEnvironmentVariable("LANG","ja_JP.UTF-8");
		restart();
		start();
		click("Quests");
		Assert.StartsWith("クエスト1",g.err);
		click("OK");
		menu("ショップ");
		Assert.True(drawn("マリーゴールド"));
		g.gp=0;
		click("BUY");
		click("yes");
		Assert.Equal("コインが足りません。購入しますか？",g.msd);
	}
}
