/*
 * Checks reply parsing on garden.s: key=value pairs need a closing &, a missing, non-numeric or
 * unclosed value reads as 0 or empty, and underscore-separated fields are read in turn.
 */
using Xunit;

public class parse{
	[Fact]
	public void replies(){
		var g=new garden{s="x=5&gp=7&pp=x&id=ab&"};
		Assert.Equal(7,g.tka("gp"));
		Assert.Equal(0,g.tka("pp"));
		Assert.Equal(0,g.tka("lv"));
		Assert.Equal("ab",g.tksa("id"));
		Assert.Equal("",g.tksa("lv"));
		g.s="x=5";
		Assert.Equal(0,g.tka("x"));
		Assert.Equal("",g.tksa("x"));
		g.s="12_ab__3_";
		Assert.Equal(12,g.tk());
		Assert.Equal("ab",g.tks());
		Assert.Equal(0,g.tk());
		Assert.Equal("",g.tks());
		Assert.Equal(3,g.tk());
		Assert.Equal(0,g.tk());
		Assert.Equal("",g.tks());
	}
}
