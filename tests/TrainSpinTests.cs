// Issue 9: the training texts of level 1 (Train in "TrainLevel") and the reward wheel of the map (SpinCruve).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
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

        Command("drag " + string.Join(" ", FindChain().Select(b => b.MyPos.Vight + " " + b.MyPos.Height)));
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

    // Res1, Res2, crystals, gold: the order of VideoRevard's sprites res1, res2, resC, resE.
    static int[] Wallet()
    {
        return new[] { ProviderValue.GetRes1(), ProviderValue.GetRes2(), ProviderValue.GetCryst(), ProviderValue.GetGold() };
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

    // Three pieces of one colour, each the neighbour of the one before (two cells apart, no wall between).
    static List<ButtonInf> FindChain()
    {
        List<ButtonInf> all = GameProcessController.GetAllBtn.Where(b => b.myColl.enabled).ToList();
        foreach (ButtonInf a in all)
        {
            foreach (ButtonInf b in all.Where(o => Linked(a, o)))
            {
                ButtonInf c = all.FirstOrDefault(o => o != a && Linked(b, o));
                if (c != null)
                {
                    return new List<ButtonInf> { a, b, c };
                }
            }
        }
        throw new Xunit.Sdk.XunitException("no chain on the board");
    }

    static bool Linked(ButtonInf a, ButtonInf b)
    {
        int dv = b.MyPos.Vight - a.MyPos.Vight;
        int dh = b.MyPos.Height - a.MyPos.Height;
        if (a == b || a.selectedColor != b.selectedColor || Mathf.Abs(dv) > 2 || Mathf.Abs(dh) > 2 || dv % 2 != 0 || dh % 2 != 0)
        {
            return false;
        }
        List<MatrixPosBtn> walls = dv != 0 && dh != 0 ? GameProcessController.GetDiagonalObstraclepos : GameProcessController.GetObstraclePos;
        return !walls.Any(w => w.Vight == a.MyPos.Vight + dv / 2 && w.Height == a.MyPos.Height + dh / 2);
    }
}
