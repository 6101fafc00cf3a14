using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets a new scene from example/, a new device on the stand-in server and new PlayerPrefs.
public class play{
	public static int port;
	public garden g;

	static play(){
		var l=new TcpListener(IPAddress.Loopback,0);
		l.Start();
		port=((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		server.start(port);
	}

	public play(){
		Environment.SetEnvironmentVariable("LANG","en_US.UTF-8");
		PlayerPrefs.file=Path.GetTempFileName();
		GoogleIAB.paid=false;
		device(Guid.NewGuid().ToString("N"));
	}

	// The game started anew, as the device d.
	public void device(string d){
		Environment.SetEnvironmentVariable("DEVICE_ID",d);
		g=example.scene(port);
		player.frame();
	}

	// The game started anew, as the same device.
	public void restart(){device(Environment.GetEnvironmentVariable("DEVICE_ID"));}

	public void click(string label){Assert.True(player.click(label));}
	public static bool drawn(string text){return player.shown().Any(c=>c.text.StartsWith(text));}
	public void start(){click("Play");player.wait(1);}
	public void menu(string item){click("Menu");player.wait(1);click(item);}
	public void cell(int x,int z){var p=Camera.main.WorldToScreenPoint(new Vector3(x,0,z));player.click(p.x,Screen.height-p.y);}
	// Buys the first flower of the store, the quest's marigold, at the cell in the middle of the view, (1, 1).
	public void plant(){menu("Store");click("BUY");click("yes");}
}
