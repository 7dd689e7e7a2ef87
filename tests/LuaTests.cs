/*
 * Runs Lua in an XLua environment set up by a scene helper and reads the results back from the
 * script's globals. One test runs the default script, which computes rects, a texture name and a
 * list and starts a fade-and-rotate tween on a canvas group. The other passes C# arrays to Lua and
 * checks that element writes land in them.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using XLua;
using Xunit;

public class LuaTests
{
    [Fact]
    public void AScriptCallsTheRegisteredExtensionMethods()
    {
        LuaEnv env = LuaScene.Build(out CanvasGroup cg);
        env.DoString(LuaScene.DefaultScript);
        Assert.Equal("(x:0.00, y:16.67, width:200.00, height:66.67)", env.Global.Get<Rect>("fit").ToString());
        Assert.Equal("(x:83.33, y:0.00, width:33.33, height:100.00)", env.Global.Get<Rect>("rotatedFit").ToString());
        Assert.Equal("a", env.Global.Get<string>("firstTexture"));
        Assert.Equal(new[] { "head_round", "head_square" }, env.Global.Get<List<string>>("names"));
        // Halfway through, the group is partly faded. After about 1.1 seconds in total, alpha
        // reaches 0 and the rotation settles at -10.
        Scene.Wait(0.5f);
        Assert.InRange(cg.alpha, 0.01f, 0.99f);
        Assert.InRange(cg.transform.localEulerAngles.z, -10, 10);
        Scene.Wait(0.6f);
        Assert.Equal(0, cg.alpha);
        Assert.Equal(-10, cg.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void AScriptStoresArrayElementsAsTheyAreOrConverted()
    {
        LuaEnv env = LuaScene.Build(out CanvasGroup cg);
        var objects = new Object[1];
        var numbers = new int[2];
        env.Global.Set("objects", objects);
        env.Global.Set("numbers", numbers);
        // The texture is stored as the same object, and the Lua number 7 is converted into the int
        // array.
        env.DoString("objects[0] = tex\nnumbers[1] = 7");
        Assert.Equal("wide", objects[0].name);
        Assert.Equal(new[] { 0, 7 }, numbers);
    }
}
