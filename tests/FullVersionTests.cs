using Services;
using UnityEngine;
using Xunit;

/// <summary>
/// The full-version offer from room 3 on, and the purchase.
/// </summary>
public class FullVersionTests {
    static bool Active(string name) => Game.Find(name).activeSelf;

    [Fact]
    public void OfferShowsFromRoomThreeAndOnlyAPaidPurchaseUnlocks() {
        Game.Start();
        Game.Play();
        Game.ChangeRoom("RightArrow", 2);
        Player.Click("RightArrow");
        // The price label is filled in before the offer appears.
        Assert.Equal("$2.99", Game.Get<UnityEngine.UI.Text>("BuyButtonText").text);
        PlayerLoop.Run(0.9f);
        // The offer is still hidden at 0.9 s and shows by 1.1 s.
        Assert.False(Active("Blur"));
        PlayerLoop.Run(0.2f);
        Assert.True(Active("Blur") && Active("BuyFullVersionGroup"));
        Assert.Equal(1f, Game.Get<UnityEngine.UI.Image>("OfferBackground").color.a);
        Game.ChangeRoom("RightArrow", 2);
        Assert.Equal(-3120f, Game.Local("Screenshots").x);

        Player.Click("BuyButton");
        // An unpaid answer must leave the free version locked.
        Assert.Contains("[billing] purchase com.kidgames.dollhouse.fullversion: unpaid", Game.Printed());
        Assert.False(GameManager.instance.appDefinition.isFullVersion);
        Game.ChangeRoom("LeftArrow", 3);
        Assert.False(Active("BuyFullVersionGroup") || Active("Blur"));

        Game.ChangeRoom("RightArrow", 1);
        BillingService.answersPaid = true;
        Player.Click("BuyButton");
        PlayerLoop.Run(1.1f);
        Assert.True(GameManager.instance.appDefinition.isFullVersion);
        Assert.False(Active("BuyFullVersionGroup") || Active("Blur"));
        Assert.True(Active("ButtonBaby") && Active("HomeButton"));
    }
}
