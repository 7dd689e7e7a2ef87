using ContainerCoreMain;
using Example;
using UnityEngine;
using XLua;
using Xunit;

public class LuaTests
{
    [Fact]
    public void AScriptFadesACanvasGroupThroughTheRegisteredDOFade()
    {
        LuaEnv env = LuaScene.Build(out CanvasGroup cg);
        env.DoString(LuaScene.DefaultScript);
        Scene.Wait(0.5f);
        Assert.InRange(cg.alpha, 0.01f, 0.99f);
        Scene.Wait(0.6f);
        Assert.Equal(0, cg.alpha);
        Assert.Equal("a", env.Global.Get<string>("firstTexture"));
    }

    [Fact]
    public void FindByHierarchyPathFollowsTheNamesOrGivesNull()
    {
        GameObject canvas = Scene.NewCanvas();
        GameObject button = Scene.Child(Scene.Child(canvas, "panel"), "button");
        Assert.Equal(button.transform, "Canvas/panel/button".FindByHierarchyPath());
        Assert.Null("Canvas/panel/missing".FindByHierarchyPath());
    }

    [Theory]
    [InlineData(300, 100, false, 0, 16.67f, 200, 66.67f)]
    [InlineData(100, 300, false, 83.33f, 0, 33.33f, 100)]
    [InlineData(300, 100, true, 83.33f, 0, 33.33f, 100)]
    public void BestFitKeepsTheAspectInsideTheBox(int width, int height, bool rotate, float x, float y, float w, float h)
    {
        Rect fit = new Texture2D(width, height).BestFit(100, 50, 2, rotate);
        Assert.Equal(new[] { x, y, w, h }, new[] { fit.x, fit.y, fit.width, fit.height }, (a, b) => Mathf.Abs(a - b) < 0.01f);
    }
}
