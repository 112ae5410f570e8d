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
        // Closed and opened again before the spin, the panel still offers it.
        Command("click VideoRevard.HidePAnel");
        Command("click VideoRevard.ShowRewardPanel");
        Assert.True(video.RewardPanel.activeSelf);
        Assert.Equal(Color.white, video.spinBtnImg.color);
        int[] before = Wallet();

        // With seed 17 the wheel stops at 218.7°, in the one gold sector (195° to 225°), which pays 1 gold.
        Random.InitState(17);
        Command("click VideoRevard.DoSpin");
        Run(1);
        Assert.NotEqual(0f, wheel.eulerAngles.z);
        Run(5);

        float angle = wheel.eulerAngles.z;
        Assert.Same(video.resE, video.Vinres.sprite);
        Assert.Equal("+1", video.countVinsRes.text);
        Assert.Single(video.TextAnumator.Triggers);
        int[] expected = { before[0], before[1], before[2], before[3] + 1 };
        Assert.Equal(expected, Wallet());

        // A second spin is refused: the wheel stays and nothing more is paid.
        Command("click VideoRevard.DoSpin");
        Run(6);
        Assert.Equal(angle, wheel.eulerAngles.z);
        Assert.Equal(expected, Wallet());
        Assert.Single(video.TextAnumator.Triggers);

        // The next video gives the next spin (VideoEndShow is what Cam calls when the ad ends). With seed 1 the
        // wheel stops at 89.5°, in a second-resource sector, which at level 1 pays 5 to 9 divided by 6 and rounded up: here 1.
        Command("click VideoRevard.VideoEndShow");
        Random.InitState(1);
        Command("click VideoRevard.DoSpin");
        Run(6);
        Assert.Equal(2, video.TextAnumator.Triggers.Count);
        Assert.Same(video.res2, video.Vinres.sprite);
        Assert.Equal("+1", video.countVinsRes.text);
        Assert.Equal(expected[1] + 1, ProviderValue.GetRes2());
        AssertNoErrors();
    }
}
