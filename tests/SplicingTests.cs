/*
 * Builds a splicing scene from a list of names and checks that one piece is made per name, in list
 * order. Each piece is named after its entry and gets the sprite of that name, or no sprite when
 * none exists.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using Xunit;

public class SplicingTests
{
    [Fact]
    public void EachNameBecomesAPieceWithItsSprite()
    {
        var pieces = SplicingScene.Pieces(SplicingScene.Build(new List<string> { "head", "body" }));
        Assert.Equal(new[] { "head", "body" }, pieces.Select(p => p.name));
        Assert.Equal(new[] { "head", "body" }, pieces.Select(p => p.sprite.name));
    }

    [Fact]
    public void ANameWithoutArtGivesAPieceWithNoSprite()
    {
        var pieces = SplicingScene.Pieces(SplicingScene.Build(new List<string> { "tail" }));
        Assert.Equal("tail", pieces.Single().name);
        Assert.Null(pieces.Single().sprite);
    }
}
