/*
 * Drives an item card through a download and checks which child objects are shown and whether the
 * item counts as playable. On a fresh device the card starts with its download badge and default
 * picture showing. A successful download sets progress to 1, shows the skeleton and hides the wave
 * and the picture. A failed bundle leaves progress at 0 and keeps the picture.
 */
using Example;
using Xunit;

public class ItemDownloadTests
{
    [Fact]
    public void DownloadingTheBundleOnAFreshDeviceLiftsTheBadgeAndShowsTheSkeleton()
    {
        DownloadScene.StartServer(freshDevice: true);
        ItemDownload item = ItemDownloadScene.Build("item02");
        Assert.True(ItemDownloadScene.Child(item, "downloadState").activeSelf);
        Assert.False(item.IsCanPlayThisItem());
        Assert.True(ItemDownloadScene.Child(item, "defaultPic").activeSelf);

        item.StartDownload();

        Assert.True(item.IsCanPlayThisItem());
        Assert.Equal(1, ItemDownloadScene.Progress(item));
        Assert.True(ItemDownloadScene.Child(item, "itemSk").activeSelf);
        Assert.False(ItemDownloadScene.Child(item, "waveProgress").activeSelf);
        Assert.False(ItemDownloadScene.Child(item, "defaultPic").activeSelf);
    }

    [Fact]
    public void AFailedDownloadLeavesTheCardUnplayable()
    {
        DownloadScene.StartServer();
        ItemDownload item = ItemDownloadScene.Build("item09");
        item.StartDownload();
        Assert.False(item.IsCanPlayThisItem());
        Assert.Equal(0, ItemDownloadScene.Progress(item));
        Assert.True(ItemDownloadScene.Child(item, "defaultPic").activeSelf);
    }
}
