// Stand-in for UnityScript's runtime: the dynamic Array and the builtin parseInt that the garden script calls.
using System.Collections.Generic;

namespace UnityScript.Lang{
public class Array{
	List<object> l=new List<object>();
	public Array(params object[] a){l.AddRange(a);}
	public object this[int i]{get{return l[i];}set{l[i]=value;}}
	public void Add(object o){l.Add(o);}
}

public static class UnityBuiltins{
	// Throws on a non-number; the callers catch it.
	public static int parseInt(string s){return int.Parse(s);}
}
}
