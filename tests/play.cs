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
		Environment.SetEnvironmentVariable("DEVICE_ID",Guid.NewGuid().ToString());
		Environment.SetEnvironmentVariable("LANG","en_US.UTF-8");
		PlayerPrefs.file=Path.GetTempFileName();
		GoogleIAB.paid=false;
		g=example.scene(port);
		player.frame();
	}

	public void click(string label){Assert.True(player.click(label));}
	public static bool drawn(string text){return GUI.drawn.Any(c=>(c.text??"").Replace("\n"," ").StartsWith(text));}
	public void start(){click("Play");player.wait(1);}
}
