// The training texts of level 1 (Train in "TrainLevel") and the reward wheel of the map (SpinCruve).
using UnityEngine;
using Xunit;

public class TrainSpinTests : Fixture
{
    [Fact]
    public void LevelOneShowsTheFirstTrainingTextAndAfterAChainTheSecond()
    {
        // Level 1 from the map: the prestart panel, the comics, the loader, then the training level.
        Start();
        Run(3);
        Command("click PrestartMenu.ShowPreStartMenuAndSetLevel 1");
        Command("click PrestartMenu.StartLevel");
        Assert.True(RunUntil(() => Scene == "ComicsScene", 3));
        Command("click SimpleLoader.LoadLevel");
        Assert.True(RunUntil(() => Scene == "TrainLevel", 10));
        GameProcessController game = Find<GameProcessController>();
        Train train = Find<Train>();
        Assert.True(RunUntil(() => game.GetCanSelect, 10));
        Run(1);

        Assert.Equal(LocalizationReedSerialization.GetNeedTextToUI("AtName28"), train.TrainText.text);

        // Three of the reds in level 1's bottom-left corner (src/Resources/1.xml).
        Command("drag 1 1 3 1 3 3");
        Assert.True(RunUntil(() => train.TrainText.text != LocalizationReedSerialization.GetNeedTextToUI("AtName28"), 5));

        Assert.Equal(LocalizationReedSerialization.GetNeedTextToUI("AtName29"), train.TrainText.text);
        AssertNoErrors();
    }

    [Fact]
    public void AfterAVideoTheWheelTurnsAndPaysTheSectorItStoppedOnOnceThenWaitsForTheNextVideo()
    {
        // In the map: the reward panel, a watched video (the ad ends at once), then the spin.
        Start();
        Run(3);
        Assert.Equal("Menu", Scene);
        VideoRevard video = Find<VideoRevard>();
        Transform wheel = video.spinnuha.transform;
        Command("click VideoRevard.ShowRewardPanel");
        Command("click VideoRevard.ShowReclam");
        Run(1);
        Assert.Equal(Color.white, video.spinBtnImg.color);
        int[] before = Wallet();

        Command("click VideoRevard.DoSpin");
        Run(1);
        Assert.NotEqual(0f, wheel.eulerAngles.z);
        Run(5);

        float angle = wheel.eulerAngles.z;
        int sector = Sector(angle);
        // Wallet's order is that of VideoRevard's sprites.
        Sprite[] sprites = { video.res1, video.res2, video.resC, video.resE };
        Assert.Same(sprites[sector], video.Vinres.sprite);
        Assert.Single(video.TextAnumator.Triggers);
        int won = int.Parse(video.countVinsRes.text.TrimStart('+'));
        int[] expected = (int[])before.Clone();
        expected[sector] += won;
        Assert.Equal(expected, Wallet());

        // A second spin is refused: the wheel stays and nothing more is paid.
        Command("click VideoRevard.DoSpin");
        Run(6);
        Assert.Equal(angle, wheel.eulerAngles.z);
        Assert.Equal(expected, Wallet());
        Assert.Single(video.TextAnumator.Triggers);

        // The next video gives the next spin (VideoEndShow is what Cam calls when the ad ends).
        Command("click VideoRevard.VideoEndShow");
        Command("click VideoRevard.DoSpin");
        Run(6);
        Assert.Equal(2, video.TextAnumator.Triggers.Count);
        AssertNoErrors();
    }

    // The 30° sectors of the wheel as VideoRevard pays them.
    static int Sector(float angle)
    {
        int s = (int)((angle + 15f) % 360f / 30f);
        if (s == 1)
        {
            return 2;
        }
        if (s == 7)
        {
            return 3;
        }
        return s == 3 || s == 5 || s == 9 || s == 11 ? 1 : 0;
    }
}
