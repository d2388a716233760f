/*
 * Tests the gacha board's wear and helmet draws, paid with GOLD or granted by a rewarded ad. The
 * constructor builds three wears, a GooglePlayManager, a loading UI and a GachaBoard whose costs
 * and win chances the tests can change, and it seeds 1000 GOLD. A draw charges its cost as soon as
 * it starts. After Engine.Run passes one second the loading box closes, and exactly one result box
 * should be open. Setting a probability to 100 or -1 forces the win path or the miss path.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaTests : SceneTest
{
    readonly GachaBoard gacha;
    readonly UINetworkLoading loading;

    public GachaTests()
    {
        MakeGameInstance();
        Make<GooglePlayManager>();
        // FillSettings gives each unset GameObject and Text field an inactive object of its own,
        // so GachaIngLoading and DontInternetObject exist and their activeSelf can be checked.
        loading = Make<UINetworkLoading>(FillSettings);
        gacha = Make<GachaBoard>(g =>
        {
            g.WearGachaCost = 100;
            g.WearGachaProbability = 30;
            g.HellmetGachaCost = 200;
            g.HellmetProbability = 30;
            // The id must be "GOLD", the same key the constructor seeds and Gold reads; otherwise
            // the charge and any refund land on a different balance.
            g.currency = ScriptableObject.CreateInstance<InGameCurrency>();
            g.currency.id = "GOLD";
            // Transform fields get plain objects here because FillSettings only fills GameObject
            // and Text fields.
            g.MoveOutPos = new GameObject("MoveOutPos").transform;
            g.charmodel = new GameObject("Model").transform;
            FillSettings(g);
        });
        // The costs are set against this balance: a wear draw leaves 900 and a helmet draw leaves
        // 800.
        MonetizationManager.Save.SetCurrency("GOLD", 1000);
    }

    static int Gold => MonetizationManager.Save.GetCurrency("GOLD");

    [Fact]
    public void WearDrawTakesTheCostAndEndsInExactlyOneOutcome()
    {
        gacha.StartGachaLoadingBar();
        Assert.Equal(900, Gold);
        Assert.True(gacha.LoadingBox.activeSelf);
        Engine.Run(1.1f);
        Assert.False(gacha.LoadingBox.activeSelf);

        // The success text is 1-based, so "2" means wear index 1; text that does not parse gives
        // -1. A real win must be wear 1 or 2, because wear 0 starts unlocked and winning it would
        // count as a duplicate.
        int won = int.TryParse(gacha.GacharWearSuccessIndex.text, out int number) ? number - 1 : -1;
        // Worked from 900 after the charge: a miss with no ad refunds a fifth (900 + 20 = 920), a
        // duplicate refunds half (900 + 50 = 950), and an ad offer or a new wear keeps 900.
        bool[] outcomes =
        {
            gacha.GachaCantAdsBox.activeSelf && Gold == 920,
            gacha.GachaWearFailBoxForAds.activeSelf && Gold == 900,
            gacha.GachaDuplicateBox.activeSelf && Gold == 950,
            gacha.GachaWearSuccesBox.activeSelf && Gold == 900 && won > 0 && PlayerSave.GetStrValueForElite("Wear" + won) == "1",
        };
        // Exactly one pairing of box and balance may hold; two open boxes, or a box with the wrong
        // balance, fail the test.
        Assert.Equal(1, outcomes.Count(o => o));
    }

    [Fact]
    public void AWinOnALockedWearSavesItUnlocked()
    {
        // At 100 the draw always wins, and locking wear 0 as well makes every wear new, so the win
        // must unlock the wear and refund nothing.
        gacha.WearGachaProbability = 100;
        GameInstance.Singleton.wears[0].isLock = true;
        gacha.StartGachaLoadingBar();
        Engine.Run(1.1f);
        Assert.True(gacha.GachaWearSuccesBox.activeSelf);
        int won = int.Parse(gacha.GacharWearSuccessIndex.text) - 1;
        Assert.Equal("1", PlayerSave.GetStrValueForElite("Wear" + won));
        Assert.Equal(900, Gold);
    }

    [Fact]
    public void AWinOnAnOwnedWearIsADuplicateThatRefundsHalf()
    {
        // With every wear already owned, any win is a duplicate and refunds 50 of the 100 cost.
        gacha.WearGachaProbability = 100;
        foreach (WearData wear in GameInstance.Singleton.wears)
            wear.isLock = false;
        gacha.StartGachaLoadingBar();
        Engine.Run(1.1f);
        Assert.True(gacha.GachaDuplicateBox.activeSelf);
        Assert.Equal(950, Gold);
    }

    [Fact]
    public void AMissRefundsAFifthOrOffersAnAd()
    {
        // A probability of -1 rules out a win whatever the roll is.
        gacha.WearGachaProbability = -1;
        gacha.StartGachaLoadingBar();
        Engine.Run(1.1f);
        Assert.False(gacha.GachaWearSuccesBox.activeSelf || gacha.GachaDuplicateBox.activeSelf);
        Assert.True(gacha.GachaCantAdsBox.activeSelf ? Gold == 920 : gacha.GachaWearFailBoxForAds.activeSelf && Gold == 900);
    }

    [Fact]
    public void TooFewCoinsOrNoInternetTakeNothing()
    {
        // 50 is below both costs (100 and 200). Neither entry point may open its loading box or
        // charge anything.
        MonetizationManager.Save.SetCurrency("GOLD", 50);
        gacha.StartGachaLoadingBar();
        gacha.StartGachaLoadingBarForHellmet();
        Assert.True(gacha.NotEnoughtMoneyBox.activeSelf);
        Assert.False(gacha.LoadingBox.activeSelf || loading.GachaIngLoading.activeSelf);

        MonetizationManager.Save.SetCurrency("GOLD", 1000);
        // With enough gold but no network, the draw stops before charging, so the balance stays at
        // 1000.
        Application.internetReachability = NetworkReachability.NotReachable;
        gacha.StartGachaLoadingBar();
        Assert.True(loading.DontInternetObject.activeSelf);
        Assert.Equal(1000, Gold);
    }

    [Fact]
    public void HelmetDrawClosesItsLoadingBoxAfterTheDraw()
    {
        gacha.OpenGachaHelp();
        Assert.True(gacha.GachaHelp.activeSelf);

        // The helmet draw shows UINetworkLoading's GachaIngLoading instead of the board's own
        // LoadingBox, and it costs 200.
        gacha.StartGachaLoadingBarForHellmet();
        Assert.Equal(800, Gold);
        Assert.True(loading.GachaIngLoading.activeSelf);
        Engine.Run(1.1f);
        Assert.False(loading.GachaIngLoading.activeSelf);
        // The helmet draw uses the helmet-specific fail and success boxes but shares the no-ad and
        // duplicate boxes with the wear draw.
        Assert.Equal(1, new[] { gacha.GachaCantAdsBox, gacha.GachaHellmetFailBoxForAds, gacha.GachaDuplicateBox, gacha.GachaHellmetSuccesBox }.Count(box => box.activeSelf));
    }

    [Fact]
    public void DrawsGrantedByAdsStartForFree()
    {
        // Each grant id is the currencyId of a rewarded-ad button. The click should spend that
        // grant (leaving 0) and start the matching draw with no GOLD charge.
        foreach (string grant in new[] { "GACHA_WEAR", "GACHA_HELLMET" })
        {
            var button = Make<UIWatchAdmobRewardedVideoAdsButton>(b => b.setting = new AdmobRewardedVideoAdSetting { currencyId = grant });
            Engine.Step();
            button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Engine.Step();
            Assert.Equal(0, MonetizationManager.Save.GetCurrency(grant));
            Assert.True(grant == "GACHA_WEAR" ? gacha.LoadingBox.activeSelf : loading.GachaIngLoading.activeSelf);
            Engine.Run(1.1f);
            Assert.False(gacha.LoadingBox.activeSelf || loading.GachaIngLoading.activeSelf);
        }
        // No GOLD is charged for either draw, though a refund may raise the balance above 1000.
        Assert.True(Gold >= 1000);
    }
}
