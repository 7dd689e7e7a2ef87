using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CarouselTests
{
    [Fact]
    public void DragAndReleaseBringsTheNearestCardToTheCentre()
    {
        CarouselScene scene = CarouselScene.Build();
        Scene.Wait(0.5f);
        Assert.Equal("item02", scene.Centre.name);

        scene.Drag(scene.scroll.GetAllItemList()[1], -300);
        Scene.Wait(1.5f);

        Assert.Equal("item03", scene.Centre.name);
        Assert.Equal(0, CarouselScene.X(scene.Centre), 1);
        Assert.Equal(scene.scroll.ItemMaxSize, scene.Centre.transform.localScale.x, 2);
        Assert.Equal("aniIdle", CarouselScene.Animation(scene.Centre));
    }
}
