/*
 * Drives the built host through HostRun by typing click, wait and screen commands, then reads the
 * printed screens and the saved city_c file. The tests cover paid and free egg openings, a
 * weighted draw that can force one card, and the card book. Opened items appear as repeated lines
 * under one name, so All collects every value rather than only the first. One test skips the host
 * and steps UnityEngine frames in process to check the static callbacks.
 */
using System.Text.Json.Nodes;
using static HostRun;

/// <summary>Opening eggs, the weighted card draw, and the card book.</summary>
public class EggBookTests
{
    /// <summary>
    /// Returns the value of every line that starts with "name: ". For example, "item: 10\nitem:
    /// Milky" with name "item" gives ["10", "Milky"], where Shown would give only "10".
    /// </summary>
    static string[] All(string screen, string name) => screen.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l[(name.Length + 2)..]).ToArray();

    [Fact]
    public void EggsOpenFreeForNineAndTenForSeventyTwoGems()
    {
        // Starts with 81 gems, and every card's egg_total is set to 99 before the start.
        var h = new HostRun().Table("City", c => c[0]!["diamond"] = 81).Table("Card", c => { foreach (var k in c) k!["egg_total"] = 99; });
        // Each "; " becomes a newline in Run. The four screens follow the free gift egg, a
        // ten-open, a single open, and a last ten-open.
        h.Run("click eggs; wait 1; click getegg; click openall; wait 4; screen; click nextpage; click openten; wait 4; screen; "
            + "click nextpage; click openone; wait 4; screen; click oneresult; click openten; wait 4; screen");
        var s = h.Screens;
        int gems = 81, coins = 1250, cards = 0;
        bool bonus = false;
        // Each tuple holds (screen index, gem cost, number of items). The single open on screen 2
        // prints its draw under "result" instead of "item".
        foreach (var (i, cost, n) in new[] { (0, 0, 1), (1, 72, 10), (2, 9, 1) })
        {
            var got = All(s[i], i == 2 ? "result" : "item");
            Assert.Equal(n, got.Length);
            // Keeps a running gem tally: each "10" draw adds 10 gems and the opening's cost is
            // taken off. For example, 81 gems with two "10" items in the ten-open gives 81 + 20 -
            // 72 = 29.
            gems += 10 * got.Count(x => x == "10") - cost;
            coins += 1000 * got.Count(x => x == "1000");
            // Any draw other than 10 gems, 1000 coins or the "60s" bonus counts as a card.
            cards += got.Count(x => x != "10" && x != "1000" && x != "60s");
            Assert.Equal(gems, Number(Shown(s[i], "gems")!));
            Assert.Equal(coins, Number(Shown(s[i], "coins")!));
            // The bonus is sticky: once a "60s" draw appears, bonustime must stay shown on the
            // later screens too.
            bonus |= got.Contains("60s");
            Assert.Equal(bonus, Shown(s[i], "bonustime") != null);
            Assert.Equal("0", Shown(s[i], "eggtotal"));
        }
        // The three openings must leave fewer than 72 gems. The last ten-open then shows no items
        // and the gems stay as they were.
        Assert.True(gems < 72);
        Assert.Equal(gems, Number(Shown(s[3], "gems")!));
        Assert.Empty(All(s[3], "item"));
        // Every card drawn must be stored, so the egg_have counts across the saved Cards add up to
        // the tally.
        Assert.Equal(cards, h.CityC()["Cards"]!.AsArray().Sum(k => (int)k!["egg_have"]!));
    }

    [Fact]
    public void EggRandMakesTheFirstOrLastCardCertainAndAFullCardTurnsIntoGems()
    {
        // Every card's egg_rand is set to 0 except the first, which gets 1. The test expects every
        // drawn card to be Milky.
        var first = new HostRun().Table("Card", c => { foreach (var k in c) { k!["egg_rand"] = 0; k["egg_total"] = 99; } c[0]!["egg_rand"] = 1; });
        first.Run("click eggs; wait 1; click openten; wait 4; screen; click closeeggs; wait 1; click cars; wait 2; click card1; wait 1; screen");
        var drawn = All(first.Screens[0], "item").Where(x => x != "10" && x != "1000" && x != "60s").ToArray();
        Assert.NotEmpty(drawn);
        Assert.All(drawn, x => Assert.Equal("Milky", x));
        Assert.Equal(drawn.Length, (int)first.CityC()["Cards"]![0]!["egg_have"]!);
        // The book was built by the first new card, after its copy was counted: no extra one shows.
        Assert.Equal("Milky", Shown(first.Screens[1], "cardname"));
        Assert.Equal(drawn.Length.ToString(), Shown(first.Screens[1], "cardcount"));

        // Only the sixth card has egg_rand 1, and it already holds egg_have 3. The screen taken at
        // 3 seconds shows its draws as "Gold", and the one 2 seconds later shows them replaced.
        var full = new HostRun().Table("Card", c => { foreach (var k in c) k!["egg_rand"] = 0; c[5]!["egg_rand"] = 1; c[5]!["egg_have"] = 3; });
        full.Run("click eggs; wait 1; click openten; wait 3; screen; wait 2; screen");
        var before = All(full.Screens[0], "item");
        var after = All(full.Screens[1], "item");
        int gold = before.Count(x => x == "Gold"), tens = before.Count(x => x == "10");
        Assert.True(gold > 0);
        // All ten items are either Gold, 10 gems, 1000 coins or the 60s bonus.
        Assert.Equal(10, gold + tens + before.Count(x => x == "1000" || x == "60s"));
        Assert.DoesNotContain("Gold", after);
        Assert.Equal(tens + gold, after.Count(x => x == "10"));
        // The start of 100 gems, minus 72, plus 10 per "10" including each Gold. For example, 3
        // tens and 2 Gold give 100 - 72 + 30 + 20 = 78.
        Assert.Equal(100 - 72 + 10 * tens + 10 * gold, Number(Shown(full.Screens[1], "gems")!));
        // The full card's count stays at 3 after the Gold draws.
        Assert.Equal(3, (int)full.CityC()["Cards"]![5]!["egg_have"]!);
    }

    [Fact]
    public void ADestroyedEggTakesItsHandlersOffTheStaticCallbacks()
    {
        var egg = new UnityEngine.GameObject("egg");
        egg.AddComponent<EggOpened>();
        // One frame lets the new component register its handler on the static eggopened field.
        UnityEngine.Player.Frame();
        Assert.NotNull(EggOpened.eggopened);
        UnityEngine.Object.Destroy(egg);
        // A frame runs after Destroy before the check, since the handlers are expected to be gone
        // by then.
        UnityEngine.Player.Frame();
        Assert.Null(EggOpened.eggopened);
        Assert.Null(EggOpened.eggrotate);
    }

    [Fact]
    public void CardBookBuysSellsAndUsesACardThatRaisesMilk()
    {
        var h = new HostRun();
        h.Run("wait 1; click cars; wait 2; click card1; wait 1; screen; click gembuy; click gembuy; wait 1; screen; "
            + "click sale; click use; wait 1; screen; click closebook; click back; wait 4; screen");
        var s = h.Screens;
        // The book lists three cards and five bonus lines, with every card at 0 of 3 copies and a
        // gem price of 20.
        Assert.Equal(new[] { "Milky", "Chill", "Fare" }, All(s[0], "cardname"));
        Assert.Equal(new[] { "25%", "12.5%", "25%", "-6.25%", "12.5%" }, All(s[0], "bonus"));
        Assert.Equal(new[] { "0/3", "0/3", "0/3" }, All(s[0], "cardhave"));
        Assert.Equal("20", Shown(s[0], "cardgem"));
        // Two gembuy clicks raise the count to 2/3. One sale then lowers it to 1/3, and use puts
        // Milky in the slot.
        Assert.Equal("2/3", Shown(s[1], "cardhave"));
        Assert.Equal("2", Shown(s[1], "cardcount"));
        Assert.Equal("1/3", Shown(s[2], "cardhave"));
        Assert.Equal("Milky", Shown(s[2], "slotname"));
        Assert.Equal("18", Shown(s[2], "milkplus"));
        // After leaving the book, gems have gone from the starting 100 to 65 and milkplus from 18
        // to 25. using_card1 and a milk_bonus of 1.125 are saved.
        Assert.Equal("65", Shown(s[3], "gems"));
        Assert.Equal("25", Shown(s[3], "milkplus"));
        var c = h.CityC();
        Assert.Equal(1, (int)c["Subways"]![0]!["using_card1"]!);
        Assert.Equal(1.125, (double)c["city"]![0]!["milk_bonus"]!);
    }
}
